/*
 * Checks the programs screen: for each of the fifteen groups, which tiles show, their labels from
 * globals.sNames, the download icons and the extra download-all tile. It then checks how hovering
 * selects a video and what comes back after a restart. Group toggles, hover events and buttons are
 * driven directly, with Wait stepping frames between them.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class programsTests
{
    [Fact]
    public void EachGroupShowsItsTilesWithNamesAndTheDownloadAllTileWhileAVideoIsMissing()
    {
        testScene.StartBehindLicence(3);
        exloader ex = testScene.Get<exloader>();
        for (int iGroup = 1; iGroup <= 15; iGroup++)
        {
            testScene.Named<Toggle>("exGroupL" + iGroup).isOn = true;
            testScene.Wait(0.1f);
            // A group's videos are counted from sub-position 1 up to the first that yields 1999,
            // or up to 50; group 6 with its four videos gives 4, so tile 5 is the download-all
            // tile and tile 6 is hidden.
            int iCount = Enumerable.Range(1, 50).TakeWhile(i => 1999 != ex.GetExNumberSub(iGroup, i)).Count();
            for (int i = 1; i <= iCount; i++)
            {
                Assert.True(scene.Named("exButton" + i).activeSelf);
                Assert.Equal(globals.sNames[ex.GetExNumberSub(iGroup, i)], testScene.Named<Text>("ExLabel" + i).text);
                // Nothing is on disk yet, so every tile must carry its download icon.
                Assert.True(scene.Named("imgDownload" + i).activeSelf);
            }
            Assert.True(scene.Named("exButton" + (iCount + 1)).activeSelf);
            Assert.Equal("Lataa kaikki", testScene.Named<Text>("ExLabel" + (iCount + 1)).text);
            Assert.False(scene.Named("exButton" + (iCount + 2)).activeSelf);
        }

        // Group 6 with its four videos on disk: no download icons and no download-all tile.
        foreach (int i in new[] { 501, 502, 503, 504 })
            File.WriteAllBytes(testScene.sDir + "/" + i + ".mp4", new byte[10]);
        // The P toggle of group 6 also switches its L toggle on, as the next assertion checks.
        testScene.Named<Toggle>("exGroupP6").isOn = true;
        testScene.Wait(0.1f);
        Assert.True(testScene.Named<Toggle>("exGroupL6").isOn);
        Assert.False(scene.Named("imgDownload1").activeSelf);
        Assert.False(scene.Named("exButton5").activeSelf);
        Assert.Empty(Engine.lExceptions);
    }

    [Fact]
    public void HoverShowsThePlayButtonAndTheLastGroupAndSelectionComeBack()
    {
        testScene.StartBehindLicence(3);
        testScene.Named<Toggle>("exGroupL3").isOn = true;
        // Entering tile 4 in group 3 selects 304 and shows only that tile's play button; leaving
        // hides it again.
        testScene.Named<hoverEvents>("exButton4").onEnter.Invoke();
        testScene.Wait(0.2f);
        Assert.True(scene.Named("exButton4Play").activeSelf);
        Assert.False(scene.Named("exButton3Play").activeSelf);
        Assert.Equal(304, globals.iSelectedVideo);
        testScene.Named<hoverEvents>("exButton4").onLeave.Invoke();
        Assert.False(scene.Named("exButton4Play").activeSelf);

        // The download-all tile has no play button but a hover border.
        testScene.Named<hoverEvents>("exButton10").onEnter.Invoke();
        Assert.False(scene.Named("exButton10Play").activeSelf);
        Assert.True(scene.Named("imgHoverBorder10").activeSelf);

        testScene.Named<hoverEvents>("exButton4").onEnter.Invoke();
        // The selection made by this hover must come back after Restart, together with group 3 and
        // the tile's play button.
        testScene.Restart();
        testScene.Wait(0.5f);
        Assert.True(testScene.Named<Toggle>("exGroupL3").isOn);
        Assert.Equal(3, testScene.Get<exloader>().iSelectedGroup);
        Assert.Equal(304, globals.iSelectedVideo);
        Assert.True(scene.Named("exButton4Play").activeSelf);
    }
}
