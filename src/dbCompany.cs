/// <summary>
/// The company report company.db, downloaded into the data folder by statistics: the views of
/// every user of the licence, queried as dbUser queries its own.
/// </summary>
public class dbCompany : dbUser
{
    protected override string sFile { get { return "/company.db"; } }

    protected override string sSchema
    {
        get { return "CREATE TABLE IF NOT EXISTS history (user TEXT, video INTEGER, time INTEGER)"; }
    }

    public void Init()
    {
        Close();
        Db();
    }

    /// <summary>
    /// The number of different users with a view in the window.
    /// </summary>
    public int QueryUserCount(long lFrom, long lTo)
    {
        return (int)Db().QueryLong("SELECT COUNT(DISTINCT user) FROM history WHERE time >= @0 AND time < @1", lFrom, lTo);
    }
}
