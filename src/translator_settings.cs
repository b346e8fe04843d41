/*
 * Localises the settings screen: timing presets, shuffle options, fifteen exercise-group toggles,
 * weekday abbreviations and a licence status line. Update compares the global language code with
 * the one it last applied. Only when they differ does it write the Finnish (1), English (2) or
 * Swedish (3) texts, then the licence line built from globals.dtLicenceValid. The applied code is
 * stored at the end, so each language change costs one frame of label writes.
 */
using UnityEngine;
using UnityEngine.UI;

public class translator_settings : MonoBehaviour {
	public Text txtTiming30;
	public Text txtTiming45;
	public Text txtTiming60;
	public Text txtTiming75;	
	public Text txtTiming90;	
	public Text txtTiming120;
	public Text txtTimingOwn;
	public Text txtTimingOff;	
	public Text txtTimingCap;	
	public Text txtTimingCapOwnTimes;
	public Text txtRandomCap;

	public Text txtRandomFavourites;
	public Text txtRandomGroups;

	/// <summary>
	/// These fifteen group labels are not in the same order as the program list screen. Here slot 4
	/// holds the full-body group and slot 5 the forearms group, so the two screens' slots don't
	/// line up one to one.
	/// </summary>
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
	public Text exGroup13;
	public Text exGroup14;
	public Text exGroup15;

	public Text txtTooltipRandom;
	public Text txtContinue;
	public Text txtLicValid;

	public Text txtTiming;
	public Text txtTimingFrom;
	public Text txtTimingTo;
	public Text txtTimingDayMo;
	public Text txtTimingDayTo;
	public Text txtTimingDayWe;
	public Text txtTimingDayThu;
	public Text txtTimingDayFri;
	public Text txtTimingDaySat;
	public Text txtTimingDaySun;
	

