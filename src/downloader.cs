/*
 * Downloads media files into globals.sDataPath and reports progress and outcome through shared
 * globals fields that other scripts poll. doDownload starts a coroutine only when the local .mp4
 * is missing. That coroutine runs a second coroutine, which samples progress while
 * globals.bDownloading is true and aborts the request if globals.bDownloadAll is switched off
 * during a download that began with it on. Start clears cached media whenever the stored version
 * string differs, and Update starts a one-time logo image download once globals.iProgramState
 * equals 4.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using System.IO;

public class downloader : MonoBehaviour {

	string			progress;

	Transform		loaderParent;

	/// <summary>
	/// Wraps the shared globals flag, so setting it here both ends the progressHandler loop and
	/// tells other scripts whether a download is running.
	/// </summary>
	bool			isDownload { get { return globals.bDownloading; } set { globals.bDownloading = value; } }

	/// <summary>
	/// Set by progressHandler just before it aborts, so that doDownloadI treats the resulting error
	/// as a cancel rather than a failure.
	/// </summary>
	bool			bUserAbort;

	/// <summary>
	/// One-shot guard so that Update starts the logo download at most once per run.
	/// </summary>
	bool			bLogoDownload = true;


    void cleanup()
    {
        int     iM = 0;
        string  sFile = "";
        string  sVersion = "";

        sVersion = "040302";
        // Runs only when the stored version differs from this string, including when no version
        // has been stored yet.
        if (sVersion != PlayerPrefs.GetString("media_version"))
        {
            for (iM = 0; iM < 2000; iM++)
            {
                // Only indices with a non-null name are checked, covering file names 0.mp4 to
                // 1999.mp4 under persistentDataPath.
                if (null != globals.sNames[iM])
                {
                    sFile = Application.persistentDataPath + "/" + iM.ToString() + ".mp4";
                    if (File.Exists(sFile))
                    {
                        print("Removing old media:" + sFile);
                        File.Delete(sFile);
                    }
                }
            }

            PlayerPrefs.SetString("media_version", sVersion);
            // Resetting img_end to 0 makes Update fetch the logo again.
            PlayerPrefs.SetInt("img_end", 0);
        }
    }

    /// <summary>
    /// Same existence test as doDownload, but starts nothing: 2 means the local file exists and 1
    /// means it does not.
    /// </summary>
    public int doDownloadCheck(string sFile)
    {
        string  sLocalFile = "";

        sLocalFile = globals.sDataPath + "/" + sFile + ".mp4";

        if (File.Exists(sLocalFile))
        {
            print("found");
            return 2;
        }
        else
        {
            print("Not found Downloading");
            return 1;
        }
    }
    /**
     * Start download unless the file exists locally
    */
    public int doDownload(string sFile)
    {
        string  sLocalFile = "";

        // Reset before the check, so a caller polling iDownloadStatus sees 0 until doDownloadI
        // finishes with 1 or 3. When the file already exists, the status stays 0.
        globals.iDownloadStatus = 0;

        sLocalFile = globals.sDataPath + "/" + sFile + ".mp4";
     
        print(sLocalFile);

        if (File.Exists(sLocalFile))
        {
            print("found");
            return 2;
        }
        else
        {
            print("Not found Downloading");

            StartCoroutine(doDownloadI(sFile));
            return 1;
        }
    }

    IEnumerator progressHandler(UnityWebRequest req)
	{
        // Snapshot of download-all mode at the start; a cancel is detected only as a change from
        // true to false.
        bool bStatusPrev = globals.bDownloadAll;

        while (isDownload)
		{
			// Progress is published to globals.iDownloadProgress as a truncated whole percent, so
			// a downloadProgress of 0.456 gives 45.
			Debug.Log("Downloading : " + req.downloadProgress*100f + "%");

            /* Save settings to global settings structure */
            globals.iDownloadProgress = (int)(req.downloadProgress * 100);

			// Samples five times a second; the loop exits on the first check after doDownloadI
			// clears isDownload.
			yield return new WaitForSeconds(0.2f);

            // bStatusPrev is updated here so that the abort fires only once.
            if (bStatusPrev && false == globals.bDownloadAll)
            {
                bStatusPrev = globals.bDownloadAll;
                bUserAbort = true;
                req.Abort();
                /* User cancelled, abort */
            }
		}
	}

	IEnumerator doDownloadI(string sFile)
	{
		// Download file async
		string sURL = "";
        string sLocalFile;
        ulong len;

        bUserAbort = false;


        // Protected mode fetches a .dat file, but the local copy is always saved with the .mp4
        // name.
        if (globals.bVideoProtect)
        {
            sURL = "https://media.example/data/3.4/" + sFile + ".dat";
        }
        else
        {
            sURL = "https://media.example/data/3.4/" + sFile + ".mp4";
        }

        Debug.Log("URL:" + sURL);

		using (UnityWebRequest request = UnityWebRequest.Get(sURL))
        {
			request.downloadHandler = new DownloadHandlerBuffer();

			Debug.Log("Trying the download");
			
			// Must be set before progressHandler starts, or its while loop would exit immediately.
			isDownload = true;

			/* Hook to progress handler */
			StartCoroutine(progressHandler(request));

			yield return request.SendWebRequest();

            // Clearing the flag ends the progressHandler loop.
            isDownload = false;

            /* Force progress to 100% */
            globals.iDownloadProgress = 100;

			// Progress stays at 100 for one second before iDownloadStatus changes, so pollers see
			// the finished bar before the outcome.
			yield return new WaitForSeconds(1);
			
			if (request.isNetworkError || request.isHttpError)
			{
				// A user abort reports status 1, the same as success, but writes no file.
				if (bUserAbort)
				{
	                globals.iDownloadStatus = 1;
				}
				else
				{
					Debug.Log("Download Error");
					Debug.Log(request.error);
		            // Status 3 marks a failed download, and progress drops back to 0.
		            globals.iDownloadStatus = 3;
		            globals.iDownloadProgress = 0;
		            yield return null;
	            }
			}
			else
			{
	            sLocalFile = globals.sDataPath + "/" + sFile + ".mp4";
				Debug.Log(sLocalFile);
				len = request.downloadedBytes;

                /* Special handling for protected content, remove 8 first bytes */
                if (globals.bVideoProtect)
                {
                    FileStream pFile = File.OpenWrite(sLocalFile);
                    // Skips the first 8 bytes of the body: for 1,000 downloaded bytes, bytes 8 to
                    // 999 are written, 992 in all.
                    pFile.Write(request.downloadHandler.data, 8, (int)len -8);
                    pFile.Close();
                }
                else
                {
                    File.WriteAllBytes(sLocalFile, request.downloadHandler.data);
                }
                print(sLocalFile);
	            globals.iDownloadStatus = 1;
			}
		}
        yield return null;
	}

	IEnumerator doImgEndDownloadI()
	{
        // Standalone mode marks the logo as done without making any request.
        if (globals.bStandalone)
        {
            PlayerPrefs.SetInt("img_end", 1);
            yield break;
        }

        string sURL = "https://admin.example/public/logo.php?lic=" + globals.sSettingsLicCode;

        Debug.Log("Logo download");

        using (UnityWebRequest request = UnityWebRequest.Get(sURL))
        {
			request.downloadHandler = new DownloadHandlerBuffer();
			
			yield return request.SendWebRequest();

			// On a network error img_end is not set, but Update has already cleared bLogoDownload,
			// so there is no retry until the next run.
			if (request.isNetworkError)
			{
				Debug.Log("doImgEndDownloadI Error");
                yield return null;
			}
            else
            {
                if (request.isHttpError)
                {
                    Debug.Log("http Error");
                }
                else
				{
		            string sLocalFile;

					sLocalFile = globals.sDataPath + "/img_end.jpg";
					Debug.Log(sLocalFile);

					File.WriteAllBytes(sLocalFile, request.downloadHandler.data);
				}
                // Also set after an HTTP error, so a failed HTTP response is not retried on later
                // runs either.
                PlayerPrefs.SetInt("img_end", 1);
			}
		}
	}

    // Use this for initialization
    void Start () {
        /* Maintanence */
        cleanup();
    }
	
	// Update is called once per frame
	void Update () {
        if (bLogoDownload)
        {
            // Checked every frame until one of the two branches fires.
            if (1 == PlayerPrefs.GetInt("img_end"))
            {
                bLogoDownload = false;
            } 
            else if (4 == globals.iProgramState)
            {
                StartCoroutine(doImgEndDownloadI());
                bLogoDownload = false;
            }
        }
    }
}
