/*
 * Checks the settings screen. Every setting written through toggles, input fields or directly on
 * globals must be saved and read back after Restart, which keeps the data folder but resets
 * globals. The tests also cover how own times are validated and kept, how a licence key entered in
 * settings is checked, which screen the program opens on, and that a language choice relabels
 * every screen.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class settingsTests
{
    /// <summary>
    /// Sets a named toggle; changing isOn raises the toggle's change handlers, as a click would.
    /// </summary>
    static void Set(string sName, bool bOn) { testScene.Named<Toggle>(sName).isOn = bOn; }

    [Fact]
    public void EverySettingIsSavedAndLoadedAgain()
    {
        testScene.Start();
        testScene.Wait(0.5f);
        // iFirstTime is 1 on a fresh data folder and 0 after a restart on the same one.
        Assert.Equal(1, globals.iFirstTime);
        // Own timing on, with own time 3 on and own time 1 off: the test expects iSettingsTiming
        // 99999 and iSettingsTimingOwn 4.
        Set("settings.tglTimingOwn", true);
        Set("settings.tglOwnTime3", true);
        Set("settings.tglOwnTime1", false);
        testScene.Named<InputField>("settings.txtOwnTime3").text = "13.45";
        testScene.Named<InputField>("settings.txtTimingBegin").text = "7:30";
        Set("settings.tglDaySun", true);
        Set("settings.tglDayMo", false);
        Set("settings.tglGroup2", false);
        Set("settings.tglRandomFavourites", true);
        Set("language.se", true);
        // Volume and random position are set on globals directly, so bSettingsNeedSave is raised
        // for them to be written.
        globals.iVolume = 250;
        globals.iRandomPos = 2;
        globals.bSettingsNeedSave = true;
        testScene.Wait(0.5f);
        Assert.Equal(99999, globals.iSettingsTiming);
        Assert.Equal(4, globals.iSettingsTimingOwn);
        Assert.Equal("13.45", globals.sSettingsOwnTime3);

        testScene.Restart();
        testScene.Wait(0.5f);
        Assert.Equal(0, globals.iFirstTime);
        Assert.Equal(99999, globals.iSettingsTiming);
        Assert.True(testScene.Named<Toggle>("settings.tglTimingOwn").isOn);
        // The 60 toggle must come back off, since the timing is own times.
        Assert.False(testScene.Named<Toggle>("settings.tglTiming60").isOn);
        Assert.Equal(4, globals.iSettingsTimingOwn);
        Assert.Equal("13.45", globals.sSettingsOwnTime3);
        Assert.Equal("13.45", testScene.Named<InputField>("settings.txtOwnTime3").text);
        Assert.Equal("7:30", globals.sSettingsTimingBegin);
        // Ticking Sunday and clearing Monday must give the mask 2+4+8+16+64, which is 94.
        Assert.Equal(2 + 4 + 8 + 16 + 64, globals.iSettingsDayMask);
        // 0x7FFF has fifteen bits set; clearing group 2 removes the bit of value 2, giving 32765.
        Assert.Equal(0x7FFF & ~2, globals.iRandomGroups);
        // With random favourites on, iRandomSettings reads 1 and the random groups toggle is off.
        Assert.Equal(1, globals.iRandomSettings);
        Assert.False(testScene.Named<Toggle>("settings.tglRandomGroups").isOn);
        // Swedish is stored as language 3.
        Assert.Equal(3, globals.iSettingsLanguage);
        Assert.Equal(250, globals.iVolume);
        Assert.Equal(2, globals.iRandomPos);
        Assert.Empty(Engine.lExceptions);
    }

    [Fact]
    public void OwnTimesAreValidatedAndOneOwnTimeStaysOn()
    {
        testScene.Start();
        testScene.Wait(0.5f);
        testScene.Get<terms>().AcceptTerms();
        testScene.Wait(0.2f);
        InputField inp = testScene.Named<InputField>("settings.txtOwnTime2");
        // "25.00" is refused: the field's normal colour turns to a red component of 248/255, and
        // globals keeps the earlier "10:00".
        inp.text = "25.00";
        testScene.Wait(0.2f);
        Assert.Equal(248 / 255f, inp.colors.normalColor.r, 3);
        // A refused time is neither taken nor saved when another setting changes.
        Set("settings.tglDaySat", true);
        testScene.Wait(0.2f);
        Assert.Equal("10:00", globals.sSettingsOwnTime2);
        Assert.Equal("10:00", PlayerPrefs.GetString("OwnTimes").Split(';')[1]);
        // "9.5" is refused as well, while "09.05" is taken and the field's red component goes back
        // to 1.
        inp.text = "9.5";
        testScene.Wait(0.2f);
        Assert.Equal("10:00", globals.sSettingsOwnTime2);
        inp.text = "09.05";
        testScene.Wait(0.2f);
        Assert.Equal(1f, inp.colors.normalColor.r, 3);
        Assert.Equal("09.05", globals.sSettingsOwnTime2);

        // The last own time on cannot be switched off; a second one frees both.
        testScene.Named<Button>("settings.ownTimes").onClick.Invoke();
        Assert.Equal(99999, globals.iSettingsTiming);
        Toggle tgl1 = testScene.Named<Toggle>("settings.tglOwnTime1");
        Assert.False(tgl1.interactable);
        Set("settings.tglOwnTime2", true);
        testScene.Wait(0.2f);
        Assert.True(tgl1.interactable);
    }

    [Fact]
    public void LicenceKeyInSettingsIsChecked()
    {
        testScene.Start();
        testScene.Wait(0.5f);
        // Thirty characters that the check refuses: the OK toggle stays off, no code is stored,
        // and the message is shown in Finnish and then in English after the language is switched.
        testScene.Named<InputField>("settings.txtLicKey").text = "ABCDEFGHIJKLMNOPQRST20000ABCDE";
        testScene.Wait(0.2f);
        Assert.False(testScene.Named<Toggle>("license.tglOkSettings").isOn);
        Assert.Equal("", globals.sSettingsLicCode);
        Assert.Equal("Virheellinen lisenssiavain", testScene.Named<Text>("translator_settings.txtLicValid").text);
        Set("language.en", true);
        testScene.Wait(0.2f);
        Assert.Equal("Invalid license key", testScene.Named<Text>("translator_settings.txtLicValid").text);
    }

    [Fact]
    public void FirstScreenFollowsTheAcceptedTermsAndScreensNeedALicence()
    {
        testScene.Start();
        testScene.Wait(0.5f);
        Assert.Equal(0, globals.iProgramState);
        // Storing EulaRev equal to globals.iEulaRev marks the terms as accepted, so after Restart
        // the program opens on state 1 with the register layer.
        PlayerPrefs.SetInt("EulaRev", globals.iEulaRev);
        testScene.Restart();
        testScene.Wait(0.5f);
        Assert.Equal(1, globals.iProgramState);
        Assert.True(scene.Named("lrRegister").activeSelf);

        // Without a licence the menu leads back to the activation.
        testScene.Get<settings>().SetProgramState(3);
        Assert.Equal(1, globals.iProgramState);

        // Behind the check, each state shows its own layer only.
        globals.dtLicenceValid = DateTime.Now.AddDays(1);
        testScene.Get<settings>().SetProgramState(5);
        testScene.Wait(0.2f);
        Assert.True(scene.Named("lrStatistics").activeSelf);
        Assert.False(scene.Named("lrRegister").activeSelf);
        Assert.False(scene.Named("lrPrograms").activeSelf);
    }

    [Fact]
    public void ALanguageRelabelsEveryScreen()
    {
        testScene.Start();
        testScene.Wait(0.5f);
        // After Swedish is chosen, the test reads one label from each translator, the feedback
        // dropdown options and a video name in globals.sNames, and expects the help image sprite
        // to become help1_se.
        Set("language.se", true);
        testScene.Wait(0.5f);
        Assert.Equal("Program", testScene.Named<Text>("translatorMenu.txtPrograms").text);
        Assert.Equal("Användarvillkor 1 (placeholder)\n", testScene.Named<InputField>("translatorTerms.txtTerms1").text);
        Assert.Equal("Aktivering", testScene.Named<Text>("translator_register.txtTopic").text);
        Assert.Equal("Egna tider", testScene.Named<Text>("translator_settings.txtTimingOwn").text);
        Assert.Equal("Ögon", testScene.Named<Text>("translator_programs.exGroup6").text);
        Assert.Equal("STARTA VIDEON", testScene.Named<Text>("exButtonPlayLabel1").text);
        Assert.Equal("BÖRJA DIREKT", testScene.Named<Text>("translatorTiming.txtStartNow").text);
        Assert.Equal("Spela upp", testScene.Named<Text>("translator_player.txtTooltipPlay").text);
        Assert.Equal("Sök", testScene.Named<Text>("translator_statistics.txtSearchButton").text);
        Assert.StartsWith("Välj med vilka", testScene.Named<Text>("translator_help.txtHelp1").text);
        Assert.Equal("help1_se", testScene.Named<Image>("translator_help.imgHelp1").sprite.name);
        Assert.Equal("Respons", testScene.Named<Text>("translator_feedback.txtFeedback").text);
        Assert.Equal(new[] { "Låg", "Normal", "Hög" }, testScene.Get<EasyFeedback.PriorityDropdown>().sOptions);
        Assert.Equal("Avsluta", testScene.Named<Text>("translator_dialog.txtForward").text);
        Assert.Equal("Axelrullning", globals.sNames[101]);
    }
}
