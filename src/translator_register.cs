/*
 * Sets the activation screen's title, back button and two confirm labels in Finnish, English or
 * Swedish whenever the global language code changes, checking for a change every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class translator_register : MonoBehaviour {

    public Text txtTopic;

    public Text txtBackButton;
    public Text txtConfirmEmail;
    public Text txtConfirmLic;
    /// <summary>
    /// Starts at 999, a code no branch handles, so the first Update call always sees a difference
    /// and writes the labels.
    /// </summary>
    int iSettingsLanguagePrev=999;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	    if( iSettingsLanguagePrev == globals.iSettingsLanguage ){
		return;
	    }
	    // Recorded before the branches run, so an unhandled code is also stored and skipped on
	    // later frames.
	    iSettingsLanguagePrev=globals.iSettingsLanguage;
	    if( 1 == globals.iSettingsLanguage ){
		txtTopic.text="Aktivointi";
		txtBackButton.text="TAKAISIN";
		txtConfirmEmail.text="VAHVISTA SÄHKÖPOSTIOSOITE";
		txtConfirmLic.text="VAHVISTA";
		
	    }
	    if( 2 == globals.iSettingsLanguage ){
		txtTopic.text="Activation";
		txtBackButton.text="Back";
		txtConfirmEmail.text="CONFIRM EMAIL ADDRESS";
		txtConfirmLic.text="CONFIRM";
	    }
	    if( 3 == globals.iSettingsLanguage ){
		txtTopic.text="Aktivering";
		txtConfirmEmail.text="BEKRÄFTA E-POSTADRESS";
		txtBackButton.text="Tillbaka";
		txtConfirmLic.text="BEKRÄFTA";
	    }
	}
}
