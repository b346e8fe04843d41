using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The program's scene as the host example builds it, in a new data folder, with globals back at
/// their starting values; and the server stand-in on a free port of 127.0.0.1.
/// </summary>
public static class testScene
{
    public static string sDir;
    public static server srv;
    public static string sServerDir;
    static int iRequestsBefore;

    /// <summary>
    /// A new start in a new data folder. A request of an earlier test still running ends first,
    /// so that the server's log counts from here only what this test causes.
    /// </summary>
    public static void Start()
    {
        sDir = Path.Combine(Path.GetTempPath(), "breaktests", Guid.NewGuid().ToString("N"));
        for (int i = 0; i < 200 && UnityEngine.Networking.UnityWebRequest.iRunning > 0; i++) System.Threading.Thread.Sleep(50);
        iRequestsBefore = null == srv ? 0 : srv.lRequests.Count;
        Restart();
    }

    /// <summary>
    /// The requests that the server stand-in took since the last Start.
    /// </summary>
    public static string[] Requests() { return srv.lRequests.Skip(iRequestsBefore).ToArray(); }

    /// <summary>
    /// The program starts again on the same data folder; Wait runs its first frames.
    /// </summary>
    public static void Restart()
    {
        foreach (FieldInfo f in typeof(globals).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsInitOnly && !f.IsLiteral))
            f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        typeof(globals).TypeInitializer.Invoke(null, null);
        // The launcher is started only by the test of the reminders.
        globals.iNotifyCount = 0;
        Engine.bQuiet = true;
        scene.Build(sDir);
    }

    /// <summary>
    /// The program behind the licence check: a licence date set in the test, on the break screen.
    /// </summary>
    public static void StartBehindLicence(int iState = 4)
    {
        Start();
        Wait(0.3f);
        globals.dtLicenceValid = DateTime.Now.AddDays(30);
        Get<settings>().SetProgramState(iState);
        Wait(0.2f);
    }

    public static void Wait(float fSeconds) { Engine.Wait(fSeconds); }

    public static T Get<T>() where T : UnityEngine.Object { return scene.Get<T>(); }

    public static T Named<T>(string sName) { return scene.Named(sName).GetComponent<T>(); }

    /// <summary>
    /// Starts the server stand-in once, on a folder of its own, and points every request at it.
    /// </summary>
    public static string Server()
    {
        if (null == srv)
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int iPort = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            sServerDir = Path.Combine(Path.GetTempPath(), "breaktests", "server" + iPort);
            Directory.CreateDirectory(Path.Combine(sServerDir, "data", "3.4"));
            Directory.CreateDirectory(Path.Combine(sServerDir, "static"));
            srv = new server(sServerDir, iPort);
            srv.Start();
            Environment.SetEnvironmentVariable("BREAK_SERVER", "http://127.0.0.1:" + iPort);
        }
        return sServerDir;
    }

    /// <summary>
    /// Waits until fnDone holds, at most fSeconds of the program's time.
    /// </summary>
    public static bool WaitFor(Func<bool> fnDone, float fSeconds = 30)
    {
        float fEnd = UnityEngine.Time.time + fSeconds;
        while (!fnDone() && UnityEngine.Time.time < fEnd) Engine.Frame();
        return fnDone();
    }
}
