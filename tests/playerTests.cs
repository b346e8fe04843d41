/*
 * Exercises the video player screen through testScene, which rebuilds the program on a fresh data
 * folder with globals reset. The tests then drive it by calling vplayer methods, setting globals
 * or invoking UI events, and step program time with Wait. They cover playing, pausing, resuming,
 * replaying and the end of a video, opening the player from a program tile, the favourites list
 * and its cap, and fetching a video missing from disk from the local server. Views are counted
 * through dbUser.QueryCount over a window of five seconds on both sides of the test's start time.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class playerTests
{
    [Fact]
    public void VideoPlaysPausesContinuesReplaysAndStops()
    {
        // With no argument, StartBehindLicence puts the program in state 4 with a licence valid
        // for thirty days, the same state the player is expected to return to once a video ends.
        testScene.StartBehindLicence();
        // A file named after the selected number is placed in the data folder, so the player finds
        // it there rather than fetching it from the server as the last test does.
        File.WriteAllBytes(testScene.sDir + "/101.mp4", new byte[1000]);
        globals.iSelectedVideo = 101;
        vplayer vp = testScene.Get<vplayer>();
        VideoPlayer player = vp.player;
        dbUser db = testScene.Get<dbUser>();
        long lNow = globals.GetEpoch();

        // State 1 plays: the view must be recorded at once, the url must end with the selected
        // number and the play button must be hidden.
        vp.SetPlayerState(1);
        testScene.Wait(1);
        Assert.True(player.isPlaying);
        Assert.EndsWith("/101.mp4", player.url);
        Assert.False(vp.btnPlay.gameObject.activeSelf);
        Assert.Equal(1, db.QueryCount(lNow - 5, lNow + 5));

        // State 2 pauses; the frame read right after must not move for a whole second, and
        // resuming with state 1 must go on past it without counting a second view.
        vp.SetPlayerState(2);
        long lFrame = player.frame;
        testScene.Wait(1);
        Assert.Equal(lFrame, player.frame);
        Assert.True(vp.btnPlay.gameObject.activeSelf);
        vp.SetPlayerState(1);
        testScene.Wait(0.5f);
        Assert.True(player.frame > lFrame);
        Assert.Equal(1, db.QueryCount(lNow - 5, lNow + 5));

        // State 3 replays from the start, so the frame drops below the pause frame and a new view
        // is recorded, making two.
        vp.SetPlayerState(3);
        testScene.Wait(0.2f);
        Assert.True(player.frame < lFrame);
        Assert.Equal(2, db.QueryCount(lNow - 5, lNow + 5));

        // Another video selected while paused plays from its start.
        File.WriteAllBytes(testScene.sDir + "/102.mp4", new byte[1000]);
        // The test expects state 1 after a selection change to load the newly selected file rather
        // than resume the paused one: the frame falls below the pause frame and the count rises to
        // three.
        vp.SetPlayerState(2);
        globals.iSelectedVideo = 102;
        vp.SetPlayerState(1);
        testScene.Wait(0.2f);
        Assert.EndsWith("/102.mp4", player.url);
        Assert.True(player.frame < lFrame);
        Assert.Equal(3, db.QueryCount(lNow - 5, lNow + 5));

        // 100 frames: the video ends after 4 seconds and stops.
        testScene.Wait(5);
        // After the end the player is stopped at frame 0, its play button is back and the program
        // state is 4.
        Assert.False(player.isPlaying);
        Assert.Equal(0, player.frame);
        Assert.True(vp.btnPlay.gameObject.activeSelf);
        Assert.Equal(4, globals.iProgramState);
    }

    [Fact]
    public void TilePlayOpensThePlayerAndStopReturnsToThePrograms()
    {
        testScene.StartBehindLicence(3);
        File.WriteAllBytes(testScene.sDir + "/202.mp4", new byte[1000]);
        // Switching group 2 on fills the tiles; entering tile 2 selects video 202 before any
        // click.
        testScene.Named<Toggle>("exGroupL2").isOn = true;
        testScene.Named<hoverEvents>("exButton2").onEnter.Invoke();
        Assert.Equal(202, globals.iSelectedVideo);
        testScene.Wait(0.1f);
        // The favourite button is pressed before play, so the player's favourites toggle must come
        // up already on for 202.
        testScene.Named<Button>("exButton2Fav").onClick.Invoke();
        testScene.Named<Button>("exButton2Play").onClick.Invoke();
        testScene.Wait(0.5f);
        Assert.Equal(7, globals.iProgramState);
        Assert.True(testScene.Get<vplayer>().tglFavourites.isOn);
        Assert.True(scene.Named("lrPlayer").activeSelf);
        Assert.True(testScene.Get<vplayer>().player.isPlaying);
        // Stop leads from state 7 back to state 3 and the programs layer.
        testScene.Named<Button>("vplayer.btnStop").onClick.Invoke();
        testScene.Wait(0.2f);
        Assert.Equal(3, globals.iProgramState);
        Assert.True(scene.Named("lrPrograms").activeSelf);
    }

    [Fact]
    public void FavouritesAreAddedRemovedShownAndKept()
    {
        testScene.StartBehindLicence(3);
        vplayer vp = testScene.Get<vplayer>();
        globals.iSelectedVideo = 101;
        // Adding 101 twice leaves it in the list once: the list checked next holds 101 then 202,
        // with 202 added by switching the toggle on.
        vp.FavouriteAdd();
        vp.FavouriteAdd();
        globals.iSelectedVideo = 202;
        testScene.Named<Toggle>("vplayer.tglFavourites").isOn = true;
        Assert.Equal(new[] { 101, 202 }, new[] { globals.iFavourites[0], globals.iFavourites[1] });
        // Changing the selection and waiting lets the toggle follow the newly selected video, so
        // it must read on for 101.
        globals.iSelectedVideo = 101;
        testScene.Wait(0.2f);
        Assert.True(vp.tglFavourites.isOn);
        // Switching it off removes 101 and moves 202 up to the first slot, leaving a count of one.
        vp.tglFavourites.isOn = false;
        Assert.Equal(1, globals.iFavCount);
        Assert.Equal(202, globals.iFavourites[0]);

        // The favourites view shows one tile, labelled with the name of 202, and hides the second.
        testScene.Named<Button>("programs.favourites").onClick.Invoke();
        testScene.Wait(0.2f);
        Assert.True(scene.Named("exButton1").activeSelf);
        Assert.False(scene.Named("exButton2").activeSelf);
        Assert.Equal("Nyrkkeily", testScene.Named<Text>("ExLabel1").text);

        // The tile's remove button takes it off the view; the list is saved with the settings.
        testScene.Named<hoverEvents>("exButton1").onEnter.Invoke();
        testScene.Wait(0.2f);
        Assert.True(scene.Named("exButton1RmFav").activeInHierarchy);
        Assert.False(scene.Named("exButton1Fav").activeInHierarchy);
        // Invoked directly, the add button of a tile already in the list leaves the count at one,
        // as read after the restart.
        testScene.Named<Button>("exButton1Fav").onClick.Invoke();
        testScene.Wait(0.2f);
        // Restart keeps the data folder, so the favourites must come back from the saved settings.
        testScene.Restart();
        testScene.Wait(0.5f);
        Assert.Equal(1, globals.iFavCount);
        Assert.Equal(202, globals.iFavourites[0]);
        globals.iSelectedVideo = 202;
        testScene.Named<Button>("exButton1RmFav").onClick.Invoke();
        Assert.Equal(0, globals.iFavCount);
    }

    [Fact]
    public void AtMostFiftyFavourites()
    {
        testScene.StartBehindLicence();
        vplayer vp = testScene.Get<vplayer>();
        // Fifty-one adds of distinct numbers: the count stops at fifty and slot 49 still holds 50,
        // so the fifty-first is refused rather than pushing out an older entry.
        for (int i = 1; i <= 51; i++)
        {
            globals.iSelectedVideo = i;
            vp.FavouriteAdd();
        }
        Assert.Equal(50, globals.iFavCount);
        Assert.Equal(50, globals.iFavourites[49]);
    }

    [Fact]
    public void MissingVideoIsFetchedThenPlayed()
    {
        // Server starts the local server once and returns its folder; the file is placed under
        // data/3.4 before the program starts.
        string sServer = testScene.Server();
        File.WriteAllBytes(sServer + "/data/3.4/303.dat", new byte[508]);
        testScene.StartBehindLicence();
        globals.iSelectedVideo = 303;
        testScene.Get<vplayer>().SetPlayerState(1);
        // WaitFor steps frames for up to thirty seconds of program time; the stored file is
        // expected at 500 bytes against the 508 served.
        Assert.True(testScene.WaitFor(() => testScene.Get<vplayer>().player.isPlaying));
        Assert.Equal(500, new FileInfo(testScene.sDir + "/303.mp4").Length);

        globals.iSelectedVideo = 304;
        testScene.Get<vplayer>().SetPlayerState(1);
        // Nothing for 304 exists on the server, so the test waits for download status 3 and
        // expects the player to stay stopped.
        Assert.True(testScene.WaitFor(() => 3 == globals.iDownloadStatus));
        testScene.Wait(0.2f);
        Assert.False(testScene.Get<vplayer>().player.isPlaying);
    }
}
