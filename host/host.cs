// The start, part 2: runs the frame loop of the engine stand-in over the scene of scene.cs and
// takes what a person at the program does, one command a line (see README.md): click, type,
// set, slide, hover, leave, rightclick, copy, away, back, quit, wait, call, show.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class host
{
    static GameObject Shown(string sName)
    {
        GameObject go = GameObject.Find(sName);
        if (null == go) Console.WriteLine("not on the screen: " + sName);
        return go;
    }

    /// <summary>
    /// Prints the program state and the texts, fields and toggles of the shown objects.
    /// </summary>
    public static void Show()
    {
        Console.WriteLine("state " + globals.iProgramState);
        foreach (GameObject go in Engine.lObjects.Where(g => g.activeInHierarchy))
        {
            Text txt = go.GetComponent<Text>();
            InputField inp = go.GetComponent<InputField>();
            Toggle tgl = go.GetComponent<Toggle>();
            Button btn = go.GetComponent<Button>();
            if (null != txt && "" != txt.text) Console.WriteLine("  " + go.name + ": " + txt.text.Replace("\n", " / "));
            if (null != inp) Console.WriteLine("  " + go.name + " [" + inp.text.Replace("\n", " / ") + "]");
            if (null != tgl) Console.WriteLine("  " + go.name + (tgl.isOn ? " (on)" : " (off)"));
            if (null != btn && !btn.interactable) Console.WriteLine("  " + go.name + " (disabled)");
        }
    }

    /// <summary>
    /// Carries out one command; false once the program has quit.
    /// </summary>
    public static bool Command(string sLine)
    {
        string[] s = sLine.Trim().Split(new[] { ' ' }, 3);
        string sArg = s.Length > 1 ? s[1] : "";
        string sRest = s.Length > 2 ? s[2] : "";
        GameObject go;

        switch (s[0])
        {
            case "": break;
            case "show": Show(); break;
            case "wait": Engine.Wait(float.Parse(sArg)); break;
            case "copy": GUIUtility.systemCopyBuffer = (sArg + " " + sRest).Trim(); break;
            case "away": Engine.Focus(false); break;
            case "back": Engine.Focus(true); break;
            case "quit": Application.Quit(); break;
            case "click":
                if (null == (go = Shown(sArg))) break;
                if (null != go.GetComponent<Toggle>()) go.GetComponent<Toggle>().isOn = !go.GetComponent<Toggle>().isOn;
                else if (go.GetComponent<Button>().interactable) go.GetComponent<Button>().onClick.Invoke();
                else Console.WriteLine("disabled: " + sArg);
                break;
            case "type":
                if (null != (go = Shown(sArg))) go.GetComponent<InputField>().text = sRest;
                break;
            case "set":
                if (null != (go = Shown(sArg))) go.GetComponent<Toggle>().isOn = "on" == sRest;
                break;
            case "slide":
                if (null != (go = Shown(sArg))) go.GetComponent<Slider>().value = float.Parse(sRest);
                break;
            case "hover":
                if (null != (go = Shown(sArg))) go.GetComponent<hoverEvents>().onEnter.Invoke();
                break;
            case "leave":
                if (null != (go = Shown(sArg))) go.GetComponent<hoverEvents>().onLeave.Invoke();
                break;
            case "rightclick":
                if (null == (go = Shown(sArg))) break;
                go.GetComponent<hoverEvents>().onEnter.Invoke();
                Engine.iMouseDown = 1;
                Engine.Frame();
                go.GetComponent<hoverEvents>().onLeave.Invoke();
                break;
            case "call":
                Component c = Engine.Behaviours.FirstOrDefault(b => b.GetType().Name == sArg);
                string[] sCall = sRest.Split(new[] { ' ' }, 2);
                MethodInfo m = null == c ? null : c.GetType().GetMethod(sCall[0], BindingFlags.Public | BindingFlags.Instance);
                if (null == m) { Console.WriteLine("no such call: " + sLine); break; }
                object[] args = m.GetParameters().Select(p => Convert.ChangeType(sCall[1], p.ParameterType)).ToArray();
                m.Invoke(c, args);
                break;
            default: Console.WriteLine("unknown command: " + sLine); break;
        }
        Engine.Wait(0.2f);
        return !Engine.bQuit;
    }

    static void Main(string[] args)
    {
        string sData = args.Length > 0 ? args[0] : "userdata";
        Engine.bQuiet = null == Environment.GetEnvironmentVariable("BREAK_LOG");
        scene.Build(System.IO.Path.GetFullPath(sData));
        Engine.Wait(0.5f);
        Show();

        string sLine;
        while (null != (sLine = Console.ReadLine()))
        {
            Console.WriteLine("> " + sLine);
            if (!Command(sLine)) break;
        }
        Engine.Shutdown();
    }
}
