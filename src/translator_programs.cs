/*
 * Names the fifteen exercise groups and the groups and favourites tabs in Finnish, English or
 * Swedish whenever globals.iSettingsLanguage differs from iPrevLanguage. The optional P tab labels
 * then copy whatever the main tabs hold.
 */
using UnityEngine;
using UnityEngine.UI;

public class translator_programs : MonoBehaviour
{
    /// <summary>
    /// The group labels are positional: exGroupN must name the same group in every branch.
    /// Reordering the labels in one language would mislabel that group.
    /// </summary>
    public Text exGroup1;
    public Text exGroup2;
    public Text exGroup3;
    public Text exGroup4;
    public Text exGroup5;
    public Text exGroup6;
    public Text exGroup7;
    public Text exGroup8;
    public Text exGroup9;
    public Text exGroup10;
    public Text exGroup11;
    public Text exGroup12;
    public Text exGroup13;
    public Text exGroup14;
    public Text exGroup15;

    /// <summary>
    /// The two P tab labels may be left unassigned in the inspector. The null checks below skip
    /// them.
    /// </summary>
    public Text tabGroups;
    public Text tabFavourites;
    public Text tabGroupsP;
    public Text tabFavouritesP;

    /// <summary>
    /// This defaults to 0, so a language of 1–3 passes the check on the first frame.
    /// </summary>
    private int iPrevLanguage;

    void Update()
    {
        // A language value outside 1–3 passes this check without matching any branch. In that case
        // only the P copies below are written, from the existing tab texts.
        if (iPrevLanguage != globals.iSettingsLanguage)
        {
            if (globals.iSettingsLanguage == 1) // finland
            {
                tabGroups.text = "LIIKEOSIOT";
                tabFavourites.text = "SUOSIKIT";
                exGroup1.text = "Niskahartiaseutu";
                exGroup2.text = "Ylävartalo";
                exGroup3.text = "Alaselkä";
                exGroup4.text = "Koko keho";
                exGroup5.text = "Kyynärvarret";
                exGroup6.text = "Silmät";
                exGroup7.text = "Sport";
                exGroup8.text = "Pilates";
                exGroup9.text = "Verryttely";
                exGroup10.text = "Matkatyö";
                exGroup11.text = "Nuoret";
                exGroup12.text = "Välineet";
                exGroup13.text = "Aivot";
                exGroup14.text = "Ergonomia";
                exGroup15.text = "Äänenhuolto";
            }
            if (globals.iSettingsLanguage == 2) //Englannin kieli
            {
                tabGroups.text = "GROUPS";
                tabFavourites.text = "FAVOURITES";
                exGroup1.text = "Neck and shoulder";
                exGroup2.text = "Upper body";
                exGroup3.text = "Lower back";
                exGroup4.text = "Full body";
                exGroup5.text = "Forearms";
                exGroup6.text = "Eyes";
                // The Sport and Pilates labels are the same in all three languages.
                exGroup7.text = "Sport";
                exGroup8.text = "Pilates";
                exGroup9.text = "Warm-up";
                exGroup10.text = "Travel job";
                exGroup11.text = "Youth";
                exGroup12.text = "Equipment";
                exGroup13.text = "Brain";
                exGroup14.text = "Ergonomics";
                exGroup15.text = "Voice maintenance";
            }
            if (globals.iSettingsLanguage == 3) //Swedish
            {
                tabGroups.text = "PROGRAM";
                tabFavourites.text = "FAVORITER";
                exGroup1.text = "Nacke";
                exGroup2.text = "Överkropp";
                exGroup3.text = "Ryggslut";
                exGroup4.text = "Hela kroppen";
                exGroup5.text = "Underarmar";
                exGroup6.text = "Ögon";
                exGroup7.text = "Sport";
                exGroup8.text = "Pilates";
                exGroup9.text = "Uppvärmning";
                exGroup10.text = "Resejobb";
                exGroup11.text = "Unga";
                exGroup12.text = "Redskap";
                exGroup13.text = "Hjärna";
                exGroup14.text = "Ergonomi";
                exGroup15.text = "Röstvård";
            }

            // The copies come after the branches, so they pick up the text just written. If
            // tabGroupsP is unassigned, it is skipped instead of throwing.
            if (tabGroupsP != null)
                tabGroupsP.text = tabGroups.text;

            // This uses the same null-guarded mirroring for the favourites tab.
            if (tabFavouritesP != null)
                tabFavouritesP.text = tabFavourites.text;



        }

    }


}
