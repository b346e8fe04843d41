using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The settings screen read into globals and kept in PlayerPrefs, the first screen chosen by the
/// saved licence, and the screen switch: the layer of globals.iProgramState is shown and the
/// others hidden.
/// </summary>
public class settings : MonoBehaviour
{
    /// <summary>
    /// The layer of each program state 0 to 9; one layer may serve two states.
    /// </summary>
    public GameObject[] goLayers = new GameObject[10];

    /// <summary>
    /// 30, 45, 60, 75, 90 and 120 min, own times, off; iTimings holds their values.
    /// </summary>
    public Toggle[] tglTimings = new Toggle[8];
    public SettingOwnTimes objOwnTimes;
    public InputField[] txtOwnTimes = new InputField[8];
    public InputField txtTimingBegin;
    public InputField txtTimingEnd;
    /// <summary>
    /// Monday to Sunday, bit 0 to bit 6 of globals.iSettingsDayMask.
    /// </summary>
    public Toggle[] tglDays = new Toggle[7];
    public Toggle tglRandomFavourites;
    public Toggle tglRandomGroups;
    public Toggle[] tglGroups = new Toggle[15];
    public Toggle[] tglLanguages = new Toggle[3];
    public InputField txtLicKey;
    public terms Terms;

    int[] iTimings = { 30, 45, 60, 75, 90, 120, 99999, 0 };
    int iProgramStatePrev = -1;
    bool bLoading;

    Toggle[] OwnTimeToggles()
    {
        return new[] { objOwnTimes.tglOwnTime1, objOwnTimes.tglOwnTime2, objOwnTimes.tglOwnTime3, objOwnTimes.tglOwnTime4,
            objOwnTimes.tglOwnTime5, objOwnTimes.tglOwnTime6, objOwnTimes.tglOwnTime7, objOwnTimes.tglOwnTime8 };
    }

    /// <summary>
    /// The time typed in a field when its validator passes it, else sTime.
    /// </summary>
    string ValidTime(InputField txtField, string sTime)
    {
        return txtField.GetComponent<validator>().TimeValidate(txtField.text) ? txtField.text : sTime;
    }

    void OwnTimesToGlobals()
    {
        globals.sSettingsOwnTime1 = ValidTime(txtOwnTimes[0], globals.sSettingsOwnTime1);
        globals.sSettingsOwnTime2 = ValidTime(txtOwnTimes[1], globals.sSettingsOwnTime2);
        globals.sSettingsOwnTime3 = ValidTime(txtOwnTimes[2], globals.sSettingsOwnTime3);
        globals.sSettingsOwnTime4 = ValidTime(txtOwnTimes[3], globals.sSettingsOwnTime4);
        globals.sSettingsOwnTime5 = ValidTime(txtOwnTimes[4], globals.sSettingsOwnTime5);
        globals.sSettingsOwnTime6 = ValidTime(txtOwnTimes[5], globals.sSettingsOwnTime6);
        globals.sSettingsOwnTime7 = ValidTime(txtOwnTimes[6], globals.sSettingsOwnTime7);
        globals.sSettingsOwnTime8 = ValidTime(txtOwnTimes[7], globals.sSettingsOwnTime8);
    }

    int GetMask(Toggle[] tgls)
    {
        int iMask = 0;

        for (int i = 0; i < tgls.Length; i++)
            if (tgls[i].isOn) iMask |= 1 << i;

        return iMask;
    }

    void SetMask(Toggle[] tgls, int iMask)
    {
        for (int i = 0; i < tgls.Length; i++)
            tgls[i].isOn = 0 != (iMask & (1 << i));
    }

    /// <summary>
    /// Reads the screen into globals and asks for a save. A time or a licence key is taken only
    /// when it passes the check.
    /// </summary>
    public void SettingsChange()
    {
        if (bLoading)
            return;

        for (int i = 0; i < tglTimings.Length; i++)
            if (tglTimings[i].isOn) globals.iSettingsTiming = iTimings[i];

        for (int i = 0; i < tglLanguages.Length; i++)
            if (tglLanguages[i].isOn) globals.iSettingsLanguage = i + 1;

        globals.iSettingsTimingOwn = GetMask(OwnTimeToggles());
        globals.iSettingsDayMask = GetMask(tglDays);
        globals.iRandomGroups = GetMask(tglGroups);
        globals.iRandomSettings = tglRandomFavourites.isOn ? 1 : 0;

        OwnTimesToGlobals();
        globals.sSettingsTimingBegin = ValidTime(txtTimingBegin, globals.sSettingsTimingBegin);
        globals.sSettingsTimingEnd = ValidTime(txtTimingEnd, globals.sSettingsTimingEnd);

        if (default(DateTime) != globals.LicenceValidate(txtLicKey.text))
            globals.sSettingsLicCode = txtLicKey.text;

        globals.bSettingsNeedSave = true;
    }

