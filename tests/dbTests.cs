/*
 * Checks the counting queries of dbUser and dbCompany by writing rows straight into their SQLite
 * files with AddView and comparing the counts. The tests pin down that each time window includes
 * its start and excludes its end. They also check that the history check looks back over a given
 * number of latest views.
 */
using System;
using Mono.Data.Sqlite;
using Xunit;

public class dbTests
{
    /// <summary>
    /// A view written straight into a database file; with a user, into a company report.
    /// </summary>
    public static void AddView(string sFile, string sUser, int iVideo, long lTime)
    {
        using (SqliteConnection c = new SqliteConnection("Data Source=" + sFile))
        {
            c.Open();
            SqliteCommand cmd = c.CreateCommand();
            // Without a user the history table must already exist in the file; with one it is
            // created on demand with a user column. @u is bound in both cases.
            cmd.CommandText = null == sUser ? "INSERT INTO history (video, time) VALUES (@v, @t)"
                : "CREATE TABLE IF NOT EXISTS history (user TEXT, video INTEGER, time INTEGER); INSERT INTO history (user, video, time) VALUES (@u, @v, @t)";
            cmd.Parameters.AddWithValue("@u", sUser);
            cmd.Parameters.AddWithValue("@v", iVideo);
            cmd.Parameters.AddWithValue("@t", lTime);
            cmd.ExecuteNonQuery();
        }
    }

    [Fact]
    public void WindowsCountFromTheirStartUpToNotIncludingTheirEnd()
    {
        testScene.Start();
        testScene.Wait(0.2f);
        dbUser db = testScene.Get<dbUser>();
        string sFile = testScene.sDir + "/user2.db";
        long lDay = globals.ToUnixTime(new DateTime(2024, 3, 10));
        AddView(sFile, null, 101, lDay);
        AddView(sFile, null, 102, lDay + 3600);
        AddView(sFile, null, 103, lDay + 86400);
        AddView(sFile, null, 104, lDay + 2 * 86400);

        // Views at lDay and lDay + 3600 count; 103, at exactly lDay + 86400, falls on the excluded
        // end.
        Assert.Equal(2, db.QueryCount(lDay, lDay + 86400));
        Assert.Equal(3, db.QueryTotalCount(lDay, lDay + 2 * 86400));
        // Over two days 101, 102 and 103 fall in, on two distinct days, while 104 sits on the end;
        // the day before ends at lDay, so 101 is left out and it counts 0.
        Assert.Equal(2, db.QueryTotalDays(lDay, lDay + 2 * 86400));
        Assert.Equal(0, db.QueryTotalDays(lDay - 86400, lDay));
    }

    [Fact]
    public void HistoryCheckLooksAtTheLastViewsOnly()
    {
        testScene.Start();
        testScene.Wait(0.2f);
        dbUser db = testScene.Get<dbUser>();
        db.ViewAdd(101);
        db.ViewAdd(102);
        // After 101 then 102, a look-back of 0 views always passes; 1 view sees only 102, and 2
        // views see both, so only 103 passes there.
        Assert.True(db.CheckExHistory(102, 0));
        Assert.False(db.CheckExHistory(102, 1));
        Assert.True(db.CheckExHistory(101, 1));
        Assert.False(db.CheckExHistory(101, 2));
        Assert.True(db.CheckExHistory(103, 2));
    }

    [Fact]
    public void CompanyReportCountsDifferentUsers()
    {
        testScene.Start();
        testScene.Wait(0.2f);
        dbCompany dbc = testScene.Get<dbCompany>();
        dbc.Init();
        string sFile = testScene.sDir + "/company.db";
        AddView(sFile, "anna", 101, 1000);
        AddView(sFile, "anna", 102, 2000);
        AddView(sFile, "bert", 101, 3000);
        AddView(sFile, "carl", 101, 9000);
        // carl at 9000 sits on the excluded end, which leaves anna and bert: two users with three
        // views, all within the first day.
        Assert.Equal(2, dbc.QueryUserCount(0, 9000));
        Assert.Equal(3, dbc.QueryCount(0, 9000));
        Assert.Equal(1, dbc.QueryTotalDays(0, 86400));
    }
}
