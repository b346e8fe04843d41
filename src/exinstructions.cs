/*
 * Sets the guide image in imgTarget to match globals.iSelectedVideo, checking every frame but
 * acting only when that value differs from the last one seen. A switch maps listed values to one
 * of seven sprites. Listed values with empty cases, and any value with no case at all, leave the
 * sprite from the previous selection in place. To change the image for a value, edit its case; to
 * add a value, add a case, since there is no default branch.
 */
using UnityEngine;
using UnityEngine.UI;

public class exinstructions : MonoBehaviour {
	public 	Image	imgTarget;

	/// <summary>
	/// Used for 107, 108, 206, 301, 303, 306, 307, 902, 903, 1103, 1105 to 1107, 1302, 1501, 1503
	/// and 1504.
	/// </summary>
	public Sprite	exGuideImage_Sit;

	/// <summary>
	/// Used for 201, 209, 304, 305, 308, 309, 601 to 607, 1001 to 1006, 1013, 1201 to 1206, 1209,
	/// 1212, 1303, 1401, 1402, 1404, 1601, 1604 to 1609 and 1617.
	/// </summary>
	public Sprite	exGuideImage_Stand;

	/// <summary>
	/// The most frequent choice: 101 to 110 except 107 and 108, 202 to 212 except 206 and 209, 302,
	/// 401 to 405, 501 to 504, 901, 1101, 1102, 1104, 1108, 1301, 1506, 1510, 1701 to 1704 and
	/// 1707.
	/// </summary>
	public Sprite	exGuideImage_Sit_Stand;

	/// <summary>
	/// Used for 801 and 803.
	/// </summary>
	public Sprite	exGuideImage_Sit_Rubberband;

	/// <summary>
	/// Used only for 804.
	/// </summary>
	public Sprite	exGuideImage_Stand_Rubberband;

	/// <summary>
	/// Used for 802 and 805.
	/// </summary>
	public Sprite	exGuideImage_Sit_Stand_Rubberband;

	/// <summary>
	/// Used for 701 to 706 and no other value.
	/// </summary>
	public Sprite	exGuideImage_Stand_Stick;

