/*
 * Checks the app's background work through testScene's simulated scene and its local server. The
 * tests cover the upload of the usage database and its absence after a restart or in standalone
 * mode, the licence refresh request that starts the reporting check, the launcher runs that
 * reminders cause, the return to the break screen when focus comes back, and the rules that accept
 * or refuse reminder times. Each test reads its outcome from the server's request log,
 * PlayerPrefs, globals, files on disk, or a private method called through reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

public class backgroundTests
{
    [Fact]
    public void UsageIsUploadedThenNotAgainFor12HoursAndNeverStandalone()
    {
        string sServer = testScene.Server();
        testScene.Start();
        testScene.Get<dbUser>().ViewAdd(101);
        Assert.True(testScene.WaitFor(() => 0 != PlayerPrefs.GetInt("ReportUpload"), 10));
        Assert.Equal(new[] { "POST /reporting_placeholder" }, testScene.Requests().Where(s => s.StartsWith("POST")));
        string sUpload = Directory.GetFiles(sServer + "/uploads").OrderBy(f => f).Last();
        // The server keeps only the first part of a multipart post, so equal bytes mean the
        // database went up unchanged.
        Assert.Equal(File.ReadAllBytes(testScene.sDir + "/user2.db"), File.ReadAllBytes(sUpload));

        testScene.Restart();
        testScene.Wait(8);
        // Exactly one POST may be in the log 8 seconds after the restart, so the upload was not
        // sent again.
        Assert.Single(testScene.Requests(), s => s.StartsWith("POST"));

        testScene.Start();
        globals.bStandalone = true;
        testScene.Wait(8);
        // With bStandalone set, no POST may appear within 8 seconds.
        Assert.DoesNotContain(testScene.Requests(), s => s.StartsWith("POST"));
    }

    [Fact]
    public void ReportingCheckRunsOnceTheTermsStart()
    {
        testScene.Server();
        testScene.Start();
        testScene.Wait(19);
        Assert.DoesNotContain(testScene.Requests(), s => s.Contains("register_lic2.php?action=refresh"));
        // The refresh must be absent for the first 19 seconds, then appear exactly once within the
        // next 5.
        Assert.True(testScene.WaitFor(() => 1 == testScene.Requests().Count(s => s.Contains("register_lic2.php?action=refresh")), 5));
        testScene.Wait(1);
        // The fallback "none" makes this fail if the key was never written.
        Assert.Equal("", PlayerPrefs.GetString("Reporting", "none"));
    }

    [Fact]
    public void ToastStartsTheLauncherUpToNotifyCountTimesAMinuteApart()
    {
        string sLog = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "breaklauncher.log");
        File.Delete(sLog);
        testScene.Start();
        globals.iNotifyCount = 2;
        PlayerPrefs.SetInt("Language", 2);
        testScene.Wait(59);
        // After 59 seconds one of the two notifications has been used.
        Assert.Equal(1, globals.iNotifyCount);
        testScene.Wait(2);
        testScene.Wait(120);
        // After another 122 seconds both are used.
        Assert.Equal(0, globals.iNotifyCount);
        // The launcher runs in its own process and appends to the log by itself, so this polls for
        // up to 100 × 100 ms = 10 seconds until both lines are there.
        for (int i = 0; i < 100 && (!File.Exists(sLog) || File.ReadAllLines(sLog).Length < 2); i++) Thread.Sleep(100);
        Assert.Equal(new[] { "-notify -2", "-notify -2" }, File.ReadAllLines(sLog));
    }

    [Fact]
    public void RegainingFocusReturnsToTheBreakScreenAndReplays()
    {
        foreach (int iState in new[] { 2, 3, 5, 6, 7, 4 })
        {
            testScene.StartBehindLicence(iState);
            File.WriteAllBytes(testScene.sDir + "/101.mp4", new byte[1000]);
            globals.iSelectedVideo = 101;
            Engine.Focus(true);
            // Gaining focus without first losing it leaves the state as it was.
            Assert.Equal(iState, globals.iProgramState);
            Engine.Focus(false);
            Engine.Focus(true);
            testScene.Wait(0.5f);
            Assert.Equal(4, globals.iProgramState);
            // A run that starts in state 4 is expected to end with nothing playing.
            Assert.Equal(4 != iState, testScene.Get<vplayer>().player.isPlaying);
        }
    }

    static bool NotifyAt(DateTime dt)
    {
        // SetNotificationTime is private, so it is found and invoked through reflection.
        return (bool)typeof(notifications).GetMethod("SetNotificationTime", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(testScene.Get<notifications>(), new object[] { dt });
    }

    [Fact]
    public void ReminderTimesFollowTheSettings()
    {
        testScene.Start();
        testScene.Wait(0.3f);
        // 8 minus the weekday number gives the Monday after this week: on a Sunday (0) the date
        // moves 8 days ahead, on a Monday (1) 7 days, and on a Saturday (6) 2 days.
        DateTime dtMonday = DateTime.Today.AddDays(8 - (int)DateTime.Today.DayOfWeek);
        Assert.True(NotifyAt(dtMonday.AddHours(10)));
        Assert.False(NotifyAt(dtMonday.AddHours(17)));
        Assert.False(NotifyAt(dtMonday.AddHours(7).AddMinutes(59)));
        // Monday plus 5 days is a Saturday, which is refused until bit 32 is added to the day mask
        // below.
        Assert.False(NotifyAt(dtMonday.AddDays(5).AddHours(10)));
        Assert.False(NotifyAt(DateTime.Now.AddHours(-1)));
        globals.iSettingsDayMask |= 32;
        Assert.True(NotifyAt(dtMonday.AddDays(5).AddHours(10)));
        // Own times are not bound by the from and to hours.
        globals.iSettingsTiming = 99999;
        Assert.True(NotifyAt(dtMonday.AddHours(22)));
    }
}
