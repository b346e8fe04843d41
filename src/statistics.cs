/*
 * Draws a bar chart of counts per day or per week over a typed date range. The counts come from
 * either the personal database or a downloaded company database. Summary labels show the total,
 * the average per day and the user count. SetScale writes a range ending today into the two input
 * fields and calls Search, which parses them, queries one count per bar, scales the bars against
 * the largest count and labels the axis in quarters of it. GetCompanyReport replaces the company
 * database file and arms a two-second timer that Update uses to rerun Search, while
 * GetPersonalReport searches at once. Update also runs the first seven-day query once program
 * state reaches 5, and shows or hides two fields when shared mode flags change.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using SimpleSQL;
using System.IO;

public class statistics : MonoBehaviour
{
    /// <summary>
    /// Filled in Start from objects named Bar (0) to Bar (51) and BarLabel (0) to BarLabel (51).
    /// </summary>
    private Image[] Bars = new Image[53];
    private Text[] BarLabels = new Text[53];
    /// <summary>
    /// Count for each drawn bar from the last Search, kept so the scaling pass can divide by the
    /// maximum.
    /// </summary>
    private int[] iValues = new int[53];
    /// <summary>
    /// Last seen globals.bHrMode and globals.bStatCompany. Update changes a field only when its
    /// flag differs, so starting at true hides a field on the first frame if its flag is false.
    /// </summary>
    private bool bHrModePrev = true;
    private bool bHrModeUsersPrev = true;
    string progress = "";


    public GameObject lrStatistics;

    public InputField txtBegin;
    public InputField txtEnd;
    public dbUser db;
    public dbCompany dbCompany;

    public GameObject UserCount;

    public Text txtUsers;

    public GameObject goHrField1;
    public GameObject goHrField2;
    /// <summary>
    /// Time.time at which Update reruns Search after a company download; 0 means nothing is
    /// pending.
    /// </summary>
    private float fOwnDelay;
    private int iDownloadStatus;  // 0 = none, 1 = in progress, 2= error, 3 = done

    void Start()
    {
        int i;

        // GameObject.Find only returns active objects, so the bars are looked up before the
        // statistics panel is hidden.
        for (i = 0; i < 52; i++)
        {
            Bars[i] = GameObject.Find("Bar (" + i + ")").GetComponent<Image>();
            BarLabels[i] = GameObject.Find("BarLabel (" + i + ")").GetComponent<Text>();
        }

        lrStatistics.SetActive(false);

        
    }

    /// <summary>
    /// For iDays 7 on 10 March, the start is 4.3 and the end is 10.3, seven days including today,
    /// written without leading zeros.
    /// </summary>
    public void SetScale(int iDays)
    {
        DateTime dtStart;
        DateTime dtEnd;

        dtEnd = DateTime.Now;
        dtStart = DateTime.Now.AddDays(1 - iDays);

        txtBegin.text = dtStart.Day.ToString() + "." + dtStart.Month.ToString() + "." + dtStart.Year.ToString();
        txtEnd.text = dtEnd.Day.ToString() + "." + dtEnd.Month.ToString() + "." + dtEnd.Year.ToString();

        Search();
    }

    /// <summary>
    /// Accepts one- or two-digit day and month and a four-digit year; ParseExact throws on any
    /// other text, which stops Search.
    /// </summary>
    private DateTime ParseDate (string sDate)
    {
        string format = @"d'.'M'.'yyyy";
        
        return DateTime.ParseExact(sDate, format, null);

    }

    public void Search()
    {
        int i;
        float fScale;

        globals.ExitTimerReset();

        // Hiding every bar first keeps bars beyond this search's count hidden.
        for (i = 0; i < 52; i++)
        {
            Bars[i].gameObject.SetActive(false);
            BarLabels[i].gameObject.SetActive(false);
        }

        DateTime dtStart;
        DateTime dtRangeStart;
        DateTime dtEnd;
        int iBars = 52;
        int iMax = 0;
        int iSum = 0;
        long lBarStart;
        long lBarEnd;
        dtStart = ParseDate(txtBegin.text);
        dtRangeStart = dtStart;
        dtEnd = ParseDate(txtEnd.text);
        // Moving the end to the next midnight makes the end date inclusive.
        dtEnd = dtEnd.AddDays(1);

        // Spans over 52 days use weekly bars and shorter spans use daily bars, so 52 bars cover up
        // to 364 days. For 1.3 to 31.3 the span is 31, giving 31 daily bars.
        int iRangeDays = (int)(dtEnd - dtStart).TotalDays;

        for (i = 0; i < iBars; i++)
        {
            Bars[i].gameObject.SetActive(true);
            BarLabels[i].gameObject.SetActive(true);

            // A bar covers one day or one week of Unix seconds from its start, at 86400 per day.
            lBarStart = globals.ToUnixTime(dtStart);
            if (iRangeDays > 52)
            {
                lBarEnd = lBarStart + 86400 * 7;
            }
            else
            {
                lBarEnd = lBarStart + 86400 * 1;
            }
            // globals.bStatCompany picks the company database over the personal one for every
            // query in this search.
            if (globals.bStatCompany)
            {
                iValues[i] = dbCompany.QueryCount(lBarStart, lBarEnd);
            }
            else
            {
                iValues[i] = db.QueryCount(lBarStart, lBarEnd);
            }
            iSum += iValues[i];
            if (iValues[i] > iMax)
            {
                iMax = iValues[i];
            }

            BarLabels[i].text = dtStart.Day.ToString() + "\n" + dtStart.Month.ToString();
            if (iRangeDays > 52)
            {
                dtStart = dtStart.AddDays(7);
            }
            else
            {
                dtStart = dtStart.AddDays(1);
            }
            // The loop stops as soon as the next bar would start at or after the end. The i++
            // makes i equal the number of bars actually drawn, which the scaling loop below uses.
            if (dtStart >= dtEnd)
            {
                i++;
                break;
            }
        }


        // If all 52 bars ran without the break, i is already 52.
        iBars = i;
        for (i = 0; i < iBars; i++)
        {
            // With no counts at all, every bar is flattened instead of dividing by zero.
            if (iMax == 0)
            {
                fScale = 0;
            }
            else
            {
                // Heights are relative to the tallest bar: counts 3 and 12 give scales 0.25 and 1.
                fScale = (float)iValues[i] / iMax;
            }
            Bars[i].rectTransform.localScale = new Vector3(1f, fScale, 1f);
        }

        Text txtValue;

        float fMax;
        fMax = iMax;

        // The axis labels show the maximum and its quarters: a maximum of 12 gives 12.0, 9.0, 6.0
        // and 3.0.
        txtValue = GameObject.Find("labStat1").GetComponent<Text>();
        txtValue.text = fMax.ToString("F1");
        txtValue = GameObject.Find("labStat2").GetComponent<Text>();
        txtValue.text = (fMax * 0.75f).ToString("F1");
        txtValue = GameObject.Find("labStat3").GetComponent<Text>();
        txtValue.text = (fMax * 0.5f).ToString("F1");
        txtValue = GameObject.Find("labStat4").GetComponent<Text>();
        txtValue.text = (fMax * 0.25f).ToString("F1");

        int iDays;
        int iTotalCount;

        // The totals cover the whole range from the first start to the inclusive end, so they are
        // not clipped at 52 bars.
        if (globals.bStatCompany)
        {
            iDays = dbCompany.QueryTotalDays(globals.ToUnixTime(dtRangeStart), globals.ToUnixTime(dtEnd));
            iTotalCount = dbCompany.QueryTotalCount(globals.ToUnixTime(dtRangeStart), globals.ToUnixTime(dtEnd));
        }
        else
        {
            iDays = db.QueryTotalDays(globals.ToUnixTime(dtRangeStart), globals.ToUnixTime(dtEnd));
            iTotalCount = db.QueryTotalCount(globals.ToUnixTime(dtRangeStart), globals.ToUnixTime(dtEnd));
        }

        txtValue = GameObject.Find("txtStatDays").GetComponent<Text>();
        txtValue.text = iDays.ToString();
        txtValue = GameObject.Find("txtStatAvg").GetComponent<Text>();
        if (iDays > 0)
        {
            txtValue.text = ((float)(iTotalCount) / iDays).ToString("F1");
        }
        else
        {
            txtValue.text = "0";
        }
        // In company mode the total stays 0 unless the range has at least one user, while personal
        // mode always shows it.
        txtValue = GameObject.Find("txtStatTotal").GetComponent<Text>();
        txtValue.text = "0";

        txtUsers.text = "0";
        if (globals.bStatCompany)
        {
            int iUsers = dbCompany.QueryUserCount(globals.ToUnixTime(dtRangeStart), globals.ToUnixTime(dtEnd));
            txtUsers.text = iUsers.ToString();
            if (0 != iUsers)
            {
                txtValue.text = iTotalCount.ToString();
            }
        }
        else
        {
            txtValue.text = iTotalCount.ToString();
        }

        
    }

    /// <summary>
    /// Polls the request until it finishes. On success it writes the bytes over company.db in the
    /// persistent data folder and calls dbCompany.Init. iDownloadStatus ends at 2 on error or 3
    /// once the file is written.
    /// </summary>
    void CompanyReportDownload(string sFile)
    {
        string sURL;

        sURL =  "https://reporting.vendor.example/static/" + sFile;

        iDownloadStatus = 1;  // in progress

        WWW www = new WWW(sURL);

        while (!www.isDone)
        {
            progress = "downloaded " + (www.progress * 100) + "%...";
            print(progress);
            if (null != www.error)
            {
                iDownloadStatus = 2;  //error
            }    
        }
        if (www.error != null)
        {
            Debug.Log(www.error);
            iDownloadStatus = 2; //error
        }
        else
        {
            string filePath = Application.persistentDataPath  + "/company.db";

            File.WriteAllBytes(filePath, www.bytes);

            print(filePath);

            iDownloadStatus = 3; //done

            dbCompany.Init();
        }
    }

    /// <summary>
    /// Coroutine that prints the time before and after a two-second wait, then searches.
    /// </summary>
    private IEnumerator SearchDelay()
    {
        print(Time.time);
        yield return new WaitForSeconds(2 );
        print(Time.time);
        Search();

    }

    /// <summary>
    /// Closes the company database before its file is overwritten. The file name uses the first 20
    /// characters of the license code, so a shorter code makes Substring throw. The search runs two
    /// seconds later through fOwnDelay.
    /// </summary>
    public void GetCompanyReport()
    {
        txtUsers.text = "-";
        globals.bStatCompany = true;
        dbCompany.Close();
        string result = globals.sSettingsLicCode.Substring(0, 20);

        CompanyReportDownload(result + ".db");
        fOwnDelay = Time.time + 2;
    }

    public void GetPersonalReport()
    {
        globals.bStatCompany = false;
        Search();
    }

    private void Update()
    {
        // bFirstQueryDone is shared, so the first seven-day search runs only once after state 5 is
        // reached.
        if (5 == globals.iProgramState)
        {
            if (false == globals.bFirstQueryDone)
            {
                SetScale(7);
            
                globals.bFirstQueryDone = true;
            }
        }

        if (bHrModePrev != globals.bHrMode)
        {
            goHrField1.SetActive(globals.bHrMode);
            bHrModePrev = globals.bHrMode;
        }
        if (bHrModeUsersPrev != globals.bStatCompany)
        {
            goHrField2.SetActive(globals.bStatCompany);
            bHrModeUsersPrev = globals.bStatCompany;
        }

        // fOwnDelay is cleared before searching so the delayed search runs once.
        if (Time.time >= fOwnDelay && fOwnDelay != 0)
        {
            fOwnDelay = 0;
            Search();
        }

    }
}
