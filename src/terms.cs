/*
 * Handles license and registration requests to a web backend and turns the answers into shared
 * globals and program states. Each request runs as a coroutine that sets iServerResponse to 2
 * while waiting. When it finishes, the coroutine records either the error or the response body.
 * Bodies beginning with lic: carry a 30-character license code, which is stored in
 * globals.sSettingsLicCode, and then save and load flags are raised for other code to act on.
 * UpdateLicense refreshes a license and picks state 1, 9 or 4 from its validity date, and
 * PurchaseSucceed registers a store transaction. A coroutine started in Start wakes hourly and
 * asks for a reporting token when the last stored check is over a day old.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Networking;
using Microsoft.Win32;

public class terms : MonoBehaviour
{
    public int iServerResponse = 0; // 1 ok, 2 waiting , 3 error
    public int iServerResponsePrev = 0;

    public string sServerResponseMessage = "";
    public string sError = "";
    public Toggle tglAccept;
    public InputField inputSettingsLic;

    private string sEmailPrev = "";
    private string sEmailPrevP = "";
    private string sPinPrev = "";
    private string sPinPrevP = "";
    private bool bStatus = false;
    /// <summary>
    /// Update sets this back to 1 whenever the language changes.
    /// </summary>
    private int iState = 1;
    public Text txtLicEndMessage;
    public GameObject goContentRegister;
    public GameObject goContentExpired;
    public GameObject goButtonBuy;
    public iap Iap;

    private int iStatePrev = 0;
    /// <summary>
    /// Starting at 0 makes the first Update treat any set language as a change.
    /// </summary>
    private int iLanguagePrev = 0;


    void Awake()
    {
        // Awake runs before the scene's Start methods, so SetLicMode has already run when they
        // start.
        globals.SetLicMode();
    }

    public void ConfirmEmail()
    {
    }

    public void ConfirmEmailP()
    {
    }

    /// <summary>
    /// On success the raw body goes to sServerResponseMessage and iServerResponse becomes 1. On a
    /// network or HTTP error the error text goes to sError and iServerResponse becomes 3. The email
    /// is URL-escaped so characters such as &amp; or + reach the server as part of the value.
    /// </summary>
    IEnumerator ConfirmEmailTask(string sEmail)
    {
        iServerResponse = 2; //waiting

        string sUrl;

        sUrl = "https://admin.vendor.example/public/register_email.php?email=" + WWW.EscapeURL(sEmail) + "&language=" + globals.iSettingsLanguage.ToString() + "&version=3.2";
        Debug.Log(sUrl);

        UnityWebRequest www = UnityWebRequest.Get(sUrl);
        yield return www.Send();

        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
            sError = www.error;
            iServerResponse = 3; //error
        }
        else
        {
            Debug.Log(www.downloadHandler.text);
            sServerResponseMessage = www.downloadHandler.text;
            iServerResponse = 1; //ok
        }
    }

    public void ConfirmPin()
    {
    }

    public void ConfirmPinP()
    {
    }

    /// <summary>
    /// Uses the same endpoint with the pin added and the same error handling as ConfirmEmailTask.
    /// </summary>
    IEnumerator ConfirmPinTask(string sEmail, string sPin)
    {
        iServerResponse = 2; //waiting
        string sUrl;

        sUrl = "https://admin.vendor.example/public/register_email.php?email=" + WWW.EscapeURL(sEmail) + "&pin=" + WWW.EscapeURL(sPin) + "&language=" + globals.iSettingsLanguage.ToString();
        UnityWebRequest www = UnityWebRequest.Get(sUrl);
        yield return www.Send();

        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
            sError = www.error;
            iServerResponse = 3; //error
        }
        else
        {
            string sRes = "";
            iServerResponse = 1; //ok


            sRes = www.downloadHandler.text;

            // A lic: body replaces the message with status:pinok and takes characters 4 to 33 as
            // the license code, so it must be at least 34 characters long. bSettingsNeedLoad then
            // asks other code to load the code.
            if ("lic:" == sRes.Substring(0, 4))
            {
                sServerResponseMessage = "status:pinok";
                globals.sSettingsLicCode = sRes.Substring(4, 30);

                globals.bSettingsNeedLoad = true;  // load new lic right away
            }
            else
            {
                sServerResponseMessage = www.downloadHandler.text;
            }
        }
    }

    /// <summary>
    /// Returns to program state 0.
    /// </summary>
    public void Back()
    {
        globals.iProgramState = 0;
        
    }

    /// <summary>
    /// Moves to program state 2, stores globals.iEulaRev under EulaRev in PlayerPrefs, shows the
    /// license code in the settings field and flags settings for saving.
    /// </summary>
    public void AcceptTerms()
    {
        globals.iProgramState = 2;
        PlayerPrefs.SetInt("EulaRev", globals.iEulaRev);
        inputSettingsLic.text = globals.sSettingsLicCode;
        globals.bSettingsNeedSave = true;
    }

    /// <summary>
    /// Reads the WOW6432Node path first and falls back to the plain path when that gives an empty
    /// string. The ?? turns a missing key into an empty string, so callers always get a string.
    /// </summary>
    string GetRegKeyLM(string sValue)
    {
        string subkey;

        subkey = @"SOFTWARE\WOW6432Node\EXAMPLE VENDOR\EXAMPLE VENDOR\";		// support both 64bit and 32bit non installer computers
        string softwareLocationVersion = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\" + subkey, sValue, "") ?? "";
        if ("" == softwareLocationVersion)
        {
            subkey = @"SOFTWARE\EXAMPLE VENDOR\EXAMPLE VENDOR\";
            softwareLocationVersion = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\" + subkey, sValue, "") ?? "";
        }
        return softwareLocationVersion; ;
    }
    /// <summary>
    /// Same two-path lookup as GetRegKeyLM, in the current user hive.
    /// </summary>
    string GetRegKeyCU(string sValue)
    {
        string subkey;

        subkey = @"SOFTWARE\WOW6432Node\EXAMPLE VENDOR\EXAMPLE VENDOR\";		// support both 64bit and 32bit non installer computers
        string softwareLocationVersion = (string)Registry.GetValue(@"HKEY_CURRENT_USER\" + subkey, sValue, "") ?? "";
        if ("" == softwareLocationVersion)
        {
            subkey = @"SOFTWARE\EXAMPLE VENDOR\EXAMPLE VENDOR\";
            softwareLocationVersion = (string)Registry.GetValue(@"HKEY_CURRENT_USER\" + subkey, sValue, "") ?? "";
        }
        return softwareLocationVersion; ;
    }
    /// <summary>
    /// Only a 30-character value counts. The current user value is preferred and the local machine
    /// value is the fallback. With a 12-character user value and a 30-character machine value, the
    /// machine value is returned; if neither has 30 characters, the result is empty.
    /// </summary>
    public string GetPkgLic()
    {
        string sReg = GetRegKeyCU("regkey");
        if(30 != sReg.Length)
        {
            sReg = GetRegKeyLM("regkey");
        }
        if(30 != sReg.Length)
        {
            sReg = "";
        }
        return sReg;
    }

    // Use this for initialization
    void Start()
    {
        // The reporting check runs for as long as this component is enabled.
        StartCoroutine(UpdateReportingStatus());
    }

    // Update is called once per frame
    void Update()
    {
        if (globals.iSettingsLanguage != iLanguagePrev)
        {
            iLanguagePrev = globals.iSettingsLanguage;
            iState = 1;
        }
    }

    public void UpdateLicense(string sLic)
    {
        StartCoroutine(UpdateLicenseTask(sLic));
    }

    /// <summary>
    /// Asks the backend to refresh sLic. The texts written to txtLicEndMessage report progress and
    /// the outcome to the user.
    /// </summary>
    IEnumerator UpdateLicenseTask(string sLic)
    {
        iServerResponse = 2; //waiting

        string sUrl;

        sUrl = "https://admin.vendor.example/public/register_lic.php?action=refresh&lic=" + WWW.EscapeURL(sLic) + "&apiversion=341";
        txtLicEndMessage.text = "Otetaan yhteys palvelimeen";
        UnityWebRequest www = UnityWebRequest.Get(sUrl);
        yield return www.Send();

        if (www.isNetworkError || www.isHttpError)
        {
            txtLicEndMessage.text = "Yhteyttä palvelimeen ei saatu tarkista verkkoyhteys ja yritä uudestaan (" + www.error + ")"; ;
            Debug.Log(www.error);
        }
        else
        {
            string sRes = "";


            sRes = www.downloadHandler.text;

            if ("lic:" == sRes.Substring(0, 4))
            {
                globals.sSettingsLicCode = sRes.Substring(4, 30);

                // Characters 35 to 46 are compared with type=company to record the license type,
                // so a lic: body must be at least 47 characters long.
                if ("type=company" == sRes.Substring(35, 12))
                {
                    PlayerPrefs.SetString("lictype", "company");
                    Debug.Log("lictype: company");
                }
                else
                {
                    PlayerPrefs.SetString("lictype", "personal");
                    Debug.Log("lictype: personal");
                }

                System.DateTime dtLic = new System.DateTime();

                // LicenceValidate returns the default DateTime for an invalid code and otherwise
                // its end date. An invalid code gives state 1, a past end date gives state 9, and
                // a future one gives state 4 with save, load and bLicOk set.
                dtLic = globals.LicenceValidate(globals.sSettingsLicCode);
                if (default(System.DateTime) == dtLic)
                {
                    // wrong lic
                    globals.iProgramState = 1;
                    txtLicEndMessage.text = "Invalid License";
                }
                else
                {
                    if (System.DateTime.Now > dtLic)
                    {
                        globals.iProgramState = 9;
                    }
                    else
                    {
                        txtLicEndMessage.text = "Lisenssi uusittu";
                        globals.bSettingsNeedSave = true;
                        globals.bSettingsNeedLoad = true;
                        globals.bLicOk = true;
                        globals.iProgramState = 4;
                    }
                }
            }
            else
            {
                // Any body not starting with lic: returns to state 1.
                globals.iProgramState = 1;
                txtLicEndMessage.text = sServerResponseMessage;
            }
        }
    }

    /// <summary>
    /// Waits 20 seconds, then loops hourly while globals.bStandalone is false. The flag is only
    /// checked on waking, so setting it ends the loop within an hour.
    /// </summary>
    IEnumerator UpdateReportingStatus()
    {
        int iLastCheckTime = 0;
        iServerResponse = 2; //waiting

        string sUrl;

        yield return new WaitForSeconds(20);  // wait for license to arrive first

        while (false == globals.bStandalone)
        {
            iLastCheckTime = PlayerPrefs.GetInt("ReportingCheck");

            // ReportingCheck reads 0 when unset, so the first pass requests. The check time is
            // stored only after a token is saved, so failed attempts retry the next hour.
            if(globals.GetEpoch() - (24 * 3600) > iLastCheckTime)
            {
                sUrl = "https://admin.vendor.example/public/register_lic2.php?action=refresh&lic=" + WWW.EscapeURL(globals.sSettingsLicCode) + "&apiversion=341";

                UnityWebRequest www = UnityWebRequest.Get(sUrl);
                yield return www.Send();

                if (www.isNetworkError || www.isHttpError)
                {

                    Debug.Log(www.error);

                }
                else
                {
                    string sRes = "";


                    sRes = www.downloadHandler.text;

                    if ("lic:" == sRes.Substring(0, 4))
                    {
                        // The token is taken only from a body that splits on commas into exactly
                        // three parts, as its third part.
                        string[] sLicParts = sRes.Split(new[] { ",", "," }, System.StringSplitOptions.None);

                        if (3 == sLicParts.Length)
                        {
                            string sReportingToken = sLicParts[2];

                            if (sReportingToken.Length > 10)  // a valid token is a long encrypted string
                            {
                                PlayerPrefs.SetString("Reporting", sReportingToken);
                                PlayerPrefs.SetInt("ReportingCheck", globals.GetEpoch());
                            }
                            else
                            {
                                // A short third part clears the stored token and leaves
                                // ReportingCheck unchanged, so the next hour asks again.
                                PlayerPrefs.SetString("Reporting", "");
                            }
                        }
                    }
                    else
                    {
                        // A body without lic: also clears the stored token.
                        PlayerPrefs.SetString("Reporting", "");
                    }
                }
            }


            yield return new WaitForSeconds(3600);

        }
    }

    public void OrderClick()
    {
        OpenWebStore();
    }

    /// <summary>
    /// Opens the web store in the browser, then quits the application.
    /// </summary>
    public void OpenWebStore()
    {
        Application.OpenURL("https://store.vendor.example");

        Application.Quit();
    }

    /// <summary>
    /// Clears globals.bBuyDelay, as PurchaseSucceedTask also does when it finishes.
    /// </summary>
    public void PurchaseFailed()
    {
        globals.bBuyDelay = false;
    }

    public void PurchaseSucceed(string sTrxId)
    {
        // attempt license backend first
        StartCoroutine(PurchaseSucceedTask(sTrxId));
    }

    /// <summary>
    /// Sends the store transaction id together with the current license code. A lic: body stores
    /// the new 30-character code and moves to state 4 with save and load flags. Any other body is
    /// shown and the buy button appears again. A network error leaves the state unchanged, and
    /// bBuyDelay is cleared in every case.
    /// </summary>
    IEnumerator PurchaseSucceedTask(string sTrxId)
    {
        string sUrl;

        sUrl = "https://admin.vendor.example/public/register_lic.php?action=subscribe&trxid=" + WWW.EscapeURL(sTrxId) + "&lic=" + WWW.EscapeURL(globals.sSettingsLicCode);
        txtLicEndMessage.text = "Otetaan yhteys palvelimeen";

        UnityWebRequest www = UnityWebRequest.Get(sUrl);
        yield return www.Send();

        if (www.isNetworkError || www.isHttpError)
        {
            txtLicEndMessage.text = "Yhteyttä palvelimeen ei saatu tarkista verkkoyhteys ja yritä uudestaan (" + www.error + ")"; ;
            Debug.Log(www.error);

        }
        else
        {
            string sRes = "";


            sRes = www.downloadHandler.text;

            if ("lic:" == sRes.Substring(0, 4))
            {
                globals.sSettingsLicCode = sRes.Substring(4, 30);

                txtLicEndMessage.text = "Lisenssi uusittu";
                globals.bSettingsNeedSave = true;
                globals.bSettingsNeedLoad = true;
                globals.iProgramState = 4;
            }
            else
            {
                sServerResponseMessage = www.downloadHandler.text;
                txtLicEndMessage.text = "Tilaaminen epäonnistui. Yritä myöhemmin uudestaan(" + sServerResponseMessage + ")";
                goButtonBuy.SetActive(true);
            }
        }


        globals.bBuyDelay = false;
    }

    public void OpenPrivacyLink()
    {
        // Language 1 opens the first privacy page and every other language opens the second.
        if (1 == globals.iSettingsLanguage)
        {
            Application.OpenURL("https://www.vendor.example/tietosuoja-ehdot/");
        }
        else
        {
            Application.OpenURL("https://www.vendor.example/en/tietosuoja-ehdot/");
        }
        
    }
}
