/*
 * Sets the four choice labels of the timing prompt to Finnish, English or Swedish whenever
 * globals.iSettingsLanguage differs from iPrevLanguage.
 */
using UnityEngine;
using UnityEngine.UI;

public class translatorTiming : MonoBehaviour
{
    private int iPrevLanguage;
    public Text txtStartNow;
    public Text txtSelect;
    public Text txtDelay;
    public Text txtSkip;

    // Update is called once per frame
    void Update()
    {
        // iPrevLanguage starts at 0, so any language from 1 to 3 passes this check. A language
        // value outside 1–3 passes it too but leaves the labels unchanged.
        if (iPrevLanguage != globals.iSettingsLanguage)
        {
            if (globals.iSettingsLanguage == 1)
            {
                txtStartNow.text = "ALOITA HETI";
                txtSelect.text = "VALITSE OHJELMA";
                txtDelay.text = "ALOITA 10 MIN KULUTTUA";
                txtSkip.text = "JÄTÄN NYT VÄLIIN";
            }
            if (globals.iSettingsLanguage == 2)
            {
                txtStartNow.text = "START NOW";
                txtSelect.text = "CHOOSE EXERCISE";
                txtDelay.text = "START AFTER 10 MIN";
                txtSkip.text = "SKIP THIS TIME";
            }
            if (globals.iSettingsLanguage == 3)
            {
                txtStartNow.text = "BÖRJA DIREKT";
                txtSelect.text = "VÄLJ PROGRAM";
                txtDelay.text = "BÖRJA OM 10 MINUTER";
                txtSkip.text = "HOPPA ÖVER";
            }
        }
    }
}
