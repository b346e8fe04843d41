/*
 * Keeps the terms, email confirmation and expired-subscription screens in the language chosen in
 * globals.iSettingsLanguage (1, 2 or 3). Each frame, Update compares the language and
 * globals.bBuyDelay with the values cached from its last run, and rebuilds the texts only when one
 * of them has changed. Each branch loads three terms assets from Resources and sets the text
 * fields it owns directly. It also fills locals that are then written, together with copies of
 * some P fields, into the matching P and L targets. Nothing else calls into this class.
 */
using UnityEngine;
using UnityEngine.UI;

public class translatorTerms : MonoBehaviour
{
    /// <summary>
    /// Most Text fields come in P and L pairs that end up holding the same string, so the text
    /// stays the same whichever member of a pair is on screen.
    /// </summary>
    public Text txtTopic;
    public Text txtBackButton;
    public Text txtTermsHeadlineP;
    public Text txtTermsline1P;
    public Text txtAcceptP;
    public Text txtLickeyP;
    public Text txtAcceptButtonP;

    public Text txtTermsHeadlineL;
    public Text txtTermsline1L;
    public Text txtAcceptL;
    public Text txtAcceptButtonL;

    public Text txtConfirmEmailP;
    public Text txtConfirmEmailL;
    public Text txtConfirmLic;

    public Text txtEmailP;
    public Text txtEmailL;

    /// <summary>
    /// These are three pairs of InputFields, one for each terms asset; both fields of a pair
    /// receive the same asset text.
    /// </summary>
    public InputField txtTerms1;
    public InputField txtTerms2;
    public InputField txtTerms3;
    public InputField txtTerms1P;
    public InputField txtTerms2P;
    public InputField txtTerms3P;

    public Text txtExpiredTitleP;
    public Text txtExpiredTitleL;

    public Text txtExpiredTextP;
    public Text txtExpiredTextL;

    public Text txtExpiredBtnTermsP;
    public Text txtExpiredBtnTermsL;

    public Text txtExpiredBtnPrivacyP;
    public Text txtExpiredBtnPrivacyL;

    public Text txtBtnSubscribeL;
    public Text txtBtnSubscribeP;

