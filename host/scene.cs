// The start, part 1: builds what the engine's scene would hold for the scripts in src/, every
// component that the program uses with its public fields wired, the named objects that
// GameObject.Find looks up, and the events that the scene's buttons, toggles and fields raise.
// It sets no program state and no licence. The tests build the same scene.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Video;
using EasyFeedback;

/// <summary>
/// Pointer enter and leave, as the scene's event triggers hand them on.
/// </summary>
public class hoverEvents : MonoBehaviour
{
    /// <summary>
    /// Both events exist from construction, so Hover can add listeners at once and host can raise
    /// them without a null check.
    /// </summary>
    public UnityEvent onEnter = new UnityEvent();
    public UnityEvent onLeave = new UnityEvent();
}

public static class scene
{
    /// <summary>
    /// With no parent the object is a root; Main and Canvas are the only roots made in Build.
    /// </summary>
    public static GameObject Make(string sName, GameObject goParent)
    {
        GameObject go = new GameObject(sName);
        if (null != goParent) go.transform.SetParent(goParent.transform);
        return go;
    }

    static Component Make(Type t, string sName, GameObject goParent)
    {
        GameObject go = Make(sName, goParent);
        // Every button made through this method gets an Image added before the Button itself.
        if (t == typeof(Button)) go.AddComponent<Image>();
        return go.AddComponent(t);
    }

    /// <summary>
    /// This overload adds to an existing object. The overload below makes a new child named sName
    /// and puts the component there.
    /// </summary>
    static T Add<T>(GameObject go) where T : Component, new()
    {
        return go.AddComponent<T>();
    }

    static T Add<T>(string sName, GameObject goParent) where T : Component, new()
    {
        return (T)Make(typeof(T), sName, goParent);
    }

    /// <summary>
    /// Returns the first object of type T that FindObjectOfType reports.
    /// </summary>
    public static T Get<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    /// <summary>
    /// An object by name, shown or hidden.
    /// </summary>
    public static GameObject Named(string sName)
    {
        // Searches Engine.lObjects whether or not the object is active; First throws when no
        // object has the name.
        return Engine.lObjects.First(g => g.name == sName);
    }

