using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Runtime.InteropServices;

/// <summary>
/// Break screen actions: skip, postpone, picking the next video, and the quit dialog.
/// </summary>
public class timing : MonoBehaviour
{
    static bool bWantsToQuit;
    static bool bProgramsWantsToQuit;

    public dbUser db;

    public notifications Notifications;

    public dialog myDialog;

    [DllImport("plugintest")]
    private static extern int Minimize();

    public void SkipNow()
    {
        Application.Quit();
    }

    public void SelectRandomVideo()
    {
        int iRandomVideoNo = 0;
        // The tries limit ends the search when no video passes the filters, so the loop cannot run
        // forever.
        int iTries = 10000; //do not remove, this is very important to prevent stall of there are not enough videos left to early fill


        // The favourites are cycled in order only when there are at least 3 of them. The position
        // wraps to 0 and is saved.
        if ((1 == globals.iRandomSettings) && (globals.iFavCount >= 3))  // cycle through favourites
        {
            globals.iRandomPos++;
            if (globals.iRandomPos >= globals.iFavCount)
            {
                globals.iRandomPos = 0;
            }
            globals.bSettingsNeedSave = true;

            iRandomVideoNo = globals.iFavourites[globals.iRandomPos];
        }
        else
        {
            while (iTries-- > 0)
            {
                iRandomVideoNo = globals.GetRandomVideo();

                if ((1999 != iRandomVideoNo)                                                 // skip the current ad video
                    && (db.CheckExHistory(iRandomVideoNo, globals.iRandomVideoCount - 1))    // not among the last globals.iRandomVideoCount played (always min 1)
                    && (globals.CheckReleaseSchedule(iRandomVideoNo)))                       // released according to the release schedule
                {
                    break;
                }
            }

            // If every try fails, iRandomVideoNo keeps the last random pick, even though that
            // video did not pass the filters.
            if (iTries < 0)
            {
                Debug.LogError("SelectRandomVideo failed");
            }
        }

        globals.iSelectedVideo = iRandomVideoNo;


    }

    public void Delay10Min()
    {
        System.DateTime dtInput = System.DateTime.Now;

        // Sets the next view 600 seconds from now, then quits.
        db.NextViewSet(globals.ToUnixTime(dtInput) + (10 * 60));

        Application.Quit();
    }

    // Use this for initialization
    void Start()
    {
        // Clears any postponed next-view time on startup.
        db.NextViewSet(0);
        Application.wantsToQuit += WantsToQuit;
    }

    // The first request to quit opens the dialog instead; its stop lets the quit through.
    static bool WantsToQuit()
    {
        bWantsToQuit = !bProgramsWantsToQuit;
        return bProgramsWantsToQuit;
    }

    // Update is called once per frame
    void Update()
    {
        // The quit dialog opens only when quitting was requested and the dialog is not already
        // showing. The request is cleared every frame.
        if ((bWantsToQuit) && (!myDialog.Status()))
        {
            myDialog.Show();
            bProgramsWantsToQuit = true;
        }


        // check if the user closed the dialog
        if (!myDialog.Status())
        {
            bProgramsWantsToQuit = false;
        }

        bWantsToQuit = false;
    }
}
