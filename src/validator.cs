/*
 * Watches a time text and tints its input field white when the text is a valid hour-and-minute
 * time, and red otherwise. On each valid change it notifies the settings object.
 */
using UnityEngine;
using UnityEngine.UI;

public class validator : MonoBehaviour {
    	string txtPrev="";
	public Text txtTime;
	public InputField ifTextField;
	public settings objSettings;
	void SetState(bool bState){
	    if( bState ){
		ColorBlock colorsB=ifTextField.colors;
		colorsB.normalColor = new Color32(255, 255, 255, 255);
		colorsB.highlightedColor = new Color32(255, 255, 255, 255);
		ifTextField.colors=colorsB;
	    }
	    else{
		ColorBlock colorsB=ifTextField.colors;
		colorsB.normalColor = new Color32(248, 80, 80, 255);
		colorsB.highlightedColor = new Color32(248, 80, 80, 255);
		ifTextField.colors=colorsB;
	    }
	}
	/// <summary>
	/// Accepts a colon or a dot as separator. For example, "9:05" becomes "9.05", splits into "9"
	/// and "05" and passes. "9.5" fails because the minute must be exactly two characters, and
	/// "24.00" fails the 0 to 23 hour range.
	/// </summary>
	public bool TimeValidate( string sTime ){
	    string[] sParts;
	    string sMinute="";
	    int iMinute=0;
	    int iHour=0;
	    sTime=sTime.Replace(":",".");
	    sParts=sTime.Split('.');
	    if( 2 != sParts.Length ){
		return false;
	    }
	    string sHour=sParts[0];
	    sMinute=sParts[1];
	    if( !int.TryParse( sHour, out iHour ) ){
		return false;
	    }
	    if( !int.TryParse( sMinute, out iMinute ) ){
		return false;
	    }
	    if( 2 != sMinute.Length ){
		return false;
	    }
	    if( (iHour<0) || (iHour>23) ){
		return false;
	    }
	    if( (iMinute<0) || (iMinute>59) ){
		return false;
	    }
	    return true;
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	    // Runs only when the text differs from the value last checked. txtPrev starts empty, so
	    // any initial text is validated once.
	    if( null!=txtTime && txtPrev != txtTime.text ){
		if( TimeValidate( txtTime.text ) ){
		    SetState( true );
		    // Settings are told of a change only for valid times, so an entry that fails
		    // validation never reaches them.
		    objSettings.SettingsChange();
		}
		else{
		    SetState( false );
		}
		txtPrev=txtTime.text;
	    }
	}
}
