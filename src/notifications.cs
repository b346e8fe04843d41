/*
 * Works out reminder times for the coming week from the user's settings and hands each accepted
 * time to SetNotificationDelay as a delay from now. iSettingsTiming 0 means off, 99999 means up to
 * eight fixed daily times picked by a bitmask, and any other value is an interval in minutes
 * capped at 64 accepted times. SetNotificationTime accepts or rejects each candidate by the daily
 * time window, by whether it is still in the future, and by the weekday mask. Scheduling runs when
 * the app is paused, or a single 10-minute delay runs if that was requested. The next focus gain
 * after a pause resets certain program states and tells the video player to replay.
 */
using System;
using UnityEngine;


using UnityEngine.UI;


public class notifications : MonoBehaviour
{
    /// <summary>
    /// The most interval-based times SetNotificationDelayEvents accepts.
    /// </summary>
    const int MaxScheduleForEvent = 64;

    bool bFocus;
    bool bPause;
    bool bAppRunState;
    bool b10MinDelay;

    public vplayer vPlayer;
    int iID = 1;
    /// <summary>
    /// Set false when the app pauses, so the next focus gain runs the reset once and then sets it
    /// back to true.
    /// </summary>
    bool bCleared = true;

    bool tokenSent;


    private void SetNotificationDelay(TimeSpan tpDelay)
    {
        // Program states 0 and 1 return before anything else.
        if (globals.iProgramState == 0 || globals.iProgramState == 1)
        {
            return;
        }


        int iFI = 1;
        int iEN = 2;
        int iSV = 3;
    }



    /// <summary>
    /// Adds today's date to a time-of-day string and parses it, first as "H:m", then as "H.m"; both
    /// "7:05" and "7.05" work. If both fail, TryParseExact leaves DateTime.MinValue.
    /// </summary>
    DateTime parseTime(string sTime, DateTime dtToday)
    {
        DateTime dtTarget;
        bool bParseResult = false;

        sTime = dtToday.ToString("MM/dd/yyyy") + " " + sTime;

        bParseResult = DateTime.TryParseExact(sTime, "MM/dd/yyyy H:m", null, System.Globalization.DateTimeStyles.None, out dtTarget);
        if (false == bParseResult)
        {
            bParseResult = DateTime.TryParseExact(sTime, "MM/dd/yyyy H.m", null, System.Globalization.DateTimeStyles.None, out dtTarget);
        }

        return dtTarget;
    }

    public void SetNotification10Min()
    {
        b10MinDelay = true;
    }

