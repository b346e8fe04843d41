/*
 * Relabels the exercise-group list and its two tabs in Finnish, English or Swedish, depending on
 * the global language code that Update reads each frame. Codes 1, 2 and 3 pick the texts. Any
 * other code leaves the labels as they are, apart from the copy into the P tabs at the end.
 */
using UnityEngine;
using UnityEngine.UI;

public class translator_programs2 : MonoBehaviour {
	
	public Text exGroup1;
	public Text exGroup2;	
	public Text exGroup3;
	public Text exGroup4;	
	public Text exGroup5;	
	public Text exGroup6;
	public Text exGroup7;
	public Text exGroup8;
	public Text exGroup9;
	public Text exGroup10;
	public Text exGroup11;
	public Text exGroup12;
	public Text tabGroups;
	public Text tabFavourites;
	public Text tabGroupsP;
	public Text tabFavouritesP;
	/// <summary>
	/// Compared with the global setting at the start of Update. While the two are equal the frame
	/// ends before any label is written.
	/// </summary>
	int iPrevLanguage=0;
	void Update(){
	    if( iPrevLanguage==globals.iSettingsLanguage ){
		return;
	    }
	    if( 1 == globals.iSettingsLanguage ){
		tabGroups.text="LIIKEOSIOT";
		tabFavourites.text="SUOSIKIT";
		exGroup1.text="Niskahartiaseutu";
		exGroup2.text="Ylävartalo";
		exGroup3.text="Alaselkä";
		exGroup4.text="Kyynärvarret";
		exGroup5.text="Koko keho";
		exGroup6.text="Silmät";
		exGroup7.text="Sport";
		exGroup8.text="Pilates";
		exGroup9.text="Keppi";
		exGroup10.text="Kuminauha";
		exGroup11.text="Aivot";
		exGroup12.text="Ergonomia";
	    }
	    if( 2 == globals.iSettingsLanguage ){
		tabGroups.text="GROUPS";
		tabFavourites.text="FAVOURITES";
		exGroup1.text="Neck and shoulder";
		exGroup2.text="Upper body";
		exGroup3.text="Lower back";
		exGroup4.text="Forearms";
		exGroup5.text="Full body";
		exGroup6.text="Eyes";
		exGroup7.text="Sport";
		exGroup8.text="Pilates";
		exGroup9.text="Stick";
		exGroup10.text="Resistance band";
		exGroup11.text="Brain";
		exGroup12.text="Ergonomics";
	    }
	    if( 3 == globals.iSettingsLanguage ){
		tabGroups.text="PROGRAM";
		tabFavourites.text="FAVORITER";
		exGroup1.text="Nacke";
		exGroup2.text="Överkropp";
		exGroup3.text="Ryggslut";
		exGroup4.text="Underarmar";
		exGroup5.text="Hela kroppen";
		exGroup6.text="Ögon";
		exGroup7.text="Sport";
		exGroup8.text="Pilates";
		exGroup9.text="Käpp";
		exGroup10.text="Gummiband";
		exGroup11.text="Hjärna";
		exGroup12.text="Ergonomi";
	    }
	    // The P tabs mirror whatever the main tabs hold after the branches above, so this copy has
	    // to come after them. With an unknown code the P tabs receive the previous text.
	    tabGroupsP.text=tabGroups.text;
	    tabFavouritesP.text=tabFavourites.text;
	}
}
