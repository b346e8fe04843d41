/*
 * Checks the first start and the host's command interface. The terms screen comes first, in the
 * last chosen language, which must survive Restart. host.Command is driven with click, type, hover
 * and show, and its console output is captured into a StringWriter and searched afterwards.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class startTests
{
    [Fact]
    public void FirstStartShowsTheTermsInTheSavedLanguage()
    {
        testScene.Start();
        testScene.Wait(0.5f);
        Assert.Equal(0, globals.iProgramState);
        Assert.True(scene.Named("lrTerms").activeSelf);
        Assert.False(scene.Named("lrPlayer").activeSelf);
        Assert.Equal("Käyttöehdot", testScene.Named<Text>("translatorTerms.txtTopic").text);

        // Choosing English relabels the terms at once, and the choice must still hold after
        // Restart.
        testScene.Named<Toggle>("language.en").isOn = true;
        testScene.Wait(0.5f);
        Assert.Equal("Terms of Use", testScene.Named<Text>("translatorTerms.txtTopic").text);
        Assert.StartsWith("Terms of use 1", testScene.Named<InputField>("translatorTerms.txtTerms1").text);

        testScene.Restart();
        testScene.Wait(0.5f);
        Assert.Equal("Terms of Use", testScene.Named<Text>("translatorTerms.txtTopic").text);
        Assert.Empty(Engine.lExceptions);
    }

    [Fact]
    public void TheHostRefusesWhatTheScreenRefusesShowsWhatIsSeenAndRunsOnAfterAFault()
    {
        testScene.StartBehindLicence(2);
        StringWriter sw = new StringWriter();
        TextWriter twOut = Console.Out;
        // Console output is redirected so the host's messages can be searched; the finally block
        // restores it even if a command throws.
        Console.SetOut(sw);
        try
        {
            // Own time 1 is the only one on, so the host reports it disabled and
            // iSettingsTimingOwn stays 1.
            host.Command("click settings.tglOwnTime1");
            host.Command("click language.fi");
            host.Command("click menu.statistics");
            // The date typed here is not in a form the search accepts: the click still returns
            // true and a FormatException is the last one recorded.
            host.Command("type statistics.txtBegin 2026-12-04");
            Assert.True(host.Command("click statistics.search"));
            host.Command("hover statistics.search");
            host.Command("click menu.help");
            // show prints what is visible, including sprite names in angle brackets, slider values
            // and dropdown options.
            host.Command("show");
        }
        finally
        {
            Console.SetOut(twOut);
        }
        string s = sw.ToString();
        Assert.Contains("disabled: settings.tglOwnTime1", s);
        Assert.Equal(1, globals.iSettingsTimingOwn);
        Assert.True(testScene.Named<Toggle>("language.fi").isOn);
        Assert.IsType<FormatException>(Engine.lExceptions.Last());
        Assert.Contains("takes no pointer: statistics.search", s);
        Assert.Contains("translator_help.imgHelp1 <help1_fi>", s);
        Assert.Contains("helpPlayer.sldVolume = 0.7", s);
        Assert.Contains(": Matala, Normaali, Korkea", s);
    }
}