    void Save()
    {
        PlayerPrefs.SetInt("Language", globals.iSettingsLanguage);
        PlayerPrefs.SetInt("Timing", globals.iSettingsTiming);
        PlayerPrefs.SetInt("TimingOwn", globals.iSettingsTimingOwn);
        PlayerPrefs.SetInt("DayMask", globals.iSettingsDayMask);
        PlayerPrefs.SetInt("RandomSettings", globals.iRandomSettings);
        PlayerPrefs.SetInt("RandomGroups", globals.iRandomGroups);
        PlayerPrefs.SetInt("RandomPos", globals.iRandomPos);
        PlayerPrefs.SetInt("Volume", globals.iVolume);
        PlayerPrefs.SetString("OwnTimes", string.Join(";", new[] { globals.sSettingsOwnTime1, globals.sSettingsOwnTime2, globals.sSettingsOwnTime3,
            globals.sSettingsOwnTime4, globals.sSettingsOwnTime5, globals.sSettingsOwnTime6, globals.sSettingsOwnTime7, globals.sSettingsOwnTime8 }));
        PlayerPrefs.SetString("TimingBegin", globals.sSettingsTimingBegin);
        PlayerPrefs.SetString("TimingEnd", globals.sSettingsTimingEnd);
        PlayerPrefs.SetString("Favourites", string.Join(";", globals.iFavourites.Take(globals.iFavCount).Select(i => i.ToString()).ToArray()));
        PlayerPrefs.SetString("LicCode", globals.sSettingsLicCode);
    }

    /// <summary>
    /// Loads the saved settings into globals and onto the screen. A licence code already in
    /// globals is the newer one and stays; with none saved, the packaged licence is taken.
    /// </summary>
    void Load()
    {
        bLoading = true;

        globals.iFirstTime = PlayerPrefs.HasKey("Language") ? 0 : 1;
        globals.iSettingsLanguage = PlayerPrefs.GetInt("Language", 1);
        globals.iSettingsTiming = PlayerPrefs.GetInt("Timing", 60);
        globals.iSettingsTimingOwn = PlayerPrefs.GetInt("TimingOwn", 1);
        globals.iSettingsDayMask = PlayerPrefs.GetInt("DayMask", 31);
        globals.iRandomSettings = PlayerPrefs.GetInt("RandomSettings", 0);
        globals.iRandomGroups = PlayerPrefs.GetInt("RandomGroups", 0x7FFF);
        globals.iRandomPos = PlayerPrefs.GetInt("RandomPos", 0);
        globals.iVolume = PlayerPrefs.GetInt("Volume", 700);
        globals.sSettingsTimingBegin = PlayerPrefs.GetString("TimingBegin", "8:00");
        globals.sSettingsTimingEnd = PlayerPrefs.GetString("TimingEnd", "16:00");

        string[] sOwnTimes = PlayerPrefs.GetString("OwnTimes", "9:00;10:00;11:00;12:00;13:00;14:00;15:00;16:00").Split(';');
        for (int i = 0; i < txtOwnTimes.Length; i++)
            txtOwnTimes[i].text = sOwnTimes[i];
        OwnTimesToGlobals();

        globals.iFavCount = 0;
        foreach (string sFav in PlayerPrefs.GetString("Favourites").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            globals.iFavourites[globals.iFavCount++] = int.Parse(sFav);

        if ("" == globals.sSettingsLicCode)
            globals.sSettingsLicCode = PlayerPrefs.GetString("LicCode", "");
        if ("" == globals.sSettingsLicCode)
            globals.sSettingsLicCode = Terms.GetPkgLic();
        globals.dtLicenceValid = globals.LicenceValidate(globals.sSettingsLicCode);

        int iTiming = Array.IndexOf(iTimings, globals.iSettingsTiming);
        if (iTiming >= 0)
            tglTimings[iTiming].isOn = true;
        tglLanguages[globals.iSettingsLanguage - 1].isOn = true;
        SetMask(OwnTimeToggles(), globals.iSettingsTimingOwn);
        SetMask(tglDays, globals.iSettingsDayMask);
        SetMask(tglGroups, globals.iRandomGroups);
        tglRandomFavourites.isOn = 1 == globals.iRandomSettings;
        tglRandomGroups.isOn = 1 != globals.iRandomSettings;
        txtTimingBegin.text = globals.sSettingsTimingBegin;
        txtTimingEnd.text = globals.sSettingsTimingEnd;
        txtLicKey.text = globals.sSettingsLicCode;

        bLoading = false;
    }

    /// <summary>
    /// The screen that the licence allows: none valid gives the terms, or the activation once the
    /// current terms were accepted; an expired one the subscription (personal) or expiry
    /// (company) screen; a valid one the break screen.
    /// </summary>
    int LicenceState()
    {
        if (default(DateTime) == globals.dtLicenceValid)
            return (globals.iEulaRev == PlayerPrefs.GetInt("EulaRev")) ? 1 : 0;

        if (DateTime.Now > globals.dtLicenceValid)
            return globals.bPersonalLicencing ? 8 : 9;

        return 4;
    }

    /// <summary>
    /// The screen of the licence; an expired one asks the licence server once for its renewal.
    /// </summary>
    void ToLicenceState()
    {
        globals.iProgramState = LicenceState();

        if (globals.iProgramState >= 8)
            Terms.UpdateLicense(globals.sSettingsLicCode);
    }

    /// <summary>
    /// Called by the menu and the buttons. The screens from settings to the player need a valid
    /// licence; without one the licence decides the screen.
    /// </summary>
    public void SetProgramState(int iState)
    {
        if ((iState >= 2) && (iState <= 7) && (4 != LicenceState()))
            ToLicenceState();
        else
            globals.iProgramState = iState;
    }

    void Start()
    {
        Load();
        ToLicenceState();
    }

    void Update()
    {
        if (globals.bSettingsNeedSave)
        {
            globals.bSettingsNeedSave = false;
            Save();
        }

        if (globals.bSettingsNeedLoad)
        {
            globals.bSettingsNeedLoad = false;
            Load();
        }

        if (iProgramStatePrev != globals.iProgramState)
        {
            iProgramStatePrev = globals.iProgramState;

            foreach (GameObject goLayer in goLayers)
                goLayer.SetActive(false);

            goLayers[globals.iProgramState].SetActive(true);
        }
    }
}
