using System;
using UnityEngine;
using SimpleSQL;

/// <summary>
/// The personal usage database user2.db in the data folder: one history row per video view, and
/// the time of the next view. Times are Unix seconds; a window runs from lFrom up to, not
/// including, lTo.
/// </summary>
public class dbUser : MonoBehaviour
{
    protected virtual string sFile { get { return "/user2.db"; } }

    protected virtual string sSchema
    {
        get { return "CREATE TABLE IF NOT EXISTS history (video INTEGER, time INTEGER); CREATE TABLE IF NOT EXISTS nextview (time INTEGER)"; }
    }

    Database db;

    protected Database Db()
    {
        if (null == db)
        {
            db = new Database();
            db.Open(Application.persistentDataPath + sFile);
            db.Execute(sSchema);
        }
        return db;
    }

    public void Close()
    {
        if (null != db) db.Close();
        db = null;
    }

    /// <summary>
    /// True when iVideo is not among the last iCount views.
    /// </summary>
    public bool CheckExHistory(int iVideo, int iCount)
    {
        return 0 == Db().QueryLong("SELECT COUNT(*) FROM (SELECT video FROM history ORDER BY time DESC, rowid DESC LIMIT @1) WHERE video = @0", iVideo, iCount);
    }

    public void ViewAdd(int iVideo)
    {
        Db().Execute("INSERT INTO history (video, time) VALUES (@0, @1)", iVideo, globals.ToUnixTime(DateTime.Now));
    }

    public void NextViewSet(long lTime)
    {
        Db().Execute("DELETE FROM nextview");
        Db().Execute("INSERT INTO nextview (time) VALUES (@0)", lTime);
    }

    public int QueryCount(long lFrom, long lTo)
    {
        return (int)Db().QueryLong("SELECT COUNT(*) FROM history WHERE time >= @0 AND time < @1", lFrom, lTo);
    }

    public int QueryTotalCount(long lFrom, long lTo)
    {
        return QueryCount(lFrom, lTo);
    }

    /// <summary>
    /// The number of days in the window with at least one view.
    /// </summary>
    public int QueryTotalDays(long lFrom, long lTo)
    {
        return (int)Db().QueryLong("SELECT COUNT(DISTINCT time / 86400) FROM history WHERE time >= @0 AND time < @1", lFrom, lTo);
    }
}
