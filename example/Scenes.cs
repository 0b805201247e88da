/*
 * Creates each level's objects in code instead of reading a scene. Install hands Build to Host.
 * Build clears the root list, runs the builder for the Garage, the map or a race, then wires and
 * switches on every root. Make records each parentless object in roots and keeps it inactive, so
 * anything made under it stays off until the end. Wire and its helpers fill each still-null public
 * field of the game's own scripts with a sibling's object, an existing component or a new child,
 * recursing into new components. The builders set directly the fields whose objects must be shared
 * or sit at a fixed path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the scene that LoadLevel names, as Unity loads it from the project: objects carrying the
/// game's components, inspector fields wired, and the names, tags and layers the scripts look up.
/// Each scene is built inactive and switched on at the end, so every field is set before Awake.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The roots of the level being built. Build's activation and Existing both read this list, so
    /// a wired field only finds components of the current level.
    /// </summary>
    static readonly List<GameObject> roots = new List<GameObject>();

    /// <summary>The race type the map chose with the stage (`load NAME TYPE`): 0 stage, 1 honour, 2 timed.</summary>
    public static int RaceType;

    public static void Install()
    {
        Host.BuildScene = Build;
    }

    static void Build(string level)
    {
        // Forgets the previous level's roots, so Existing and the activation below see only new
        // objects.
        roots.Clear();
        // Garage and Xuanzhemoshi are the two menu levels; any other name is built as a race, and
        // "1000" as the race with the tutorial.
        if (level == "Garage") BuildGarage();
        else if (level == "Xuanzhemoshi") BuildMap();
        else
        {
            // The stage and race type the map chose: the stage id is the race scene's name
            // ("1003_2") and its level is its number in WinUI's order.
            Player player = Player.GetInstance();
            // These are written before the race objects exist, so the race scripts find them in
            // place when they start.
            player.player_guankaID = level;
            player.curLevelID = LevelNumber(level);
            player.LeiXing = RaceType;
            BuildRace(level == "1000");
        }
        // Wiring waits until the whole level exists, so Existing can find a component on any root,
        // whichever root was made first.
        foreach (GameObject root in roots.ToList()) WireTree(root.transform);
        foreach (GameObject root in roots) root.SetActive(true);
    }

    /// <summary>"1001_1" is 1 ... "1005_5" is 25: group g and stage s give (g-1001)*5+s; another name is 0.</summary>
    static int LevelNumber(string level)
    {
        // "1003_2" gives g 1003 and s 2, so (1003-1001)*5+2 = 12. "1000" has no underscore and
        // "1006_1" is out of range, so both give 0.
        string[] parts = level.Split('_');
        int g, s;
        if (parts.Length == 2 && int.TryParse(parts[0], out g) && int.TryParse(parts[1], out s) && g >= 1001 && g <= 1005 && s >= 1 && s <= 5)
        {
            return (g - 1001) * 5 + s;
        }
        return 0;
    }

    /// <summary>Makes an object under parent (a root when null) carrying the given components.</summary>
    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name);
        // Only roots are switched off. A child made under one stays active on its own flag but is
        // inactive in the hierarchy through its parent.
        if (parent == null)
        {
            go.SetActive(false);
            roots.Add(go);
        }
        else
        {
            go.transform.parent = parent;
        }
        foreach (Type t in components) Add(go, t);
        return go;
    }

    static Component Add(GameObject go, Type type)
    {
        // Components that BuildRace adds with AddComponent directly skip this step; none of them
        // is a tween.
        Component c = go.AddComponent(type);
        // Tweens in the scene wait until a script plays them.
        if (c is UITweener tween) tween.enabled = false;
        return c;
    }

    static T Get<T>(GameObject go, string path) where T : Component
    {
        // Finds the object at path under go and returns its T.
        return go.transform.FindChild(path).GetComponent<T>();
    }

    static void WireTree(Transform t)
    {
        // Depth-first: an object's components are wired before its children. Children that Wire
        // creates are visited again, but only null fields get filled, so the second pass leaves
        // them as they are.
        foreach (Component c in t.gameObject.GetComponents<Component>()) Wire(c);
        foreach (Transform child in t) WireTree(child);
    }

    /// <summary>
    /// A null public field of a component or GameObject type gets a child of that name carrying
    /// that component (an array gets five); a tween named after a sibling field ("_tiao1Scale")
    /// sits on that field's object; a field of one of the game's own scripts that the scene
    /// already carries points at it.
    /// </summary>
    static void Wire(Component c)
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            // Fields declared in other assemblies are left alone, as is any field a builder
            // already set.
            if (f.DeclaringType.Assembly != typeof(Player).Assembly || f.GetValue(c) != null) continue;
            Type type = f.FieldType;
            if (type.IsArray && Wirable(type.GetElementType()))
            {
                // A field "arr" of an element type that can be wired gets five children, arr_0 to
                // arr_4, each carrying its own new component or being a plain GameObject.
                Array array = Array.CreateInstance(type.GetElementType(), 5);
                for (int i = 0; i < 5; i++) array.SetValue(Child(c, f.Name + "_" + i, type.GetElementType()), i);
                f.SetValue(c, array);
            }
            else if (Wirable(type))
            {
                // The owner is the public field named like this one without its last five letters.
                // An unset component owner is created first, so the tween lands on the owner's
                // object rather than on a child of its own.
                FieldInfo owner = f.Name.EndsWith("Scale") ? c.GetType().GetField(f.Name.Substring(0, f.Name.Length - 5)) : null;
                Component sibling = owner != null && typeof(Component).IsAssignableFrom(owner.FieldType) ? (Component)owner.GetValue(c) : null;
                if (sibling == null && owner != null && Wirable(owner.FieldType))
                {
                    sibling = (Component)Child(c, owner.Name, owner.FieldType);
                    owner.SetValue(c, sibling);
                }
                // Only the game's own types are shared with an existing instance. An engine or UI
                // type always gets a fresh child unless a sibling applies.
                object existing = type.Assembly == typeof(Player).Assembly ? Existing(type) : null;
                // Order of choice: the sibling's object, then the component already in the level,
                // then a new child named after the field.
                f.SetValue(c, sibling != null ? Add(sibling.gameObject, type) : existing ?? Child(c, f.Name, type));
            }
        }
    }

    /// <summary>
    /// True for GameObject and any Component type, Transform included.
    /// </summary>
    static bool Wirable(Type type) { return type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type); }

    static object Existing(Type type)
    {
        // Returns the first component of that type in the level, taking roots in creation order
        // and searching each depth-first; null when there is none.
        return roots.SelectMany(r => Below(r.transform)).Select(t => t.gameObject.GetComponent(type)).FirstOrDefault(x => x != null);
    }

    static IEnumerable<Transform> Below(Transform t)
    {
        // Unlike Program's search, this one yields t itself first, so a component on a root is
        // found too.
        yield return t;
        foreach (Transform child in t)
        {
            foreach (Transform x in Below(child)) yield return x;
        }
    }

    static object Child(Component owner, string name, Type type)
    {
        // The child sits under the owner's object and is inactive through it until the level
        // switches on.
        GameObject go = Make(name, owner.transform);
        if (type == typeof(GameObject)) return go;
        // A Transform field gets the new child's own transform, since every GameObject already has
        // one.
        if (type == typeof(Transform)) return go.transform;
        Component c = Add(go, type);
        // New components are wired at once, so a chain of fields builds a chain of children. A
        // field whose game type is already in the level points at that instance, which stops a
        // type with a field of its own type from nesting without end.
        Wire(c);
        return c;
    }

    // ---------------------------------------------------------------- Garage

    static void BuildGarage()
    {
        GameObject ui = Make("PanelUI", null, typeof(InitUI));
        ui.tag = "PanelUI";
        // The car select and the save manager share Button_right, so both are found on one object.
        Make("Button_right", ui.transform, typeof(GenghuanCar), typeof(GameDataManager));
        Make("Button_gaizhuang", Make("Sprite_shuxing", ui.transform).transform, typeof(CarUpgrade));
        foreach (Type t in new[] { typeof(Danqi), typeof(OnBuyOneCars), typeof(BuyCar), typeof(BuyLiBao), typeof(JHLB_Close),
            typeof(LBHJ_Buy), typeof(Chongzhi), typeof(OnOneFenQian), typeof(OnBuyJiShuLibao), typeof(OnBuyShengJi),
            typeof(OnBuyXinShouLibao), typeof(OnShengji), typeof(OnBuyItem), typeof(JiangLiGuanka), typeof(MMCer),
            typeof(HuaFei), typeof(OnGoDitu), typeof(InitGuanKa) })
        {
            // Each script gets an object named after its type; the lookups below and paths such as
            // "PanelUI/BuyCar" depend on that name.
            Make(t.Name, ui.transform, t);
        }

        // The buy scripts switch the car select's own widgets and write the Garage's gold.
        GenghuanCar select = ui.transform.FindChild("Button_right").GetComponent<GenghuanCar>();
        InitUI menu = ui.GetComponent<InitUI>();
        // Wired ahead of WireTree so the select's and menu's widgets already exist to hand to the
        // buy scripts. Otherwise those fields would still be null here, and WireTree would give
        // each buy script widgets of its own.
        Wire(select);
        Wire(menu);
        OnBuyOneCars buyOne = ui.transform.FindChild("OnBuyOneCars").GetComponent<OnBuyOneCars>();
        buyOne._suo = select._suo;
        buyOne._xuanzeditu = select._XuanzeGuanka;
        buyOne._goumaiCar = select._GoumaiCar;
        buyOne.Ok_gaizhuang = select._Gaizhuang_yes;
        buyOne.No_gaizhuang = select.sprite_jinbigoumai;
        // buyOne.gold and Danqi.gold take the same object as InitUI's _goldNumber, so a purchase
        // and the menu show one gold figure.
        buyOne.gold = menu._goldNumber;
        BuyCar buyCar = ui.transform.FindChild("BuyCar").GetComponent<BuyCar>();
        buyCar._suo = select._suo;
        buyCar._xuanzeditu = select._XuanzeGuanka;
        buyCar._goumaiCar = select._GoumaiCar;
        BuyLiBao packs = ui.transform.FindChild("BuyLiBao").GetComponent<BuyLiBao>();
        packs._suo = select._suo;
        packs._xuanzeditu = select._XuanzeGuanka;
        packs._lijigoumai = select._GoumaiCar;
        ui.transform.FindChild("Danqi").GetComponent<Danqi>().gold = menu._goldNumber;

        // The pack panel holds the pack list, whose buttons LB_Butoon switches.
        JHLB_Close close = ui.transform.FindChild("JHLB_Close").GetComponent<JHLB_Close>();
        GameObject panel = Make("panel", close.transform, typeof(UIPanel));
        // Setting close.panel here keeps Wire from making a second panel, so the list made below
        // sits under the panel that JHLB_Close holds.
        close.panel = panel.GetComponent<UIPanel>();
        Make("Sprite_DaoJu", Make("Sprite_Di", panel.transform).transform, typeof(LB_Butoon));

        // The about button: its sprite holds the Content label.
        GuanYuWoMen about = (GuanYuWoMen)Add(Make("AboutInfo", ui.transform), typeof(GuanYuWoMen));
        // Setting sprite first keeps Wire from adding another one, so Content sits under the
        // sprite GuanYuWoMen uses.
        about.sprite = (UISprite)Add(Make("sprite", about.transform), typeof(UISprite));
        Make("Content", about.sprite.transform, typeof(UILabel));

        // The show car and its scene effects.
        GameObject car = Make("ShowCar", null, typeof(Rotate));
        // Only the y axis turns.
        car.GetComponent<Rotate>().speed = new Vector3(0f, 20f, 0f);
        FlipbookAnimator flipbook = (FlipbookAnimator)Make("Flipbook", car.transform, typeof(Renderer), typeof(FlipbookAnimator)).GetComponent<FlipbookAnimator>();
        // 4 columns by 2 rows at fps 10.
        flipbook.colCount = 4;
        flipbook.rowCount = 2;
        flipbook.fps = 10;
        Make("Scroll", car.transform, typeof(Renderer), typeof(SetScrollSpeed)).GetComponent<SetScrollSpeed>().speed = 1f;
        Make("Particle", car.transform, typeof(Renderer), typeof(ControlParticle));
        GameObject camera = Make("MainCamera", null, typeof(CarCamAround));
        // The camera sits 3 up and 5 back from the origin, where the show car stays, and follows
        // the car.
        camera.transform.position = new Vector3(0f, 3f, -5f);
        camera.GetComponent<CarCamAround>().target = car.transform;
    }

    // ---------------------------------------------------------------- Map

    static void BuildMap()
    {
        HuanYe pager = Make("HuanYe", null, typeof(HuanYe)).GetComponent<HuanYe>();
        TweenPosition[] pages = new TweenPosition[5];
        UISprite[] dots = new UISprite[5];
        for (int i = 0; i < 5; i++)
        {
            pages[i] = (TweenPosition)Add(Make("sprite" + (i + 1), pager.transform), typeof(TweenPosition));
            // Page i sits at x = 1800*i, the same values as Player's player_TwwePos1 to 5 (0 to
            // 7200), so the third page is at 3600.
            pages[i].transform.localPosition = new Vector3(1800f * i, -387f, 0f);
            dots[i] = (UISprite)Add(Make("dian" + (i + 1), pager.transform), typeof(UISprite));
            // Only the first dot shows map_dian2, matching Globe.list_currentIndex starting at 0.
            dots[i].spriteName = i == 0 ? "map_dian2" : "map_dian1";
        }
        // Set before wiring, so Wire leaves these ten fields alone.
        pager.sprite1 = pages[0]; pager.sprite2 = pages[1]; pager.sprite3 = pages[2]; pager.sprite4 = pages[3]; pager.sprite5 = pages[4];
        pager.dian1 = dots[0]; pager.dian2 = dots[1]; pager.dian3 = dots[2]; pager.dian4 = dots[3]; pager.dian5 = dots[4];
    }

    // ---------------------------------------------------------------- Race

    static void BuildRace(bool tutorial)
    {
        // RaceCount shares the TrackManager's object.
        TrackManager track = Make("TrackManager", null, typeof(TrackManager), typeof(RaceCount)).GetComponent<TrackManager>();

        // The player car is made by MakeCar like the rivals, then gets the parts only it carries.
        GameObject player = MakeCar("PlayerCar", "Player", 0f);
        player.tag = "Player";
        player.layer = LayerMask.NameToLayer("Player");
        player.AddComponent<CarControl>();
        player.AddComponent<AudioSource>();
        player.AddComponent<CarAudio>();
        player.AddComponent<LaunchSocket>();
        player.AddComponent<BoxCollider>();
        track._PlayerCar = player.transform;
        // _carList starts with the player, followed by AI 1 to 3 at x 3, 6 and 9; ClosingRankingUI
        // passes this list to the ranking.
        track._carList.Add(player.transform);
        for (int i = 1; i <= 3; i++) track._carList.Add(MakeCar("Car_AI" + i, "AI " + i, 3f * i).transform);

        GameObject hud = Make("HUD", null);
        GameObject no2 = Make("Button_No2", hud.transform, typeof(UIButton), typeof(No2UI));
        Make("Label_Num", no2.transform, typeof(UILabel));
        GameObject socket = Make("Button_Socket", hud.transform, typeof(UIButton), typeof(SocketUI));
        // _num is set by hand because the label's name is Label_Num, not the field's name.
        socket.GetComponent<SocketUI>()._num = Make("Label_Num", socket.transform, typeof(UILabel)).GetComponent<UILabel>();
        RankingUI ranking = Make("RankingUI", hud.transform, typeof(UITextList), typeof(RankingUI)).GetComponent<RankingUI>();
        hud.AddComponent<ClosingRankingUI>()._rankingUI = ranking;
        hud.AddComponent<Honor>()._panel = Make("HonorPanel", hud.transform, typeof(UIPanel)).GetComponent<UIPanel>();
        // The honour panel starts hidden; Honor.Show switches it on.
        hud.GetComponent<Honor>()._panel.gameObject.SetActive(false);
        RaceUI race = hud.AddComponent<RaceUI>();
        race._gravitySensitive = 40f;
        race._steerSensitive = 1f;
        // The hint's two tweens go through Add, so they start disabled.
        race._uiHint = Make("_uiHint", hud.transform, typeof(UILabel), typeof(TweenScale), typeof(TweenAlpha)).GetComponent<UILabel>();
        race._star = Make("_star", hud.transform, typeof(UISprite)).GetComponent<UISprite>();
        // Three star children under _star, all hidden at the start.
        for (int i = 1; i <= 3; i++) Make("star" + i, race._star.transform).SetActive(false);
        race._winPanel = Make("_winPanel", hud.transform, typeof(UIPanel)).GetComponent<UIPanel>();
        // The win panel starts hidden with WinUI inside it.
        race._winPanel.gameObject.SetActive(false);
        Make("WinUI", race._winPanel.transform, typeof(WinUI));

        // DengLong sits at z 70 and HongBao at z 80, each with a collider, beyond the tutorial
        // points at z 10 to 60.
        Make("DengLong", null, typeof(DengLong), typeof(BoxCollider)).transform.position = new Vector3(0f, 0f, 70f);
        Make("HongBao", null, typeof(HongBao), typeof(BoxCollider)).transform.position = new Vector3(0f, 0f, 80f);

        // Only "1000" gets the tutorial points.
        if (tutorial) BuildTutorial(no2, socket);
    }

    static GameObject MakeCar(string name, string driver, float x)
    {
        // A root with Car at x on the start line. Only the two front wheels are made, each a
        // CarWheel whose angle Show prints.
        GameObject car = Make(name, null, typeof(Car));
        car.transform.position = new Vector3(x, 0f, 0f);
        Car c = car.GetComponent<Car>();
        c._driverName = driver;
        c._wheelFL = Make("WheelFL", car.transform, typeof(CarWheel)).transform;
        c._wheelFR = Make("WheelFR", car.transform, typeof(CarWheel)).transform;
        return car;
    }

    /// <summary>The tutorial points along the track of "1000", each holding its step, inactive until reached.</summary>
    static void BuildTutorial(GameObject no2, GameObject socket)
    {
        // Steps in track order: point i+1 sits at z 10*(i+1), so TeachSteer is at 10 and TeachOver
        // at 60.
        Type[] steps = { typeof(TeachSteer), typeof(TeachFinger), typeof(TeachDrift), typeof(TeachNo2UI), typeof(TeachSocketUI), typeof(TeachOver) };
        for (int i = 0; i < steps.Length; i++)
        {
            TeachPos pos = Make("TeachPos" + (i + 1), null, typeof(TeachPos), typeof(BoxCollider)).GetComponent<TeachPos>();
            pos.transform.position = new Vector3(0f, 0f, 10f * (i + 1));
            GameObject step = Make(steps[i].Name, pos.transform, steps[i]);
            // Switched off on its own flag, so it stays off when its root is activated at the end
            // of Build.
            step.SetActive(false);
            pos._step = step;
            // Each step type gets only the links set here; its other fields are left to Wire.
            if (step.GetComponent<TeachSteer>()) step.GetComponent<TeachSteer>()._teachPos = pos;
            if (step.GetComponent<TeachFinger>()) Add(step, typeof(TweenPosition));
            if (step.GetComponent<TeachNo2UI>()) step.GetComponent<TeachNo2UI>()._no2 = no2.GetComponent<No2UI>();
            if (step.GetComponent<TeachSocketUI>()) step.GetComponent<TeachSocketUI>()._socket = socket.GetComponent<SocketUI>();
            if (step.GetComponent<TeachOver>())
            {
                // TeachOver takes the two HUD buttons' UIButton components rather than their
                // scripts.
                step.GetComponent<TeachOver>()._no2 = no2.GetComponent<UIButton>();
                step.GetComponent<TeachOver>()._socket = socket.GetComponent<UIButton>();
                Make("KDD_2", step.transform, typeof(KDD_2));
            }
        }
    }
}
