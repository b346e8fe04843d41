using UnityEngine;
using UnityEngine.UI;

public class translator_help : MonoBehaviour
{
    /// <summary>
    /// Each image is paired with the text field of the same number. Branch n loads
    /// help/helpN_&lt;lang&gt; into imgHelpN, and txtHelpN describes that screenshot.
    /// </summary>
    public Image imgHelp1;
    public Image imgHelp2;
    public Image imgHelp3;
    public Image imgHelp4;
    public Image imgHelp5;
    public Image imgHelp6;
    public Image imgHelp7;

    /// <summary>
    /// Sentences in these texts refer to what the matching screenshot shows, so a text and its
    /// image must be changed together.
    /// </summary>
    public Text txtHelp1;
    public Text txtHelp2;
    public Text txtHelp3;
    public Text txtHelp4;
    public Text txtHelp5;
    public Text txtHelp6;
    public Text txtHelp7;
    public Text txtCopyright;

    /// <summary>
    /// This caches the language last applied. It starts at 0, so the first Update with a language
    /// of 1–3 fills the page.
    /// </summary>
    int iPrevLanguage;
    // Start is called before the first frame update
    void Start()
    {
        // Application.version returns the version set in the project's player settings. This line
        // is written once at Start and does not depend on the language.
        txtCopyright.text = "Version: " + UnityEngine.Application.version +
            "\n\nCopyright - Break Pro Finland \r\nSoftware development - Jaltavio Oy\r";
    }

