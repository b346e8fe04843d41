/*
 * Drives the break screen through its buttons and checks what each one leaves in the shared
 * globals, the saved preferences and the user database. Each test starts a scene with testScene
 * and sets globals directly where a case needs set-up. It then presses buttons by name and reads
 * globals, layers or PlayerPrefs. The delay and skip test reads user2.db directly through
 * NextView.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class breakTests
{
    [Fact]
    public void StartNowCyclesThreeOrMoreFavourites()
    {
        testScene.StartBehindLicence();
        globals.iRandomSettings = 1;
        globals.iFavourites[0] = 101;
        globals.iFavourites[1] = 202;
        globals.iFavCount = 2;
        testScene.Named<Button>("timing.startNow").onClick.Invoke();
        // With two favourites the pick is not the second favourite; cycling is asserted only once
        // a third is added.
        Assert.NotEqual(202, globals.iSelectedVideo);

        globals.iFavourites[2] = 303;
        globals.iFavCount = 3;
        int[] iSeen = new int[4];
        for (int i = 0; i < 4; i++)
        {
            testScene.Named<Button>("timing.startNow").onClick.Invoke();
            iSeen[i] = globals.iSelectedVideo;
        }
        // The four picks walk the favourites in order and wrap around: indexes 1, 2, 0, 1.
        Assert.Equal(new[] { 202, 303, 101, 202 }, iSeen);
        testScene.Wait(0.2f);
        // The last pick, 202, sits at index 1, the value found under RandomPos after the short
        // wait.
        Assert.Equal(1, PlayerPrefs.GetInt("RandomPos"));
    }

    [Fact]
    public void StartNowPicksFromTheGroupsNotRecentlySeenAndReleased()
    {
        testScene.StartBehindLicence();
        // Bit 5 selects group 6, whose videos are 501 to 504; 504 is pushed three days into the
        // future, and 501 and 502 are recorded as viewed.
        globals.iRandomGroups = 1 << 5;
        globals.dtReleaseDates[504] = DateTime.Now.AddDays(3);
        dbUser db = testScene.Get<dbUser>();
        db.ViewAdd(501);
        db.ViewAdd(502);
        // Twenty draws must all give 503, the only video that is released and not recently viewed,
        // so a lucky random pick cannot pass.
        for (int i = 0; i < 20; i++)
        {
            testScene.Get<timing>().SelectRandomVideo();
            Assert.Equal(503, globals.iSelectedVideo);
        }
    }

    [Fact]
    public void ChooseExerciseOpensThePrograms()
    {
        testScene.StartBehindLicence();
        testScene.Named<Button>("timing.select").onClick.Invoke();
        testScene.Wait(0.2f);
        Assert.Equal(3, globals.iProgramState);
        Assert.True(scene.Named("lrPrograms").activeSelf);
    }

    [Fact]
    public void DelayStoresTheNextViewAndQuitsSkipQuitsStartClears()
    {
        testScene.StartBehindLicence();
        long lNow = globals.ToUnixTime(DateTime.Now);
        testScene.Named<Button>("timing.delay").onClick.Invoke();
        testScene.Wait(0.2f);
        Assert.True(testScene.Get<dialog>().Status());
        testScene.Named<Button>("dialog.stop").onClick.Invoke();
        Assert.True(Engine.bQuit);
        // The stored next view lies ten minutes ahead; the 599 to 601 range allows for the clock
        // crossing a second between reads.
        Assert.InRange(NextView() - lNow, 599, 601);

        testScene.StartBehindLicence();
        // A fresh start leaves no next-view time, which NextView reads as 0.
        Assert.Equal(0, NextView());
        testScene.Named<Button>("timing.skip").onClick.Invoke();
        testScene.Wait(0.2f);
        testScene.Named<Button>("dialog.stop").onClick.Invoke();
        Assert.True(Engine.bQuit);
    }

    static long NextView()
    {
        // Reads the file directly, bypassing dbUser; with no row ExecuteScalar gives null, which
        // Convert.ToInt64 turns into 0.
        using (Mono.Data.Sqlite.SqliteConnection c = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + testScene.sDir + "/user2.db"))
        {
            c.Open();
            Mono.Data.Sqlite.SqliteCommand cmd = c.CreateCommand();
            cmd.CommandText = "SELECT time FROM nextview";
            return Convert.ToInt64(cmd.ExecuteScalar());
        }
    }

    [Fact]
    public void ClosingAsksFirstBackKeepsItRunningStopQuits()
    {
        testScene.Start();
        testScene.Wait(0.3f);
        testScene.Named<Toggle>("language.en").isOn = true;
        // The quit is held back: the app keeps running and shows the discontinue dialog in
        // English.
        Application.Quit();
        testScene.Wait(0.2f);
        Assert.False(Engine.bQuit);
        Assert.True(scene.Named("lrDialog").activeSelf);
        Assert.StartsWith("You are discontinuing", testScene.Named<Text>("translator_dialog.txtMessage").text);
        Assert.Equal("Cancel", testScene.Named<Text>("translator_dialog.txtBack").text);
        testScene.Named<Button>("dialog.back").onClick.Invoke();
        testScene.Wait(0.2f);
        Assert.False(scene.Named("lrDialog").activeSelf);
        Assert.False(Engine.bQuit);

        // A second quit asks again rather than quitting, and only the stop button ends the app.
        Application.Quit();
        testScene.Wait(0.2f);
        Assert.False(Engine.bQuit);
        testScene.Named<Button>("dialog.stop").onClick.Invoke();
        Assert.True(Engine.bQuit);
    }
}
