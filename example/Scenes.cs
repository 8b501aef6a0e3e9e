// The host's part: for each scene name it builds that scene's objects and wires their fields, as
// Unity does from the scene file. Public, so that the tests build the same scenes.
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Builds the objects of one scene by name and wires their fields. A name not listed builds
/// nothing. The two tutorial names build the game scene and then add the tutorial overlay to its UI
/// manager.
/// </summary>
public static class Scenes
{
    public static void Build(string scene)
    {
        switch (scene)
        {
            case "Logo": Logo(); break;
            case "LoadingUIScene": Loading(); break;
            // These two scenes hold one object each. Their components call DontDestroyOnLoad in
            // Awake, so the object outlives later loads.
            case "SoundMgr": new GameObject("SoundMgr").AddComponent<SoundMgr>(); break;
            case "AirplaneMgr": new GameObject("AirplaneMgr").AddComponent<AirplaneMgr>(); break;
            case "MainUIScene": MainUI(); break;
            case "GameScene": Game(); break;
            // Both tutorial scenes share one build; Game returns the UI manager that Tutorial
            // attaches to.
            case "GameScene_A_Tutorial":
            case "GameScene_C_Tutorial": Tutorial(Game()); break;
        }
    }

    /// <summary>The texts of the labels on screen, one line each.</summary>
    public static string Screen()
    {
        // A label counts only when its object is active in the hierarchy, the label is enabled and
        // its text is not empty. Labels built with an empty text stay off screen until a script
        // sets one. When none count, the result is "", which Program does not print.
        var text = new StringBuilder();
        foreach (GameObject go in Engine.Objects())
        {
            UILabel label = go.GetComponent<UILabel>();
            if (go.activeInHierarchy && label != null && label.enabled && !string.IsNullOrEmpty(label.text))
                text.AppendLine("  " + go.name + ": " + label.text);
        }
        return text.ToString();
    }

