using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Plays the selected exercise video from the data folder, fetching it first when it is missing,
/// records each view, and adds or removes the selected video in the favourites.
/// </summary>
public class vplayer : MonoBehaviour
{
    public RawImage raw;
    public RawImage rawStop;
    public VideoPlayer player;
    public AudioSource aSource;
    public Button btnPlay;
    public Button btnPause;
    public Toggle tglFavourites;
    public downloader dnlr;
    public dbUser db;
    public volume Volume;
    int iPlayerState;
    int iPlayerVideo;   // the video that the player holds
    bool bWaitDownload;

    void PrepareCompleted(VideoPlayer vp)
    {
        player.Play();
        raw.texture = player.texture;
        db.ViewAdd(globals.iSelectedVideo);
    }

    void PlayFromStart()
    {
        iPlayerVideo = globals.iSelectedVideo;
        string sFile = globals.sDataPath + "/" + globals.iSelectedVideo + ".mp4";

        if (!File.Exists(sFile))
        {
            dnlr.doDownload(globals.iSelectedVideo.ToString());
            bWaitDownload = true;
            return;
        }

        player.url = sFile;
        player.controlledAudioTrackCount = 1;
        player.EnableAudioTrack(0, true);
        player.SetTargetAudioSource(0, aSource);
        player.audioOutputMode = VideoAudioOutputMode.AudioSource;
        player.Prepare();
    }

    /// <summary>
    /// 0 stop, 1 play (or continue the paused video), 2 pause, 3 replay from the start. Stopping
    /// the player opened from the programs returns to them.
    /// </summary>
    public void SetPlayerState(int iState)
    {
        if (0 == iState)
        {
            player.Stop();
            raw.texture = rawStop.texture;
            bWaitDownload = false;

            if (7 == globals.iProgramState)
                globals.iProgramState = 3;
        }

        if (2 == iPlayerState && 1 == iState && iPlayerVideo == globals.iSelectedVideo)
        {   //continue
            player.Play();
        }
        else if (1 == iState || 3 == iState)
        {
            player.Stop();
            PlayFromStart();
            iState = 1;
        }

        if (2 == iState)
        {
            player.Pause();
        }

        iPlayerState = iState;
    }

    bool IsFavourite()
    {
        return Array.IndexOf(globals.iFavourites, globals.iSelectedVideo, 0, globals.iFavCount) >= 0;
    }

    public void FavouriteAdd()
    {
        if (IsFavourite() || globals.iFavourites.Length == globals.iFavCount)
            return;

        globals.iFavourites[globals.iFavCount++] = globals.iSelectedVideo;
        globals.bSettingsNeedSave = true;
    }

    public void FavouriteRemove()
    {
        int i = Array.IndexOf(globals.iFavourites, globals.iSelectedVideo, 0, globals.iFavCount);

        if (i < 0)
            return;

        Array.Copy(globals.iFavourites, i + 1, globals.iFavourites, i, globals.iFavCount - i - 1);
        globals.iFavourites[--globals.iFavCount] = 0;
        globals.bSettingsNeedSave = true;
    }

    /// <summary>
    /// The favourites toggle of the player: on adds the selected video, off removes it.
    /// </summary>
    public void FavouriteToggle()
    {
        if (tglFavourites.isOn)
            FavouriteAdd();
        else
            FavouriteRemove();
    }

    void Start()
    {
        player.prepareCompleted += PrepareCompleted;
        aSource.volume = globals.iVolume / 1000f;
        Volume.AudioSlider.value = Volume.AudioSliderBig.value = aSource.volume;
    }

    void Update()
    {
        tglFavourites.isOn = IsFavourite();

        // A missing video plays once its download ends, and stops when it fails.
        if (bWaitDownload && 0 != globals.iDownloadStatus)
        {
            bWaitDownload = false;

            if (1 == globals.iDownloadStatus)
                PlayFromStart();
            else
                SetPlayerState(0);
        }

        if (1 == iPlayerState)
        {   //play->pause
            btnPlay.gameObject.SetActive(false);
            btnPause.gameObject.SetActive(true);

            if (player.frameCount > 0 && (ulong)player.frame == player.frameCount - 1)
            {
                SetPlayerState(0);
            }
        }
        else
        {   //stop or pause->play
            btnPlay.gameObject.SetActive(true);
            btnPause.gameObject.SetActive(false);
        }
    }
}
