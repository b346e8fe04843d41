/*
 * Translates the statistics screen into Finnish, English or Swedish based on
 * globals.iSettingsLanguage. This covers the column titles, the time-range buttons (7 days, 30
 * days, 6 months, 12 months), the date-range captions, the search button and the personal, company
 * and users captions. Update does all the work, and any code other than 1 to 3 leaves the texts
 * unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class translator_statistics : MonoBehaviour {

    public Text txtTitleDays;	    
    public Text txtTitleExCount;
    public Text txtTitleAvg;
    public Text txtScaleCap;
    public Text txtScale7d;
    public Text txtScale30d;
    public Text txtScale6m;
    public Text txtScale12m;
    public Text txtSearchButton;

    public Text txtCaptionBegin;
    public Text txtCaptionEnd;

    public Text txtHrCaptionPersonal;
    public Text txtHrCaptionCompany;
    public Text txtHrCaptionUsers;

    /// <summary>
    /// Compared with the global setting at the start of Update. While the two are equal the frame
    /// ends before any text is written.
    /// </summary>
    int iPrevLanguage=0;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	    
	    if( iPrevLanguage==globals.iSettingsLanguage ){
		return;
	    }
	    // Each branch sets the same fourteen Text fields. A field added to the class must be
	    // filled in all three branches, or it keeps its designer text in the language that misses
	    // it.
	    if( 1 == globals.iSettingsLanguage ){
		txtScaleCap.text="Aikaväli";
		txtTitleDays.text="Päiviä";
		txtTitleExCount.text="Yhteensä";
		txtTitleAvg.text="Keskiarvo";
		txtScale7d.text="7 pv";
		txtScale30d.text="30 pv";
		txtScale6m.text="6 kk";
		txtScale12m.text="12 kk";
		txtSearchButton.text="Hae";
		txtCaptionBegin.text="Mistä";
		txtCaptionEnd.text="Mihin";

		txtHrCaptionPersonal.text="Oma";
		txtHrCaptionCompany.text="Koko yritys";
		txtHrCaptionUsers.text="Käyttäjiä";

	    }
	    if( 2 == globals.iSettingsLanguage ){
		txtScaleCap.text="Time frame";
		txtTitleDays.text="Days";
		txtTitleExCount.text="Total";
		txtTitleAvg.text="Average";
		txtScale7d.text="7 Days";
		txtScale30d.text="30 Days";
		txtScale6m.text="6 Months";
		txtScale12m.text="12 Months";
		txtSearchButton.text="Search";
		txtCaptionBegin.text="From";
		txtCaptionEnd.text="To";

		txtHrCaptionPersonal.text="Personal";
		txtHrCaptionCompany.text="Our company";
		txtHrCaptionUsers.text="Users";

	    }
	    if( 3 == globals.iSettingsLanguage ){
		txtScaleCap.text="Tidsintervall";
		txtTitleDays.text="Dgr";
		txtTitleExCount.text="Totalt";
		txtTitleAvg.text="Medeltal";
		txtScale7d.text="7 Dgr";
		txtScale30d.text="30 Dgr";
		txtScale6m.text="6 Mån";
		txtScale12m.text="12 Mån";
		txtSearchButton.text="Sök";
		txtCaptionBegin.text="Från";
		txtCaptionEnd.text="Till";

		txtHrCaptionPersonal.text="Personlig";
		txtHrCaptionCompany.text="Hela företaget";
		txtHrCaptionUsers.text="Användare";
	    }



	}
}