    /// <summary>
    /// These cache the last language and buy-delay values that were applied. An int starts at 0 and
    /// a bool starts at false, so the first frame with a language of 1–3 always differs from the
    /// cache and fills every field.
    /// </summary>
    private int iPrevLanguage;
    private bool bPrevBuyDelay;
    // Update is called once per frame
    void Update()
    {
        // The locals start empty. When the language is not 1, 2 or 3, no branch runs, and the
        // shared writes after the branches put empty strings into those targets.
        string sTermsText = "";
        string sConfirmEmailText = "";
        string sExpiredText = "";
        string sExpiredBtnTerms = "";
        string sExpiredBtnPrivacy = "";
        string sBtnSubscribe = "";

        // The buy-delay flag is part of the check because the subscribe button text depends on it.
        // Flipping the flag reruns the whole block, including the asset loads and the clearing of
        // the email fields.
        if (iPrevLanguage != globals.iSettingsLanguage || bPrevBuyDelay != globals.bBuyDelay)
        {
            // The cache is updated before the branches, so the block runs only once per change.
            iPrevLanguage = globals.iSettingsLanguage;
            bPrevBuyDelay = globals.bBuyDelay;

            if (globals.iSettingsLanguage == 1)
            {
                txtTopic.text = "Käyttöehdot";

                // Resources.Load paths are relative to a Resources folder and have no file
                // extension. Each path must name a TextAsset, otherwise the cast or the .text read
                // below fails.
                TextAsset txtAsset1 = (TextAsset)Resources.Load("terms/terms1_fi");
                TextAsset txtAsset2 = (TextAsset)Resources.Load("terms/terms2_fi");
                TextAsset txtAsset3 = (TextAsset)Resources.Load("terms/terms3_fi");

                // Each asset is read once and its text is assigned to both fields of its pair.
                txtTerms1.text = txtAsset1.text;
                txtTerms1P.text = txtAsset1.text;
                txtTerms2.text = txtAsset2.text;
                txtTerms2P.text = txtAsset2.text;
                txtTerms3.text = txtAsset3.text;
                txtTerms3P.text = txtAsset3.text;

                txtTermsHeadlineP.text = "Käyttöehdot";

                sTermsText = "Ohjelman taukoliikkeet on tarkoitettu näyttöpäätetyötä tekeville terveille aikuisille.\n" +
                             "Liikkeet ovat terveydenhuolto-, fysioterapia- ja liikunta-alan ammattilaisten suunnittelemia.\n\n" +
                             "Ohjelman säännöllinen käyttö parantaa hyvinvointiasi ja vähentää niskahartiaseudun, alaselän ja hiirikäden oireiluja. " +
                             "Vältä kuitenkin kipua aiheuttavia liikkeitä.";

                txtAcceptP.text = "Olen lukenut käyttöehdot ja hyväksyn ne";
                txtLickeyP.text = "Lisenssiavain";
                txtAcceptButtonP.text = "HYVÄKSYN";
                txtBackButton.text = "TAKAISIN";

                sConfirmEmailText = "VAHVISTA SÄHKÖPOSTIOSOITE";
                txtConfirmLic.text = "VAHVISTA";
                sExpiredText = "Palvelun nimi: BREAK PRO Taukoliikuntaohjelma. Palvelu ehkäisee istumisen haittoja terveydelle ja parantaa käyttäjän hyvinvointia. " +
                         "Se muistuttaa käyttäjää tauoista ja ohjaa laadukasta taukoliikuntaa videoilla.\n\n" +
                         "Tilauksen kesto on 1 kuukausi. Tilauksen hinta on 1,99 €.\n" +
                         "Maksu veloitetaan maksun vahvistuksen yhteydessä.\n\n" +
                         "Tilaus uusitaan automaattisesti ellei sitä peruuteta vähintään 24 tuntia ennen kuluvan tilausjakson päättymistä.\n\n" +
                         "Tililtä veloitetaan uusintatilauksesta 24 tunnin sisällä ennen kuluvan tilausjakson päättymistä. " +
                         "Käyttäjä voi hallita tilauksia ja uusintatilaus voidaan kytkeä pois päältä menemällä käyttäjän Tilin Asetuksiin oston jälkeen.";

                sExpiredBtnTerms = "Toimitusehdot";
                sExpiredBtnPrivacy = "Tietosuojakäytäntö";
                // For example, with bBuyDelay true the button reads the wait word. When the flag
                // later turns false, the check at the top fails, this branch runs again and the
                // button switches to the subscribe word.
                if (globals.bBuyDelay)
                    sBtnSubscribe = "ODOTA";
                else
                    sBtnSubscribe = "TILAA"; 
            }
            // These are independent ifs rather than else-ifs. The language value does not change
            // during the frame, so at most one branch runs.
            if (globals.iSettingsLanguage == 2)
            {
                TextAsset txtAsset1 = (TextAsset)Resources.Load("terms/terms1_en");
                TextAsset txtAsset2 = (TextAsset)Resources.Load("terms/terms2_en");
                TextAsset txtAsset3 = (TextAsset)Resources.Load("terms/terms3_en");

                txtTerms1.text = txtAsset1.text;
                txtTerms1P.text = txtAsset1.text;
                txtTerms2.text = txtAsset2.text;
                txtTerms2P.text = txtAsset2.text;
                txtTerms3.text = txtAsset3.text;
                txtTerms3P.text = txtAsset3.text;

                // In this branch the asset loads come first and the headings second. The order
                // does not matter here, because the branches write to different fields than the
                // shared code below.
                txtTopic.text = "Terms of Use";
                txtTermsHeadlineP.text = "Terms of Use";
                sTermsText = "The exercises in the Break Exercise program are intended for healthy adults working at computer terminals. " +
                             "The exercises are designed by health care, physiotherapy and fitness industry professionals.\n\n" +
                             "Regular use of the program will improve your well-being and reduce pain in your neck and shoulders, lower back and mouse hand. However, do not do any exercises that cause pain.";
                             
                        

                txtAcceptP.text = "I have read the Terms of Use and accept them";
                txtLickeyP.text = "License key";
                txtAcceptButtonP.text = "I accept";
                txtBackButton.text = "Back";

                sConfirmEmailText = "CONFIRM EMAIL ADDRESS";
                txtConfirmLic.text = "CONFIRM";
                sExpiredText = "The title of the service is BREAK PRO Break Exercise Program. " +
                          "The service prevents the harmful effects of sedentary way of life and improves wellbeing of the user. " +
                          "It reminds the user of breaks and guides high quality break exercise by videos. \n\n" +
                          "The length of the subscription is 1 month. Price of subscription 1,99 €. Payment will be charged at confirmation of purchase." +
                          "Subscription automatically renews unless auto-renew is turned off at least 24-hours before the end of the current period.\n\n" +
                          "Account will be charged for renewal within 24-hours prior to the end of the current period.\n" +
                          "Subscriptions may be managed by the user and auto-renewal may be turned off by going to the user's Account Settings after purchase.\n";
                            

                sExpiredBtnTerms = "Terms of use";
                sExpiredBtnPrivacy = "Privacy policy";
                // This is the same buy-delay choice as in the other branches, with this language's
                // words.
                if (globals.bBuyDelay)
                    sBtnSubscribe = "WAIT";
                else
                    sBtnSubscribe = "SUBSCRIBE";
            }
            if (globals.iSettingsLanguage == 3)
            {
                TextAsset txtAsset1 = (TextAsset)Resources.Load("terms/terms1_se");
                TextAsset txtAsset2 = (TextAsset)Resources.Load("terms/terms2_se");
                TextAsset txtAsset3 = (TextAsset)Resources.Load("terms/terms3_se");

                txtTerms1.text = txtAsset1.text;
                txtTerms1P.text = txtAsset1.text;
                txtTerms2.text = txtAsset2.text;
                txtTerms2P.text = txtAsset2.text;
                txtTerms3.text = txtAsset3.text;
                txtTerms3P.text = txtAsset3.text;

                txtTopic.text = "Användarvillkor";
                txtTermsHeadlineP.text = "Användarvillkor";
                sTermsText = "Pausrörelserna i programmet är avsedda för friska vuxna personer som arbetar vid en dator. " +
                             "Rörelserna har tagits fram av personer inom hälsovårds-, fysioterapi- och idrottssektorn.\n\n" +
                             "Genom att använda programmet regelbundet förbättrar du din hälsa och minskar risken för problem i nacke och skuldra, " +
                             "nedre delen av ryggen och handen. Undvik dock rörelser som orsakar smärta.";

                txtAcceptP.text = "Jag har läst och godkänner användarvillkoren";
                txtLickeyP.text = "Licensnyckel";
                txtAcceptButtonP.text = "Jag godkänner";
                txtBackButton.text = "Tillbaka";

                sConfirmEmailText = "BEKRÄFTA E-POSTADRESS";
                txtConfirmLic.text = "BEKRÄFTA";
                sExpiredText = "The title of the service is BREAK PRO Break Exercise Program. " +
                          "The service prevents the harmful effects of sedentary way of life and improves wellbeing of the user. " +
                          "It reminds the user of breaks and guides high quality break exercise by videos. \n\n" +
                          "The length of the subscription is 1 month. Price of subscription 1,99 €. Payment will be charged at confirmation of purchase." +
                          "Subscription automatically renews unless auto-renew is turned off at least 24-hours before the end of the current period.\n\n" +
                          "Account will be charged for renewal within 24-hours prior to the end of the current period.\n" +
                          "Subscriptions may be managed by the user and auto-renewal may be turned off by going to the user's Account Settings after purchase.\n";

                sExpiredBtnTerms = "Terms of use";
                sExpiredBtnPrivacy = "Privacy policy";
                if (globals.bBuyDelay)
                    sBtnSubscribe = "WAIT";
                else
                    sBtnSubscribe = "SUBSCRIBE";
            }

            // The L headline, accept text and accept button copy their P counterparts, so these
            // lines must stay after the branches. For a language outside 1–3 they copy whatever
            // the P fields held before.
            txtTermsHeadlineL.text = txtTermsHeadlineP.text;
            txtTermsline1L.text = sTermsText;
            txtTermsline1P.text = sTermsText;
            txtAcceptL.text = txtAcceptP.text;
            txtAcceptButtonL.text = txtAcceptButtonP.text;

            txtConfirmEmailP.text = sConfirmEmailText;
            txtConfirmEmailL.text = sConfirmEmailText;
            // Both email fields are cleared on every run of this block, so a change of language or
            // buy-delay state discards anything typed into them.
            txtEmailP.text = "";
            txtEmailL.text = "";

            // The expired-screen text and its three button labels are written identically to the P
            // and L targets.
            txtExpiredTextP.text = sExpiredText;
            txtExpiredTextL.text = sExpiredText;
            txtExpiredBtnTermsP.text = sExpiredBtnTerms;
            txtExpiredBtnTermsL.text = sExpiredBtnTerms;
            txtExpiredBtnPrivacyP.text = sExpiredBtnPrivacy;
            txtExpiredBtnPrivacyL.text = sExpiredBtnPrivacy;
            txtBtnSubscribeL.text = sBtnSubscribe;
            txtBtnSubscribeP.text = sBtnSubscribe;
        }
    }
}
