/*
 * Sets the five menu captions to the texts for language 1, 2 or 3; any other language value leaves
 * them unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class translatorMenu : MonoBehaviour
{
    private int iPrevLanguage = 0;

    public Text txtPrograms;
    public Text txtTiming;
    public Text txtStatistics;
    public Text txtSettings;
    public Text txtHelp;


    // Update is called once per frame
    void Update()
    {
        // Returns early while the language equals iPrevLanguage, which starts at 0, so language 0
        // keeps the captions set in the scene. For any other language the captions are rewritten
        // every frame.
        if (iPrevLanguage == globals.iSettingsLanguage)
        {
            return;
        }

        if (1 == globals.iSettingsLanguage)
        {
            txtHelp.text = "Ohjeet";
            txtPrograms.text = "Ohjelmat";
            txtStatistics.text = "Tilastot";
            txtSettings.text = "Asetukset";
            txtTiming.text = "Ajastus";
        }
        if (2 == globals.iSettingsLanguage)
        {
            txtHelp.text = "Help";
            txtPrograms.text = "Programs";
            txtStatistics.text = "Statistics";
            txtSettings.text = "Settings";
            txtTiming.text = "Timing";
        }
        if (3 == globals.iSettingsLanguage)
        {
            txtHelp.text = "Hjälp";
            txtPrograms.text = "Program";
            txtStatistics.text = "Statistik";
            txtSettings.text = "Inställningar";
            txtTiming.text = "Timer";
        }
    }
}
