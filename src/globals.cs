using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// State shared by every screen, and the helpers they call.
/// </summary>
public static class globals
{
    /// <summary>
    /// 0 terms, 1 activation, 2 settings, 3 programs, 4 break screen, 5 statistics, 6 help,
    /// 7 player opened from programs, 8 subscription, 9 licence expired.
    /// </summary>
    public static int iProgramState = 0;
    public static int iFirstTime = 1;
    public static int iEulaRev = 1;
    public static bool bInitReady;
    public static bool bStandalone = false;

    // Settings, loaded and saved by settings; 1 Finnish, 2 English, 3 Swedish.
    public static int iSettingsLanguage = 1;
    public static int iSettingsTiming = 60;
    public static int iSettingsTimingOwn = 1;
    public static int iSettingsDayMask = 31;
    public static string sSettingsTimingBegin = "8:00";
    public static string sSettingsTimingEnd = "16:00";
    public static string sSettingsOwnTime1 = "", sSettingsOwnTime2 = "", sSettingsOwnTime3 = "", sSettingsOwnTime4 = "";
    public static string sSettingsOwnTime5 = "", sSettingsOwnTime6 = "", sSettingsOwnTime7 = "", sSettingsOwnTime8 = "";
    public static bool bSettingsNeedSave;
    public static bool bSettingsNeedLoad;
    public static int iVolume = 700;

    // Licence
    public static string sSettingsLicCode = "";
    public static DateTime dtLicenceValid;
    public static bool bPersonalLicencing = true;
    public static bool bHrMode;
    public static bool bLicOk;
    public static bool bBuyDelay;
    public static bool bValidSubscription;

    // Videos, favourites and random play
    public static string[] sNames = new string[2000];
    public static int iSelectedVideo;
    public static int[] iFavourites = new int[50];
    public static int iFavCount;
    public static bool bFavouritesView;
    /// <summary>1 plays the favourites in turn, 0 picks from the groups in iRandomGroups (bit 0 is group 1).</summary>
    public static int iRandomSettings;
    public static int iRandomGroups = 0x7FFF;
    public static int iRandomPos;
    /// <summary>A random video is not among the last iRandomVideoCount - 1 viewed.</summary>
    public static int iRandomVideoCount = 3;
    /// <summary>Release date per video id; a video with no date counts as released.</summary>
    public static Dictionary<int, DateTime> dtReleaseDates = new Dictionary<int, DateTime>();

    // Downloads
    public static int iDownloadProgress;
    public static int iDownloadStatus;
    public static bool bDownloadAll;
    public static bool bDownloading;
    public static bool bVideoProtect = true;

    // Statistics, screen and reminders
    public static bool bStatCompany;
    public static bool bFirstQueryDone;
    public static float fExitTime;
    public static bool bGuiSmallScreen;
    public static DeviceOrientation Orientation;
    public static int iNotifyCount = 3;

    /// <summary>Videos are stored flat in the data folder as &lt;id&gt;.mp4.</summary>
    public static string sDataPath { get { return Application.persistentDataPath; } }

    static DateTime dtEpoch = new DateTime(1970, 1, 1);

    public static long ToUnixTime(DateTime dt)
    {
        return (long)(dt - dtEpoch).TotalSeconds;
    }

    public static DateTime FromUnixTime(long lTime)
    {
        return dtEpoch.AddSeconds(lTime);
    }

    public static int GetEpoch()
    {
        return (int)ToUnixTime(DateTime.Now);
    }

    public static void ExitTimerReset()
    {
        fExitTime = Time.time;
    }

    public static bool isSmallScreen()
    {
        return Screen.width < 1280 || Screen.height < 720;
    }

    public static bool IsEmail(string sEmail)
    {
        return Regex.IsMatch(sEmail, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
    }

    public static bool CheckReleaseSchedule(int iVideo)
    {
        DateTime dtRelease;

        if (!dtReleaseDates.TryGetValue(iVideo, out dtRelease))
            return true;

        return DateTime.Now >= dtRelease;
    }

    /// <summary>
    /// A video id from the groups chosen in the settings, the download-all tile 1999 included.
    /// </summary>
    public static int GetRandomVideo()
    {
        exloader ex = UnityEngine.Object.FindObjectOfType<exloader>();
        List<int> lVideos = new List<int>();

        for (int iGroup = 1; iGroup <= 15; iGroup++)
        {
            if (0 == (iRandomGroups & (1 << (iGroup - 1))))
                continue;

            for (int i = 1; 0 != ex.GetExNumberSub(iGroup, i); i++)
                lVideos.Add(ex.GetExNumberSub(iGroup, i));
        }

        if (0 == lVideos.Count)
            return 1999;

        return lVideos[UnityEngine.Random.Range(0, lVideos.Count)];
    }

    /// <summary>
    /// The expiry of a 30-character licence code, checked as license.Validate does; the default
    /// DateTime for a code that fails.
    /// </summary>
    public static DateTime LicenceValidate(string sCode)
    {
        long lDay;

        if (null == sCode || 30 != sCode.Length || !long.TryParse(sCode.Substring(20, 5), out lDay))
            return default(DateTime);

        byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(sCode.Substring(0, 25) + "<LICENSE_SALT>"));
        string sChecker = BitConverter.ToString(hash).Replace("-", "").Substring(0, 5);

        if (sChecker != sCode.Substring(25, 5))
            return default(DateTime);

        return FromUnixTime(lDay * 86400);
    }

    /// <summary>
    /// The licence type stored by the licence server's reply; a company licence shows the company
    /// statistics.
    /// </summary>
    public static void SetLicMode()
    {
        bPersonalLicencing = "company" != PlayerPrefs.GetString("lictype");
        bHrMode = !bPersonalLicencing;
    }
}
