/*
 * Keeps an AudioSource's volume in step with one of two sliders and one of three mute toggles,
 * chosen by screen size and orientation. The slider handler stores the volume in globals and flags
 * settings for saving. Update applies mute changes and keeps the pre-mute volume in fAudioPrev to
 * restore on unmute.
 */
using UnityEngine;
using UnityEngine.UI;

public class volume : MonoBehaviour {
    bool bMuteStateLast=false;
    public AudioSource Audio;
    public Slider AudioSlider;
    public Slider AudioSliderBig;
    public Toggle tglMute;
    public Toggle tglMuteBig;
    public Toggle tglMuteP;

    public Image imgVolumeHandle;	
    public Image imgVolumeHandleBig;

    /// <summary>
    /// Volume to restore after unmuting. The slider handler writes it, and it is captured again at
    /// the moment of muting.
    /// </summary>
    float fAudioPrev=0;
    public void SetVolumeBySlider() {
	if( globals.bGuiSmallScreen ){
	    Audio.volume = AudioSliderBig.value;
	    fAudioPrev=AudioSliderBig.value;
	    // Stored as thousandths, so a slider value of 0.75 becomes 750; the cast drops any
	    // remainder.
	    globals.iVolume=(int)(AudioSliderBig.value*1000);
	}
	else{
	    Audio.volume = AudioSlider.value;
	    fAudioPrev=AudioSlider.value;
	    globals.iVolume=(int)(AudioSlider.value*1000);
	}
	globals.bSettingsNeedSave=true;
    }
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	    bool bMuteState=false;
	    if( globals.bGuiSmallScreen ){
	    	// On a small screen in an orientation other than portrait or landscape-left, no toggle
	    	// is read and the state counts as unmuted.
	    	if( globals.Orientation == DeviceOrientation.Portrait ){
		    bMuteState = tglMuteP.isOn;
		}
	    	if( globals.Orientation == DeviceOrientation.LandscapeLeft ){
		    bMuteState = tglMuteBig.isOn;
		}
	    }
	    else{
		bMuteState = tglMute.isOn;
	    }
	    if( bMuteStateLast == bMuteState ){
		return;
	    }
	    // Muting hides both handles and locks both sliders whatever the layout, so neither slider
	    // can change the volume while muted.
	    if( bMuteState ){
		imgVolumeHandle.enabled=false;
		imgVolumeHandleBig.enabled=false;
		fAudioPrev=Audio.volume;
		Audio.volume = 0;
		AudioSliderBig.interactable=false;
		AudioSlider.interactable=false;
	    }
	    else{
		imgVolumeHandle.enabled=true;
		imgVolumeHandleBig.enabled=true;
		Audio.volume = fAudioPrev;
		AudioSliderBig.interactable=true;
		AudioSlider.interactable=true;
	    }
	
	
	    bMuteStateLast=bMuteState;
	}
}
