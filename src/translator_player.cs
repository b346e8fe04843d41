/*
 * Localizes the video player's tooltips. Four of them are fixed labels. Three depend on the
 * current state of the subtitles, mute and favourites toggles, so the chosen wording reflects each
 * toggle's isOn at the moment the language branch runs. All of this runs when
 * globals.iSettingsLanguage differs from iPrevLanguage, which starts at 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class translator_player : MonoBehaviour
{
    private int iPrevLanguage;

    public Text txtTooltipPlay;
    public Text txtTooltipStop;
    public Text txtTooltipPause;
    public Text txtTooltipReplay;
    public Text txtTooltipSubtitles;
    public Text txtTooltipMute;
    public Text txtTooltipFavourites;

    /// <summary>
    /// These toggles are read, never changed. Their isOn values only decide which of two tooltip
    /// strings is shown.
    /// </summary>
    public Toggle tglSubtitles;
    public Toggle tglMute;
    public Toggle tglFavourites;

    // Update is called once per frame
    void Update()
    {
        if (iPrevLanguage != globals.iSettingsLanguage)
        {
            // Languages outside 1–3 match no branch and leave the tooltips as they are.
            if (globals.iSettingsLanguage == 1)
            {
                txtTooltipPlay.text = "Play";
                txtTooltipStop.text = "Stop ";
                txtTooltipPause.text = "Pause ";
                txtTooltipReplay.text = "Replay";

                // isOn false selects the subtitles-off wording and true selects subtitles-on. This
                // is the same mapping in every language.
                if (tglSubtitles.isOn == false)
                    txtTooltipSubtitles.text = "Tekstitys pois";
                else
                    txtTooltipSubtitles.text = "Tekstitys päällä";

                // The test for mute is inverted compared with the subtitles test: isOn true gives
                // the sound-off wording and false gives sound-on.
                if (tglMute.isOn == true)
                    txtTooltipMute.text = "Äänet pois";
                else
                    txtTooltipMute.text = "Äänet päällä";

                // isOn false gives the remove-from-favourites wording and isOn true gives the add
                // wording. For example, a toggle that is off produces the remove label.
                if (tglFavourites.isOn == false)
                    txtTooltipFavourites.text = "Poista suosikeista";
                else
                    txtTooltipFavourites.text = "Lisää suosikeihin";

            }
            if (globals.iSettingsLanguage == 2)
            {
                txtTooltipPlay.text = "Play";
                txtTooltipStop.text = "Stop ";
                // In English the pause label has no trailing space, unlike the Finnish one. The
                // stop label keeps its trailing space in all three languages.
                txtTooltipPause.text = "Pause";
                txtTooltipReplay.text = "Replay";

                if (tglSubtitles.isOn == false)
                    txtTooltipSubtitles.text = "Subtitles off";
                else
                    txtTooltipSubtitles.text = "Subtitles on";

                if (tglMute.isOn == true)
                    txtTooltipMute.text = "Mute";
                else
                    txtTooltipMute.text = "Sound on";

                if (tglFavourites.isOn == false)
                    txtTooltipFavourites.text = "Remove from favourites";
                else
                    txtTooltipFavourites.text = "Add to favourites";
            }
            if (globals.iSettingsLanguage == 3)
            {
                txtTooltipPlay.text = "Spela upp";
                txtTooltipStop.text = "Stop ";
                txtTooltipPause.text = "Paus";
                txtTooltipReplay.text = "Replay";

                if (tglSubtitles.isOn == false)
                    txtTooltipSubtitles.text = "Textning av";
                else
                    txtTooltipSubtitles.text = "Textning på";

                if (tglMute.isOn == true)
                    txtTooltipMute.text = "Ljud av";
                else
                    txtTooltipMute.text = "Ljud på";

                if (tglFavourites.isOn == false)
                    txtTooltipFavourites.text = "Bort från favoriter";
                else
                    txtTooltipFavourites.text = "Till favoriter";
            }
        }
    }
}
