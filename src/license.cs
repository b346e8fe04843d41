/*
 * Checks a 30-character license key: 20 characters of license, 5 decimal digits giving a day
 * count, and 5 check characters. The check characters must equal the first 5 characters of the
 * uppercase MD5 hex of license, day count and a fixed suffix. Validate serves the entry screen: it
 * also requires the terms toggle, shows the expiry in the chosen language, and stores the key in
 * globals. ValidateSettings runs the same check for the settings screen and only sets its toggle.
 * Whenever the key is rejected, both reset globals.dtLicenceValid to default(DateTime), except in
 * Validate when the terms toggle is off.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
public class license : MonoBehaviour
{
    public InputField txtLicKey;
    public Toggle tglOk;
    public Button btnAccept;
    public Toggle tglTermsAccept;

    //settings
    public InputField txtLicKeySettings;
    public Toggle tglOkSettings;
    public Text txtLicValid;

    /// <summary>
    /// Hashes the UTF-8 bytes. Each byte becomes two lowercase hex digits (0x0A gives "0a"), and
    /// the result is uppercased. 16 bytes always give 32 characters, so PadLeft(32) changes
    /// nothing.
    /// </summary>
    public string Md5Sum(string strToEncrypt)
    {
        System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the hash bytes to a string (base 16)
        string hashString = "";

        for (int i = 0; i < hashBytes.Length; i++)
        {
            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0').ToUpper();
    }

    public void Validate()
    {
        string sLicense = "";
        string sTimestamp = "";
        string sCode = "";
        string sTimestampHex = "";
        string sCodeChecker = "";

        // For any other length the date is cleared and the toggle turned off, while btnAccept
        // keeps its current state.
        if (30 == txtLicKey.text.Length)
        {
            tglOk.isOn = false;
            sLicense = txtLicKey.text.Substring(0, 20);
            sTimestamp = txtLicKey.text.Substring(20, 5);
            sTimestampHex = txtLicKey.text.Substring(25, 5);
            // Md5Sum uppercases its result, so check characters typed in lowercase never match.
            sCodeChecker = Md5Sum(sLicense + sTimestamp + "<LICENSE_SALT>").Substring(0, 5);

            // Terms are checked before the code, so a correct key leaves Accept disabled until the
            // terms toggle is on. dtLicenceValid is not changed on this path.
            if (!tglTermsAccept.isOn)
            {
                btnAccept.interactable = false;
                txtLicValid.text = "Sinun on hyväksyttävä kayttöehdot ensin";
            }
            else
            {
                if (sTimestampHex == sCodeChecker)
                {
                    // The day count times 86400 gives seconds for globals.FromUnixTime; "00012"
                    // gives 1,036,800. Convert.ToInt64 throws if those five characters are not
                    // digits, which can only happen here after the check has matched.
                    globals.dtLicenceValid = globals.FromUnixTime(Convert.ToInt64(sTimestamp) * 86400);

                    if (1 == globals.iSettingsLanguage)
                    {
                        // Day, month and year are printed without zero padding.
                        sCode = globals.dtLicenceValid.Day.ToString() + "." + globals.dtLicenceValid.Month.ToString() + "." + globals.dtLicenceValid.Year.ToString();
                        txtLicValid.text = "Lisenssi voimassa " + sCode + " asti";
                    }

                    if (2 == globals.iSettingsLanguage)
                    {
                        sCode = globals.dtLicenceValid.Day.ToString() + "." + globals.dtLicenceValid.Month.ToString() + "." + globals.dtLicenceValid.Year.ToString();
                        txtLicValid.text = "License valid until " + sCode;
                    }

                    if (3 == globals.iSettingsLanguage)
                    {
                        sCode = globals.dtLicenceValid.Day.ToString() + "." + globals.dtLicenceValid.Month.ToString() + "." + globals.dtLicenceValid.Year.ToString();
                        txtLicValid.text = "Licens giltig t.o.m. " + sCode;
                    }

                    tglOk.isOn = true;
                    btnAccept.interactable = true;
                    // Stores the whole key and sets globals.bSettingsNeedLoad.
                    globals.sSettingsLicCode = txtLicKey.text;
                    globals.bSettingsNeedLoad = true;
                }
                else
                {
                    // tglOk stays off from the reset at the top of the branch.
                    globals.dtLicenceValid = new DateTime();
                    btnAccept.interactable = false;
                }
            }
        }
        else
        {
            globals.dtLicenceValid = new DateTime();
            tglOk.isOn = false;
        }
    }

    public void ValidateSettings()
    {
        string sLicense = "";
        string sTimestamp = "";
        string sTimestampHex = "";
        string sCodeChecker = "";

        // Same format and check as Validate, with no terms requirement and no message text.
        if (30 == txtLicKeySettings.text.Length)
        {
            tglOkSettings.isOn = false;
            sLicense = txtLicKeySettings.text.Substring(0, 20);
            sTimestamp = txtLicKeySettings.text.Substring(20, 5);
            sTimestampHex = txtLicKeySettings.text.Substring(25, 5);
            sCodeChecker = Md5Sum(sLicense + sTimestamp + "<LICENSE_SALT>").Substring(0, 5);

            if (sTimestampHex == sCodeChecker)
            {
                globals.dtLicenceValid = globals.FromUnixTime(Convert.ToInt64(sTimestamp) * 86400);

                tglOkSettings.isOn = true;
            }
            else
            {
                globals.dtLicenceValid = new DateTime();
                tglOkSettings.isOn = false;
            }
        }
        else
        {
            globals.dtLicenceValid = new DateTime();
            tglOkSettings.isOn = false;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
