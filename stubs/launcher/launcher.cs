// Stand-in for breaklauncher.exe, the launcher that src/toast.cs starts to show a reminder: it
// shows nothing and appends the arguments it was started with ("-notify -2") to
// breaklauncher.log beside itself.
using System;
using System.IO;

static class launcher
{
    static void Main(string[] args)
    {
        File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "breaklauncher.log"), string.Join(" ", args) + "\n");
    }
}
