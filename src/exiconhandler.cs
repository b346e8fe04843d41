/*
 * Shows either the add-favourite or the remove-favourite button for the selected video while the
 * play button is active, and hides both otherwise, re-evaluating every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class exiconhandler : MonoBehaviour {

    public Button btnPlay;

    public Button btnAddFav;
    
    public Button btnRmFav;

    /// <summary>
    /// Linear search of the first globals.iFavCount entries of globals.iFavourites; with a count of
    /// 0 it returns false.
    /// </summary>
    public bool isFav(int iVideo)
    {
        int iItem;

        // Search favourites list
        for (iItem = 0; iItem < globals.iFavCount; iItem++)
        {
            if (globals.iFavourites[iItem] == iVideo)
            {
                return true;
            }
        }

        return false;
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // While play is visible, exactly one of the two favourite buttons is active, decided by
        // isFav.
        if (btnPlay.IsActive())
        {
            if (isFav(globals.iSelectedVideo))
            {
                btnAddFav.gameObject.SetActive(false);
                btnRmFav.gameObject.SetActive(true);
            } 
            else
            {
                btnAddFav.gameObject.SetActive(true);
                btnRmFav.gameObject.SetActive(false);
            }
        } else {
            btnAddFav.gameObject.SetActive(false);
            btnRmFav.gameObject.SetActive(false);
        }
    }
}
