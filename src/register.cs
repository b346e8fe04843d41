/*
 * Drives a three-step activation screen: email entry, then a six-digit PIN, then a licence key.
 * Buttons call ConfirmEmail, CheckPinLen and ConfirmLicense. The first two start coroutines that
 * query a registration server and record the outcome in iServerResponse and
 * sServerResponseMessage. Update turns each change of those into instruction text. StateChange
 * shows the input group for iState with its prompt. A PIN reply carrying a licence code starts
 * UpdateLicenseTask, which classifies the licence, validates it and sets globals.iProgramState.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Networking;

public class register : MonoBehaviour
{
    public Toggle tglEmailOk;

    public InputField inputEmail;
    public GameObject goInputEmail;

    public GameObject goButtonEmailConfirm;

    public InputField inputPin;
    public GameObject goInputPin;

    public Text txtInstructions;

    public GameObject goInputLicense;
    public InputField inputSettingsLic;

    public InputField inputLicCode;

    /// <summary>
    /// The values used are 0 initially, 1 when a reply arrived, 2 while awaiting a reply and 3 on a
    /// network or HTTP failure. Update compares this with iServerResponsePrev so the matching
    /// message is set once per change rather than every frame.
    /// </summary>
    int iServerResponse = 0;
    string sServerResponseMessage = "";
    int iServerResponsePrev = 0;

    /// <summary>
    /// Selects the visible group in StateChange: 0 is the email field, 1 the PIN field and 2 the
    /// licence key field.
    /// </summary>
    int iState = 0;
    /// <summary>
    /// Starts at 999, so unless the global language is also 999, the first Update sees a change and
    /// calls StateChange(999) to draw the initial step and its prompt.
    /// </summary>
    int iSettingsLanguagePrev = 999;

    /// <summary>
    /// StateChange runs first, so the email step and its prompt are shown before both fields are
    /// cleared and the global program state is reset to 0.
    /// </summary>
    public void Back()
    {
        StateChange(0);
        inputEmail.text = "";
        inputPin.text = "";
        globals.iProgramState = 0;
    }
    /// <summary>
    /// Picks the table for globals.iSettingsLanguage (1, 2 or 3) and writes the entry for the
    /// message code to txtInstructions. Any other language or unknown code leaves the string empty,
    /// which clears the text. For example, language 2 with code 4 gives "Incorrect activation
    /// code".
    /// </summary>
    private void SetInstructionText(int iMessage)
    {
        string sInstructionText = "";

        // Finnish
        //
        if (1 == globals.iSettingsLanguage)
        {
            switch (iMessage)
            {
                case 1: sInstructionText = "Odotetaan vastausta palvelimelta.."; break; // "Awaiting response from the server"
                case 2: sInstructionText = "Palvelimeen ei saatu yhteyttä. Tarkista verkkoyhteys ja yritä myöhemmin uudestaan"; break; // "Failed to connect to server. Check your network connection and try again later."
                case 3: sInstructionText = "Aktivointikoodi oikein"; break; // "Correct activation code"
                case 4: sInstructionText = "Virheellinen aktivointikoodi"; break; // "Incorrect activation code"
                case 5: sInstructionText = "Syötä sähköpostiisi saama henkilökohtainen aktivointikoodi"; break; // "Enter the personal activation code sent to you via email"
                case 6: sInstructionText = "Sähköpostiosoitetta ei ole liitetty lisenssiin"; break; // "The email address has not been linked to the licence"
                case 7: sInstructionText = "Tarkista sähköpostiosoite"; break; // "Check the email address"
                case 8: sInstructionText = "Aktivoi ohjelma syöttämällä sähköpostiosoitteesi alla olevaan kenttään"; break; // "Enter your email address to activate program"
                case 9: sInstructionText = "Ohjelma on jo aktivoitu viidelle laitteelle. Asennusten määrä on ylitetty. Lisätietoja: info@support-desk.example"; break; 
                case 10: sInstructionText = "Ohjelman lisenssi on umpeutunut.\n\rSyötä uusi lisenssiavain."; break;
                case 11: sInstructionText = "Virheellinen lisenssiavain"; break; 
                case 12: sInstructionText = "Ohjelman lisenssi on umpeutunut.\n\rSyötä uusi lisenssiavain"; break;

                default: sInstructionText = "";break;
            }
        }

        // English
        //
        if (2 == globals.iSettingsLanguage)
        {
            switch (iMessage)
            {
                case 1: sInstructionText = "Awaiting response from server."; break;
                case 2: sInstructionText = "Failed to connect to server. Check your network connection and try again later."; break;
                case 3: sInstructionText = "Correct activation code"; break;
                case 4: sInstructionText = "Incorrect activation code"; break;
                case 5: sInstructionText = "Enter the personal activation code sent to you via email"; break;
                case 6: sInstructionText = "The email address has not been linked to the licence"; break;
                case 7: sInstructionText = "Check the email address"; break;
                case 8: sInstructionText = "Enter your email address to activate program"; break;
                case 9: sInstructionText = "The program has already been activated in five devices. The number of installations has been exceeded.Information: info@support-desk.example"; break;
                case 10: sInstructionText = "The program license has expired.\n\rEnter a new activation key."; break;
                case 11: sInstructionText = "Invalid licencekey"; break;
                case 12: sInstructionText = "The program license has expired.\n\rEnter a new activation key."; break;
                default: sInstructionText = ""; break;
            }
        }

        // Swedish
        //
        if (3 == globals.iSettingsLanguage)
        {
            switch (iMessage)
            {
                case 1: sInstructionText = "Väntar på svar från servern."; break;
                case 2: sInstructionText = "Kan inte ansluta till servern. Kontrollera nätverksanslutningen och försök på nytt senare."; break;
                case 3: sInstructionText = "Aktiveringskoden är korrekt"; break;
                case 4: sInstructionText = "Felaktig aktiveringskod"; break;
                case 5: sInstructionText = "Ange den personliga aktiveringskoden som du har fått i e-postfältet"; break;
                case 6: sInstructionText = "Ingen e-postadress har kopplats till licensen"; break;
                case 7: sInstructionText = "Kontrollera e-postadress"; break;
                case 8: sInstructionText = "Aktivera programmet genom att ange din e-postadress i nedanstående fält."; break;
                case 9: sInstructionText = "Programmet har redan aktiverats på fem enheter. Antalet installationer har överskridits. Information: info@support-desk.example"; break;
                case 10: sInstructionText = "Licenstiden har gått ut.\n\rMata in en ny licensnyckel."; break;
                case 11: sInstructionText = "Invalid licencekey"; break; 
                case 12: sInstructionText = "Licenstiden har gått ut.\n\rMata in en ny licensnyckel."; break;
                default: sInstructionText = ""; break;
            }
        }

        txtInstructions.text = sInstructionText;
    }

    public void ConfirmEmail()
    {
        // Passes the field's text as it is at click time; the request then runs across the
        // following frames.
        StartCoroutine(ConfirmEmailTask(inputEmail.text));
    }

    public void ConfirmLicense()
    {
        Debug.Log("ConfirmLicense");

        // LicenceValidate signals a rejected code with default(DateTime), shown as message 11. A
        // returned date earlier than now is an expired licence, shown as message 12.
        System.DateTime dLicExpires = globals.LicenceValidate(inputLicCode.text);

        if (default(System.DateTime) == dLicExpires)
        {
            SetInstructionText(11);
            return;
        }

        if (System.DateTime.Now > dLicExpires)
        {
            SetInstructionText(12);
            return;
        }

        // Only a code that is valid and unexpired reaches this point. It is copied to the settings
        // field and globals, flagged for saving, and the program state is set to 4.
        inputSettingsLic.text = inputLicCode.text;
        globals.sSettingsLicCode = inputLicCode.text;
        globals.bSettingsNeedSave = true;
        globals.iProgramState = 4;
    }

    IEnumerator ConfirmEmailTask(string sEmail)
    {
        // Sends the escaped email and the current language number as query parameters, so the
        // server can answer in that language.
        string sUrl = "https://admin.license-portal.example/public/register_email.php?email=" + WWW.EscapeURL(sEmail) + "&language=" + globals.iSettingsLanguage.ToString() + "&version=3.2";
        Debug.Log(sUrl);

        UnityWebRequest www = UnityWebRequest.Get(sUrl);
        // Suspends the coroutine until the request completes, so the checks below see the final
        // result.
        yield return www.Send();

        // Show results as text
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
            iServerResponse = 3;

        }
        else {
            Debug.Log(www.downloadHandler.text);
            // The raw body is kept for Update to match against the status strings. StateChange(1)
            // then moves to the PIN step.
            sServerResponseMessage = www.downloadHandler.text;
            iServerResponse = 1;
            StateChange(1);

        }
    }

    public void CheckPinLen()
    {
        // Only a PIN of exactly six characters is sent, along with the email field's current text.
        // Any other length re-shows prompt 5. For example, "12345" re-prompts, while "123456"
        // starts ConfirmPinTask.
        if (6 == inputPin.text.Length)
            StartCoroutine(ConfirmPinTask(inputEmail.text, inputPin.text));
        else
            SetInstructionText(5); // "Enter the personal activation code sent to you via email
         
    }

    IEnumerator ConfirmPinTask(string sEmail, string sPin)
    {
        // Set before the request, so the next Update shows the waiting message while the coroutine
        // is suspended.
        iServerResponse = 2;

        
        string sUrl = "https://admin.license-portal.example/public/register_email.php?email=" + WWW.EscapeURL(sEmail) + "&pin=" + WWW.EscapeURL(sPin) + "&language=" + globals.iSettingsLanguage.ToString();

        UnityWebRequest www = UnityWebRequest.Get(sUrl);
        yield return www.Send();

        // Show results as text
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
            iServerResponse = 3;

        }
        else {
            string serverResponseMessage = "";
            iServerResponse = 1;
            serverResponseMessage = www.downloadHandler.text;

            // A body starting with "lic:" means the PIN was accepted. The message is replaced with
            // "status:pinok" so Update shows message 3. The 30 characters after the prefix,
            // indexes 4 to 33, become the licence code.
            if ("lic:" == serverResponseMessage.Substring(0, 4))
            {
                sServerResponseMessage = "status:pinok";

                globals.sSettingsLicCode = serverResponseMessage.Substring(4, 30);
                inputSettingsLic.text = globals.sSettingsLicCode;
                // The licence is refreshed in a separate coroutine, which decides the next program
                // state.
                StartCoroutine(UpdateLicenseTask(globals.sSettingsLicCode));
            }
            else
            {
                // Any other body is stored unchanged, for Update to map to a status message or
                // show raw.
                sServerResponseMessage = www.downloadHandler.text;
            }
        }
    }


    /// <summary>
    /// Passing 999 keeps the current iState and only redraws; the language change in Update uses
    /// this. All groups are hidden first, so at most one is shown. An iState other than 0, 1 or 2
    /// leaves every group hidden and the text unchanged.
    /// </summary>
    public void StateChange(int iStateNew)
    {
        if(999 != iStateNew)
            iState = iStateNew;

        goInputEmail.SetActive(false);
        goButtonEmailConfirm.SetActive(false);

        goInputPin.SetActive(false);

        goInputLicense.SetActive(false);

        switch (iState)
        {
            case 0:
                // The confirm button stays hidden here until EmailCheck accepts the typed address.
                goInputEmail.SetActive(true);
                goButtonEmailConfirm.SetActive(false);
                SetInstructionText(8);
                break;

            case 1:
                goInputPin.SetActive(true);
                SetInstructionText(5);
                break;

            case 2:
                goInputLicense.SetActive(true);
                SetInstructionText(10);
                break;

        }
    
    }
 
    public void EmailCheck()
    {
        // The result of globals.IsEmail sets both the toggle and the confirm button, so
        // confirmation is offered only for an address that passes that check.
        if (globals.IsEmail(inputEmail.text))
        {
            tglEmailOk.isOn = true;
            goButtonEmailConfirm.SetActive(true);
        }
        else
        {
            tglEmailOk.isOn = false;
            goButtonEmailConfirm.SetActive(false);
        }
        
    }
    /// <summary>
    /// Asks the server to refresh the licence. The expected reply is "lic:", a 30-character code,
    /// one more character, and then at index 35 the 12-character marker "type=company". Any other
    /// text there counts as a personal licence. The type is stored in PlayerPrefs under "lictype"
    /// and in globals.bPersonalLicencing.
    /// </summary>
    IEnumerator UpdateLicenseTask(string sLic)
    {
        iServerResponse = 2;

        string sUrl = "https://admin.license-portal.example/public/register_lic2.php?action=refresh&lic=" + WWW.EscapeURL(sLic) + "&apiversion=341";

        UnityWebRequest www = UnityWebRequest.Get(sUrl);
        yield return www.Send();

        // Show results as text
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
            SetInstructionText(1);

        }
        else
        {
            string serverResponseMessage = "";
            serverResponseMessage = www.downloadHandler.text;

            if ("lic:" == serverResponseMessage.Substring(0, 4))
            {
                globals.sSettingsLicCode = serverResponseMessage.Substring(4, 30);

                if ("type=company" == serverResponseMessage.Substring(35, 12))
                {
                    PlayerPrefs.SetString("lictype", "company");
                    Debug.Log("lictype: company");
                    globals.bPersonalLicencing = false;

                }
                else
                {
                    PlayerPrefs.SetString("lictype", "personal");
                    Debug.Log("lictype: personal");
                    globals.bPersonalLicencing = true;
                }


                // A rejected code (default date) leaves the program state unchanged. An expired
                // licence sets state 8 for personal licences and shows message 12 for company
                // ones. A valid licence sets 8 (personal) or 2 (company) when globals.iFirstTime
                // is 1, and 4 otherwise.
                System.DateTime dLicExpires = globals.LicenceValidate(globals.sSettingsLicCode);

                if(default(System.DateTime) != dLicExpires)
                {
                    if(System.DateTime.Now > dLicExpires)
                    {
                        Debug.Log("Expired license");

                        if(globals.bPersonalLicencing)
                            globals.iProgramState = 8;
                        else
                            SetInstructionText(12);

                    }else
                    {

                        if (1 == globals.iFirstTime)
                        {
                            if (globals.bPersonalLicencing)
                                globals.iProgramState = 8;
                            else
                                globals.iProgramState = 2;
                        }
                        else
                        {
                            globals.iProgramState = 4;
                        }
                    }

                }

            }
            else
            {
                Debug.Log("Error unknown lic");
            }


        }
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

        // Only a change since the last frame is handled; iServerResponsePrev is updated at the end
        // of this block.
        if (iServerResponsePrev != iServerResponse)
        {
            

            if (2 == iServerResponse) // pending response from server
            {
                SetInstructionText(1);
            }

            if (3 == iServerResponse) // No connection to server
            {
                SetInstructionText(2);
            }


            if (1 == iServerResponse)  // Response from server
            {

                // Maps server statuses to message codes: "status:pinok" to 3, "status:4" to 4,
                // "status:5" to 5, "status:3" to 6 and "status:7" to 9. Any other body is shown
                // after "Error:".
                if ("status:pinok" == sServerResponseMessage)
                {
                    SetInstructionText(3);
                }
                else if ("status:4" == sServerResponseMessage)
                {
                    SetInstructionText(4);
                }
                else if ("status:5" == sServerResponseMessage)
                {
                    SetInstructionText(5);
                    // Only the field changes here; the licence group appears the next time
                    // StateChange draws the current state.
                    iState = 2;

                }
                else if ("status:3" == sServerResponseMessage)
                {
                    SetInstructionText(6);
                }
                else if ("status:7" == sServerResponseMessage)
                {
                    SetInstructionText(9);
                }
                else
                {
                    txtInstructions.text = "Error:" + sServerResponseMessage;
                }

            }

            iServerResponsePrev = iServerResponse;
        }



        // When the global language changes, the current step is redrawn through StateChange(999),
        // so its prompt appears in the new language.
        if (iSettingsLanguagePrev != globals.iSettingsLanguage)
        {
            iSettingsLanguagePrev = globals.iSettingsLanguage;
            StateChange(999);

        }


    }
}
