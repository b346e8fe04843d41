/*
 * Checks the statistics screen. AddViews writes views of video 101 straight into a user database
 * with dbTests.AddView. The tests then read bar visibility, bar heights, labels and totals for
 * seven days, thirty days, twelve months, a typed range and the company report fetched from the
 * local server.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class statisticsTests
{
    static void AddViews(string sFile, DateTime dt, int iCount, string sUser = null)
    {
        // Each call writes one view, so all iCount views share the same time; the user stays null
        // unless one is given.
        for (int i = 0; i < iCount; i++) dbTests.AddView(sFile, sUser, 101, globals.ToUnixTime(dt));
    }

    static string Text(string sName) { return testScene.Named<Text>(sName).text; }

    [Fact]
    public void PersonalChartForSevenDaysWithDaysTotalAndAverage()
    {
        testScene.StartBehindLicence();
        // Four views today, two from two days ago and five from seven days ago.
        AddViews(testScene.sDir + "/user2.db", DateTime.Today.AddHours(10), 4);
        AddViews(testScene.sDir + "/user2.db", DateTime.Today.AddDays(-2).AddHours(9), 2);
        AddViews(testScene.sDir + "/user2.db", DateTime.Today.AddDays(-7), 5);
        testScene.Get<settings>().SetProgramState(5);
        testScene.Wait(0.3f);
        // The personal view has no company caption or users field that GameObject.Find can find.
        Assert.Null(GameObject.Find("translator_statistics.txtHrCaptionCompany"));
        Assert.Null(GameObject.Find("statistics.txtUsers"));

        // Seven days give bars 0 to 6, with today in bar 6; the views from seven days ago fall
        // outside.
        Assert.True(scene.Named("Bar (6)").activeSelf);
        Assert.False(scene.Named("Bar (7)").activeSelf);
        // Bar heights are scaled to the busiest day: 4 views give 1 and 2 views give 0.5.
        Assert.Equal(1f, testScene.Named<Image>("Bar (6)").rectTransform.localScale.y);
        Assert.Equal(0.5f, testScene.Named<Image>("Bar (4)").rectTransform.localScale.y);
        Assert.Equal(DateTime.Today.Day + "\n" + DateTime.Today.Month, Text("BarLabel (6)"));
        // Two active days with six views give an average of 3.0.
        Assert.Equal("4.0", Text("labStat1"));
        Assert.Equal("2", Text("txtStatDays"));
        Assert.Equal("6", Text("txtStatTotal"));
        Assert.Equal("3.0", Text("txtStatAvg"));

        // Thirty days take in the five older views, giving eleven, and show bars 0 to 29.
        testScene.Named<Button>("statistics.30d").onClick.Invoke();
        Assert.Equal("11", Text("txtStatTotal"));
        Assert.True(scene.Named("Bar (29)").activeSelf);
        Assert.False(scene.Named("Bar (30)").activeSelf);
    }

    [Fact]
    public void LongRangesDrawWeeksAndTypedDatesAreUsed()
    {
        testScene.StartBehindLicence(5);
        AddViews(testScene.sDir + "/user2.db", DateTime.Now, 2);
        // Twelve months draw 52 weekly bars, 0 to 51, with today's two views at full height in the
        // last.
        testScene.Named<Button>("statistics.12m").onClick.Invoke();
        Assert.True(scene.Named("Bar (51)").activeSelf);
        Assert.Equal(1f, testScene.Named<Image>("Bar (51)").rectTransform.localScale.y);
        DateTime dtStart = DateTime.Now.AddDays(-363);
        // Bar 1 is labelled with the day 356 days back, that is 363 minus 7.
        Assert.Equal(dtStart.AddDays(7).Day + "\n" + dtStart.AddDays(7).Month, Text("BarLabel (1)"));

        // A typed ten-day range gives bars 0 to 9, the last labelled with the end's day and month,
        // and an average of 0 since it holds no views.
        testScene.Named<InputField>("statistics.txtBegin").text = "1.3.2024";
        testScene.Named<InputField>("statistics.txtEnd").text = "10.3.2024";
        testScene.Named<Button>("statistics.search").onClick.Invoke();
        Assert.True(scene.Named("Bar (9)").activeSelf);
        Assert.False(scene.Named("Bar (10)").activeSelf);
        Assert.Equal("10\n3", Text("BarLabel (9)"));
        Assert.Equal("0", Text("txtStatAvg"));
    }

    [Fact]
    public void CompanyReportIsDownloadedAndShownWithItsUsers()
    {
        // The server is started first, so BREAK_SERVER already points at it when the program
        // starts.
        string sServer = testScene.Server();
        testScene.Start();
        testScene.Wait(0.3f);
        // The licence type is set in PlayerPrefs and a restart follows, after which the company
        // fields are expected.
        PlayerPrefs.SetString("lictype", "company");
        testScene.Restart();
        testScene.Wait(0.3f);
        globals.dtLicenceValid = DateTime.Now.AddDays(30);
        // The first twenty characters of the licence code match the name of the database file
        // placed in the server's static folder.
        globals.sSettingsLicCode = "COMPANYREPORTTEST000" + "2000012345";
        AddViews(sServer + "/static/COMPANYREPORTTEST000.db", DateTime.Today.AddHours(8), 3, "anna");
        AddViews(sServer + "/static/COMPANYREPORTTEST000.db", DateTime.Today.AddHours(9), 2, "bert");
        testScene.Get<settings>().SetProgramState(5);
        testScene.Wait(0.3f);
        Assert.True(scene.Named("statistics.goHrField1").activeSelf);
        Assert.Equal("Käyttäjiä", Text("translator_statistics.txtHrCaptionUsers"));

        // The users field reads "-" until the download finishes; after it, two users, five views
        // and one active day are shown.
        testScene.Named<Button>("statistics.company").onClick.Invoke();
        Assert.Equal("-", Text("statistics.txtUsers"));
        testScene.Wait(2.5f);
        Assert.True(scene.Named("statistics.goHrField2").activeSelf);
        Assert.Equal("2", Text("statistics.txtUsers"));
        Assert.Equal("5", Text("txtStatTotal"));
        Assert.Equal("1", Text("txtStatDays"));

        // Back in the personal view the total is 0 and the second company field is hidden.
        testScene.Named<Button>("statistics.personal").onClick.Invoke();
        testScene.Wait(0.2f);
        Assert.Equal("0", Text("txtStatTotal"));
        Assert.False(scene.Named("statistics.goHrField2").activeSelf);
    }
}
