/*
 * While globals.iNotifyCount is not zero, launches breaklauncher.exe from the folder above the
 * data path at most once a minute. Each launch passes a notify argument and the language number,
 * then decrements the count.
 */
using UnityEngine;
using System.Diagnostics;

public class toast : MonoBehaviour
{
    private float alerttime = 0;

    void Notify()
    {
        string sPath = Application.dataPath + "/../breaklauncher.exe";

        print(sPath);
        
        Process p = new Process();
        p.StartInfo.FileName = sPath;
        // For language 1 the arguments are -notify -1.
        p.StartInfo.Arguments = "-notify -" + globals.iSettingsLanguage.ToString();
        p.Start();
        p.Dispose();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(0 == globals.iNotifyCount)
        {
            return;
        }

        // alerttime starts at 0, so the first launch happens on the first frame with a nonzero
        // count.
        if (Time.time > alerttime)
        {
            Notify();
            alerttime = Time.time + 60;  // delay 1 minute
            globals.iNotifyCount--;
        }

    }
}