    /// <summary>
    /// Starts at 0, so the first frame with a non-zero selection assigns a sprite. While the
    /// selection is 0, nothing is assigned and imgTarget keeps whatever sprite it already had.
    /// </summary>
    int	iPrev;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Comparing with iPrev stops the switch from reassigning the same sprite every frame.
        // iPrev is updated before the switch, so a value with no case is not re-examined either.
        if (iPrev != globals.iSelectedVideo)
        {
            iPrev = globals.iSelectedVideo;
            // With no default branch, a value such as 1509, which has no case, changes nothing.
            // Example: selecting 1007 after 1006 leaves the exGuideImage_Stand set for 1006.
            switch (globals.iSelectedVideo)
            {
                // Cases are grouped in the switch by hundreds. Within 101 to 110, every value
                // except 107 and 108 shares exGuideImage_Sit_Stand.
                case 101:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                case 102:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                case 103:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                case 104:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                case 105:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                case 106:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                case 107:
                    imgTarget.sprite = exGuideImage_Sit;
                    break;
                case 108:
                    imgTarget.sprite = exGuideImage_Sit;
                    break;
                case 109:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                case 110:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                // In the 201 to 212 block, 201 and 209 are the only values using
                // exGuideImage_Stand, and 206 is the only one using exGuideImage_Sit.
                case 201:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;
                case 202:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                case 203:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                case 204:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                case 205:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                case 206:
                    imgTarget.sprite = exGuideImage_Sit;
                    break;
                case 207:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                case 208:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                case 209:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;
                case 210:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                case 211:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                case 212:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                // The 301 to 309 block uses exGuideImage_Sit and exGuideImage_Stand, except 302,
                // which uses exGuideImage_Sit_Stand.
                case 301:
                    imgTarget.sprite = exGuideImage_Sit;
                    break;
                case 302:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                case 303:
                    imgTarget.sprite = exGuideImage_Sit;
                    break;
                case 304:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;
                case 305:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;
                case 306:
                    imgTarget.sprite = exGuideImage_Sit;
                    break;
                case 307:
                    imgTarget.sprite = exGuideImage_Sit;
                    break;
                case 308:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;
                case 309:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;
                // 401 to 405 and 501 to 504 all map to exGuideImage_Sit_Stand.
                case 401:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                case 402:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                case 403:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                case 404:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                case 405:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                case 501:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                case 502:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                case 503:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                case 504:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                // Every value from 601 to 607 uses exGuideImage_Stand.
                case 601:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;
                case 602:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;
                case 603:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;
                case 604:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;
                case 605:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;
                case 606:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;
                case 607:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;
                // 701 to 706 are the only cases that select exGuideImage_Stand_Stick.
                case 701:
                    imgTarget.sprite = exGuideImage_Stand_Stick;
                    break;
                case 702:
                    imgTarget.sprite = exGuideImage_Stand_Stick;
                    break;
                case 703:
                    imgTarget.sprite = exGuideImage_Stand_Stick;
                    break;
                case 704:
                    imgTarget.sprite = exGuideImage_Stand_Stick;
                    break;
                case 705:
                    imgTarget.sprite = exGuideImage_Stand_Stick;
                    break;
                case 706:
                    imgTarget.sprite = exGuideImage_Stand_Stick;
                    break;
                // 801 to 805 are the only cases using the three rubberband sprites, with each
                // value choosing one of them.
                case 801:
                    imgTarget.sprite = exGuideImage_Sit_Rubberband;
                    break;
                case 802:
                    imgTarget.sprite = exGuideImage_Sit_Stand_Rubberband;
                    break;
                case 803:
                    imgTarget.sprite = exGuideImage_Sit_Rubberband;
                    break;
                case 804:
                    imgTarget.sprite = exGuideImage_Stand_Rubberband;
                    break;
                case 805:
                    imgTarget.sprite = exGuideImage_Sit_Stand_Rubberband;
                    break;
                // 901 uses exGuideImage_Sit_Stand, while 902 and 903 use exGuideImage_Sit.
                case 901:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                case 902:
                    imgTarget.sprite = exGuideImage_Sit;
                    break;
                case 903:
                    imgTarget.sprite = exGuideImage_Sit;
                    break;
                // 1001 to 1006 and 1013 all use exGuideImage_Stand.
                case 1001:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;
                case 1002:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;

                case 1003:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;

                case 1004:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;

                case 1005:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;

                case 1006:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;
                // 1007 to 1012 have empty cases, so selecting them keeps the image of the previous
                // selection; this behaves the same as having no case.
                case 1007:
                    break;
                case 1008:
                    break;
                case 1009:
                    break;
                case 1010:
                    break;
                case 1011:
                    break;
                case 1012:
                    break;
                case 1013:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;
                // In 1101 to 1108, the values 1101, 1102, 1104 and 1108 use
                // exGuideImage_Sit_Stand, and the rest use exGuideImage_Sit.
                case 1101:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                case 1102:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                case 1103:
                    imgTarget.sprite = exGuideImage_Sit;
                    break;
                case 1104:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;

                case 1105:
                    imgTarget.sprite = exGuideImage_Sit;
                    break;

                case 1106:
                    imgTarget.sprite = exGuideImage_Sit;
                    break;

                case 1107:
                    imgTarget.sprite = exGuideImage_Sit;
                    break;

                case 1108:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                case 1201:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;
                case 1202:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;
                case 1203:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;
                case 1204:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;
                case 1205:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;
                case 1206:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;
                // 1207, 1208, 1210 and 1211 assign nothing; every other value from 1201 to 1212
                // uses exGuideImage_Stand.
                case 1207:
                    break;
                case 1208:
                    break;
                case 1209:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;

                case 1210:
                    break;

                case 1211:
                    break;

                case 1212:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;
                // 1301 to 1303 each use a different sprite: exGuideImage_Sit_Stand,
                // exGuideImage_Sit and exGuideImage_Stand, in that order.
                case 1301:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                case 1302:
                    imgTarget.sprite = exGuideImage_Sit;
                    break;
                case 1303:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;
                case 1401:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;
                case 1402:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;
                // 1403 is the only value in its block with no image; 1401, 1402 and 1404 use
                // exGuideImage_Stand.
                case 1403:
                    break;
                case 1404:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;
                case 1501:
                    imgTarget.sprite = exGuideImage_Sit;
                    break;
                // 1502 and 1505 assign nothing and keep the previous image.
                case 1502:
                    break;
                case 1503:
                    imgTarget.sprite = exGuideImage_Sit;
                    break;
                case 1504:
                    imgTarget.sprite = exGuideImage_Sit;
                    break;
                case 1505:
                    break;
                case 1506:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                // 1510 comes directly after 1506, so 1507 to 1509 have no case and keep the
                // previous image.
                case 1510:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                case 1601:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;
                // 1602 and 1603 assign nothing; the other listed values from 1601 to 1617 use
                // exGuideImage_Stand.
                case 1602:
                    break;
                case 1603:
                    break;
                case 1604:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;

                case 1605:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;

                case 1606:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;

                case 1607:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;
                case 1608:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;
                case 1609:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;

                // 1617 directly follows 1609, so 1610 to 1616 match no case and leave the image
                // unchanged.
                case 1617:
                    imgTarget.sprite = exGuideImage_Stand;
                    break;

                case 1701:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                case 1702:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                case 1703:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                case 1704:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
                // 1705 and 1706 assign nothing, while 1701 to 1704 and 1707 use
                // exGuideImage_Sit_Stand.
                case 1705:
                    break;
                case 1706:
                    break;
                case 1707:
                    imgTarget.sprite = exGuideImage_Sit_Stand;
                    break;
            }
        }
	}
}
