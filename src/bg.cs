/*
 * Picks the background sprite once at startup from the current local month, with four sprites each
 * covering a block of months.
 */
using UnityEngine;
using UnityEngine.UI;

public class bg : MonoBehaviour
{
	public	Image	imgBg;

	public	Sprite	imgSource1;

	public	Sprite	imgSource2;

	public	Sprite	imgSource3;

	public	Sprite	imgSource4;

    // Use this for initialization
    void Start()
    {
        // Month runs from 1 to 12. Months 12, 1 and 2 share imgSource1, 3 to 5 use imgSource2, 6
        // to 8 use imgSource3, and 9 to 11 use imgSource4. The choice is made only in Start, so a
        // month change while running does not update the image.
        switch (System.DateTime.Now.Month){
            case 1:
                imgBg.sprite = imgSource1;
                break;
            case 2:
                imgBg.sprite = imgSource1;
                break;
            case 3:
                imgBg.sprite = imgSource2;
                break;
            case 4:
                imgBg.sprite = imgSource2;
                break;
            case 5:
                imgBg.sprite = imgSource2;
                break;
            case 6:
                imgBg.sprite = imgSource3;
                break;
            case 7:
                imgBg.sprite = imgSource3;
                break;
            case 8:
                imgBg.sprite = imgSource3;
                break;
            case 9:
                imgBg.sprite = imgSource4;
                break;
            case 10:
                imgBg.sprite = imgSource4;
                break;
            case 11:
                imgBg.sprite = imgSource4;
                break;
            case 12:
                imgBg.sprite = imgSource1;
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
