/*
 * Periodically sends the local user2.db file from the persistent data folder to a reporting server
 * as a multipart form upload. A coroutine started in Start waits five seconds, then checks once an
 * hour. It uploads when the app is not standalone and more than twelve hours have passed since the
 * last successful upload.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class uploader : MonoBehaviour
{
    void Start()
    {
	StartCoroutine(Upload());
    }

    IEnumerator Upload()
    {
	int iUploadTime=0;
	string sFile = Application.persistentDataPath + "/user2.db";

	yield return new WaitForSeconds(5.0f);
	while(true){
	    if( !globals.bStandalone ){
		iUploadTime = PlayerPrefs.GetInt("ReportUpload");
		int iEpochNow = globals.GetEpoch();
		// 43200 seconds is twelve hours. If the last upload was at epoch 100000, then at time
		// 143201 the left side is 100001, which is larger, so the upload runs. The key reads as 0
		// before any upload, so the first check always sends.
		if( iEpochNow-43200 > iUploadTime ){
		    string sServer = "http://"+PlayerPrefs.GetString("Reporting");
		    sServer = "https://reporting.example/reporting_placeholder";
		    Debug.Log( "reporting server:"+sServer );
		    if( sServer.Length > 10 ){
			List<IMultipartFormSection> formData = new List<IMultipartFormSection>();
			byte[] data = System.IO.File.ReadAllBytes(sFile);
			formData.Add(new MultipartFormFileSection("file", data , "user2.db", "application/x-binary" ));
			UnityWebRequest www = UnityWebRequest.Post(sServer, formData);
			yield return www.SendWebRequest();
			if (www.isNetworkError || www.isHttpError) {

			    Debug.Log(www.error);
			}
			else {
			    Debug.Log("Form upload complete!");
			    // Only a successful response stores the new time, so a failed upload is retried at
			    // the next hourly check.
			    PlayerPrefs.SetInt("ReportUpload",globals.GetEpoch());
			}
			www.Dispose();
		    }
		}
	    }
	    yield return new WaitForSeconds(3600.0f);
	}
    }

}
