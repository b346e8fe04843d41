/*
 * Plays a help video into a RawImage and keeps its play, pause and stop buttons and its size in
 * step with the player. The clip is chosen from globals.iSettingsLanguage (1, 2 or 3) each time
 * playback starts from stopped. Playback begins only when the asynchronous prepare finishes.
 * Update fits the video to the screen every frame, and it stops playback when the language changes
 * or the last frame is reached. The volume slider value is saved to and restored from PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class helpPlayer : MonoBehaviour
{
    public RawImage raw;
    public RawImage rawStop;
    public Canvas canvas;
    public VideoPlayer player;
    public AudioSource aSource;
    public VideoClip videoClipeFi;
    public VideoClip videoClipeEn;
    public VideoClip videoClipeSv;
    public Button btnPlay;
    public Button btnPause;
    public Button btnReplay;
    public Slider sldVolume;
    /// <summary>
    /// Player state: 0 stopped, 1 playing, 2 paused. Only SetPlayerState writes it, and Update
    /// reads it to choose which button is shown.
    /// </summary>
    int iPlayerState;
    public GameObject goMenu;
    float myScale;

    /// <summary>
    /// Language from the previous frame, so Update can notice when the setting has changed.
    /// </summary>
    int iLanguagePrev;

    /// <summary>
    /// Handler for prepareCompleted, subscribed in Start. Prepare runs asynchronously, so the
    /// texture is bound here rather than in SetPlayerState.
    /// </summary>
    void PrepareCompleted(VideoPlayer vp)
    {
        player.Play();
        raw.texture = player.texture;
    }

    public void SetPlayerState(int iState)
    {
        if (0 == iState)
        {
            player.Stop();
            raw.texture = rawStop.texture;
        }

        // Resuming from pause skips Prepare, so playback continues from the current frame.
        if (2 == iPlayerState && 1 == iState)
        {   //continue
            player.Play();
        }
        else
        {
            if (1 == iState)
            {
                // With any other language value, the previous clip is kept.
                if (1 == globals.iSettingsLanguage) player.clip = videoClipeFi;
                if (2 == globals.iSettingsLanguage) player.clip = videoClipeEn;
                if (3 == globals.iSettingsLanguage) player.clip = videoClipeSv;
                player.controlledAudioTrackCount = 1;
                player.EnableAudioTrack(0, true);
                player.SetTargetAudioSource(0, aSource);
                player.audioOutputMode = VideoAudioOutputMode.AudioSource;
                player.Prepare();
            }
        }

        if (2 == iState)
        {
            player.Pause();
        }

        iPlayerState = iState;
    }

    public void SaveVolume()
    {
        // PlayerPrefs holds an int here, so the value is stored in thousandths: 0.7 becomes 700.
        int iValue = (int)(sldVolume.value * 1000);
        PlayerPrefs.SetInt("HelpVolume", iValue);
    }

    // Use this for initialization
    void Start()
    {
        float vol = 0;

        player.prepareCompleted += PrepareCompleted;

        // GetInt returns 0 for a missing key, so 0 means "never saved" and falls back to 0.7. A
        // saved volume of exactly 0 is also restored as 0.7.
        vol = PlayerPrefs.GetInt("HelpVolume") / 1000f;
        if (0 == vol)
        {
            sldVolume.value = 0.7f;
        }
        else
        {
            sldVolume.value = vol;
        }
    }

    // Update is called once per frame
    void Update()
    {
        myScale = canvas.scaleFactor;
        int iHeight = Screen.height;
        // 80 pixels of width are kept free beside the video.
        int iWidth = Screen.width - 80;
        float scaler = 1.0f;
        float fHeightScale = 0.0f;
        float fWidthScale = 0.0f;

        fHeightScale = (float)(iHeight) / 720;
        fWidthScale = (float)(iWidth) / 1280;

        // The smaller ratio keeps 1280x720 inside both limits. On 1920x1080 the ratios are
        // 1840/1280 = 1.4375 and 1080/720 = 1.5, so 1.4375 is used, giving 1840x1035.
        if (fHeightScale < fWidthScale)
        {
            scaler = fHeightScale;
        }
        else
        {
            scaler = fWidthScale;
        }

        // sizeDelta is in canvas units, so the pixel size is divided by the canvas scale factor.
        iHeight = (int)(720 * scaler * (1.0f / myScale));
        iWidth = (int)(1280 * scaler * 1.0f / myScale);

        raw.GetComponent<RectTransform>().sizeDelta = new Vector2(iWidth, iHeight);

        long length;

        if (iPlayerState == 0)
        {   //stop->play
            // A button is hidden by scaling it to zero and making it non-interactable.
            btnPlay.transform.localScale = new Vector3(2, 2, 0);
            btnPlay.interactable = true;
            btnPause.transform.localScale = new Vector3(0, 0, 0);
            btnPause.interactable = false;
        }

        if (1 == iPlayerState)
        {   //play->pause
            btnPlay.transform.localScale = new Vector3(0, 0, 0);
            btnPlay.interactable = false;
            btnPause.transform.localScale = new Vector3(2, 2, 0);
            btnPause.interactable = true;

            // Stopping here makes the next play load the clip for the new language.
            if (iLanguagePrev != globals.iSettingsLanguage)
            {
                SetPlayerState(0);
            }

            length = (long)player.frameCount;
            // The frameCount > 0 check stops a match when frameCount is 0 and length - 1 is -1.
            if (player.frame == length - 1 && player.frameCount > 0)
            {
                SetPlayerState(0);
            }
        }

        if (2 == iPlayerState)
        {   //pause
            btnPlay.transform.localScale = new Vector3(2, 2, 0);
            btnPlay.interactable = true;
            btnPause.transform.localScale = new Vector3(0, 0, 0);
            btnPause.interactable = false;

            if (iLanguagePrev != globals.iSettingsLanguage)
            {
                SetPlayerState(0);
            }

        }

        // Recorded after the checks, so a change is seen on exactly one frame.
        iLanguagePrev = globals.iSettingsLanguage;
    }
}
