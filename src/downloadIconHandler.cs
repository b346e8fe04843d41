using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the download icon: arrow, progress handle and percentage text from local status and
/// global download state.
/// </summary>
public class downloadIconHandler : MonoBehaviour {
    public  GameObject  goButton;

    public GameObject goDownload;

    public GameObject goArrow;

    public GameObject goHandle;

    public GameObject goText;

    public	Text		txtPercentage;

    /// <summary>
    /// 0 means normal, 1 means download-all is offered; only these two values are set.
    /// </summary>
    int iStatus = 0;

    bool    bDownloading = false;

    /// <summary>
    /// Set but never read here.
    /// </summary>
    bool    bFavModePrev = true;

    /** Set status downloadable */
    public void SetStatusNormal()
    {
        iStatus = 0;
    }

    /** Set status downldable available for download all icons */
    public void SetStatusDownloadAll()
    {
        iStatus = 1;
    }

    /** Downloader InterfaceCalls */

    public void SetStatusDownloading()
    {
        bDownloading = true;
    }

    public void SetStatusDownloadingEnded()
    {
        bDownloading = false;
    }

    /** Query for download all */
    public bool QueryDownloadAllIcon()
    {
        /** Download all */
        if (1 == iStatus) return true;

        return false;
    }

    /** Query for pressed state display */
    public bool QueryDownload()
    {
        /** Download all */
        if (1 == iStatus || bDownloading ) return true;

        return false;
    }
    /** Play button interface */
    public void HoverOn()
    {
    }

    public void HoverOff()
    {

    }

    // Use this for initialization
    void Start () {
        txtPercentage.text = "";
    }
	
	// Update is called once per frame
	void Update () {
        /* Download progress for exercise view */
        if ( null != goButton)
        {
            /* Check for user cancel event for exercises, only for play button*/
            if ( !globals.bDownloading )
            {
                bDownloading = false;
                iStatus = 0;
            } 
            else
            {
                bDownloading = true;
                iStatus = 0;
            }  
        }else
        {
            /* Icon wont exist in fav view, disable everything */
            if ( globals.bFavouritesView)
            {
                goDownload.SetActive(false);
                goHandle.SetActive(false);
                goArrow.SetActive(false);
                goText.SetActive(false);
                return;
            }
        }

        /* Display text and loader if downloading*/
        if (bDownloading)
        {
            goDownload.SetActive(true);
            goHandle.SetActive(true);

            // Normal status shows a percentage, download-all status shows the arrow instead.
            if (0 == iStatus)
            {
                goText.SetActive(true);
                // Values of 100 or below zero leave the text empty, so a finished or unset
                // download shows no percent.
                if ( 100 == globals.iDownloadProgress || globals.iDownloadProgress < 0)
                {
                    txtPercentage.text = "";
                } 
                else
                {
                    txtPercentage.text = globals.iDownloadProgress.ToString() + "%";
                }
                goArrow.SetActive(false);
            }else
            {
                goText.SetActive(false);
                goArrow.SetActive(true);
            }

        }
        else
        {
            // When idle the arrow and frame show only if download-all is offered.
            if ( 0 == iStatus)
            {
                goDownload.SetActive(false);
                goArrow.SetActive(false);
            }
            if (1 == iStatus)
            {
                goDownload.SetActive(true);
                goArrow.SetActive(true);
            }

            goHandle.SetActive(false);
            goText.SetActive(false);
        }

        /*
        Assure that progress bar is displayed for a while, even when download
        finished right away
        */
        if (100 == globals.iDownloadProgress)
        {
            bDownloading = false;
        }
    }
}
