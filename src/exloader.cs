/*
 * Fills a grid of up to 50 exercise tiles with the videos of one of fifteen groups, or with the
 * favourites list, and downloads a group's missing video files one after another. Tile labels come
 * from a name table built for the current language. GetExNumberSub lists each group's raw video
 * ids, ending with the 1999 download-all entry, and GetExNumber turns a 1-based tile position into
 * an id by skipping ids that globals.CheckReleaseSchedule rejects. LoadImages, ShowFavourites and
 * DownloadIconsSet redraw the tiles from that mapping and from whether "<id>.mp4" exists under
 * globals.sDataPath. Start must wire the tile arrays before any of these run, and Update then
 * reacts to values that other code writes into globals.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.IO;

public class exloader : MonoBehaviour
{
    /// <summary>
    /// 1-based group number from 1 to 15. It indexes the two toggle arrays as iSelectedGroup - 1
    /// and is saved under "LastGroup".
    /// </summary>
    public int iSelectedGroup = 1;
    /// <summary>
    /// Two parallel sets of 15 group toggles, found in Start by the names "exGroupL&lt;n&gt;" and
    /// "exGroupP&lt;n&gt;". Whenever a group is selected, its toggle is switched on in both sets.
    /// </summary>
    private Toggle[] tglGroups = new Toggle[15];
    private Toggle[] tglGroupsP = new Toggle[15];

    /// <summary>
    /// Deactivated at the end of Start.
    /// </summary>
    public GameObject lrPrograms;

    /// <summary>
    /// Receives one video id string at a time from DownloadAddCo. Its outcome is read back through
    /// globals.iDownloadStatus.
    /// </summary>
    public downloader dnlr;

    /// <summary>
    /// Per-tile arrays, each indexed by tile position minus one (0 to 49). Buttons comes from the
    /// exButton fields, and the other arrays are found by name in Start.
    /// </summary>
    private Button[] Buttons = new Button[50];
    private Button[] ButtonsPlay = new Button[50];
    private Text[] Labels = new Text[50];
    private Text[] LabelsPlay = new Text[50];
    private Text[] LabelsFav = new Text[50];
    private Text[] LabelsRmFav = new Text[50];
    private Image[] imgDownload = new Image[50];
    private Image[] imgDownloadHover = new Image[50];

    /// <summary>
    /// Inspector references to the 50 tiles, copied into Buttons in Start in order, so exButton1
    /// becomes Buttons[0].
    /// </summary>
    public Button exButton1, exButton2, exButton3, exButton4, exButton5, exButton6, exButton7, exButton8, exButton9, exButton10;
    public Button exButton11, exButton12, exButton13, exButton14, exButton15, exButton16, exButton17, exButton18, exButton19, exButton20;
    public Button exButton21, exButton22, exButton23, exButton24, exButton25, exButton26, exButton27, exButton28, exButton29, exButton30;
    public Button exButton31, exButton32, exButton33, exButton34, exButton35, exButton36, exButton37, exButton38, exButton39, exButton40;
    public Button exButton41, exButton42, exButton43, exButton44, exButton45, exButton46, exButton47, exButton48, exButton49, exButton50;
    public ScrollRect myScrollRect;

    /// <summary>
    /// Starts at 0, so once globals.iSettingsLanguage is nonzero Update treats it as a change and
    /// builds the grid and button captions.
    /// </summary>
    private int iLanguagePrev;
    /// <summary>
    /// Last seen globals.iProgramState. Update only acts on the step from 7 to 3.
    /// </summary>
    private int iProgramStatePrev;
    private bool bInitClick = true;

    /// <summary>
    /// Scratch reference reused by many methods for the handler of whichever tile they are working
    /// on. It holds no lasting state between calls.
    /// </summary>
    private downloadIconHandler downloadIcon;
    /// <summary>
    /// Set by LoadImages and cleared when DownloadAddCo starts. DownloadAddCo checks it after each
    /// file and stops when it is set.
    /// </summary>
    private bool bDownloadAllCancel;

    private int iLastGroup;
    /// <summary>
    /// Last seen globals.bFavouritesView, starting false, compared in Update to spot a change of
    /// view.
    /// </summary>
    private bool bFavouritesviewPrev;

    /// <summary>
    /// Puts the scroll view back at its left edge and top; in a Unity ScrollRect, a vertical
    /// normalized position of 1 is the top.
    /// </summary>
    public void ScrollReset()
    {
        myScrollRect.horizontalNormalizedPosition = 0;
        myScrollRect.verticalNormalizedPosition = 1;
    }

    /// <summary>
    /// Builds the name table indexed by video id: sNames[403] is the label for video 403, and
    /// sNames[1999] is the caption of the download-all tile. A new 2000-entry array is made on
    /// every call, so no name from an earlier language survives. Ids without an entry read as null,
    /// and so does every id when the language is not 1, 2 or 3.
    /// </summary>
    public void SetNames()
    {
        globals.sNames = new string[2000];

        switch (globals.iSettingsLanguage)
        {
            // Finnish names. The Finnish, English and Swedish branches fill the same ids, covering
            // every id that GetExNumberSub returns.
            case 1://FIN

                globals.sNames[101] = "Olkapäiden pyöritys";
                globals.sNames[102] = "Pystysoutu";
                globals.sNames[103] = "Niskan kierto";
                globals.sNames[104] = "Hartiannostot";
                globals.sNames[105] = "Käsien nostot";
                globals.sNames[106] = "Niskan lämmitys 1";
                globals.sNames[107] = "Niskan lämmitys 2";
                globals.sNames[108] = "Niskan lämmitys 3";
                globals.sNames[109] = "Niskan stabilointi 1";
                globals.sNames[110] = "Niskan stabilointi 2";
                globals.sNames[201] = "Selkäuinti";
                globals.sNames[202] = "Nyrkkeily";
                globals.sNames[203] = "Melonta";
                globals.sNames[204] = "Yläselän ojennus";
                globals.sNames[205] = "Yläselän kierto";
                globals.sNames[206] = "Yläselän laaja kierto";
                globals.sNames[207] = "Yläselän lämmitys 1";
                globals.sNames[208] = "Soutuveto";
                globals.sNames[209] = "Käsien pyöritys 1";
                globals.sNames[210] = "Rintalihakset";
                globals.sNames[211] = "Yläselän lämmitys 2";
                globals.sNames[212] = "Olkapään kierrot 1";
                globals.sNames[301] = "Selän liikkuvuus 1";
                globals.sNames[302] = "Selän kierto 1";
                globals.sNames[303] = "Selän ojennus";
                globals.sNames[304] = "Selän kierto 2";
                globals.sNames[305] = "Lantion pyöritys";
                globals.sNames[306] = "Kyljen lämmitys";
                globals.sNames[307] = "Keskivartalon hallinta";
                globals.sNames[308] = "Hyvää huomenta -liike";
                globals.sNames[309] = "Selän liikkuvuus 2";
                globals.sNames[401] = "Sormien nyrkistys";
                globals.sNames[402] = "Ranteiden ojennus";
                globals.sNames[403] = "Ranteiden koukistus";
                globals.sNames[404] = "Ranteiden pyöritys";
                globals.sNames[405] = "Käsien kierrot";
                globals.sNames[501] = "Katse sivuille";
                globals.sNames[502] = "Silmien pyöritys";
                globals.sNames[503] = "Silmät kiinni vuorotellen";
                globals.sNames[504] = "Katse ylös alas";
                globals.sNames[601] = "Yläselän lämmitys";
                globals.sNames[602] = "Hartian lämmitys";
                globals.sNames[603] = "Tasapaino 1";
                globals.sNames[604] = "Yläselän liikkuvuus";
                globals.sNames[605] = "Hiihdon tasatyöntö";
                globals.sNames[606] = "Tasapaino 2";
                globals.sNames[607] = "Kantapäille ja varpaille nousu";
                globals.sNames[701] = "Nosto niskan taakse";
                globals.sNames[702] = "Pystysoutu";
                globals.sNames[703] = "Selän pyöristys ja ojennus";
                globals.sNames[704] = "Punnerrus ylös";
                globals.sNames[705] = "Yläselän lämmitys 1";
                globals.sNames[706] = "Pystysoutu selän takana";
                globals.sNames[801] = "Punnerrus ylös";
                globals.sNames[802] = "Nyrkkeily";
                globals.sNames[803] = "Soutu kiertäen";
                globals.sNames[804] = "Yläselän lämmitys 2";
                globals.sNames[805] = "Ojentajat vuorokäsin";
                globals.sNames[901] = "Rentoutus - Hengitys";
                globals.sNames[902] = "Rentoutus - Tunne";
                globals.sNames[903] = "Rentoutus - Ryhti";
                globals.sNames[1001] = "Jalkakyykky, etureisivenytys";
                globals.sNames[1002] = "Lonkan kierto, olkapäävenytys";
                globals.sNames[1003] = "Pystypunnerrus, kylkivenytys";
                globals.sNames[1004] = "Nyrkkeily ja ranteiden pyöritys";
                globals.sNames[1005] = "Selän lämmitys, lonkkavenytys";
                globals.sNames[1006] = "Hiihtoliike, pakaravenytys";
                globals.sNames[1013] = "Kiertohypyt, etureisivenytys";
                globals.sNames[1101] = "Mindfulness - Johdanto";
                globals.sNames[1102] = "Mindfulness - Voimaharjoitus";
                globals.sNames[1103] = "Mindfulness - Keskittyminen";
                globals.sNames[1104] = "Mindfulness - Kiitosharjoitus";
                globals.sNames[1105] = "Mindfulness - Ei – Kyllä harjoitus";
                globals.sNames[1106] = "Mindfulness - Hymyn valta";
                globals.sNames[1107] = "Mindfulness - Ystävällisyys";
                globals.sNames[1108] = "Mindfulness - Harjoituksia";

                globals.sNames[1201] = "Johdanto";
                globals.sNames[1202] = "Seisoma-asento ja hyvä ryhti";
                globals.sNames[1203] = "Käsien nosto ja varpaillenousu";
                globals.sNames[1204] = "Selän kierto";
                globals.sNames[1205] = "Kylkitaivutus";
                globals.sNames[1206] = "Yhden jalan vaaka 1";
                globals.sNames[1209] = "Jalka sivulle";
                globals.sNames[1212] = "Jalkakyykky";

                globals.sNames[1301] = "Taukoliikunta Kick Off";
                globals.sNames[1302] = "Istumatyö";
                globals.sNames[1303] = "Seisomatyö";

                globals.sNames[1401] = "Verryttely 4:30";
                globals.sNames[1402] = "Verryttely 5:30";
                globals.sNames[1404] = "Verryttely 7:40";

                globals.sNames[1501] = "Jalan työnnöt";
                globals.sNames[1503] = "Selän kierrot";
                globals.sNames[1504] = "Varpaille ja kantapäille nousu";
                globals.sNames[1506] = "Käsien työntö ja veto";
                globals.sNames[1510] = "Niskan ojennus";

                globals.sNames[1601] = "Kyykky ja tasapaino 1";
                globals.sNames[1604] = "Kyykky ja tasapaino 2";
                globals.sNames[1605] = "Nyrkkeily";
                globals.sNames[1606] = "Haarahypyt 1";
                globals.sNames[1607] = "Hiihtohypyt 1";
                globals.sNames[1608] = "Askelkyykky";
                globals.sNames[1609] = "Selän liikkuvuus";
                globals.sNames[1617] = "Jousiampuja";

                globals.sNames[1701] = "Johdanto";
                globals.sNames[1702] = "Hyvä hengitys";
                globals.sNames[1703] = "Hengitysharjoitus 1";
                globals.sNames[1704] = "Hengitysharjoitus 2";
                globals.sNames[1707] = "Äänen lämmittely 1";

                // Caption for the sentinel id 1999, which GetExNumberSub places after the last
                // video of every group.
                globals.sNames[1999] = "Lataa kaikki";
                break;


            case 2: //English

                globals.sNames[101] = "Shoulder rotation";
                globals.sNames[102] = "Upright row";
                globals.sNames[103] = "Neck rotation";
                globals.sNames[104] = "Shoulder lifts";
                globals.sNames[105] = "Arm raises";
                globals.sNames[106] = "Neck warm-up 1";
                globals.sNames[107] = "Neck warm-up 2";
                globals.sNames[108] = "Neck warm-up 3";
                globals.sNames[109] = "Neck stabilization 1";
                globals.sNames[110] = "Neck stabilization 2";
                globals.sNames[201] = "Backstroke";
                globals.sNames[202] = "Boxing";
                globals.sNames[203] = "Paddling";
                globals.sNames[204] = "Upper back extension";
                globals.sNames[205] = "Upper body rotation";
                globals.sNames[206] = "Full-range upper body rotation";
                globals.sNames[207] = "Upper back warm-up 1";
                globals.sNames[208] = "Rowing";
                globals.sNames[209] = "Arm rotations 1";
                globals.sNames[210] = "Pectorals";
                globals.sNames[211] = "Upper back warm-up 2";
                globals.sNames[212] = "Shoulder rotation 1";
                globals.sNames[301] = "Back mobility 1";
                globals.sNames[302] = "Back rotation 1";
                globals.sNames[303] = "Back extension";
                globals.sNames[304] = "Back rotation 2";
                globals.sNames[305] = "Hip rotation";
                globals.sNames[306] = "Side warm-up";
                globals.sNames[307] = "Core control";
                globals.sNames[308] = "Good morning";
                globals.sNames[309] = "Back mobility 2";
                globals.sNames[401] = "Making a fist";
                globals.sNames[402] = "Wrist extension";
                globals.sNames[403] = "Wrist flexion";
                globals.sNames[404] = "Wrist rotation";
                globals.sNames[405] = "Hand rotation";
                globals.sNames[501] = "Looking side to side";
                globals.sNames[502] = "Eye rolls";
                globals.sNames[503] = "Closing each eye";
                globals.sNames[504] = "Looking up and down";
                globals.sNames[601] = "Upper back warm-up";
                globals.sNames[602] = "Shoulder warm-up";
                globals.sNames[603] = "Balance 1";
                globals.sNames[604] = "Upper back mobility";
                globals.sNames[605] = "Cross-country skiing";
                globals.sNames[606] = "Balance 2";
                globals.sNames[607] = "Heel-toe rocking";
                globals.sNames[701] = "Behind the neck press";
                globals.sNames[702] = "Upright row";
                globals.sNames[703] = "Back flexion and extension";
                globals.sNames[704] = "Overhead press";
                globals.sNames[705] = "Upper back warm-up 1";
                globals.sNames[706] = "Upright row behind the back";
                globals.sNames[801] = "Upward press";
                globals.sNames[802] = "Boxing";
                globals.sNames[803] = "Twisting row";
                globals.sNames[804] = "Upper back warm-up 2";
                globals.sNames[805] = "Triceps extension";
                globals.sNames[901] = "Relaxation - Breathing";
                globals.sNames[902] = "Relaxation - Sense";
                globals.sNames[903] = "Relaxation - Posture";
                globals.sNames[1001] = "Squat, quad stretch";
                globals.sNames[1002] = "Hip rotation, shoulder stretch";
                globals.sNames[1003] = "Standing press, side stretch";
                globals.sNames[1004] = "Boxing and wrist rotation";
                globals.sNames[1005] = "Back warm-up, hip stretch";
                globals.sNames[1006] = "Cross-country ski, buttock stretch";
                globals.sNames[1013] = "Slalom hops, quadricep stretch";
                globals.sNames[1101] = "Mindfulness - Introduction";
                globals.sNames[1102] = "Mindfulness - Power exercise";
                globals.sNames[1103] = "Mindfulness - Focus on your senses";
                globals.sNames[1104] = "Mindfulness - Thankfulness exercise";
                globals.sNames[1105] = "Mindfulness - No – Yes exercise";
                globals.sNames[1106] = "Mindfulness - The power of a smile";
                globals.sNames[1107] = "Mindfulness - Awakening kindness";
                globals.sNames[1108] = "Mindfulness - Daily exercises";

                globals.sNames[1201] = "Introduction";
                globals.sNames[1202] = "Standing position and good posture";
                globals.sNames[1203] = "Arm and heel raises";
                globals.sNames[1204] = "Spine rotation";
                globals.sNames[1205] = "Side bends";
                globals.sNames[1206] = "Single leg deadlift 1";
                globals.sNames[1209] = "Leg to the side";
                globals.sNames[1212] = "Squat";

                globals.sNames[1301] = "Break Exercise Kick Off";
                globals.sNames[1302] = "Sedentary work";
                globals.sNames[1303] = "Standing work";

                globals.sNames[1401] = "Warm-up 4:30";
                globals.sNames[1402] = "Warm-up 5:30";
                globals.sNames[1404] = "Warm-up 7:40";

                globals.sNames[1501] = "Leg thrusts";
                globals.sNames[1503] = "Back rotation";
                globals.sNames[1504] = "Toe and heel raises";
                globals.sNames[1506] = "Arm thrust and pull";
                globals.sNames[1510] = "Neck stretch";

                globals.sNames[1601] = "Squat and balance 1";
                globals.sNames[1604] = "Squat and balance 2";
                globals.sNames[1605] = "Boxing";
                globals.sNames[1606] = "Jumping jacks 1";
                globals.sNames[1607] = "Ski jacks 1";
                globals.sNames[1608] = "Lunge";
                globals.sNames[1609] = "Back mobility 1";
                globals.sNames[1617] = "Archer";

                globals.sNames[1701] = "Introduction";
                globals.sNames[1702] = "Good breathing";
                globals.sNames[1703] = "Breathing exercise 1";
                globals.sNames[1704] = "Breathing exercise 2";
                globals.sNames[1707] = "Voice warm-up 1";

                globals.sNames[1999] = "Download all";
                break;


            case 3: //Swedish

                globals.sNames[101] = "Axelrullning";
                globals.sNames[102] = "Sittande rodd";
                globals.sNames[103] = "Nackvridning";
                globals.sNames[104] = "Axellyft";
                globals.sNames[105] = "Armlyft";
                globals.sNames[106] = "Nackens uppvärmning 1 ";
                globals.sNames[107] = "Nackens uppvärmning 2";
                globals.sNames[108] = "Nackens uppvärmning 3";
                globals.sNames[109] = "Nackens stabilisering 1";
                globals.sNames[110] = "Nackens stabilisering 2";
                globals.sNames[201] = "Ryggsim";
                globals.sNames[202] = "Boxning";
                globals.sNames[203] = "Paddling";
                globals.sNames[204] = "Tänjning av ryggen";
                globals.sNames[205] = "Vridning från midjan";
                globals.sNames[206] = "Stor vridning från midjan";
                globals.sNames[207] = "Ryggens uppvärmning 1";
                globals.sNames[208] = "Rodd";
                globals.sNames[209] = "Armrotation 1";
                globals.sNames[210] = "Bröstmusklerna";
                globals.sNames[211] = "Ryggens uppvärmning 2";
                globals.sNames[212] = "Axelrullningar 1";
                globals.sNames[301] = "Ryggens rörlighet 1";
                globals.sNames[302] = "Ryggens vridning 1";
                globals.sNames[303] = "Sträckning av ryggen";
                globals.sNames[304] = "Ryggens vridning 2";
                globals.sNames[305] = "Höftrullning";
                globals.sNames[306] = "Sidans uppvärmning";
                globals.sNames[307] = "Midjans rörlighet";
                globals.sNames[308] = "God Morgon –rörelse";
                globals.sNames[309] = "Ryggens rörlighet 2";
                globals.sNames[401] = "Knyt handen";
                globals.sNames[402] = "Handledens sträckning";
                globals.sNames[403] = "Handledens rörlighet";
                globals.sNames[404] = "Handledsrullning";
                globals.sNames[405] = "Handledsvridning";
                globals.sNames[501] = "Blicka åt sidan";
                globals.sNames[502] = "Rulla med ögonen";
                globals.sNames[503] = "Slut ögonen turvis";
                globals.sNames[504] = "Blicken uppåt och nedåt";
                globals.sNames[601] = "Ryggens uppvärmning";
                globals.sNames[602] = "Uppvärmning av axlarna";
                globals.sNames[603] = "Balans 1";
                globals.sNames[604] = "Ryggens rörlighet";
                globals.sNames[605] = "Parstakning";
                globals.sNames[606] = "Balans 2";
                globals.sNames[607] = "Tå- och hällyft";
                globals.sNames[701] = "Lyft bakom nacken";
                globals.sNames[702] = "Stående rodd";
                globals.sNames[703] = "Ryggsträckning";
                globals.sNames[704] = "Axelpress";
                globals.sNames[705] = "Övre ryggens uppvärmning 1";
                globals.sNames[706] = "Stående rodd bakom ryggen";
                globals.sNames[801] = "Press uppåt";
                globals.sNames[802] = "Boxning";
                globals.sNames[803] = "Rodd med vridning";
                globals.sNames[804] = "Övre ryggens uppvärmning 2";
                globals.sNames[805] = "Armsträckning turvis";
                globals.sNames[901] = "Avslappning - Andningen";
                globals.sNames[902] = "Avslappning - Känslan";
                globals.sNames[903] = "Avslappning - Hållningen";
                globals.sNames[1001] = "Knäböj, framlårstänjning";
                globals.sNames[1002] = "Höftrullning, axeltänjning";
                globals.sNames[1003] = "Stående press, sidotänjning";
                globals.sNames[1004] = "Boxning och armledsvridning";
                globals.sNames[1005] = "Ryggens uppvärmning, höfttänjning";
                globals.sNames[1006] = "Armlyft, tänjning av baken";
                globals.sNames[1013] = "Rotationshopp, tänjning av framlåret";
                globals.sNames[1101] = "Mindfulness - Inledning";
                globals.sNames[1102] = "Mindfulness - Kraftövning";
                globals.sNames[1103] = "Mindfulness - Fokusera på sinnena";
                globals.sNames[1104] = "Mindfulness - Tackövning";
                globals.sNames[1105] = "Mindfulness - Nej – Ja övning";
                globals.sNames[1106] = "Mindfulness - Leendets makt";
                globals.sNames[1107] = "Mindfulness - Väcka vänlighet";
                globals.sNames[1108] = "Mindfulness - Övningar";

                globals.sNames[1201] = "Inledning";
                globals.sNames[1202] = "Stående med bra hållning";
                globals.sNames[1203] = "Arm- och tålyft";
                globals.sNames[1204] = "Ryggrotation";
                globals.sNames[1205] = "Sidoböjning";
                globals.sNames[1206] = "Vågen på ett ben 1";
                globals.sNames[1209] = "Benet åt sidan";
                globals.sNames[1212] = "Knäböj";

                globals.sNames[1301] = "Pausgymnastik Kick Off";
                globals.sNames[1302] = "Sittande arbete";
                globals.sNames[1303] = "Stående arbete";

                globals.sNames[1401] = "Uppvärmning 4:30";
                globals.sNames[1402] = "Uppvärmning 5:30";
                globals.sNames[1404] = "Uppvärmning 7:40";

                globals.sNames[1501] = "Benskuff";
                globals.sNames[1503] = "Ryggvridning";
                globals.sNames[1504] = "Tå- och hällyft";
                globals.sNames[1506] = "Arm tryck och dra";
                globals.sNames[1510] = "Nacksträckning";

                globals.sNames[1601] = "Huk och balans 1";
                globals.sNames[1604] = "Huk och balans 2";
                globals.sNames[1605] = "Boxning";
                globals.sNames[1606] = "X-hopp 1";
                globals.sNames[1607] = "Skidhopp 1";
                globals.sNames[1608] = "Utfall";
                globals.sNames[1609] = "Ryggens rörlighet 1";
                globals.sNames[1617] = "Bågskytten";

                globals.sNames[1701] = "Inledning";
                globals.sNames[1702] = "Bra andning";
                globals.sNames[1703] = "Andningsövning 1";
                globals.sNames[1704] = "Andningsövning 2";
                globals.sNames[1707] = "Röstuppvärmning 1";

                globals.sNames[1999] = "Ladda ner alla";
                break;


            // Any other language value leaves the freshly made array entirely null.
            default:
                break;
        }
    }


    /// <summary>
    /// Loads a sprite from the Resources folder by id; for example, 403 loads
    /// "ExImages/403_296x296" and 1999 loads the download-all image. Resources.Load returns null
    /// when no such asset exists, and the tile then gets a null sprite.
    /// </summary>
    Sprite LoadImage(int iImage)
    {
        return Resources.Load("ExImages/" + iImage + "_296x296", typeof(Sprite)) as Sprite;
    }

    /// <summary>
    /// Finds a tile button by its scene name; for example, 7 gives "exButton7". GameObject.Find
    /// only sees active objects.
    /// </summary>
    Button GetButton(int iButton)
    {
        return GameObject.Find("exButton" + iButton).GetComponent<Button>();
    }

    /// <summary>
    /// Works like GetButton but appends a suffix, so (7, "Play") finds "exButton7Play". The suffix
    /// is also written to the Unity log.
    /// </summary>
    Button GetButtonSub(int iButton, string sBtn)
    {
        print(sBtn);
        return GameObject.Find("exButton" + iButton + sBtn).GetComponent<Button>();
    }

    /// <summary>
    /// Turns a 1-based tile position into a video id. It walks the group's raw slots 1 to 49 from
    /// GetExNumberSub and counts only ids that globals.CheckReleaseSchedule accepts. In group 5
    /// with every id accepted, position 3 passes 401 and 402 and returns 403; if 402 is rejected,
    /// position 2 returns 403 instead. The walk returns 1999 or 0 as soon as it meets either, so
    /// any position past the group's visible videos, such as 8 in group 5, returns 1999.
    /// </summary>
    public int GetExNumber(int iGroup, int iEx)
    {
        int i =1;
        int j =1;
        int iVideo = 0;

        // j counts accepted ids only, so a skipped id does not use up a position.
        for (i=1; i<50; i++)
        {
            iVideo = GetExNumberSub(iGroup, i);

            // The sentinels end the walk before the schedule check, so the download-all entry is
            // never hidden by the release schedule.
            if ((iVideo == 0) || (iVideo == 1999))
            {
                return (iVideo);
            }

            if (globals.CheckReleaseSchedule(iVideo))
            {
                if (j == iEx)
                {
                    return (iVideo);
                }
                j++;
            }
        }
        return (0);
    }

    /// <summary>
    /// A fixed raw list for each group. Slot n of group g maps to a video id, the slot right after
    /// the last video returns 1999, and any other slot or group returns 0. Group numbers and id
    /// ranges do not line up: group 4 holds the 600s, group 5 the 400s, and group 12 both the 700s
    /// and the 800s. Editing a list changes which file, name and image each tile gets.
    /// </summary>
    public int GetExNumberSub(int iGroup, int iEx)
    {
        if (1 == iGroup)
        {
            switch (iEx)
            {
                case 1: return (101);
                case 2: return (102);
                case 3: return (103);
                case 4: return (104);
                case 5: return (105);
                case 6: return (106);
                case 7: return (107);
                case 8: return (108);
                case 9: return (109);
                case 10: return (110);
                case 11: return (1999);
            }
            return (0);
        }
        if (2 == iGroup)
        {
            switch (iEx)
            {
                case 1: return (201);
                case 2: return (202);
                case 3: return (203);
                case 4: return (204);
                case 5: return (205);
                case 6: return (206);
                case 7: return (207);
                case 8: return (208);
                case 9: return (209);
                case 10: return (210);
                case 11: return (211);
                case 12: return (212);
                case 13: return (1999);
            }
            return (0);
        }
        if (3 == iGroup)
        {
            switch (iEx)
            {
                case 1: return (301);
                case 2: return (302);
                case 3: return (303);
                case 4: return (304);
                case 5: return (305);
                case 6: return (306);
                case 7: return (307);
                case 8: return (308);
                case 9: return (309);
                case 10: return (1999);
            }
            return (0);
        }
        if (4 == iGroup)
        {
            switch (iEx)
            {
                case 1: return (601);
                case 2: return (602);
                case 3: return (603);
                case 4: return (604);
                case 5: return (605);
                case 6: return (606);
                case 7: return (607);
                case 8: return (1999);
            }
            return (0);
        }
        if (5 == iGroup)
        {
            switch (iEx)
            {
                case 1: return (401);
                case 2: return (402);
                case 3: return (403);
                case 4: return (404);
                case 5: return (405);
                case 6: return (1999);
            }
            return (0);
        }
        if (6 == iGroup)
        {
            switch (iEx)
            {
                case 1: return (501);
                case 2: return (502);
                case 3: return (503);
                case 4: return (504);
                case 5: return (1999);
            }
            return (0);
        }
        if (7 == iGroup)
        {
            switch (iEx)
            {
                case 1: return (1001);
                case 2: return (1002);
                case 3: return (1003);
                case 4: return (1004);
                case 5: return (1005);
                case 6: return (1006);
                case 7: return (1013);
                case 8: return (1999);
            }
            return (0);
        }
        if (8 == iGroup)
        {
            switch(iEx)
            {
                case 1: return (1201);
                case 2: return (1202);
                case 3: return (1203);
                case 4: return (1204);
                case 5: return (1205);
                case 6: return (1206);
                case 7: return (1209);
                case 8: return (1212);
                case 9: return (1999);
            }
            return (0);
        }
        if (9 == iGroup)
        {
            switch (iEx)
            {
                case 1: return (1401);
                case 2: return (1402);
                case 3: return (1404);
                case 4: return (1999);
            }
            return (0);
        }
        if (10 == iGroup)
        {
            switch (iEx)
            {
                case 1: return (1501);
                case 2: return (1503); 
                case 3: return (1504);
                case 4: return (1506);
                case 5: return (1510);
                case 6: return (1999);
            }
            return (0);
        }
        if (11 == iGroup)
        {
            switch (iEx)
            {
                case 1: return (1601);
                case 2: return (1604);
                case 3: return (1605);
                case 4: return (1606);
                case 5: return (1607);
                case 6: return (1608);
                case 7: return (1609);
                case 8: return (1617);
                case 9: return (1999);
            }
            return (0);
        }
        if (12 == iGroup)
        {
            switch (iEx)
            {
                case 1: return (701);
                case 2: return (702);
                case 3: return (703);
                case 4: return (704);
                case 5: return (705);
                case 6: return (706);
                case 7: return (801);
                case 8: return (802);
                case 9: return (803);
                case 10: return (804);
                case 11: return (805);
                case 12: return (1999);
            }
            return (0);
        }
        if (13 == iGroup)
        {
            switch (iEx)
            {
                case 1: return (901);
                case 2: return (902);
                case 3: return (903);
                case 4: return (1101);
                case 5: return (1102);
                case 6: return (1103);
                case 7: return (1104);
                case 8: return (1105);
                case 9: return (1106);
                case 10: return (1107);
                case 11: return (1108);
                case 12: return (1999);
            }
            return (0);
        }
        if (14 == iGroup)
        {
            switch (iEx)
            {
                case 1: return (1301); // break excercises
                case 2: return (1302);
                case 3: return (1303);
                case 4: return (1999);
            }
            return (0);
        }
        if (15 == iGroup)
        {
            switch (iEx)
            {
                case 1: return (1701); // breathing
                case 2: return (1702);
                case 3: return (1703);
                case 4: return (1704);
                case 5: return (1707);
                  case 6: return (1999);
            }
            return (0);
        }
        return (0);
    }

    /// <summary>
    /// Finds the first tile position from 1 to 50 whose video file is missing, walking GetExNumber
    /// positions in order. It returns 0 as soon as it reaches the download-all sentinel or 0, so
    /// only visible videos before the download-all tile are considered. The result is a position,
    /// not an id; DownloadAddCo maps it back with GetExNumber.
    /// </summary>
    int GetNextVideoForDownload()
    {
        int i =1;
        int iVideo = 0;

        for (i = 1; i < 51; i++)
        {
            iVideo = GetExNumber(iSelectedGroup, i);
            // Writes each id it checks to the Unity log.
            print(iVideo);

            if ((iVideo == 1999) || (iVideo == 0))
            {
                return (0);
            }

            if (DownloadCheck(iVideo) == false)
            {               
                return i;
            }
        }
        return (0);
    }

    /// <summary>
    /// Reports whether a video exists on disk as globals.sDataPath + "/&lt;id&gt;.mp4"; for
    /// example, 403 checks for "403.mp4" in that folder. The sentinel 1999 always counts as
    /// present, so the download-all tile and every position after it never show a missing-file
    /// marker.
    /// </summary>
    bool DownloadCheck(int iVideo)
    {
        string sFile = "";

        if (1999 == iVideo)
            return true;

        sFile = iVideo + ".mp4";

        if (File.Exists(globals.sDataPath + "/" + sFile))
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Sets the missing-file marker on each of the 50 tiles and decides whether the download-all
    /// tile is shown. In favourites view it only hides every marker and returns, leaving
    /// RefreshFavourites to set the markers for each favourite.
    /// </summary>
    public void DownloadIconsSet()
    {
        int i = 0;
        int iVideo = 0;
        // bStarted stays true only while every video before the first 1999 position is on disk.
        // iDownloadAllPos keeps the value 1999 until that position is found.
        bool bStarted = true;
        int iDownloadAllPos = 1999;

        if (globals.bFavouritesView)
        {
            for (i = 1; i <= 50; i++)
            {
                imgDownload[i - 1].gameObject.SetActive(false);
            }
            return;
        }

        for (i = 1; i <= 50; i++)
        {
            iVideo = GetExNumber(iSelectedGroup, i);

            // Only the first 1999 is recorded, because every position after it also returns 1999
            // from GetExNumber.
            if (1999 == iVideo)
            {
                if (1999 == iDownloadAllPos)
                    iDownloadAllPos = i;
            }

            if (DownloadCheck(iVideo))
            {
                imgDownload[i - 1].gameObject.SetActive(false);
            }
            else
            {
                imgDownload[i - 1].gameObject.SetActive(true);

                // Only missing files before the download-all position can clear bStarted.
                if (1999 == iDownloadAllPos)
                    bStarted = false;
            }
        }

        // Example: group 6 with all four videos on disk gives iDownloadAllPos 5 and bStarted true,
        // so Buttons[4] is hidden; if any one file is missing, it stays shown. If no 1999 position
        // was found, the download-all tile is left as it is.
        if (1999 != iDownloadAllPos)
        {
            Button btnDnwldAll = Buttons[iDownloadAllPos - 1];
            if (bStarted)
            {
                btnDnwldAll.gameObject.SetActive(false);
            }
            else
            {
                btnDnwldAll.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Redraws the grid for a group; 0 means redraw the current group without reselecting it.
    /// Setting bDownloadAllCancel makes any running DownloadAddCo stop after its current file. The
    /// method also leaves favourites view; if that view was open, Update sees the flag change on
    /// its next frame and calls RefreshFavourites, which then returns at once.
    /// </summary>
    public void LoadImages(int iExGroup)
    {
        int i;
        int iEx = 0;
        bool bDownLoadAll = false;
        globals.iDownloadProgress = 100;
        bDownloadAllCancel = true;

        ScrollReset();
        globals.bFavouritesView = false;

        if (iExGroup == 0)
        {
            iExGroup = iSelectedGroup;
        }
        else
        {
            // Selecting a nonzero group saves it, switches on both of its toggles and calls
            // exClick(0), which returns at once. The group must be 1 to 15 to index the toggle
            // arrays.
            iSelectedGroup = iExGroup;
            PlayerPrefs.SetInt("LastGroup", iSelectedGroup);
            tglGroups[iSelectedGroup - 1].isOn = true;
            tglGroupsP[iSelectedGroup - 1].isOn = true;
            exClick(0);
        }

        // Example for group 6 with every id accepted: positions 1 to 4 show videos 501 to 504, and
        // position 5 shows the download-all tile. Positions 6 to 50 also get 1999, but
        // bDownLoadAll turns each into 0, so they are hidden.
        for (i = 1; i <= 50; i++)
        {
            iEx = GetExNumber(iExGroup, i);

            if (1999 == iEx)
            {
                if (bDownLoadAll)
                {
                    iEx = 0;
                }
            }

            Button btn = Buttons[i - 1];

            if (iEx > 0)
            {
                btn.image.sprite = LoadImage(iEx);
                btn.gameObject.SetActive(true);

                Labels[i - 1].text = globals.sNames[iEx];

                // Each tile must carry a downloadIconHandler. Its status is reset here to either
                // download-all or normal.
                downloadIcon = btn.gameObject.GetComponent<downloadIconHandler>();

                if (1999 == iEx)
                {
                    bDownLoadAll = true;
                    downloadIcon.SetStatusDownloadAll();
                }
                else
                {
                    downloadIcon.SetStatusNormal();
                }
            }
            else
            {
                btn.gameObject.SetActive(false);
            }
        }
        // Runs last, after every tile is filled, so the markers and the download-all tile reflect
        // the files on disk.
        DownloadIconsSet();

    }

    //DOWNLOAD
    private void DownloadAdd()
    {
        // Only one download-all sequence runs at a time. globals.bDownloadAll is set here and
        // cleared when DownloadAddCo ends, so later calls return until that happens.
        if (globals.bDownloadAll)
            return;

        globals.bDownloadAll = true;

        // StartCoroutine runs DownloadAddCo up to its first yield before returning.
        StartCoroutine(DownloadAddCo());
    }

    /// <summary>
    /// Downloads the group's missing videos one at a time, refreshing icons after each. It stops
    /// when the favourites view opens, nothing is missing, the status becomes 3, LoadImages sets
    /// the cancel flag, or after 1000 rounds.
    /// </summary>
    private IEnumerator DownloadAddCo()
    {
        int i = 0;
        int iVideo = 0;
        int iSafety = 1000;
        // Cleared at the start so that a cancel from an earlier LoadImages does not stop this run.
        bDownloadAllCancel = false;

        while ((iSafety > 0) && !globals.bFavouritesView)
        {
            // The search restarts from position 1 every round, so a file still missing after its
            // download is picked again. iSafety caps these repeats at 1000 rounds.
            i = GetNextVideoForDownload();

            if (0 == i)
                break;

            downloadIcon = Buttons[i - 1].gameObject.GetComponent<downloadIconHandler>();
            downloadIcon.SetStatusDownloading();

            // The position is mapped back to an id; for example, position 3 in group 5 is 403 when
            // all ids are accepted. The downloader receives the id as a string.
            iVideo = GetExNumber(iSelectedGroup, i);
            dnlr.doDownload(iVideo.ToString());

            // Polls once a second while the downloader reports status 0. Status 3, a failed file,
            // ends the whole sequence.
            while (0 == globals.iDownloadStatus)
            {
                yield return new WaitForSeconds(1f);
            }

            if (3 == globals.iDownloadStatus)
            {
                break;
            }

            // Redraws the markers and the download-all tile after each file, so that tile is
            // hidden once every file exists.
            DownloadIconsSet();

            if (bDownloadAllCancel)
                break;

            iSafety--;
        }

        // Reached after every break and at the end of the loop, including when favourites view
        // opens, so DownloadAdd can start a new run.
        globals.bDownloadAll = false;
    }

    //EXCLICK
    public void exClick(int iEx)
    {
        // Handles a tap on tile iEx, counted from 1. With 0 it returns at once, as the exClick(0)
        // calls in LoadImages and ShowFavourites do.
        if (0 == iEx)
            return;

        // Any tap starts, unless a run is already going, the download of every missing video in
        // the current group, not just the tapped one. In favourites view that run ends at once,
        // because DownloadAddCo's loop requires the view to be closed.
        DownloadAdd();

        // The tapped tile shows the downloading status whether or not its file already exists.
        downloadIcon = Buttons[iEx - 1].gameObject.GetComponent<downloadIconHandler>();
        downloadIcon.SetStatusDownloading();

        // In favourites view the position indexes globals.iFavourites. Otherwise it goes through
        // the group mapping; for example, position 2 in group 1 gives 102 when all ids are
        // accepted.
        if (globals.bFavouritesView)
        {
            globals.iSelectedVideo = globals.iFavourites[iEx - 1];
        }
        else
        {
            globals.iSelectedVideo = GetExNumber(iSelectedGroup, iEx);
        }
    }

    public void ShowLastSelection()
    {
        // PlayerPrefs.GetInt returns 0 when "LastEx" was never saved, and with 0 no tile matches
        // in hoverButtonsOn.
        int iEx = PlayerPrefs.GetInt("LastEx");
        hoverButtonsOn(iEx);
    }

    /// <summary>
    /// Shows the play button only on tile iEx, and only when its handler's QueryDownload is false
    /// or favourites view is open; every other play button is hidden. It also selects that tile's
    /// video and saves the position as "LastEx" for ShowLastSelection.
    /// </summary>
    public void hoverButtonsOn(int iEx)
    {
        int i = 0;

        for (i = 0; i < 50; i++)
        {
            downloadIcon = Buttons[i].gameObject.GetComponent<downloadIconHandler>();

            if (downloadIcon.QueryDownload() && !globals.bFavouritesView)
            {
                ButtonsPlay[i].gameObject.SetActive(false);
            }
            else if ((i + 1) == iEx)
            {
                ButtonsPlay[i].gameObject.SetActive(true);
            }
            else
            {
                ButtonsPlay[i].gameObject.SetActive(false);
            }

            // The hover border is turned on only for the hovered tile, and only when its handler's
            // QueryDownloadAllIcon is true. It is turned off only in hoverButtonsOff.
            if ((i + 1) == iEx)
            {
                if (downloadIcon.QueryDownloadAllIcon())
                {
                    imgDownloadHover[i].gameObject.SetActive(true);
                }
            }


        }

        // Uses the same position-to-id rule as exClick.
        if (globals.bFavouritesView)
        {
            globals.iSelectedVideo = globals.iFavourites[iEx - 1];
        }
        else
        {
            globals.iSelectedVideo = GetExNumber(iSelectedGroup, iEx);
        }

        PlayerPrefs.SetInt("LastEx", iEx);
    }

    /// <summary>
    /// Undoes hoverButtonsOn for all 50 tiles: it hides every play button and hover border, and
    /// calls HoverOff on each handler whose QueryDownload is true.
    /// </summary>
    public void hoverButtonsOff()
    {
        int i = 0;

        for (i = 0; i < 50; i++)
        {
            downloadIcon = Buttons[i].gameObject.GetComponent<downloadIconHandler>();

            if (downloadIcon.QueryDownload())
            {
                downloadIcon.HoverOff();
            }

            imgDownloadHover[i].gameObject.SetActive(false);
            ButtonsPlay[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills the first globals.iFavCount tiles with the favourite ids in order and hides the rest,
    /// so iFavCount must not exceed 50. Setting globals.bFavouritesView makes Update call
    /// RefreshFavourites on the next frame if the flag changed. It also makes any running
    /// DownloadAddCo end before starting its next file.
    /// </summary>
    public void ShowFavourites(bool bRefreshOnly)
    {
        int i;
        int iVideo;
        Button btn;

        ScrollReset();

        if (bRefreshOnly == false)
        {
            // When bRefreshOnly is false, exClick(0) is called, which returns at once.
            exClick(0);
        }

        globals.bFavouritesView = true;

        for (i = 0; i < globals.iFavCount; i++)
        {
            iVideo = globals.iFavourites[i];

            btn = Buttons[i];
            btn.image.sprite = LoadImage(iVideo);
            btn.gameObject.SetActive(true);

            downloadIcon = btn.gameObject.GetComponent<downloadIconHandler>();
            // Each favourite's handler is reset to normal and downloading-ended.
            // RefreshFavourites, by contrast, leaves handler states alone.
            downloadIcon.SetStatusNormal();
            downloadIcon.SetStatusDownloadingEnded();

            Labels[i].text = globals.sNames[iVideo];

            // Favourites are not tied to a group, so the marker is set for each tile from the file
            // check here rather than by DownloadIconsSet.
            if (DownloadCheck(iVideo))
            {
                imgDownload[i].gameObject.SetActive(false);
            }
            else
            {
                imgDownload[i].gameObject.SetActive(true);
            }
        }

        // i continues from iFavCount, so only the tiles after the last favourite are hidden; with
        // no favourites, all 50 are hidden.
        for (; i < 50; i++)
        {
            btn = Buttons[i];
            btn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Redraws the favourite tiles' images, labels and missing-file markers without scrolling or
    /// touching handler states. It does nothing outside favourites view. Update calls it when the
    /// view flag or the language changes.
    /// </summary>
    public void RefreshFavourites()
    {
        int i;
        int iVideo;
        Button btn;

        if (globals.bFavouritesView == false)
        {
            return;
        }

        // In favourites view, DownloadIconsSet hides all 50 markers first. The loop below then
        // turns markers back on only for favourites whose file is missing.
        DownloadIconsSet();

        for (i = 0; i < globals.iFavCount; i++)
        {
            iVideo = globals.iFavourites[i];

            btn = Buttons[i];
            btn.image.sprite = LoadImage(iVideo);
            btn.gameObject.SetActive(true);

            Labels[i].text = globals.sNames[iVideo];

            if (DownloadCheck(iVideo))
            {
                imgDownload[i].gameObject.SetActive(false);
            }
            else
            {
                imgDownload[i].gameObject.SetActive(true);
            }
        }

        for (; i < 50; i++)
        {
            btn = Buttons[i];
            btn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Wires the 50-tile arrays, loads the names and restores the saved group, but draws nothing
    /// itself. The grid is built by the first Update that sees the language differ from
    /// iLanguagePrev. GameObject.Find returns only active objects, so every part looked up here
    /// must be active at this point, or the GetComponent call on the null result throws.
    /// </summary>
    void Start()
    {
        int i = 0;

        // Buttons[k] is exButton(k+1), and this order decides which tile shows which position.
        Buttons[0] = exButton1;
        Buttons[1] = exButton2;
        Buttons[2] = exButton3;
        Buttons[3] = exButton4;
        Buttons[4] = exButton5;
        Buttons[5] = exButton6;
        Buttons[6] = exButton7;
        Buttons[7] = exButton8;
        Buttons[8] = exButton9;
        Buttons[9] = exButton10;
        Buttons[10] = exButton11;
        Buttons[11] = exButton12;
        Buttons[12] = exButton13;
        Buttons[13] = exButton14;
        Buttons[14] = exButton15;
        Buttons[15] = exButton16;
        Buttons[16] = exButton17;
        Buttons[17] = exButton18;
        Buttons[18] = exButton19;
        Buttons[19] = exButton20;
        Buttons[20] = exButton21;
        Buttons[21] = exButton22;
        Buttons[22] = exButton23;
        Buttons[23] = exButton24;
        Buttons[24] = exButton25;
        Buttons[25] = exButton26;
        Buttons[26] = exButton27;
        Buttons[27] = exButton28;
        Buttons[28] = exButton29;
        Buttons[29] = exButton30;
        Buttons[30] = exButton31;
        Buttons[31] = exButton32;
        Buttons[32] = exButton33;
        Buttons[33] = exButton34;
        Buttons[34] = exButton35;
        Buttons[35] = exButton36;
        Buttons[36] = exButton37;
        Buttons[37] = exButton38;
        Buttons[38] = exButton39;
        Buttons[39] = exButton40;
        Buttons[40] = exButton41;
        Buttons[41] = exButton42;
        Buttons[42] = exButton43;
        Buttons[43] = exButton44;
        Buttons[44] = exButton45;
        Buttons[45] = exButton46;
        Buttons[46] = exButton47;
        Buttons[47] = exButton48;
        Buttons[48] = exButton49;
        Buttons[49] = exButton50;


        // Scene names use the 1-based position; index 0 finds "exButton1Play", "ExLabel1",
        // "imgDownload1", "exButtonPlayLabel1", "exButtonFavLabel1", "exButtonRmFavLabel1" and
        // "imgHoverBorder1".
        for (i = 0; i < 50; i++)
        {
            ButtonsPlay[i] = GetButtonSub(i + 1, "Play");
            Labels[i] = GameObject.Find("ExLabel" + (i + 1)).GetComponent<Text>();
            imgDownload[i] = GameObject.Find("imgDownload" + (i + 1)).GetComponent<Image>();
            LabelsPlay[i] = GameObject.Find("exButtonPlayLabel" + (i + 1)).GetComponent<Text>();
            LabelsFav[i] = GameObject.Find("exButtonFavLabel" + (i + 1)).GetComponent<Text>();
            LabelsRmFav[i] = GameObject.Find("exButtonRmFavLabel" + (i + 1)).GetComponent<Text>();
            imgDownloadHover[i] = GameObject.Find("imgHoverBorder" + (i + 1)).GetComponent<Image>();
        }

        for (i = 0; i < 15; i++)
        {
            tglGroups[i] = GameObject.Find("exGroupL" + (i + 1)).GetComponent<Toggle>();
            tglGroupsP[i] = GameObject.Find("exGroupP" + (i + 1)).GetComponent<Toggle>();
        }

        // globals.bInitReady is only set after the name table exists.
        SetNames();
        
        globals.bInitReady = true;

        // PlayerPrefs returns 0 when "LastGroup" was never saved, which falls back to group 1.
        iLastGroup = PlayerPrefs.GetInt("LastGroup");
        if (iLastGroup == 0)
        {
            iSelectedGroup = 1;
        }
        else
        {
            iSelectedGroup = iLastGroup;
        }

        // Starts outside favourites view. This matches bFavouritesviewPrev's initial false, so
        // Update does not refresh favourites because of it.
        globals.bFavouritesView = false;
        lrPrograms.SetActive(false);
    }

    /// <summary>
    /// Polls three values that other code writes into globals, and redraws only when one differs
    /// from the copy kept here.
    /// </summary>
    void Update()
    {
        // Any change of the favourites flag triggers RefreshFavourites, which only acts when the
        // view is now open.
        if (bFavouritesviewPrev != globals.bFavouritesView)
        {
            bFavouritesviewPrev = globals.bFavouritesView;
            RefreshFavourites();
        }

        if (iLanguagePrev != globals.iSettingsLanguage)
        {
            // In favourites view iLanguagePrev is not updated, so SetNames and RefreshFavourites
            // repeat on every frame while the view stays open. The full grid reload below runs
            // once the view closes.
            SetNames();

            if (globals.bFavouritesView)
            {
                RefreshFavourites();
            }
            else
            {
                iLanguagePrev = globals.iSettingsLanguage;

                // LoadImages with a nonzero group also saves it, sets these same toggles again and
                // resets the scroll. ShowLastSelection then restores the hover state of the saved
                // tile position.
                tglGroups[iSelectedGroup - 1].isOn = true;
                tglGroupsP[iSelectedGroup - 1].isOn = true;
                LoadImages(iSelectedGroup);
                ShowLastSelection();

                // The play, add-favourite and remove-favourite captions of all 50 tiles follow the
                // language and are upper-cased. Any language other than 1, 2 or 3 leaves them
                // unchanged.
                int i;
                for (i = 0; i < 50; i++)
                {
                    if (1 == globals.iSettingsLanguage)
                    {
                        LabelsPlay[i].text = ("Aloita video").ToUpper();
                        LabelsFav[i].text = ("Lisää suosikkeihin").ToUpper();
                        LabelsRmFav[i].text = ("Poista suosikeista").ToUpper();
                    }
                    if (2 == globals.iSettingsLanguage)
                    {
                        LabelsPlay[i].text = ("Start video").ToUpper();
                        LabelsFav[i].text = ("Add to favourites").ToUpper();
                        LabelsRmFav[i].text = ("Remove from  favourites").ToUpper();
                    }
                    if (3 == globals.iSettingsLanguage)
                    {
                        LabelsPlay[i].text = ("Starta videon").ToUpper();
                        LabelsFav[i].text = ("Till favoriter").ToUpper();
                        LabelsRmFav[i].text = ("Bort från favoriter").ToUpper();
                    }
                }
            }
        }

        if (iProgramStatePrev != globals.iProgramState)
        {
            // Only the step from state 7 to state 3 redraws the current view. It reloads
            // favourites with refresh only, or reloads the current group through LoadImages(0),
            // which also stops a running download-all sequence after its current file. Other state
            // changes are only recorded.
            if ((7 == iProgramStatePrev) && (3 == globals.iProgramState))
            {
                if (globals.bFavouritesView)
                {
                    ShowFavourites(true);
                }
                else
                {
                    LoadImages(0);
                }
            }
            iProgramStatePrev = globals.iProgramState;
        }
    }

}