    /// <summary>The first component of type T in the scenes.</summary>
    public static T Find<T>() { return Engine.Objects().Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null); }

    /// <summary>
    /// Names repeat across scenes (each scene has a "UI Root", each popup button a "caption"), so
    /// this gives the first match in the order Engine.Objects yields, or null when none matches.
    /// </summary>
    public static GameObject Find(string name) { return Engine.Objects().FirstOrDefault(o => o.name == name); }

    /// <summary>
    /// A null parent makes a root object. A child built with active false keeps its subtree out of
    /// Screen until it is activated.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Each component gets its own new child object, named as given.
    /// </summary>
    static T Add<T>(string name, GameObject parent) where T : Component, new() { return Obj(name, parent).AddComponent<T>(); }

    static UILabel Label(string name, GameObject parent, string text = "")
    {
        UILabel label = Add<UILabel>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>Each null public field of type GameObject, Transform, UILabel or UISprite gets a new
    /// child named after the field.</summary>
    static T Wire<T>(T c) where T : Component
    {
        // Type.GetFields() without flags gives the public fields, so private and non-public wiring
        // is left alone. Fields of other types, such as ints, arrays or UIMgrBase.waitPopup, are
        // untouched.
        foreach (FieldInfo f in c.GetType().GetFields())
        {
            // A field that is already set is kept. That is why prefabs such as _Popup and
            // _WaitPopup are assigned before Wire is called: assigned later, Wire would already
            // have filled them with a plain child.
            if (f.GetValue(c) != null) continue;
            if (f.FieldType == typeof(GameObject)) f.SetValue(c, Obj(f.Name, c.gameObject));
            else if (f.FieldType == typeof(Transform)) f.SetValue(c, Obj(f.Name, c.gameObject).transform);
            else if (f.FieldType == typeof(UILabel)) f.SetValue(c, Add<UILabel>(f.Name, c.gameObject));
            else if (f.FieldType == typeof(UISprite)) f.SetValue(c, Add<UISprite>(f.Name, c.gameObject));
        }
        return c;
    }

    static T Wired<T>(string name, GameObject parent) where T : Component, new() { return Wire(Add<T>(name, parent)); }

    /// <summary>
    /// Wire creates the popup's public GameObject fields, and each of the three buttons then gets a
    /// "caption" label. The popup type must declare public GameObject fields with exactly these
    /// names, or GetField gives null and the cast and GetValue throw.
    /// </summary>
    static GameObject PopupPrefab<T>() where T : Component, new()
    {
        GameObject prefab = GameObject.Prefab(typeof(T).Name);
        T popup = Wire(prefab.AddComponent<T>());
        foreach (string button in new[] { "button_ok", "button_ok_cancel", "button_x" })
            Label("caption", (GameObject)typeof(T).GetField(button).GetValue(popup), button == "button_ok_cancel" ? "[OK] [Cancel]" : button == "button_ok" ? "[OK]" : "[X]");
        return prefab;
    }

    static GameObject WaitPopupPrefab()
    {
        GameObject prefab = GameObject.Prefab("WaitPopup");
        prefab.AddComponent<WaitPopup>();
        // The label sits on the prefab's own object, so each instance made by CreateWaitPopup
        // shows "Please wait..." in Screen.
        prefab.AddComponent<UILabel>().text = "Please wait...";
        return prefab;
    }

    static void Logo()
    {
        GameObject root = Obj("UI Root", null);
        LogoUIMgr logo = root.AddComponent<LogoUIMgr>();
        logo._Popup = PopupPrefab<Popup>();
        logo._WaitPopup = WaitPopupPrefab();
        Wire(logo);
        // googleLogo, purple, feel and LoadingTitle were created as plain GameObjects by Wire just
        // above. The labels make them visible in Screen.
        logo.googleLogo.AddComponent<UILabel>().text = "Google logo";
        logo.purple.AddComponent<UILabel>().text = "purple logo";
        logo.feel.AddComponent<UILabel>().text = "feel logo";
        logo.LoadingTitle.AddComponent<UILabel>().text = "Loading title";
    }

    static void Loading()
    {
        // LoadingMgr keeps its object, with the bar, across the loads; the text goes with the scene.
        Wire(Obj("LoadingMgr", null).AddComponent<LoadingMgr>());
        // The "Loading" root has no DontDestroyOnLoad, so this text goes with the next load while
        // the LoadingMgr object stays.
        Label("loadingText", Obj("Loading", null), "Loading...");
    }

    /// <summary>
    /// Shared by the menu and game scenes. The three GoldOnClick buttons get idx 0, 1 and 2, each
    /// with its fields wired.
    /// </summary>
    static void Store(GameObject root)
    {
        GameObject store = Obj("Store", root);
        store.AddComponent<StoreCtl>();
        store.AddComponent<MyGoogleIABEventListener>();
        for (int i = 0; i < 3; i++)
            Wired<GoldOnClick>("gold" + i, store).idx = i;
    }

    static void MainUI()
    {
        GameObject root = Obj("UI Root", null);
        MainUIMgr ui = root.AddComponent<MainUIMgr>();
        ui._Popup = PopupPrefab<Popup>();
        ui._WaitPopup = WaitPopupPrefab();
        Wire(ui);
        Wired<Main>("Main", root);
        Wired<Rank>("Rank", root);
        // The fighter's AirtPlanePivot lives on a separate root-level "Fighter" object, and
        // MainPivot.GetTableIdx reads its index.
        Add<MainPivot>("MainPivot", root).airplane = Add<AirtPlanePivot>("Fighter", root);
        MSCloudCtl clouds = Add<MSCloudCtl>("Clouds", root);
        for (int i = 0; i < 3; i++) Add<Renderer>("cloud" + i, clouds.gameObject);

        // Episodes: the episode list and the custom mission list, one shown at a time.
        Wired<Episode>("Episode", ui.episodePanel);
        Wired<EpisodeCustomMissions>("EpisodeCustomMissions", ui.episodePanel);
        // EPCtl gets two lists: the episode list at index 0, active, and the custom list at index
        // 1, built inactive.
        EPCtl epCtl = Add<EPCtl>("EPCtl", ui.episodePanel);
        GameObject list = Obj("EpisodeList", epCtl.gameObject);
        EpisodeCtl episodes = list.AddComponent<EpisodeCtl>();
        episodes.episodes = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            EpisodeOnClick ep = Wired<EpisodeOnClick>("episode" + i, list);
            ep.epIndex = i;
            // episodes[i] holds the object of the button whose epIndex is i.
            episodes.episodes[i] = ep.gameObject;
        }
        GameObject custom = Obj("CustomList", epCtl.gameObject, false);
        Wired<CustomMission>("CustomMission", custom);
        CustomCtl customCtl = custom.AddComponent<CustomCtl>();
        // The row prefabs are assigned before Wire(customCtl) so that Wire leaves those fields as
        // prefabs.
        customCtl.mission_01 = CustomRowPrefab();
        customCtl.mission_02 = CustomRowPrefab();
        Wire(customCtl);
        epCtl.eps = new[] { list, custom };

        // Mission info: title and reward, and the difficulty buttons on the panel shown later.
        Wire(Add<MissionInfoCtl>("MissionInfo", root));
        // missionInfoPanel was created by Wire(ui) above. It starts hidden, and
        // MainUIMgr.MissionEp_GoMissionInfo swaps it in for the episode panel.
        ui.missionInfoPanel.SetActive(false);
        for (int i = 0; i < 3; i++)
        {
            GameObject button = Obj("difficulty" + i, ui.missionInfoPanel);
            button.AddComponent<UISprite>();
            button.AddComponent<TweenColor>().to = new Color(1, 0.8f, 0, 1);
            DifficultyBtn difficulty = button.AddComponent<DifficultyBtn>();
            difficulty.modeIdx = i;
            difficulty.clip = new AudioClip();
        }

        Store(root);
        GooglePlayCtl play = Wired<GooglePlayCtl>("GooglePlay", root);
        play.googleLeaderboardBtn.SetActive(false);
        play.googleAchievementBtn.SetActive(false);

        Profile profile = Wired<Profile>("Profile", root);
        // profile.InputNickName must be a GameObject that Wire created. The input and its label
        // share one child object.
        UIInput input = Add<UIInput>("input", profile.InputNickName);
        input.label = input.gameObject.AddComponent<UILabel>();
    }

    static GameObject CustomRowPrefab()
    {
        GameObject prefab = GameObject.Prefab("CustomRow");
        CustomOnClick row = prefab.AddComponent<CustomOnClick>();
        row.stars = new UISprite[5];
        // The five stars are children of the prefab, and row.stars holds them in order, star0 to
        // star4.
        for (int i = 0; i < 5; i++) row.stars[i] = Add<UISprite>("star" + i, prefab);
        Wire(row);
        return prefab;
    }

    /// <summary>
    /// Built like the menu root, but with PopupIngame as the popup prefab. The manager is returned
    /// so Tutorial can attach to it.
    /// </summary>
    static GameUIMgr Game()
    {
        GameObject root = Obj("UI Root", null);
        GameUIMgr ui = root.AddComponent<GameUIMgr>();
        ui._Popup = PopupPrefab<PopupIngame>();
        ui._WaitPopup = WaitPopupPrefab();
        Wire(ui);
        Add<NPCMgr>("NPCMgr", root);
        Add<Pause>("Pause", root);
        Store(root);
        return ui;
    }

    static void Tutorial(GameUIMgr ui)
    {
        // The tip objects are set by hand rather than by Wire. Each textIdx label starts empty, so
        // nothing shows until the tutorial sets its text.
        Tutorial tutorial = Add<Tutorial>("Tutorial", ui.gameObject);
        tutorial.tutorial_tip01 = Obj("tip01", tutorial.gameObject);
        tutorial.tutorial_tip02 = Obj("tip02", tutorial.gameObject);
        tutorial.tutorial_tip03 = Obj("tip03", tutorial.gameObject);
        tutorial.tutorial_tip04 = Obj("tip04", tutorial.gameObject);
        tutorial.textIdx98 = Label("textIdx98", tutorial.tutorial_tip01);
        tutorial.textIdx99 = Label("textIdx99", tutorial.tutorial_tip02);
        tutorial.textIdx83 = Label("textIdx83", tutorial.tutorial_tip02);
        tutorial.textIdx101 = Label("textIdx101", tutorial.tutorial_tip03);
        tutorial.textIdx117 = Label("textIdx117", tutorial.tutorial_tip04);
        tutorial.textIdx118 = Label("textIdx118", tutorial.tutorial_tip04);
        // GameUIMgr.Update activates this overlay once, on the first frame it sees the field set.
        ui.tutorial = tutorial;
    }
}
