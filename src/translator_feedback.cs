/*
 * Translates the feedback form labels, then passes the language number to the priority and
 * category dropdowns. All of this runs only when globals.iSettingsLanguage differs from the
 * language cached at the last change.
 */
using UnityEngine;
using UnityEngine.UI;
using EasyFeedback;

public class translator_feedback : MonoBehaviour
{
    public Text txtFeedback;
    public Text txtSummary;
    public Text txtDetail;
    public Text txtCancel;
    public Text txtSubmit;
    public Text txtDisclaimer;

    public FeedbackBoard eFb;
    public PriorityDropdown PrioDropdown;
    public CategoryDropdown CatDropdown;

    /// <summary>
    /// This starts at 0, so the first frame with a language of 1–3 translates the form.
    /// </summary>
    private int iPrevlanguage;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (iPrevlanguage != globals.iSettingsLanguage)
        {
            iPrevlanguage = globals.iSettingsLanguage;
            if (globals.iSettingsLanguage == 1)
            {
                txtFeedback.text = "Palaute";
                txtSummary.text = "Aihe";
                txtDetail.text = "Viesti";
                txtCancel.text = "Peruuta";
                txtSubmit.text = "Lähetä";
                // The disclaimer is set to an empty string in every language.
                txtDisclaimer.text = "";
            }
            if (globals.iSettingsLanguage == 2)
            {
                txtFeedback.text = "Feedback";
                txtSummary.text = "Topic";
                txtDetail.text = "Message";
                txtCancel.text = "Cancel";
                txtSubmit.text = "Submit";
                txtDisclaimer.text = "";
            }
            if (globals.iSettingsLanguage == 3)
            {
                txtFeedback.text = "Respons";
                txtSummary.text = "Ämne";
                txtDetail.text = "Detaljer";
                txtCancel.text = "Ångra";
                txtSubmit.text = "Skicka";
                txtDisclaimer.text = "";
            }

            // Both dropdowns receive the raw language number even when it matches none of the
            // branches above. They are called after the labels are set, once per detected change.
            PrioDropdown.UpdateValues(globals.iSettingsLanguage);
            CatDropdown.UpdateValues(globals.iSettingsLanguage);
        }
    }
}
