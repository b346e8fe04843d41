/*
 * Runs the downloader against the test server and checks what lands in the data directory, the
 * download flags and the play-button progress. ServerWithGroup6 puts group 6's protected files on
 * the server. Tests then click a tile or call doDownload and wait on globals.bDownloadAll or
 * globals.iDownloadStatus. The last two tests restart the scene to check what carries over between
 * runs: the media version sweep and the single logo request.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class downloadTests
{
    static string ServerWithGroup6()
    {
        string sServer = testScene.Server();
        foreach (int i in new[] { 501, 502, 503, 504 })
            File.WriteAllBytes(sServer + "/data/3.4/" + i + ".dat", Enumerable.Repeat((byte)i, 1008).ToArray());
        return sServer;
    }

    [Fact]
    public void ClickingATileFetchesTheGroupsMissingVideosOneByOne()
    {
        ServerWithGroup6();
        testScene.StartBehindLicence(3);
        // The data directory already holds 502, only 10 bytes long.
        File.WriteAllBytes(testScene.sDir + "/502.mp4", new byte[10]);
        testScene.Named<Toggle>("exGroupL6").isOn = true;
        testScene.Named<Button>("exButton1").onClick.Invoke();
        // Clicking the first tile selects 501 and starts the group download; the wait ends when
        // the flag drops.
        Assert.Equal(501, globals.iSelectedVideo);
        Assert.True(globals.bDownloadAll);
        Assert.True(testScene.WaitFor(() => !globals.bDownloadAll));
        foreach (int i in new[] { 501, 503, 504 })
        {
            byte[] data = File.ReadAllBytes(testScene.sDir + "/" + i + ".mp4");
            // Protected server files of 1008 bytes are saved 1000 bytes long.
            Assert.Equal(1000, data.Length);
            Assert.Equal((byte)i, data[0]);
        }
        // The existing 502 is left as it was and not fetched again.
        Assert.Equal(10, new FileInfo(testScene.sDir + "/502.mp4").Length);
        Assert.False(scene.Named("imgDownload1").activeSelf);
        Assert.False(scene.Named("exButton5").activeSelf);
    }

    [Fact]
    public void SwitchingGroupStopsAfterTheCurrentFile()
    {
        ServerWithGroup6();
        testScene.StartBehindLicence(3);
        testScene.Named<Toggle>("exGroupL6").isOn = true;
        testScene.Named<Button>("exButton1").onClick.Invoke();
        // Switching group right after the click lets 501 finish and stops before 502.
        testScene.Named<Toggle>("exGroupL1").isOn = true;
        Assert.True(testScene.WaitFor(() => !globals.bDownloadAll));
        Assert.True(File.Exists(testScene.sDir + "/501.mp4"));
        Assert.False(File.Exists(testScene.sDir + "/502.mp4"));
    }

    [Fact]
    public void AMissingFileEndsWithStatus3AndStopsTheGroup()
    {
        testScene.Server();
        testScene.StartBehindLicence(3);
        testScene.Named<Toggle>("exGroupL9").isOn = true;
        testScene.Named<Button>("exButton1").onClick.Invoke();
        Assert.True(testScene.WaitFor(() => !globals.bDownloadAll));
        // Group 9 has no files on this server, so the first fetch fails with status 3.
        Assert.Equal(3, globals.iDownloadStatus);
        Assert.False(File.Exists(testScene.sDir + "/1401.mp4"));
        // Exactly one request for 1401 shows there is no retry and no move on to the next video.
        Assert.Single(testScene.Requests(), s => s.Contains("/data/3.4/1401"));
    }

    [Fact]
    public void UnprotectedVideosAreSavedWhole()
    {
        string sServer = testScene.Server();
        File.WriteAllBytes(sServer + "/data/3.4/603.mp4", new byte[1008]);
        testScene.StartBehindLicence(3);
        globals.bVideoProtect = false;
        // With protection off the .mp4 is fetched whole, all 1008 bytes; doDownload returns 1 for
        // a started download and 2 once the file is present.
        Assert.Equal(1, testScene.Get<downloader>().doDownload("603"));
        Assert.True(testScene.WaitFor(() => 0 != globals.iDownloadStatus));
        Assert.Equal(1008, new FileInfo(testScene.sDir + "/603.mp4").Length);
        Assert.Equal(2, testScene.Get<downloader>().doDownload("603"));
    }

    [Fact]
    public void ARunningDownloadShowsItsPercentageOnThePlayButton()
    {
        ServerWithGroup6();
        testScene.StartBehindLicence();
        Text txt = testScene.Named<Text>("vplayer.download.txtPercentage");
        testScene.Get<downloader>().doDownload("501");
        Engine.Frame();
        // One frame after the start the button shows 0% and its text; once status reaches 1 the
        // text is hidden and the percentage object is gone.
        Assert.Equal("0%", txt.text);
        Assert.True(scene.Named("vplayer.download.goText").activeSelf);
        Assert.True(testScene.WaitFor(() => 1 == globals.iDownloadStatus));
        Engine.Frame();
        Assert.False(globals.bDownloading);
        Assert.False(scene.Named("vplayer.download.goText").activeSelf);
        Assert.Null(GameObject.Find("vplayer.download.txtPercentage"));
    }

    [Fact]
    public void ANewMediaVersionRemovesOldVideos()
    {
        testScene.Start();
        testScene.Wait(0.3f);
        File.WriteAllBytes(testScene.sDir + "/101.mp4", new byte[10]);
        File.WriteAllBytes(testScene.sDir + "/img_end.jpg", new byte[10]);
        // An older media version stored before the restart makes startup delete cached videos and
        // save the current version; a restart with the same version keeps them.
        PlayerPrefs.SetString("media_version", "040301");
        testScene.Restart();
        testScene.Wait(0.3f);
        Assert.False(File.Exists(testScene.sDir + "/101.mp4"));
        Assert.Equal("040302", PlayerPrefs.GetString("media_version"));
        File.WriteAllBytes(testScene.sDir + "/101.mp4", new byte[10]);
        testScene.Restart();
        testScene.Wait(0.3f);
        Assert.True(File.Exists(testScene.sDir + "/101.mp4"));
    }

    [Fact]
    public void TheLogoIsAskedForOnceAtTheBreakScreen()
    {
        testScene.Server();
        testScene.StartBehindLicence();
        // The first run waits up to 10 seconds for img_end to be marked as fetched; the second run
        // enters state 4 with a valid licence and must not ask for the logo again.
        Assert.True(testScene.WaitFor(() => 1 == PlayerPrefs.GetInt("img_end"), 10));
        testScene.Restart();
        testScene.Wait(0.3f);
        globals.dtLicenceValid = DateTime.Now.AddDays(30);
        testScene.Get<settings>().SetProgramState(4);
        testScene.Wait(2);
        Assert.Single(testScene.Requests(), s => s.Contains("logo.php"));
    }
}
