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
    /// <summary>
    /// Looks the object up through GameObject.Find. On a miss it prints the name and returns null,
    /// and each caller below stops on null.
    /// </summary>
    static GameObject Shown(string sName)
    {
        GameObject go = GameObject.Find(sName);
        if (null == go) Console.WriteLine("not on the screen: " + sName);
        return go;
    }

    /// <summary>
    /// Prints the program state and the texts, fields, toggles, images, sliders and dropdowns of the
    /// shown objects.
    /// </summary>
    public static void Show()
    {
        Console.WriteLine("state " + globals.iProgramState);
        // Only objects active in the hierarchy are listed. An object carrying several of the
        // checked components prints one line for each, e.g. a toggle prints its (on) or (off) line
        // and, when not interactable, a (disabled) line too.
        foreach (GameObject go in Engine.lObjects.Where(g => g.activeInHierarchy))
        {
            Text txt = go.GetComponent<Text>();
            InputField inp = go.GetComponent<InputField>();
            Toggle tgl = go.GetComponent<Toggle>();
            Selectable sel = go.GetComponent<Selectable>();
            Image img = go.GetComponent<Image>();
            Slider sld = go.GetComponent<Slider>();
            // The option list comes from a priority dropdown if the object has one, otherwise from
            // a category dropdown. If it has neither, the list stays null and nothing is printed
            // for it.
            string[] sOptions = go.GetComponent<EasyFeedback.PriorityDropdown>()?.sOptions ?? go.GetComponent<EasyFeedback.CategoryDropdown>()?.sOptions;
            // Line breaks in texts and fields print as " / ", so every entry stays on one output
            // line; empty texts are skipped.
            if (null != txt && "" != txt.text) Console.WriteLine("  " + go.name + ": " + txt.text.Replace("\n", " / "));
            if (null != inp) Console.WriteLine("  " + go.name + " [" + inp.text.Replace("\n", " / ") + "]");
            if (null != tgl) Console.WriteLine("  " + go.name + (tgl.isOn ? " (on)" : " (off)"));
            if (null != sel && !sel.interactable) Console.WriteLine("  " + go.name + " (disabled)");
            // Sprites with an empty name print nothing. The sprites that scene.Wire creates are
            // named after their field, so they show as <type.field>.
            if (null != img && null != img.sprite && "" != img.sprite.name) Console.WriteLine("  " + go.name + " <" + img.sprite.name + ">");
            if (null != sld) Console.WriteLine("  " + go.name + " = " + sld.value);
            if (null != sOptions) Console.WriteLine("  " + go.name + ": " + string.Join(", ", sOptions));
        }
    }

    /// <summary>
    /// Carries out one command; false once the program has quit.
    /// </summary>
    public static bool Command(string sLine)
    {
        // The line splits into at most three parts: the command, one argument, and the rest with
        // its spaces kept. "type register.inputEmail a b" gives sArg "register.inputEmail" and
        // sRest "a b"; missing parts become "".
        string[] s = sLine.Trim().Split(new[] { ' ' }, 3);
        string sArg = s.Length > 1 ? s[1] : "";
        string sRest = s.Length > 2 ? s[2] : "";
        GameObject go;

        // As in the engine, an exception in a handler is logged and the program runs on.
        try
        {
            // A blank line splits to a single "" and falls into the first case, so it only waits,
            // like any other command.
            switch (s[0])
            {
                case "": break;
                case "show": Show(); break;
                case "wait": Engine.Wait(float.Parse(sArg)); break;
                // The argument and the rest are joined again, so everything after "copy" reaches
                // the clipboard. Trim drops the extra space left when there is no rest.
                case "copy": GUIUtility.systemCopyBuffer = (sArg + " " + sRest).Trim(); break;
                case "away": Engine.Focus(false); break;
                case "back": Engine.Focus(true); break;
                case "quit": Application.Quit(); break;
                case "click":
                case "set":
                case "slide":
                    if (null == (go = Shown(sArg))) break;
                    // A disabled control is only reported. Otherwise slide sets the slider from
                    // the rest, and an object without a toggle is clicked through its button's
                    // onClick. A toggle is switched on by "set name on", off by set with any other
                    // word, and flipped by click.
                    if (!go.GetComponent<Selectable>().interactable) Console.WriteLine("disabled: " + sArg);
                    else if ("slide" == s[0]) go.GetComponent<Slider>().value = float.Parse(sRest);
                    else if (null == go.GetComponent<Toggle>()) go.GetComponent<Button>().onClick.Invoke();
                    else go.GetComponent<Toggle>().isOn = "set" == s[0] ? "on" == sRest : !go.GetComponent<Toggle>().isOn;
                    break;
                case "type":
                    // The field's whole text becomes the rest of the line, spaces included;
                    // nothing after the name clears it.
                    if (null != (go = Shown(sArg))) go.GetComponent<InputField>().text = sRest;
                    break;
                case "hover":
                case "leave":
                case "rightclick":
                    hoverEvents h = null == (go = Shown(sArg)) ? null : go.GetComponent<hoverEvents>();
                    // A missing object was already reported by Shown, so only an object without
                    // hoverEvents is reported here.
                    if (null != go && null == h) Console.WriteLine("takes no pointer: " + sArg);
                    if (null == h) break;
                    // hover raises only enter, and leave raises only leave. rightclick raises
                    // enter, runs one frame with Engine.iMouseDown at 1 (the right button in
                    // Unity's numbering), then raises leave.
                    if ("leave" != s[0]) h.onEnter.Invoke();
                    if ("rightclick" == s[0])
                    {
                        Engine.iMouseDown = 1;
                        Engine.Frame();
                    }
                    if ("hover" != s[0]) h.onLeave.Invoke();
                    break;
                case "call":
                    // The behaviour is the first whose type name equals the argument exactly. The
                    // first word of the rest names a public instance method on it.
                    Component c = Engine.Behaviours.FirstOrDefault(b => b.GetType().Name == sArg);
                    string[] sCall = sRest.Split(new[] { ' ' }, 2);
                    MethodInfo m = null == c ? null : c.GetType().GetMethod(sCall[0], BindingFlags.Public | BindingFlags.Instance);
                    if (null == m) { Console.WriteLine("no such call: " + sLine); break; }
                    // Every parameter receives the same remaining text converted to its type, so
                    // "call statistics SetScale 30" passes the integer 30. A method without
                    // parameters gets an empty array.
                    object[] args = m.GetParameters().Select(p => Convert.ChangeType(sCall[1], p.ParameterType)).ToArray();
                    m.Invoke(c, args);
                    break;
                default: Console.WriteLine("unknown command: " + sLine); break;
            }
        }
        catch (Exception e)
        {
            // Methods run through reflection surface their exceptions wrapped in
            // TargetInvocationException, so the inner exception is logged instead.
            Engine.Fail(e is TargetInvocationException ? e.InnerException : e);
        }
        // Every command, failed or unknown ones too, is followed by 0.2 seconds of engine time.
        // The loop in Main ends once Engine.bQuit is set.
        Engine.Wait(0.2f);
        return !Engine.bQuit;
    }

    static void Main(string[] args)
    {
        // Without an argument the data folder is "userdata", relative to the working directory;
        // Build receives it as a full path.
        string sData = args.Length > 0 ? args[0] : "userdata";
        // Engine.bQuiet is true unless the BREAK_LOG environment variable exists.
        Engine.bQuiet = null == Environment.GetEnvironmentVariable("BREAK_LOG");
        scene.Build(System.IO.Path.GetFullPath(sData));
        // Half a second of frames runs before the first listing, so the opening screen has
        // settled.
        Engine.Wait(0.5f);
        Show();

        string sLine;
        while (null != (sLine = Console.ReadLine()))
        {
            // Each input line is echoed with "> ", so the output reads as commands, each followed
            // by what it printed.
            Console.WriteLine("> " + sLine);
            if (!Command(sLine)) break;
        }
        // Reached both after quit and at end of input.
        Engine.Shutdown();
    }
}
