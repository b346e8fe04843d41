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

        testScene.Named<Toggle>("language.en").isOn = true;
        testScene.Wait(0.5f);
        Assert.Equal("Terms of Use", testScene.Named<Text>("translatorTerms.txtTopic").text);
        Assert.StartsWith("Terms of use 1", testScene.Named<InputField>("translatorTerms.txtTerms1").text);

        testScene.Restart();
        testScene.Wait(0.5f);
        Assert.Equal("Terms of Use", testScene.Named<Text>("translatorTerms.txtTopic").text);
        Assert.Empty(Engine.lExceptions);
    }
}