    // Update is called once per frame
    void Update()
    {
        // Only a change in the language triggers a reload. The sprites are not loaded again on
        // frames where the language stays the same.
        if (iPrevLanguage != globals.iSettingsLanguage)
        {
            // The cache is updated before loading. A language outside 1–3 is still cached, so it
            // triggers no further reloads until the value changes again.
            iPrevLanguage = globals.iSettingsLanguage;
            if (globals.iSettingsLanguage == 1)
            {
                // The typed Resources.Load overload returns only an asset of type Sprite, and the
                // cast turns the Object result into a Sprite. The path is relative to a Resources
                // folder, with the language suffix chosen by the branch.
                imgHelp1.sprite = (Sprite)Resources.Load("help/help1_fi", typeof(Sprite));
                imgHelp2.sprite = (Sprite)Resources.Load("help/help2_fi", typeof(Sprite));
                imgHelp3.sprite = (Sprite)Resources.Load("help/help3_fi", typeof(Sprite));
                imgHelp4.sprite = (Sprite)Resources.Load("help/help4_fi", typeof(Sprite));
                imgHelp5.sprite = (Sprite)Resources.Load("help/help5_fi", typeof(Sprite));
                imgHelp6.sprite = (Sprite)Resources.Load("help/help6_fi", typeof(Sprite));
                imgHelp7.sprite = (Sprite)Resources.Load("help/help7_fi", typeof(Sprite));

                txtHelp1.text = "Valitse millaisin aikavälein tai minä kellonaikoina haluat ohjelman muistuttavan taukoliikunnasta.";
                txtHelp2.text = "Valitse päivät ja aikaväli jolloin haluat taukoliikuntamuistutuksia.";
                txtHelp3.text = "Valitse näytetäänkö videoita satunnaistoistolla Suosikeistasi vai valitsemistasi liikeosioista.";
                txtHelp4.text = "Aloita heti –valinta käynnistää videon automaattisesti satunnaistoiston asetuksesi mukaisesti.\n" +
                    "Valitse ohjelma –valinnalla pääset ohjelman liikevalikkoon.";
                txtHelp5.text = "Liikevalikosta voit valita liikeosion ja pääset aloittamaan haluamasi videon. " +
                    "Liikekuvan päältä pääset lisäämään tai poistamaan videon Suosikit kansiosta. Liikekuvan päältä pääset myös toistamaan videon.";
                txtHelp6.text = "Videon alussa ”Istuva” ja ”Seisova” hahmo kertovat, onko liike tarkoitettu tehtäväksi istuen vai seisten. " +
                    "Jos videolla on sekä istuva että seisova hahmo, on seisten tekeminen suositeltavaa, " +
                    "koska se lisää tehokkaammin verenkiertoa ja aineenvaihduntaa.";
                txtHelp7.text = "Tilastot –osiosta voit seurata taukoliikuntasi aktiivisuutta.";
            }
            if (globals.iSettingsLanguage == 2)
            {
                // This branch uses the same seven slots as the previous one with the _en suffix.
                // Any new help slot needs a file for every suffix.
                imgHelp1.sprite = (Sprite)Resources.Load("help/help1_en", typeof(Sprite));
                imgHelp2.sprite = (Sprite)Resources.Load("help/help2_en", typeof(Sprite));
                imgHelp3.sprite = (Sprite)Resources.Load("help/help3_en", typeof(Sprite));
                imgHelp4.sprite = (Sprite)Resources.Load("help/help4_en", typeof(Sprite));
                imgHelp5.sprite = (Sprite)Resources.Load("help/help5_en", typeof(Sprite));
                imgHelp6.sprite = (Sprite)Resources.Load("help/help6_en", typeof(Sprite));
                imgHelp7.sprite = (Sprite)Resources.Load("help/help7_en", typeof(Sprite));

                // Unlike its siblings, this text ends with a newline, which adds a blank line
                // below it.
                txtHelp1.text = "Choose the intervals and times at which you want the program to remind you of break exercise.\n";
                txtHelp2.text = "Choose the days and intervals when you wish to receive break exercise reminders.";
                txtHelp3.text = "Choose whether videos are shuffled using your Own Favourites or the exercise sections of your choice.";
                txtHelp4.text = "Select “Start now” to play the video automatically according to your shuffle playlist settings.\n" +
                    "Select “Choose exercise” to go to the exercise menu of the program.";
                txtHelp5.text = "Select the group from the exercise menu to choose a video to play. " +
                    "You can add a video to the Favourites folder or remove it using the star on top of the exercise image. " +
                    "You can play the video using the play option on top of the image.";
                txtHelp6.text = "At the start of the video, the “Sitting” and “Standing” figure shows whether the exercise is meant to be done in a seated or standing position. " +
                    "If the video has both a sitting and a standing figure, doing the exercise standing up is recommended, " +
                    "because this boosts circulation and metabolism more effectively.";
                txtHelp7.text = "In the Statistics section, you can monitor how actively you have done break exercises.";
            }
            if (globals.iSettingsLanguage == 3)
            {
                // The _se suffix is used for language 3.
                imgHelp1.sprite = (Sprite)Resources.Load("help/help1_se", typeof(Sprite));
                imgHelp2.sprite = (Sprite)Resources.Load("help/help2_se", typeof(Sprite));
                imgHelp3.sprite = (Sprite)Resources.Load("help/help3_se", typeof(Sprite));
                imgHelp4.sprite = (Sprite)Resources.Load("help/help4_se", typeof(Sprite));
                imgHelp5.sprite = (Sprite)Resources.Load("help/help5_se", typeof(Sprite));
                imgHelp6.sprite = (Sprite)Resources.Load("help/help6_se", typeof(Sprite));
                imgHelp7.sprite = (Sprite)Resources.Load("help/help7_se", typeof(Sprite));

                // The Swedish texts follow the same order as the other languages, one sentence
                // block for each numbered screenshot.
                txtHelp1.text = "Välj med vilka tidsintervall eller vid vilka tidpunkter du vill att programmet ska påminna dig om pausgymnastik.";
                txtHelp2.text = "Välj vilka dagar och med vilket tidsintervall du vill att programmet ska påminna dig om pausgymnastik.";
                txtHelp3.text = "Välj om programmet ska visa videor slumpmässigt ur mappen Mina favoriter eller enligt de rörelsesektioner du har valt.";
                txtHelp4.text = "Alternativet Börja direkt startar automatiskt en video enligt ditt val för slumpmässig uppspelning.\n" +
                    "När du klickar på Välj program kommer du till en meny över rörelsesektioner.";
                txtHelp5.text = "I menyn kan du välja en rörelsesektion och starta önskad video. " +
                    "När du placerar markören ovanpå en video kan du lägga till eller radera den från mappen Favoriter. Du kan även spela upp videon på nytt.";
                txtHelp6.text = "I början av varje video visas en sittande eller en stående figur som anger om rörelsen ska utföras sittande eller stående. " +
                    "Om det finns både en sittande och en stående figur rekommenderar vi att du utför rörelsen stående, eftersom det ökar blodcirkulationen och ämnesomsättningen mer effektivt.";
                txtHelp7.text = "I avsnittet Statistik kan du följa med hur aktivt du har utfört din pausgymnastik.";
            }
        }
    }
}