    /// <summary>
    /// Returns true only when the candidate passes every filter and has been handed on as a delay.
    /// </summary>
    private bool SetNotificationTime(DateTime dtWhen)
    {

        DateTime dtStart;
        DateTime dtStop;

        dtStart = parseTime(globals.sSettingsTimingBegin, DateTime.Now);
        dtStop = parseTime(globals.sSettingsTimingEnd, DateTime.Now);

        // Compares hour and minute only, and both ends count as inside. With a window of
        // 8:00–20:00, 20:00 passes and 20:01 fails. This window does not apply in own-times mode.
        if (99999 != globals.iSettingsTiming)
        {
            if (dtStart.Hour > dtWhen.Hour) return false;
            if ((dtStart.Hour == dtWhen.Hour) && (dtStart.Minute > dtWhen.Minute)) return false;

            if (dtStop.Hour < dtWhen.Hour) return false;
            if ((dtStop.Hour == dtWhen.Hour) && (dtStop.Minute < dtWhen.Minute)) return false;
        }

        // Rejects past times, so a fixed time already passed today is skipped.
        if (DateTime.Now > dtWhen) return false;

        // Mask bits run from 1 for Monday to 64 for Sunday. The final return false is reached only
        // when the candidate's weekday bit is clear; mask 31 rejects Saturday and Sunday.
        if ((0 == (globals.iSettingsDayMask & 1)) || (DayOfWeek.Monday != dtWhen.DayOfWeek))
        {
            if ((0 == (globals.iSettingsDayMask & 2)) || (DayOfWeek.Tuesday != dtWhen.DayOfWeek))
            {
                if ((0 == (globals.iSettingsDayMask & 4)) || (DayOfWeek.Wednesday != dtWhen.DayOfWeek))
                {
                    if ((0 == (globals.iSettingsDayMask & 8)) || (DayOfWeek.Thursday != dtWhen.DayOfWeek))
                    {
                        if ((0 == (globals.iSettingsDayMask & 16)) || (DayOfWeek.Friday != dtWhen.DayOfWeek))
                        {
                            if ((0 == (globals.iSettingsDayMask & 32)) || (DayOfWeek.Saturday != dtWhen.DayOfWeek))
                            {
                                if ((0 == (globals.iSettingsDayMask & 64)) || (DayOfWeek.Sunday != dtWhen.DayOfWeek))
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
        }

        TimeSpan duration;
        duration = dtWhen - DateTime.Now;
        SetNotificationDelay(duration);
        return true;
    }

    private void SetNotificationWeek(DateTime dtWhen)
    {
        // Offers the same time on seven days in a row starting today, and each day is filtered on
        // its own.
        for (int i = 0; i < 7; i++)
        {
            SetNotificationTime(dtWhen);
            dtWhen = dtWhen.AddDays(1);
        }
    }

    private void SetNotificationDelayEvents(int iTime)
    {
        int iLimit = 0;
        DateTime dtWhen;
        dtWhen = DateTime.Now;



        // Steps forward from now in iTime-minute increments until 7 days ahead. With 60 there are
        // about 168 candidates, and the loop stops after the 64th accepted one. iTime is never 0
        // here because SetNotifications returns first.
        while (dtWhen < (DateTime.Now.AddDays(7)))
        {
            dtWhen = dtWhen.AddMinutes(iTime);
            bool bScheduleSucceed;
            bScheduleSucceed = SetNotificationTime(dtWhen);
            if (bScheduleSucceed) iLimit++;
            if (MaxScheduleForEvent == iLimit) break;
        }
    }
    public void SetNotifications()
    {
        DateTime dtTarget;
        iID = 1;
        if (globals.iSettingsTiming == 0)
        {
            return;
        }
        else
        {
            if (99999 == globals.iSettingsTiming)
            {
                // Bit 1 selects sSettingsOwnTime1, up to bit 128 for sSettingsOwnTime8.
                if (0 != (globals.iSettingsTimingOwn & 1))
                {
                    dtTarget = parseTime(globals.sSettingsOwnTime1, DateTime.Now);
                    SetNotificationWeek(dtTarget);
                }

                if (0 != (globals.iSettingsTimingOwn & 2))
                {
                    dtTarget = parseTime(globals.sSettingsOwnTime2, DateTime.Now);
                    SetNotificationWeek(dtTarget);
                }

                if (0 != (globals.iSettingsTimingOwn & 4))
                {
                    dtTarget = parseTime(globals.sSettingsOwnTime3, DateTime.Now);
                    SetNotificationWeek(dtTarget);
                }

                if (0 != (globals.iSettingsTimingOwn & 8))
                {
                    dtTarget = parseTime(globals.sSettingsOwnTime4, DateTime.Now);
                    SetNotificationWeek(dtTarget);
                }

                if (0 != (globals.iSettingsTimingOwn & 16))
                {
                    dtTarget = parseTime(globals.sSettingsOwnTime5, DateTime.Now);
                    SetNotificationWeek(dtTarget);
                }

                if (0 != (globals.iSettingsTimingOwn & 32))
                {
                    dtTarget = parseTime(globals.sSettingsOwnTime6, DateTime.Now);
                    SetNotificationWeek(dtTarget);
                }

                if (0 != (globals.iSettingsTimingOwn & 64))
                {
                    dtTarget = parseTime(globals.sSettingsOwnTime7, DateTime.Now);
                    SetNotificationWeek(dtTarget);
                }

                if (0 != (globals.iSettingsTimingOwn & 128))
                {
                    dtTarget = parseTime(globals.sSettingsOwnTime8, DateTime.Now);
                    SetNotificationWeek(dtTarget);
                }


            }
            else
            {
                SetNotificationDelayEvents(globals.iSettingsTiming);

            }
        }
    }

    void clearNotifications()
    {
        b10MinDelay = false;

    }

    // Use this for initialization
    void Start()
    {
        bAppRunState = true;
        clearNotifications();


    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnApplicationFocus(bool hasFocus)
    {
        bFocus = hasFocus;

        // Runs only on the first focus gain after a pause has set bCleared to false.
        if ((true == bFocus) && (false == bCleared))
        {
            clearNotifications();
            bCleared = true;

            switch (globals.iProgramState)
            {
                // Any of these program states is moved to state 4.
                case 2:
                case 3:
                case 5:
                case 6:
                case 7:
                    globals.iProgramState = 4;
                    vPlayer.SetPlayerState(3);  //Replay
                    break;
                default:
                    break;
            }

        }
    }



    void OnApplicationPause(bool bPauseState)
    {
        bAppRunState = true;
        bPause = bPauseState;
        if (bPauseState)
        {
            // The one-shot flag set by SetNotification10Min replaces normal scheduling, and it is
            // cleared below once used.
            if (b10MinDelay)
            {
                SetNotificationDelay(TimeSpan.FromMinutes(10));
            }
            else
            {
                SetNotifications();
            }

            bCleared = false;
            b10MinDelay = false;

        }

    }

    void OnDestroy()
    {
    }


}