    /// <summary>
    /// Gives every engine-typed public field still empty an object of its own under goParent,
    /// named "prefix.field" (the prefix is the component's type unless given).
    /// </summary>
    static T Wire<T>(T c, GameObject goParent, string sPrefix = null) where T : Component
    {
        // Only public instance fields of the runtime type are considered, inherited ones included.
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType;
            // A field is skipped when already set, when its type is not from the engine's own
            // assembly (strings, numbers, the program's classes), or when it is an array or a
            // struct. So everything Build assigns by hand before calling Wire is kept.
            if (null != f.GetValue(c) || t.Assembly != typeof(GameObject).Assembly || t.IsArray || t.IsValueType)
                continue;
            // For example, Wire on SettingOwnTimes with the prefix "settings" names an empty field
            // tglOwnTime1 "settings.tglOwnTime1". Without a prefix, an empty Text field of
            // translator_settings becomes "translator_settings." plus the field name.
            string sName = (sPrefix ?? c.GetType().Name) + "." + f.Name;
            // A GameObject field gets a bare object, and a component field gets an object holding
            // that component (a Button also gets its Image). Any other engine type, such as a
            // Sprite, gets a fresh instance that is not in the scene.
            if (t == typeof(GameObject)) f.SetValue(c, Make(sName, goParent));
            else if (typeof(Component).IsAssignableFrom(t)) f.SetValue(c, Make(t, sName, goParent));
            else f.SetValue(c, Activator.CreateInstance(t));
            // Sprites take the object name so that Show can print them.
            if (f.GetValue(c) is Sprite) ((Sprite)f.GetValue(c)).name = sName;
        }
        return c;
    }

    static Button ButtonFor(string sName, GameObject goParent, params UnityAction[] actions)
    {
        Button btn = Add<Button>(sName, goParent);
        // Listeners run in the order given, so a tile's play button first calls SetProgramState(7)
        // and then SetPlayerState(1).
        foreach (UnityAction a in actions) btn.onClick.AddListener(a);
        return btn;
    }

    /// <summary>
    /// The new value is dropped because the handlers take no argument; every change of the toggle
    /// or field calls them.
    /// </summary>
    static void OnChange(Toggle tgl, UnityAction a) { tgl.onValueChanged.AddListener(b => a()); }

    static void OnChange(InputField inp, UnityAction a) { inp.onValueChanged.AddListener(s => a()); }

    /// <summary>
    /// These handlers are what host's hover, leave and rightclick commands raise on this object.
    /// </summary>
    static hoverEvents Hover(GameObject go, UnityAction aEnter, UnityAction aLeave)
    {
        hoverEvents h = Add<hoverEvents>(go);
        h.onEnter.AddListener(aEnter);
        h.onLeave.AddListener(aLeave);
        return h;
    }

    /// <summary>
    /// A download icon on go, its parts under goParent; the percentage shows inside goText, which
    /// the icon shows and hides.
    /// </summary>
    static downloadIconHandler DownloadIcon(GameObject go, GameObject goParent, string sPrefix)
    {
        downloadIconHandler dih = Add<downloadIconHandler>(go);
        // goText and txtPercentage are set before Wire, which then leaves them alone.
        // txtPercentage sits inside goText, so hiding goText hides the percentage with it.
        dih.goText = Make(sPrefix + ".goText", goParent);
        dih.txtPercentage = Add<Text>(sPrefix + ".txtPercentage", dih.goText);
        // The remaining empty engine fields get objects named sPrefix plus "." and the field name,
        // under goParent.
        return Wire(dih, goParent, sPrefix);
    }

    /// <summary>
    /// Starts the engine stand-in on the data folder sDataDir and builds the scene.
    /// </summary>
    public static void Build(string sDataDir)
    {
        // The engine is reset on the data folder before any object is made. Resources are looked
        // for in a Resources folder beside the running program.
        Engine.Reset(sDataDir);
        Engine.sResourcesPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources");

        GameObject goMain = Make("Main", null);
        GameObject goCanvas = Make("Canvas", null);
        // There are ten slots but names repeat: slot 7 is lrPlayer again, and slots 8 and 9 are
        // both lrExpired.
        string[] sLayers = { "lrTerms", "lrRegister", "lrSettings", "lrPrograms", "lrPlayer", "lrStatistics", "lrHelp", "lrPlayer", "lrExpired", "lrExpired" };

        // The screen switch comes first so that a screen is shown before its scripts update.
        settings set = Add<settings>(goMain);
        // A slot whose name already exists reuses that object. So slots 4 and 7 hold the same
        // lrPlayer, slots 8 and 9 the same lrExpired, and only the first of each is made under
        // Canvas.
        for (int i = 0; i < 10; i++)
            set.goLayers[i] = Engine.lObjects.FirstOrDefault(g => g.name == sLayers[i]) ?? Make(sLayers[i], goCanvas);
        GameObject lrTerms = set.goLayers[0], lrRegister = set.goLayers[1], lrSettings = set.goLayers[2];
        GameObject lrPrograms = set.goLayers[3], lrPlayer = set.goLayers[4], lrStatistics = set.goLayers[5];
        GameObject lrHelp = set.goLayers[6], lrExpired = set.goLayers[8];

        // The names of the videos exist before the downloader cleans up old ones.
        exloader ex = Add<exloader>(goMain);
        downloader dnlr = Add<downloader>(goMain);
        dbUser db = Add<dbUser>(goMain);
        dbCompany dbc = Add<dbCompany>(goMain);
        terms trm = Add<terms>(goMain);
        license lic = Add<license>(goMain);
        register reg = Add<register>(goMain);
        iap iapStore = Add<iap>(goMain);
        vplayer vp = Add<vplayer>(goMain);
        statistics stat = Add<statistics>(goMain);
        timing tmg = Add<timing>(goMain);
        notifications ntf = Add<notifications>(goMain);
        dialog dlg = Add<dialog>(goMain);
        volume vol = Add<volume>(goMain);
        helpPlayer hlp = Add<helpPlayer>(goMain);
        Add<toast>(goMain);
        Add<uploader>(goMain);
        Add<orientation>(goMain);
        Add<localeset>(goMain);
        Add<screensaver>(goMain);
        Add<notify>(goMain);
        // These three get only what Wire makes: objects for their empty engine fields, under
        // Canvas or, for areaScaler, under the programs screen.
        Wire(Add<bg>(goMain), goCanvas);
        Wire(Add<safescaler>(goMain), goCanvas);
        Wire(Add<areaScaler>(goMain), lrPrograms);

        // Languages, shown on every screen.
        ToggleGroup grpLanguage = Add<ToggleGroup>("Languages", goCanvas);
        // The three language toggles share one ToggleGroup, and each change runs SettingsChange.
        // host addresses them as language.fi, language.en and language.se.
        string[] sLanguages = { "fi", "en", "se" };
        for (int i = 0; i < 3; i++)
        {
            set.tglLanguages[i] = Add<Toggle>("language." + sLanguages[i], grpLanguage.gameObject);
            set.tglLanguages[i].group = grpLanguage;
            OnChange(set.tglLanguages[i], set.SettingsChange);
        }

        // Menu
        translatorMenu menu = Wire(Add<translatorMenu>(goMain), goCanvas);
        // The state numbers follow the slots of sLayers: menu.statistics asks for 5, the slot of
        // lrStatistics, and menu.settings for 2.
        ButtonFor("menu.programs", goCanvas, () => set.SetProgramState(3));
        ButtonFor("menu.timing", goCanvas, () => set.SetProgramState(4));
        ButtonFor("menu.statistics", goCanvas, () => set.SetProgramState(5));
        ButtonFor("menu.settings", goCanvas, () => set.SetProgramState(2));
        ButtonFor("menu.help", goCanvas, () => set.SetProgramState(6));

        // 0 Terms: texts, licence key and accept; the portrait twins stay hidden.
        GameObject goPortrait = Make("lrTermsPortrait", lrTerms);
        // Hiding the portrait parent keeps every portrait field made under it inactive, so Show
        // skips them.
        goPortrait.SetActive(false);
        translatorTerms tt = Add<translatorTerms>(goMain);
        // Fields whose names end in P are filled before Wire(tt), so Wire does not make them again
        // under lrTerms.
        foreach (FieldInfo f in typeof(translatorTerms).GetFields().Where(f => f.Name.EndsWith("P")))
            f.SetValue(tt, Make(f.FieldType, "translatorTerms." + f.Name, goPortrait));
        // Set before Wire(trm), which keeps it, so the expired texts moved below have a parent on
        // the expired screen.
        trm.goContentExpired = Make("terms.goContentExpired", lrExpired);
        Wire(tt, lrTerms);
        // After Wire has made them under lrTerms, the non-portrait expired texts and
        // subscribe-button texts move under goContentExpired; their portrait twins stay where they
        // are.
        foreach (FieldInfo f in typeof(translatorTerms).GetFields().Where(f => (f.Name.StartsWith("txtExpired") || f.Name.StartsWith("txtBtnSubscribe")) && !f.Name.EndsWith("P")))
            ((Component)f.GetValue(tt)).transform.SetParent(trm.goContentExpired.transform);
        // The terms, settings and store scripts hold references to one another as set here.
        trm.Iap = iapStore;
        set.Terms = trm;
        iapStore.Terms = trm;
        // One field serves four scripts, so a key typed on the settings screen is the same text
        // for all of them.
        trm.inputSettingsLic = set.txtLicKey = reg.inputSettingsLic = lic.txtLicKeySettings = Add<InputField>("settings.txtLicKey", lrSettings);
        // The accept tick is one toggle shared by the terms and licence scripts.
        trm.tglAccept = lic.tglTermsAccept = Add<Toggle>("terms.tglAccept", lrTerms);
        // Made before Wire(trm), which therefore keeps it; it runs OrderClick like terms.order
        // does.
        trm.goButtonBuy = ButtonFor("terms.goButtonBuy", lrExpired, trm.OrderClick).gameObject;
        Wire(trm, lrExpired);
        lic.tglOkSettings = Add<Toggle>("license.tglOkSettings", lrSettings);
        // Wire(lic) makes the remaining licence parts, among them btnAccept and the key field
        // txtLicKey used below, so their listeners can only be added after it.
        Wire(lic, lrTerms);
        lic.btnAccept.onClick.AddListener(trm.AcceptTerms);
        // Accepting is possible once the terms are ticked; a key typed must also pass.
        lic.btnAccept.interactable = false;
        // Runs on a change of either the tick or the licence key field. Each run recomputes the
        // button from the tick and then validates, so unticking disables accepting even after a
        // key was typed.
        UnityAction aAccept = () => { lic.btnAccept.interactable = trm.tglAccept.isOn; lic.Validate(); };
        OnChange(trm.tglAccept, aAccept);
        OnChange(lic.txtLicKey, aAccept);
        // Listeners fire in the order added, so the settings key is validated before
        // SettingsChange runs.
        OnChange(set.txtLicKey, lic.ValidateSettings);
        OnChange(set.txtLicKey, set.SettingsChange);
        // The paste helper is added to the key field itself and pointed at it; the hover wiring
        // below finds it again through GetComponent.
        Add<mouse_paste>(lic.txtLicKey.gameObject).txtField = lic.txtLicKey;
        ButtonFor("terms.privacy", lrTerms, trm.OpenPrivacyLink);
        ButtonFor("terms.order", lrTerms, trm.OrderClick);
        ButtonFor("terms.privacy2", lrExpired, trm.OpenPrivacyLink);
        ButtonFor("terms.back", lrExpired, trm.Back);

        // 1 Activation
        reg.goInputEmail = Make("register.goInputEmail", lrRegister);
        // Each register field sits in its own container object, so showing or hiding the container
        // shows or hides the field.
        reg.inputEmail = Add<InputField>("register.inputEmail", reg.goInputEmail);
        reg.goInputPin = Make("register.goInputPin", lrRegister);
        reg.inputPin = Add<InputField>("register.inputPin", reg.goInputPin);
        reg.goInputLicense = Make("register.goInputLicense", lrRegister);
        reg.inputLicCode = Add<InputField>("register.inputLicCode", reg.goInputLicense);
        translator_register treg = Add<translator_register>(goMain);
        // The confirm and back buttons carry their label texts as children, and the translator
        // fields point at those texts.
        reg.goButtonEmailConfirm = ButtonFor("register.goButtonEmailConfirm", lrRegister, reg.ConfirmEmail).gameObject;
        treg.txtConfirmEmail = Add<Text>("translator_register.txtConfirmEmail", reg.goButtonEmailConfirm);
        // The licence confirm button lives inside the licence container, so it shows and hides
        // with the licence field.
        treg.txtConfirmLic = Add<Text>("translator_register.txtConfirmLic", ButtonFor("register.confirmLicense", reg.goInputLicense, reg.ConfirmLicense).gameObject);
        treg.txtBackButton = Add<Text>("translator_register.txtBackButton", ButtonFor("register.back", lrRegister, reg.Back).gameObject);
        Wire(treg, lrRegister);
        // Both are wired after their hand-set parts, which Wire then keeps.
        Wire(reg, lrRegister);
        // Every edit of the email or the PIN runs its check.
        OnChange(reg.inputEmail, reg.EmailCheck);
        OnChange(reg.inputPin, reg.CheckPinLen);
        mouse_paste paste = Add<mouse_paste>(reg.inputLicCode.gameObject);
        paste.txtField = reg.inputLicCode;
        // Hovering either code field raises its paste helper's OnEnter and OnLeave.
        Hover(reg.inputLicCode.gameObject, paste.OnEnter, paste.OnLeave);
        Hover(lic.txtLicKey.gameObject, lic.txtLicKey.GetComponent<mouse_paste>().OnEnter, lic.txtLicKey.GetComponent<mouse_paste>().OnLeave);

        // 2 Settings
        translator_settings ts = Add<translator_settings>(goMain);
        // Eight timing toggles in one group, named by suffix, e.g. settings.tglTiming45 and
        // settings.tglTimingOwn; tglTimings[6] is the Own toggle.
        string[] sTimings = { "30", "45", "60", "75", "90", "120", "Own", "Off" };
        ToggleGroup grpTiming = Add<ToggleGroup>("settings.timing", lrSettings);
        for (int i = 0; i < 8; i++)
        {
            set.tglTimings[i] = Add<Toggle>("settings.tglTiming" + sTimings[i], grpTiming.gameObject);
            set.tglTimings[i].group = grpTiming;
            // Each label goes into the translator field with the same suffix, found by name, e.g.
            // txtTiming45.
            typeof(translator_settings).GetField("txtTiming" + sTimings[i]).SetValue(ts, Add<Text>("translator_settings.txtTiming" + sTimings[i], set.tglTimings[i].gameObject));
        }
        // The prefix names its parts settings.tglOwnTime1 and so on, under lrSettings.
        set.objOwnTimes = Wire(Add<SettingOwnTimes>(goMain), lrSettings, "settings");
        string[] sDays = { "Mo", "To", "We", "Thu", "Fri", "Sat", "Sun" };
        for (int i = 0; i < 7; i++)
        {
            // The day toggles have no group, so any number of days can be on at once.
            set.tglDays[i] = Add<Toggle>("settings.tglDay" + sDays[i], lrSettings);
            typeof(translator_settings).GetField("txtTimingDay" + sDays[i]).SetValue(ts, Add<Text>("translator_settings.txtTimingDay" + sDays[i], set.tglDays[i].gameObject));
        }
        ToggleGroup grpRandom = Add<ToggleGroup>("settings.random", lrSettings);
        // The two random modes share one group.
        set.tglRandomFavourites = Add<Toggle>("settings.tglRandomFavourites", grpRandom.gameObject);
        set.tglRandomGroups = Add<Toggle>("settings.tglRandomGroups", grpRandom.gameObject);
        set.tglRandomFavourites.group = set.tglRandomGroups.group = grpRandom;
        ts.txtRandomFavourites = Add<Text>("translator_settings.txtRandomFavourites", set.tglRandomFavourites.gameObject);
        ts.txtRandomGroups = Add<Text>("translator_settings.txtRandomGroups", set.tglRandomGroups.gameObject);
        for (int i = 0; i < 15; i++)
        {
            // Group toggles are numbered from 1, so tglGroups[0] is settings.tglGroup1 with the
            // label field exGroup1.
            set.tglGroups[i] = Add<Toggle>("settings.tglGroup" + (i + 1), lrSettings);
            typeof(translator_settings).GetField("exGroup" + (i + 1)).SetValue(ts, Add<Text>("translator_settings.exGroup" + (i + 1), set.tglGroups[i].gameObject));
        }
        // Every settings toggle runs SettingsChange on change, including the eight own-time
        // toggles that Wire made for SettingOwnTimes.
        foreach (Toggle tgl in set.tglTimings.Concat(set.tglDays).Concat(set.tglGroups).Concat(new[] { set.tglRandomFavourites, set.tglRandomGroups,
            set.objOwnTimes.tglOwnTime1, set.objOwnTimes.tglOwnTime2, set.objOwnTimes.tglOwnTime3, set.objOwnTimes.tglOwnTime4,
            set.objOwnTimes.tglOwnTime5, set.objOwnTimes.tglOwnTime6, set.objOwnTimes.tglOwnTime7, set.objOwnTimes.tglOwnTime8 }))
            OnChange(tgl, set.SettingsChange);
        // Each time field shows its text in txtTime, which its validator watches.
        for (int i = 0; i < 10; i++)
        {
            // Slots 0 to 7 are own times 1 to 8, slot 8 is the begin time and slot 9 the end time.
            string sName = i < 8 ? "settings.txtOwnTime" + (i + 1) : (8 == i ? "settings.txtTimingBegin" : "settings.txtTimingEnd");
            InputField inp = Add<InputField>(sName, lrSettings);
            if (i < 8) set.txtOwnTimes[i] = inp;
            else if (8 == i) set.txtTimingBegin = inp;
            else set.txtTimingEnd = inp;
            // Each field gets its own validator, bound to that field and to the settings script.
            validator v = Add<validator>(inp.gameObject);
            v.ifTextField = inp;
            v.objSettings = set;
            v.txtTime = Add<Text>(sName + ".text", inp.gameObject);
            // The listener captures this pass's v, so each field copies its text only into its own
            // txtTime.
            inp.onValueChanged.AddListener(s => v.txtTime.text = s);
        }
        // Continue asks for state 4, like menu.timing.
        ts.txtContinue = Add<Text>("translator_settings.txtContinue", ButtonFor("settings.continue", lrSettings, () => set.SetProgramState(4)).gameObject);
        // Add returns the Tooltip, so its object is found again by name to hold the text. The same
        // Text becomes both the tooltip's text and ts.txtTooltipRandom.
        Add<Tooltip>("settings.tooltipRandom", lrSettings).txtTooltip = ts.txtTooltipRandom = Add<Text>("translator_settings.txtTooltipRandom", Named("settings.tooltipRandom"));
        // Only the random-favourites toggle shows this tooltip on hover.
        Hover(set.tglRandomFavourites.gameObject, Named("settings.tooltipRandom").GetComponent<Tooltip>().TooltipShow, Named("settings.tooltipRandom").GetComponent<Tooltip>().TooltipHide);
        tglActivate act = Add<tglActivate>(goMain);
        // The helper is bound to the Own timing toggle, and the own-times button calls its
        // SetSelected.
        act.tglToggle = set.tglTimings[6];
        ts.txtTimingCapOwnTimes = Add<Text>("translator_settings.txtTimingCapOwnTimes", ButtonFor("settings.ownTimes", lrSettings, act.SetSelected).gameObject);
        // Wired last, so the labels assigned above are kept.
        Wire(ts, lrSettings);

        // 3 Programs: 15 groups in two toggle sets, 50 tiles with their named parts.
        ex.lrPrograms = lrPrograms;
        // exloader holds the downloader and its own scroll view on the programs screen.
        ex.dnlr = dnlr;
        ex.myScrollRect = Add<ScrollRect>("exloader.myScrollRect", lrPrograms);
        translator_programs tp = Add<translator_programs>(goMain);
        // Two groups of 15 toggles, exGroupL and exGroupP. Toggle i of either group loads group i,
        // and only when it turns on.
        ToggleGroup grpL = Add<ToggleGroup>("exGroupsL", lrPrograms), grpP = Add<ToggleGroup>("exGroupsP", lrPrograms);
        for (int i = 1; i <= 15; i++)
        {
            // The loop variable is copied on each pass because the lambdas run later; capturing i
            // itself would give them all its final value, 16.
            int iGroup = i;
            Toggle tglL = Add<Toggle>("exGroupL" + i, grpL.gameObject), tglP = Add<Toggle>("exGroupP" + i, grpP.gameObject);
            tglL.group = grpL;
            tglP.group = grpP;
            Text txt = Add<Text>("translator_programs.exGroup" + i, tglL.gameObject);
            typeof(translator_programs).GetField("exGroup" + i).SetValue(tp, txt);
            // Only the L toggles get a buttonTextChanger, bound to their label.
            buttonTextChanger btc = Add<buttonTextChanger>(tglL.gameObject);
            btc.txt = txt;
            tglL.onValueChanged.AddListener(b => { if (b) ex.LoadImages(iGroup); });
            tglP.onValueChanged.AddListener(b => { if (b) ex.LoadImages(iGroup); });
        }
        // The groups tab loads group 0, and the favourites tab calls ShowFavourites(false).
        tp.tabGroups = Add<Text>("translator_programs.tabGroups", ButtonFor("programs.groups", lrPrograms, () => ex.LoadImages(0)).gameObject);
        tp.tabFavourites = Add<Text>("translator_programs.tabFavourites", ButtonFor("programs.favourites", lrPrograms, () => ex.ShowFavourites(false)).gameObject);
        for (int i = 1; i <= 50; i++)
        {
            // This copy works like iGroup, so tile 3's handlers pass 3.
            int iTile = i;
            Button btn = ButtonFor("exButton" + i, lrPrograms, () => ex.exClick(iTile));
            // Each tile goes into exloader's field exButton1 to exButton50, found by name.
            typeof(exloader).GetField("exButton" + i).SetValue(ex, btn);
            // Entering passes the tile number; leaving is the same for every tile.
            Hover(btn.gameObject, () => ex.hoverButtonsOn(iTile), ex.hoverButtonsOff);
            // These parts have fixed names such as ExLabel3 and imgDownload3, and no field holds
            // them.
            Add<Text>("ExLabel" + i, btn.gameObject);
            Add<Image>("imgDownload" + i, btn.gameObject);
            Add<Image>("imgHoverBorder" + i, btn.gameObject);
            exiconhandler ico = Add<exiconhandler>(btn.gameObject);
            // Each tile has play, add-favourite and remove-favourite buttons. The favourite
            // buttons first change the favourite and then refresh the list.
            ico.btnPlay = ButtonFor("exButton" + i + "Play", btn.gameObject, () => set.SetProgramState(7), () => vp.SetPlayerState(1));
            ico.btnAddFav = ButtonFor("exButton" + i + "Fav", btn.gameObject, vp.FavouriteAdd, ex.RefreshFavourites);
            ico.btnRmFav = ButtonFor("exButton" + i + "RmFav", btn.gameObject, vp.FavouriteRemove, ex.RefreshFavourites);
            Add<Text>("exButtonPlayLabel" + i, ico.btnPlay.gameObject);
            Add<Text>("exButtonFavLabel" + i, ico.btnAddFav.gameObject);
            Add<Text>("exButtonRmFavLabel" + i, ico.btnRmFav.gameObject);
            // A tile's icon has no play button of its own: it follows its tile's download.
            DownloadIcon(btn.gameObject, btn.gameObject, "exButton" + i + ".download").goButton = null;
        }
        // Wired after the 15 group labels were set, which Wire keeps.
        Wire(tp, lrPrograms);

        // 4 and 7 Player and break screen
        vp.dnlr = dnlr;
        vp.db = db;
        // The player's video and audio sources live on the player screen.
        vp.player = Add<VideoPlayer>("vplayer.player", lrPlayer);
        // One AudioSource serves as both the player's source and the volume script's audio.
        vp.aSource = vol.Audio = Add<AudioSource>("vplayer.aSource", lrPlayer);
        vp.Volume = vol;
        // The player buttons pass 1 for play, 2 for pause, 0 for stop and 3 for replay.
        vp.btnPlay = ButtonFor("vplayer.btnPlay", lrPlayer, () => vp.SetPlayerState(1));
        vp.btnPause = ButtonFor("vplayer.btnPause", lrPlayer, () => vp.SetPlayerState(2));
        ButtonFor("vplayer.btnStop", lrPlayer, () => vp.SetPlayerState(0));
        ButtonFor("vplayer.btnReplay", lrPlayer, () => vp.SetPlayerState(3));
        translator_player tpl = Add<translator_player>(goMain);
        // Each of these toggles is shared by two scripts through a chained assignment.
        tpl.tglFavourites = vp.tglFavourites = Add<Toggle>("vplayer.tglFavourites", lrPlayer);
        tpl.tglMute = vol.tglMute = Add<Toggle>("volume.tglMute", lrPlayer);
        OnChange(vp.tglFavourites, vp.FavouriteToggle);
        // Wire(vp) comes after the hand-set parts, which it keeps.
        Wire(vp, lrPlayer);
        downloadIconHandler dih = DownloadIcon(Make("vplayer.download", lrPlayer), lrPlayer, "vplayer.download");
        // After DownloadIcon has wired it, the player icon's goButton is pointed at the play
        // button.
        dih.goButton = vp.btnPlay.gameObject;
        tpl.tglSubtitles = Add<Toggle>("translator_player.tglSubtitles", lrPlayer);
        // Tip i belongs to goTipped[i], e.g. Pause to btnPause, so the order of the two arrays
        // must match.
        string[] sTips = { "Play", "Stop", "Pause", "Replay", "Subtitles", "Mute", "Favourites" };
        // Stop and replay are found by name because their ButtonFor results were not kept.
        GameObject[] goTipped = { vp.btnPlay.gameObject, Named("vplayer.btnStop"), vp.btnPause.gameObject, Named("vplayer.btnReplay"),
            tpl.tglSubtitles.gameObject, vol.tglMute.gameObject, vp.tglFavourites.gameObject };
        for (int i = 0; i < 7; i++)
        {
            Tooltip tip = Add<Tooltip>("tooltip" + sTips[i], lrPlayer);
            tip.txtTooltip = Add<Text>("translator_player.txtTooltip" + sTips[i], tip.gameObject);
            // The tooltip's text is also stored in translator_player's field with the same suffix,
            // found by name.
            typeof(translator_player).GetField("txtTooltip" + sTips[i]).SetValue(tpl, tip.txtTooltip);
            Hover(goTipped[i], tip.TooltipShow, tip.TooltipHide);
        }
        Wire(tpl, lrPlayer);
        Wire(vol, lrPlayer);
        // The sliders come from Wire(vol), so their listeners follow it. Both call
        // SetVolumeBySlider and drop the value.
        vol.AudioSlider.onValueChanged.AddListener(f => vol.SetVolumeBySlider());
        vol.AudioSliderBig.onValueChanged.AddListener(f => vol.SetVolumeBySlider());
        // The favourite image carries a toggleHider bound to the favourites toggle.
        Add<toggleHider>(Add<Image>("vplayer.imgFavourite", lrPlayer).gameObject).tgl = vp.tglFavourites;
        subButtonChanger sbc = Add<subButtonChanger>(goMain);
        // subButtonChanger is bound to the mute toggle before Wire fills the rest.
        sbc.toggle = vol.tglMute;
        Wire(sbc, lrPlayer);
        Wire(Add<exinstructions>(goMain), lrPlayer);
        // The timing script shares the user database, notifications and dialog, and the
        // notifications reach the player.
        tmg.db = db;
        tmg.Notifications = ntf;
        tmg.myDialog = dlg;
        ntf.vPlayer = vp;
        translatorTiming ttm = Add<translatorTiming>(goMain);
        // Start now picks a random video and then plays it. Delay sets a ten-minute notification
        // and then delays. Both follow listener order.
        ttm.txtStartNow = Add<Text>("translatorTiming.txtStartNow", ButtonFor("timing.startNow", lrPlayer, tmg.SelectRandomVideo, () => vp.SetPlayerState(1)).gameObject);
        ttm.txtSelect = Add<Text>("translatorTiming.txtSelect", ButtonFor("timing.select", lrPlayer, () => set.SetProgramState(3)).gameObject);
        ttm.txtDelay = Add<Text>("translatorTiming.txtDelay", ButtonFor("timing.delay", lrPlayer, ntf.SetNotification10Min, tmg.Delay10Min).gameObject);
        ttm.txtSkip = Add<Text>("translatorTiming.txtSkip", ButtonFor("timing.skip", lrPlayer, tmg.SkipNow).gameObject);

        // 5 Statistics
        stat.lrStatistics = lrStatistics;
        stat.db = db;
        stat.dbCompany = dbc;
        // goHrField1 holds the personal and company report buttons; goHrField2 holds the user
        // count and its caption.
        stat.goHrField1 = Make("statistics.goHrField1", lrStatistics);
        translator_statistics tst = Add<translator_statistics>(goMain);
        tst.txtHrCaptionPersonal = Add<Text>("translator_statistics.txtHrCaptionPersonal", ButtonFor("statistics.personal", stat.goHrField1, stat.GetPersonalReport).gameObject);
        tst.txtHrCaptionCompany = Add<Text>("translator_statistics.txtHrCaptionCompany", ButtonFor("statistics.company", stat.goHrField1, stat.GetCompanyReport).gameObject);
        stat.goHrField2 = Make("statistics.goHrField2", lrStatistics);
        stat.UserCount = Make("statistics.UserCount", stat.goHrField2);
        stat.txtUsers = Add<Text>("statistics.txtUsers", stat.UserCount);
        tst.txtHrCaptionUsers = Add<Text>("translator_statistics.txtHrCaptionUsers", stat.goHrField2);
        // Makes 52 bars with labels, named "Bar (0)" to "Bar (51)" and "BarLabel (0)" onward; no
        // field holds them.
        for (int i = 0; i < 52; i++)
        {
            Add<Image>("Bar (" + i + ")", lrStatistics);
            Add<Text>("BarLabel (" + i + ")", lrStatistics);
        }
        // These statistic texts have fixed names and are also held by no field.
        foreach (string sName in new[] { "labStat1", "labStat2", "labStat3", "labStat4", "txtStatDays", "txtStatAvg", "txtStatTotal" })
            Add<Text>(sName, lrStatistics);
        // The scale buttons pass day counts: 7, 30, 183 and 364.
        tst.txtScale7d = Add<Text>("translator_statistics.txtScale7d", ButtonFor("statistics.7d", lrStatistics, () => stat.SetScale(7)).gameObject);
        tst.txtScale30d = Add<Text>("translator_statistics.txtScale30d", ButtonFor("statistics.30d", lrStatistics, () => stat.SetScale(30)).gameObject);
        tst.txtScale6m = Add<Text>("translator_statistics.txtScale6m", ButtonFor("statistics.6m", lrStatistics, () => stat.SetScale(183)).gameObject);
        tst.txtScale12m = Add<Text>("translator_statistics.txtScale12m", ButtonFor("statistics.12m", lrStatistics, () => stat.SetScale(364)).gameObject);
        tst.txtSearchButton = Add<Text>("translator_statistics.txtSearchButton", ButtonFor("statistics.search", lrStatistics, stat.Search).gameObject);
        // Both are wired after their hand-set parts.
        Wire(stat, lrStatistics);
        Wire(tst, lrStatistics);

        // 6 Help, its video and the feedback form
        hlp.btnPlay = ButtonFor("helpPlayer.btnPlay", lrHelp, () => hlp.SetPlayerState(1));
        hlp.btnPause = ButtonFor("helpPlayer.btnPause", lrHelp, () => hlp.SetPlayerState(2));
        hlp.btnReplay = ButtonFor("helpPlayer.btnReplay", lrHelp, () => hlp.SetPlayerState(0), () => hlp.SetPlayerState(1));
        ButtonFor("helpPlayer.btnStop", lrHelp, () => hlp.SetPlayerState(0));
        Wire(hlp, lrHelp);
        // sldVolume and aSource come from Wire(hlp). Each slider move sets the source volume and
        // then saves it.
        hlp.sldVolume.onValueChanged.AddListener(f => { hlp.aSource.volume = f; hlp.SaveVolume(); });
        Wire(Add<translator_help>(goMain), lrHelp);
        Wire(Add<translator_feedback>(goMain), lrHelp);

        // Added without any wiring.
        Add<translator_buy>(goMain);

        // The quit dialog
        dlg.goDialog = Make("lrDialog", goCanvas);
        // The dialog object lrDialog sits under Canvas, outside sLayers. Its back button runs
        // dlg.Back and its stop button runs dlg.Close.
        translator_dialog tdl = Add<translator_dialog>(goMain);
        tdl.txtBack = Add<Text>("translator_dialog.txtBack", ButtonFor("dialog.back", dlg.goDialog, dlg.Back).gameObject);
        tdl.txtForward = Add<Text>("translator_dialog.txtForward", ButtonFor("dialog.stop", dlg.goDialog, dlg.Close).gameObject);
        Wire(tdl, dlg.goDialog);
    }
}
