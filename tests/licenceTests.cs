/*
 * Walks the licence flow through its screens: terms acceptance, e-mail and PIN activation against
 * the test server, licence key entry, expiry renewal and store purchases. Tests drive the UI by
 * name. They check globals.iProgramState, the stored licence code and the instruction texts, which
 * stay Finnish until the English toggle is set. Some tests point BREAK_SERVER at an address where
 * nothing answers and restore it in finally, so later tests reach the test server again.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class licenceTests
{
    [Fact]
    public void TermsRefuseAnInvalidKeyAndMustBeAcceptedFirst()
    {
        testScene.Start();
        testScene.Wait(0.3f);
        Button btnAccept = testScene.Named<Button>("license.btnAccept");
        InputField inpKey = testScene.Named<InputField>("license.txtLicKey");
        // The accept button stays disabled until the terms are ticked.
        Assert.False(btnAccept.interactable);
        inpKey.text = "ABCDEFGHIJKLMNOPQRST20000ABCDE";
        // With the terms unticked the licence screen asks for acceptance first, while the settings
        // text already reports the key as invalid.
        Assert.Equal("Sinun on hyväksyttävä kayttöehdot ensin", testScene.Named<Text>("license.txtLicValid").text);
        Assert.Equal("Virheellinen lisenssiavain", testScene.Named<Text>("translator_settings.txtLicValid").text);

        testScene.Named<Toggle>("terms.tglAccept").isOn = true;
        // Ticking the terms does not help while an invalid key is entered: no tick, no validity
        // date and no stored code.
        Assert.False(btnAccept.interactable);
        Assert.False(testScene.Named<Toggle>("license.tglOk").isOn);
        Assert.Equal(default(DateTime), globals.dtLicenceValid);
        Assert.Equal("", globals.sSettingsLicCode);

        // Without a key, ticked terms can be accepted: on to the settings, and the terms are kept.
        inpKey.text = "";
        Assert.True(btnAccept.interactable);
        btnAccept.onClick.Invoke();
        testScene.Wait(0.2f);
        Assert.Equal(2, globals.iProgramState);
        Assert.True(scene.Named("lrSettings").activeSelf);
        // Accepting saves the current terms revision, which later starts use to skip the terms;
        // continuing from settings moves to state 1.
        Assert.Equal(globals.iEulaRev, PlayerPrefs.GetInt("EulaRev"));
        testScene.Named<Button>("settings.continue").onClick.Invoke();
        testScene.Wait(0.2f);
        Assert.Equal(1, globals.iProgramState);
    }

    [Fact]
    public void PrivacyLinkPerLanguageAndOrderOpensTheStore()
    {
        testScene.Start();
        testScene.Wait(0.3f);
        testScene.Named<Button>("terms.privacy").onClick.Invoke();
        testScene.Named<Toggle>("language.en").isOn = true;
        testScene.Named<Button>("terms.privacy").onClick.Invoke();
        // The first link opens in the default Finnish, the second under the English path;
        // lOpenedUrls keeps them in call order.
        Assert.Equal("https://www.vendor.example/tietosuoja-ehdot/", Engine.lOpenedUrls[0]);
        Assert.Equal("https://www.vendor.example/en/tietosuoja-ehdot/", Engine.lOpenedUrls[1]);
        testScene.Named<Button>("terms.order").onClick.Invoke();
        testScene.Wait(0.2f);
        Assert.Equal("https://store.vendor.example", Engine.lOpenedUrls[2]);
        // Ordering opens the store address and a dialog.
        Assert.True(testScene.Get<dialog>().Status());
    }

    [Fact]
    public void ActivationAsksTheServerAndShowsItsRefusal()
    {
        testScene.Server();
        testScene.Start();
        testScene.Wait(0.3f);
        // With the terms revision already saved, the restart skips the terms and lands on
        // activation, state 1.
        PlayerPrefs.SetInt("EulaRev", globals.iEulaRev);
        testScene.Restart();
        testScene.Wait(0.3f);
        Assert.Equal(1, globals.iProgramState);
        Text txt = testScene.Named<Text>("register.txtInstructions");
        Assert.Equal("Aktivoi ohjelma syöttämällä sähköpostiosoitteesi alla olevaan kenttään", txt.text);

        testScene.Named<InputField>("register.inputEmail").text = "first.last@mail";
        // The confirm button appears only for an address that passes the e-mail check.
        Assert.False(scene.Named("register.goButtonEmailConfirm").activeSelf);
        testScene.Named<InputField>("register.inputEmail").text = "first.last@mail.example";
        Assert.True(scene.Named("register.goButtonEmailConfirm").activeSelf);
        Assert.True(testScene.Named<Toggle>("register.tglEmailOk").isOn);

        testScene.Named<Toggle>("language.en").isOn = true;
        testScene.Named<Button>("register.goButtonEmailConfirm").onClick.Invoke();
        // The test server does not link this address, and its answer shows in English.
        Assert.True(testScene.WaitFor(() => scene.Named("register.goInputPin").activeSelf));
        testScene.Wait(0.2f);
        Assert.Equal("The email address has not been linked to the licence", txt.text);

        testScene.Named<InputField>("register.inputPin").text = "1234";
        // Four digits are not yet a PIN; six digits send a request with the address URL-encoded,
        // the PIN and the language chosen.
        Assert.Equal("Enter the personal activation code sent to you via email", txt.text);
        testScene.Named<InputField>("register.inputPin").text = "123456";
        Assert.True(testScene.WaitFor(() => "Incorrect activation code" == txt.text));
        Assert.Contains(testScene.Requests(), s => s.Contains("email=first.last%40mail.example&pin=123456&language=2"));
        // A refused PIN leaves activation in state 1 with no stored code.
        Assert.Equal(1, globals.iProgramState);
        Assert.Equal("", globals.sSettingsLicCode);
    }

    [Fact]
    public void ActivationWithoutAServerSaysSo()
    {
        string sServer = Environment.GetEnvironmentVariable("BREAK_SERVER");
        // Nothing answers on this address, so the confirm request fails and the Finnish
        // no-connection text appears.
        Environment.SetEnvironmentVariable("BREAK_SERVER", "http://127.0.0.1:9");
        try
        {
            testScene.Start();
            testScene.Wait(0.3f);
            register reg = testScene.Get<register>();
            reg.inputEmail.text = "first.last@mail.example";
            reg.ConfirmEmail();
            Assert.True(testScene.WaitFor(() => testScene.Named<Text>("register.txtInstructions").text.StartsWith("Palvelimeen ei saatu yhteyttä")));
        }
        finally
        {
            Environment.SetEnvironmentVariable("BREAK_SERVER", sServer);
        }
    }

    [Fact]
    public void LicenceKeyEntryRefusesAnInvalidKeyAndRightClickPastes()
    {
        testScene.Start();
        testScene.Wait(0.3f);
        globals.iProgramState = 1;
        // Moves activation on to key entry.
        testScene.Get<register>().StateChange(2);
        testScene.Wait(0.2f);
        GUIUtility.systemCopyBuffer = "ABCDEFGHIJKLMNOPQRST20000ABCDE";
        hoverEvents h = testScene.Named<hoverEvents>("register.inputLicCode");
        h.onEnter.Invoke();
        // Mouse button 1 held over the field for one frame pastes the clipboard into it.
        Engine.iMouseDown = 1;
        Engine.Frame();
        h.onLeave.Invoke();
        Assert.Equal("ABCDEFGHIJKLMNOPQRST20000ABCDE", testScene.Named<InputField>("register.inputLicCode").text);
        testScene.Named<Button>("register.confirmLicense").onClick.Invoke();
        // An invalid key is refused with the Finnish message, and no code is stored.
        Assert.Equal("Virheellinen lisenssiavain", testScene.Named<Text>("register.txtInstructions").text);
        Assert.Equal(1, globals.iProgramState);
        Assert.Equal("", globals.sSettingsLicCode);
    }

    [Fact]
    public void AnExpiredLicenceAsksForItsRenewalAndPurchaseIsRefused()
    {
        testScene.Server();
        testScene.StartBehindLicence();
        terms trm = testScene.Get<terms>();
        Text txt = testScene.Named<Text>("terms.txtLicEndMessage");
        // A licence that ended yesterday sends the menu to state 8, which asks the server to
        // refresh; the refusal returns to state 1 with bLicOk false.
        globals.dtLicenceValid = DateTime.Today.AddDays(-1);
        testScene.Named<Button>("menu.programs").onClick.Invoke();
        Assert.Equal(8, globals.iProgramState);
        Assert.Equal("Otetaan yhteys palvelimeen", txt.text);
        Assert.True(testScene.WaitFor(() => 1 == globals.iProgramState));
        Assert.Single(testScene.Requests(), s => s.Contains("register_lic.php?action=refresh"));
        Assert.False(globals.bLicOk);

        string sServer = Environment.GetEnvironmentVariable("BREAK_SERVER");
        Environment.SetEnvironmentVariable("BREAK_SERVER", "http://127.0.0.1:9");
        try
        {
            // With the server unreachable, the renewal shows the no-connection text and stays in
            // state 8.
            testScene.Named<Button>("menu.statistics").onClick.Invoke();
            Assert.True(testScene.WaitFor(() => txt.text.StartsWith("Yhteyttä palvelimeen ei saatu")));
            Assert.Equal(8, globals.iProgramState);
        }
        finally
        {
            Environment.SetEnvironmentVariable("BREAK_SERVER", sServer);
        }

        globals.bBuyDelay = true;
        scene.Named("terms.goButtonBuy").SetActive(false);
        // A purchase the server refuses clears the buy delay, shows status 3 and brings the buy
        // button back.
        trm.PurchaseSucceed("T1");
        Assert.True(testScene.WaitFor(() => !globals.bBuyDelay));
        Assert.Equal("Tilaaminen epäonnistui. Yritä myöhemmin uudestaan(status:3)", txt.text);
        Assert.True(scene.Named("terms.goButtonBuy").activeSelf);

        globals.bBuyDelay = true;
        // A failed purchase clears the delay at once, with no wait.
        trm.PurchaseFailed();
        Assert.False(globals.bBuyDelay);

        globals.iProgramState = 8;
        testScene.Wait(0.2f);
        // Back from state 8 returns to the terms layer.
        testScene.Named<Button>("terms.back").onClick.Invoke();
        testScene.Wait(0.2f);
        Assert.True(scene.Named("lrTerms").activeSelf);
    }

    [Fact]
    public void TheStoreAnswersUnpaid()
    {
        testScene.Server();
        testScene.StartBehindLicence(8);
        iap store = testScene.Get<iap>();
        // StandInStore for the subscription product; while unpaid it gives no valid subscription,
        // and a purchase only clears the delay.
        StandInStore st = new StandInStore("BREAKPROSUB");
        st.Initialize(store);
        Assert.False(globals.bValidSubscription);

        globals.bBuyDelay = true;
        st.Purchase(store);
        Assert.False(globals.bBuyDelay);

        // Paid only by the test's own call: the receipt, then the purchase, go to the licence
        // server, which refuses each.
        Text txt = testScene.Named<Text>("terms.txtLicEndMessage");
        st.bPaid = true;
        st.Initialize(store);
        Assert.True(globals.bValidSubscription);
        Assert.True(testScene.WaitFor(() => txt.text.StartsWith("Tilaaminen")));
        globals.bBuyDelay = true;
        st.Purchase(store);
        Assert.True(testScene.WaitFor(() => txt.text.StartsWith("Tilaaminen")));
        Assert.False(globals.bBuyDelay);
        // The request log counts those two subscribe calls, and the refusals keep the app in state
        // 8.
        Assert.Equal(2, testScene.Requests().Count(s => s.Contains("action=subscribe")));
        Assert.Equal(8, globals.iProgramState);
    }
}