	/// <summary>
	/// Starts at 0, so a setting of 1, 2 or 3 differs on the first frame and every label is
	/// written.
	/// </summary>
	int iPrevLanguage=0;
	void Update(){

	    if( iPrevLanguage==globals.iSettingsLanguage ){
		return;
	    }
	    if( 1 == globals.iSettingsLanguage ){
		// The minute presets read the same in every language, yet each branch writes them again.
		txtTiming30.text="30 min";
		txtTiming45.text="45 min";
		txtTiming60.text="60 min";
		txtTiming75.text="75 min";
		txtTiming90.text="90 min";
		txtTiming120.text="120 min";
		txtTimingOwn.text="Omat ajat";
		txtTimingOff.text="Ajastus pois";
		txtTimingCap.text="Ajastus";
		txtTimingCapOwnTimes.text="Omat ajat";
		txtRandomCap.text="Satunnaistoisto";
		txtRandomFavourites.text="Käytä Omat suosikit kansiota";
		txtRandomGroups.text="Käytä seuraavia liikeosioita";
		exGroup1.text="Niskahartiaseutu";
		exGroup2.text="Ylävartalo";
		exGroup3.text="Alaselkä";
		exGroup4.text="Koko keho";
		exGroup5.text="Kyynärvarret";
		exGroup6.text="Silmät";
		exGroup7.text="Sport";
		exGroup8.text="Pilates";
		exGroup9.text="Verryttely";
		exGroup10.text="Matkatyö";
		exGroup11.text="Nuoret";
		exGroup12.text="Välineet";
		exGroup13.text="Aivot";
		exGroup14.text="Ergonomia";
	        exGroup15.text="Äänenhuolto";
		txtTooltipRandom.text="Valitse vähintään 3 suosikkia";
		txtContinue.text="JATKA";
		txtTiming.text="Ajastus";
		txtTimingFrom.text="Mistä";
		txtTimingTo.text="Mihin";
		txtTimingDayMo.text="ma";
		txtTimingDayTo.text="ti";
		txtTimingDayWe.text="ke";
		txtTimingDayThu.text="to";
		txtTimingDayFri.text="pe";
		txtTimingDaySat.text="la";
		txtTimingDaySun.text="su";
	    }
	    if( 2 == globals.iSettingsLanguage ){
		txtTiming30.text="30 min";
		txtTiming45.text="45 min";
		txtTiming60.text="60 min";
		txtTiming75.text="75 min";
		txtTiming90.text="90 min";
		txtTiming120.text="120 min";
		txtTimingOwn.text="Customise";
		txtTimingOff.text="Timing off";
		txtTimingCap.text="Time";
		txtTimingCapOwnTimes.text="Own times";
		txtRandomCap.text="Shuffle playlist";
		txtRandomFavourites.text="Use your Own Favourites";
		txtRandomGroups.text="Use the exercise sections";
		exGroup1.text="Neck and shoulder";
		exGroup2.text="Upper body";
		exGroup3.text="Lower back";
		exGroup4.text="Full body";
		exGroup5.text="Forearms";
		exGroup6.text="Eyes";
		exGroup7.text="Sport";
		exGroup8.text="Pilates";
		exGroup9.text="Warm-up";
		exGroup10.text="Travel job";
		exGroup11.text="Youth";
		exGroup12.text="Equipment";
		exGroup13.text="Brain";
		exGroup14.text="Ergonomics";
	        exGroup15.text="Voice maintenance";
		txtTooltipRandom.text="Select 3 own favourites";
		txtContinue.text="CONTINUE";
		txtTiming.text="Timing";
		txtTimingFrom.text="From";
		txtTimingTo.text="Till";
		txtTimingDayMo.text="Mon";
		txtTimingDayTo.text="Tue";
		txtTimingDayWe.text="Wed";
		txtTimingDayThu.text="Thu";
		txtTimingDayFri.text="Fri";
		txtTimingDaySat.text="Sat";
		txtTimingDaySun.text="Sun";
	    }
	    if( 3 == globals.iSettingsLanguage ){
		txtTiming30.text="30 min";
		txtTiming45.text="45 min";
		txtTiming60.text="60 min";
		txtTiming75.text="75 min";
		txtTiming90.text="90 min";
		txtTiming120.text="120 min";
		txtTimingOwn.text="Egna tider";
		txtTimingOff.text="Stäng av timer";
		txtTimingCap.text="Timer";
		txtTimingCapOwnTimes.text="Egna tider";
		txtRandomCap.text="Slumpmässig uppspelning";
		txtRandomFavourites.text="Använd mappen Mina favoriter";
		txtRandomGroups.text="Använd rörelsesektioner";
		exGroup1.text="Nacke";
		exGroup2.text="Överkropp";
		exGroup3.text="Ryggslut";
		exGroup4.text="Hela kroppen";
		exGroup5.text="Underarmar";
		exGroup6.text="Ögon";
		exGroup7.text="Sport";
		exGroup8.text="Pilates";
		exGroup9.text="Uppvärmning";
		exGroup10.text="Resejobb";
		exGroup11.text="Unga";
		exGroup12.text="Redskap";
		exGroup13.text="Hjärna";
		exGroup14.text="Ergonomi";
	        exGroup15.text="Röstvård";
		txtTooltipRandom.text="Välj 3 mina favoriter";
		txtContinue.text="FORTSÄTT";
		txtTiming.text="Timer";
		txtTimingFrom.text="Från";
		txtTimingTo.text="Till";
		txtTimingDayMo.text="Mån.";
		txtTimingDayTo.text="Tis.";
		txtTimingDayWe.text="Ons.";
		txtTimingDayThu.text="Tors.";
		txtTimingDayFri.text="Fre.";
		txtTimingDaySat.text="Lör.";
		txtTimingDaySun.text="Sön.";
	    }
	    // While the licence date still holds the DateTime default, the line shows an invalid-key
	    // message. Any other value is printed as an expiry date. With a language code outside 1 to
	    // 3 the licence line keeps its old text.
	    if( default(System.DateTime) == globals.dtLicenceValid ){
		if( 1 == globals.iSettingsLanguage ){
		    txtLicValid.text="Virheellinen lisenssiavain";
		}
		if( 2 == globals.iSettingsLanguage ){
		    txtLicValid.text="Invalid license key";
		}
		if( 3 == globals.iSettingsLanguage ){
		    txtLicValid.text="Invalid license key";
		}
	    }
	    else{
		string sValid="";
		if( 1 == globals.iSettingsLanguage ){
		    // Day, month and year are joined with dots and no zero padding, so day 5 of month 3
		    // gives "5.3." followed by the year. The date format is the same in all three
		    // languages; only the surrounding words change.
		    sValid=globals.dtLicenceValid.Day.ToString()+"."+globals.dtLicenceValid.Month.ToString()+"."+globals.dtLicenceValid.Year.ToString();
		    txtLicValid.text="Lisenssi voimassa "+sValid+" asti";
		}
		if( 2 == globals.iSettingsLanguage ){
		    sValid=globals.dtLicenceValid.Day.ToString()+"."+globals.dtLicenceValid.Month.ToString()+"."+globals.dtLicenceValid.Year.ToString();
		    txtLicValid.text="License valid until "+sValid;
		}
		if( 3 == globals.iSettingsLanguage ){
		    sValid=globals.dtLicenceValid.Day.ToString()+"."+globals.dtLicenceValid.Month.ToString()+"."+globals.dtLicenceValid.Year.ToString();
		    txtLicValid.text="Licens giltig t.o.m. "+sValid;
		}
	    }
	    // Stored after all writes, so the following frames return early until the setting changes
	    // again.
	    iPrevLanguage=globals.iSettingsLanguage;
	}
}
