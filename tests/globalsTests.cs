/*
 * Checks static helpers on globals: licence code validation, Unix time conversion, e-mail checks,
 * the release schedule and the random pick over the selected groups. Tests that need scene data
 * start the scene first; the time and e-mail tests run without it.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class globalsTests
{
    [Fact]
    public void LicenceValidateRefusesWrongCodesAsLicenseDoes()
    {
        testScene.Start();
        testScene.Wait(0.2f);
        // A wrong check part, a wrong length, a day that is no number.
        Assert.Equal(default(DateTime), globals.LicenceValidate("ABCDEFGHIJKLMNOPQRST20000ABCDE"));
        Assert.Equal(default(DateTime), globals.LicenceValidate("ABCDEFGHIJKLMNOPQRST20000ABCD"));
        Assert.Equal(default(DateTime), globals.LicenceValidate("ABCDEFGHIJKLMNOPQRSTxxxxxABCDE"));
        Assert.Equal(default(DateTime), globals.LicenceValidate(""));

        // Typing the refused key into the settings field leaves the OK tick off and the validity
        // date unset.
        license lic = testScene.Get<license>();
        lic.txtLicKeySettings.text = "ABCDEFGHIJKLMNOPQRST20000ABCDE";
        Assert.False(lic.tglOkSettings.isOn);
        Assert.Equal(default(DateTime), globals.dtLicenceValid);
    }

    [Fact]
    public void UnixTimeRoundTrip()
    {
        DateTime dt = new DateTime(2024, 3, 10, 12, 30, 15);
        Assert.Equal(dt, globals.FromUnixTime(globals.ToUnixTime(dt)));
        // A date one day after the epoch gives 86400 seconds, and the round trip keeps whole
        // seconds.
        Assert.Equal(86400, globals.ToUnixTime(new DateTime(1970, 1, 2)));
        // GetEpoch is read first, so it may trail the second read by one second but never lead it.
        Assert.InRange(globals.GetEpoch() - globals.ToUnixTime(DateTime.Now), -1, 0);
    }

    [Fact]
    public void IsEmail()
    {
        // The address needs a dot in the domain, a non-empty local part and no spaces.
        Assert.True(globals.IsEmail("first.last@mail.example"));
        Assert.False(globals.IsEmail("first.last@mail"));
        Assert.False(globals.IsEmail("first last@mail.example"));
        Assert.False(globals.IsEmail("@mail.example"));
    }

    [Fact]
    public void ReleaseScheduleHidesFutureVideosFromTheGroups()
    {
        testScene.Start();
        testScene.Wait(0.2f);
        // A video with no release date counts as released; a past date releases it and a future
        // one hides it.
        Assert.True(globals.CheckReleaseSchedule(501));
        globals.dtReleaseDates[502] = DateTime.Now.AddDays(1);
        globals.dtReleaseDates[503] = DateTime.Now.AddDays(-1);
        Assert.False(globals.CheckReleaseSchedule(502));
        Assert.True(globals.CheckReleaseSchedule(503));

        // Group 6 then shows 501, 503, 504 and the download-all tile.
        exloader ex = testScene.Get<exloader>();
        Assert.Equal(new[] { 501, 503, 504, 1999 }, Enumerable.Range(1, 4).Select(i => ex.GetExNumber(6, i)).ToArray());
    }

    [Fact]
    public void GetRandomVideoStaysInTheChosenGroups()
    {
        testScene.Start();
        testScene.Wait(0.2f);
        // Bits 5 and 8 select groups 6 and 9; with no group bits set, the pick falls back to 1999.
        globals.iRandomGroups = (1 << 5) | (1 << 8);
        int[] iAllowed = { 501, 502, 503, 504, 1401, 1402, 1404, 1999 };
        for (int i = 0; i < 200; i++)
            Assert.Contains(globals.GetRandomVideo(), iAllowed);
        globals.iRandomGroups = 0;
        Assert.Equal(1999, globals.GetRandomVideo());
    }
}
