/*
 * Checks single screen parts: the help video player, the volume controls, guide images, tooltips
 * and toggles, the background and safe area on a small landscape screen, and the packaged licence
 * read from the Windows registry. Most tests set a value and wait a moment for the scene to react.
 * They then compare sprites, texts or scales. Tests of saved settings restart the scene and check
 * that the value comes back.
 */
using System;
using Microsoft.Win32;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class partsTests
{
    [Fact]
    public void HelpVideoPlaysPausesStopsAndKeepsItsVolume()
    {
        testScene.StartBehindLicence(6);
        helpPlayer hlp = testScene.Get<helpPlayer>();
        testScene.Named<Toggle>("language.en").isOn = true;
        testScene.Wait(0.2f);
        // Switching to English swaps the help image, the feedback text and the category list.
        Assert.Equal("help1_en", testScene.Named<Image>("translator_help.imgHelp1").sprite.name);
        Assert.Equal("Feedback", testScene.Named<Text>("translator_feedback.txtFeedback").text);
        Assert.Equal(new[] { "Feedback", "Bug", "Idea" }, testScene.Get<EasyFeedback.CategoryDropdown>().sOptions);

        testScene.Named<Button>("helpPlayer.btnPlay").onClick.Invoke();
        testScene.Wait(0.5f);
        Assert.True(hlp.player.isPlaying);
        Assert.Same(hlp.videoClipeEn, hlp.player.clip);
        // While the video plays, the play button is scaled to 0 so it vanishes; pausing freezes
        // the frame and scales the button to 2.
        Assert.Equal(0, hlp.btnPlay.transform.localScale.x);
        testScene.Named<Button>("helpPlayer.btnPause").onClick.Invoke();
        long lFrame = hlp.player.frame;
        testScene.Wait(0.5f);
        Assert.Equal(lFrame, hlp.player.frame);
        Assert.Equal(2, hlp.btnPlay.transform.localScale.x);
        testScene.Named<Button>("helpPlayer.btnPlay").onClick.Invoke();
        testScene.Wait(0.3f);
        Assert.True(hlp.player.frame > lFrame);
        testScene.Named<Button>("helpPlayer.btnStop").onClick.Invoke();
        Assert.False(hlp.player.isPlaying);

        // The help volume starts at 0.7, and a changed value survives a restart.
        Assert.Equal(0.7f, hlp.sldVolume.value);
        hlp.sldVolume.value = 0.25f;
        testScene.Restart();
        testScene.Wait(0.3f);
        Assert.Equal(0.25f, testScene.Get<helpPlayer>().sldVolume.value);
    }

    [Fact]
    public void PlayerVolumeAndMute()
    {
        testScene.StartBehindLicence();
        volume vol = testScene.Get<volume>();
        vol.AudioSlider.value = 0.4f;
        Assert.Equal(0.4f, vol.Audio.volume);
        testScene.Named<Toggle>("volume.tglMute").isOn = true;
        testScene.Wait(0.2f);
        // Muting silences the source, locks the slider and hides its handle; unmuting restores the
        // earlier 0.4.
        Assert.Equal(0, vol.Audio.volume);
        Assert.False(vol.AudioSlider.interactable);
        Assert.False(vol.imgVolumeHandle.enabled);
        Assert.Equal("Äänet pois", testScene.Named<Text>("translator_player.txtTooltipMute").text);
        testScene.Named<Toggle>("volume.tglMute").isOn = false;
        testScene.Wait(0.2f);
        Assert.Equal(0.4f, vol.Audio.volume);
        Assert.True(vol.AudioSlider.interactable);
        testScene.Restart();
        testScene.Wait(0.3f);
        // After a restart the level comes back from globals.iVolume, stored as 400 for 0.4, into
        // the player source and both sliders.
        Assert.Equal(400, globals.iVolume);
        Assert.Equal(0.4f, testScene.Get<vplayer>().aSource.volume);
        Assert.Equal(0.4f, testScene.Get<volume>().AudioSlider.value);
        Assert.Equal(0.4f, testScene.Get<volume>().AudioSliderBig.value);
    }

    [Fact]
    public void GuideImageTooltipsAndToggleVisuals()
    {
        testScene.StartBehindLicence();
        exinstructions exi = testScene.Get<exinstructions>();
        globals.iSelectedVideo = 107;
        testScene.Wait(0.1f);
        // Video 107 shows the sitting guide image, and 201 the standing one.
        Assert.Same(exi.exGuideImage_Sit, exi.imgTarget.sprite);
        globals.iSelectedVideo = 201;
        testScene.Wait(0.1f);
        Assert.Same(exi.exGuideImage_Stand, exi.imgTarget.sprite);

        string[] sControls = { "vplayer.btnPlay", "vplayer.btnStop", "vplayer.btnPause", "vplayer.btnReplay", "translator_player.tglSubtitles", "volume.tglMute", "vplayer.tglFavourites" };
        string[] sTips = { "Play", "Stop", "Pause", "Replay", "Subtitles", "Mute", "Favourites" };
        // Hovering each control shows its own tooltip, and leaving hides it again.
        for (int i = 0; i < 7; i++)
        {
            Assert.False(scene.Named("tooltip" + sTips[i]).activeSelf);
            testScene.Named<hoverEvents>(sControls[i]).onEnter.Invoke();
            Assert.True(scene.Named("tooltip" + sTips[i]).activeSelf);
            testScene.Named<hoverEvents>(sControls[i]).onLeave.Invoke();
            Assert.False(scene.Named("tooltip" + sTips[i]).activeSelf);
        }

        Image imgFav = testScene.Named<Image>("vplayer.imgFavourite");
        Assert.False(imgFav.enabled);
        testScene.Named<Toggle>("vplayer.tglFavourites").isOn = true;
        testScene.Wait(0.1f);
        Assert.True(imgFav.enabled);

        subButtonChanger sbc = testScene.Get<subButtonChanger>();
        // The subButtonChanger sprite switches from its second image to its first once mute is on.
        Assert.Same(sbc.secondImage, sbc.myButton.sprite);
        testScene.Named<Toggle>("volume.tglMute").isOn = true;
        testScene.Wait(0.1f);
        Assert.Same(sbc.firstImage, sbc.myButton.sprite);

        globals.iProgramState = 3;
        testScene.Named<Toggle>("exGroupL2").isOn = true;
        testScene.Wait(0.1f);
        // The chosen group's label turns to red 0, while the unselected labels keep red 1.
        Assert.Equal(0f, testScene.Named<Text>("translator_programs.exGroup2").color.r);
        Assert.Equal(1f, testScene.Named<Text>("translator_programs.exGroup1").color.r);
    }

    [Fact]
    public void BackgroundSafeAreaOrientationAndSmallScreen()
    {
        testScene.Start();
        Screen.width = 1080;
        Screen.height = 700;
        // A 1080 by 700 screen with a safe area 1000 wide gives anchorMax.x of 1000 / 1080, about
        // 0.926, and full height.
        Screen.safeArea = new Rect(0, 0, 1000, 700);
        testScene.Wait(0.2f);
        bg b = testScene.Get<bg>();
        Sprite[] season = { b.imgSource1, b.imgSource1, b.imgSource2, b.imgSource2, b.imgSource2, b.imgSource3,
            b.imgSource3, b.imgSource3, b.imgSource4, b.imgSource4, b.imgSource4, b.imgSource1 };
        // Months map to seasons: December to February use the first image, then three months each
        // for the second, third and fourth.
        Assert.Same(season[DateTime.Now.Month - 1], b.imgBg.sprite);
        safescaler ss = testScene.Get<safescaler>();
        Assert.Equal(1000f / 1080, ss.panel.anchorMax.x, 3);
        Assert.Equal(1f, ss.panel.anchorMax.y);
        Assert.Equal(DeviceOrientation.LandscapeLeft, globals.Orientation);
        // This screen is landscape and counts as small.
        Assert.True(globals.bGuiSmallScreen);

        // On a small screen the big slider and its mute toggle count.
        volume vol = testScene.Get<volume>();
        vol.AudioSliderBig.value = 0.3f;
        // The big slider at 0.3 stores 300, and the big mute silences the audio.
        Assert.Equal(300, globals.iVolume);
        vol.tglMuteBig.isOn = true;
        testScene.Wait(0.1f);
        Assert.Equal(0, vol.Audio.volume);
    }

    [Fact]
    public void PackagedLicenceIsReadFromTheRegistry()
    {
        const string sKey = @"HKEY_CURRENT_USER\SOFTWARE\EXAMPLE VENDOR\EXAMPLE VENDOR";
        // A code stored under regkey is returned by GetPkgLic and copied to the settings code, and
        // the app stays in state 0.
        Registry.SetValue(sKey, "regkey", "PACKAGEDLICENCE00000200001ABCD");
        try
        {
            testScene.Start();
            testScene.Wait(0.3f);
            Assert.Equal("PACKAGEDLICENCE00000200001ABCD", testScene.Get<terms>().GetPkgLic());
            Assert.Equal("PACKAGEDLICENCE00000200001ABCD", globals.sSettingsLicCode);
            Assert.Equal(0, globals.iProgramState);
            Registry.SetValue(sKey, "regkey", "TOOSHORT");
            // A value too short to be a code reads back as empty.
            Assert.Equal("", testScene.Get<terms>().GetPkgLic());
        }
        finally
        {
            // The key tree is removed even when an assertion fails.
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\EXAMPLE VENDOR");
        }
    }
}
