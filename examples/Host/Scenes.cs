// The scenes Unity would load from its scene files, composed in code with the fields wired as
// the scenes wire them. No game logic: what the game does, the game's classes do.
using System;
using System.Linq;
using System.Reflection;
using Anima2D;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Program.Main installs this as PlayerLoop.SceneBuilder before it loads "menu", and its scene
    /// command passes names here too. Only "menu", "game" and "editor" build anything; any other
    /// name logs the error and builds nothing.
    /// </summary>
    public static void Build(string name)
    {
        if (name == "menu") Menu();
        else if (name == "game") Game();
        else if (name == "editor") Editor();
        else Debug.LogError("Scene '" + name + "' couldn't be loaded");
    }

    /// <summary>
    /// Components are added in the order given, and a type listed twice is added twice. With
    /// worldPositionStays false, the child keeps its zero local position and so sits at its
    /// parent's origin.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, params Type[] components)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        foreach (Type t in components) g.AddComponent(t);
        return g;
    }

    /// <summary>
    /// The new object gets only T, so GetComponent returns the component just added.
    /// </summary>
    static T Make<T>(string name, GameObject parent) where T : Component => Make(name, parent, typeof(T)).GetComponent<T>();

    /// <summary>
    /// The object is deactivated right after it is made, so everything built under it is inactive
    /// in the hierarchy too. Program looks controls up with GameObject.Find, which skips inactive
    /// objects, so a button such as Resume under PauseMenu cannot be pressed from the console until
    /// its menu is shown.
    /// </summary>
    static GameObject Hidden(string name, GameObject parent)
    {
        GameObject g = Make(name, parent);
        g.SetActive(false);
        return g;
    }

    /// <summary>A slider with its value label as a child Text.</summary>
    static Slider Slider(string name, GameObject parent, float max)
    {
        Slider s = Make<Slider>(name, parent);
        s.maxValue = max;
        // The label is a child of the slider, named after it: MASS gets MASSText. The slider keeps
        // Unity's default minimum of 0 unless the caller sets one, as ROTATE does.
        Make<Text>(name + "Text", s.gameObject);
        return s;
    }

    /// <summary>
    /// GetField with these flags finds a non-public instance field declared on the target's runtime
    /// type. A misspelt name gives null, and SetValue then throws.
    /// </summary>
    static void SetPrivate(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// The Camera component comes ahead of the extra scripts. The MainCamera tag is what lets
    /// Camera.main, and so Program's select command, reach this object. The camera sits at x 0, y
    /// 0, with GB.CameraZoom as its z.
    /// </summary>
    static GameObject Camera(params Type[] components)
    {
        GameObject camera = Make("Main Camera", null, new[] { typeof(Camera) }.Concat(components).ToArray());
        camera.tag = "MainCamera";
        camera.transform.localPosition = new Vector3(0, 0, GB.CameraZoom);
        return camera;
    }

    static void Menu()
    {
        GameObject rider = Make("Player");
        Camera(typeof(SelectPlayer)).GetComponent<SelectPlayer>().Players = new[] { rider };

        GameObject canvas = Make("Canvas");
        // SelectLevel's toggles send SaveSetting with SendMessage, which reaches only components
        // on this same object, so whatever handles it must sit here beside SelectLevel.
        GameObject menu = Make("Menu", null, typeof(StartGame), typeof(SelectLevel));
        SelectLevel select = menu.GetComponent<SelectLevel>();
        // SelectLevel.Start adds its listeners to these fields. Pressing Play from the console
        // then runs PlayGame, which sends StartLoad with LevelName.Count, 6 for the six campaign
        // names.
        select.Play = Make<Button>("Play", canvas);
        select.SoundsB = Make<Toggle>("Sounds", canvas);
        select.MusicB = Make<Toggle>("Music", canvas);
        select.BloodB = Make<Toggle>("Blood", canvas);

        GameObject scrollView = Make("ScrollView", canvas, typeof(ScrollRect));
        // The name matters: Program's drag command finds the SnapScrolling through "Content" and
        // shifts this RectTransform's anchoredPosition.
        GameObject content = Make("Content", scrollView, typeof(RectTransform), typeof(SnapScrolling));
        SnapScrolling snap = content.GetComponent<SnapScrolling>();
        // The template sits under the inactive Templates object, so the template itself never
        // shows.
        snap.panPrefab = PanelTemplate(canvas);
        snap.scrollRect = scrollView.GetComponent<ScrollRect>();
        // menu carries SelectLevel, whose SelStoryLevel a carousel panel sends.
        snap.UIManager = menu;
        snap.panOffset = 50;
        snap.snapSpeed = 10;
        snap.scaleOffset = 1;
        snap.scaleSpeed = 10;
        snap.scrollinertia = 400;
        // PlayGame sends StartLoad to Carousel, so it must be the object that carries
        // SnapScrolling.
        select.Carousel = content;

        Game_start level = Make<Game_start>("Level", null);
        level.MainMenu = true;
        level.Objects = Make("Objects");
        level.Special = Make("Special");
        level.Pogoda = Make("Pogoda");
    }

    /// <summary>A level panel: its Button, a title Text, and the Images SnapScrolling indexes (thumbnail, lock).</summary>
    static GameObject PanelTemplate(GameObject canvas)
    {
        GameObject templates = Hidden("Templates", canvas);
        // The panel holds its own Button and Image besides its children, which are made in the
        // order Title, Thumbnail, Lock.
        GameObject panel = Make("Panel", templates, typeof(RectTransform), typeof(Button), typeof(Image));
        panel.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 300);
        Make<Text>("Title", panel);
        Make<Image>("Thumbnail", panel);
        // Lock starts inactive but already has its Image, since AddComponent works on an inactive
        // object.
        Hidden("Lock", panel).AddComponent<Image>();
        return panel;
    }

    /// <summary>
    /// Builds a hidden menu with one Button per name, in the given order, returned through buttons.
    /// With no names the array is empty.
    /// </summary>
    static GameObject Menu(string name, GameObject canvas, out Button[] buttons, params string[] buttonNames)
    {
        GameObject menu = Hidden(name, canvas);
        buttons = buttonNames.Select(b => Make<Button>(b, menu)).ToArray();
        return menu;
    }

    static void Game()
    {
        // Program's swipe command reaches the game only through this object: LeanTouch raises
        // OnFingerDown from its Update for each touch that begins.
        Make("LeanTouch", null, typeof(Lean.LeanTouch));
        GameObject rider = Rider();

        GameObject camera = Camera(typeof(SelectPlayer), typeof(RapidBlurEffect), typeof(ProCamera2D));
        camera.GetComponent<SelectPlayer>().Players = new[] { rider };
        camera.GetComponent<RapidBlurEffect>().enabled = false;
        SmoothFollow17 follow = Make<SmoothFollow17>("CameraRig", null);
        follow.TargetCam = Make("CameraTarget").transform;
        // The ProCamera2D stub copies CameraTarget's x and y onto the camera each LateUpdate and
        // keeps its GB.CameraZoom z, so the camera goes wherever CameraTarget is moved.
        camera.GetComponent<ProCamera2D>().target = follow.TargetCam;
        follow.FollowCam = Make("FollowPoint").transform;
        follow.MaxDistanceX = 8;
        follow.MaxDistanceY = 4;

        GameObject canvas = Make("Canvas");
        GameObject game = Make("Game", null, typeof(Game_start), typeof(GameUI));
        Game_start level = game.GetComponent<Game_start>();
        level.Objects = Make("Objects");
        level.Special = Make("Special");
        level.Pogoda = Make("Pogoda");
        level.LevelNameText = Make<Text>("LevelName", canvas);
        level.LevelNameStart = Make<Text>("LevelNameStart", canvas);
        level.BestText = Make<Text>("Best", canvas);

        GameObject finish = Make("Finish", null, typeof(PolygonCollider2D), typeof(FinishCollision), typeof(AudioSource));
        // Program's Contact calls both the OnTrigger and the OnCollision handlers of every script
        // on both objects, so from the console isTrigger does not decide which of the finish's
        // handlers run.
        finish.GetComponent<PolygonCollider2D>().isTrigger = true;
        finish.GetComponent<FinishCollision>().UI = game;
        level.Finish = finish;

        GameUI ui = game.GetComponent<GameUI>();
        ui.ButtonMenu = Make("ButtonMenu", canvas);
        ui.MainButtons = new[] { Make<Button>("Pause", ui.ButtonMenu) };
        // Each call fills the GameUI array field given by out; PauseButtons, for example, gets
        // Resume, Restart, Edit and Exit at indexes 0 to 3.
        ui.PauseMenu = Menu("PauseMenu", canvas, out ui.PauseButtons, "Resume", "Restart", "Edit", "Exit");
        ui.PauseCommunityMenu = Menu("PauseCommunityMenu", canvas, out ui.PauseCommunityButtons, "ResumeComm", "RestartComm", "ExitComm");
        ui.PauseCommunityMenuLogin = Menu("PauseCommunityMenuLogin", canvas, out ui.PauseCommunityButtonsLog, "ResumeCommLog", "RestartCommLog", "DeleteCommLog", "ExitCommLog");
        ui.FinishMenu = Menu("FinishMenu", canvas, out ui.FinishButtons, "RestartF", "EditF", "ExitF");
        ui.FinishMenuPlayGame = Menu("FinishMenuPlayGame", canvas, out ui.FinishButtonsPlayGame, "RestartPG", "NextPG", "ExitPG");
        ui.FinishMenuCommunity = Menu("FinishMenuCommunity", canvas, out ui.FinishButtonsCommunity, "RestartFComm", "ExitFComm");
        ui.MenuStart = Hidden("MenuStart", canvas);
        ui.MenuStartPlayGame = Hidden("MenuStartPlayGame", canvas);
        ui.ControlButtons = Make("ControlButtons", canvas);
        ui.LineTop = Hidden("LineTop", canvas);
        ui.Dead = Hidden("Dead", canvas);
        ui.HelpButton = Make("HelpButton", canvas);
        ui.GameMenu = Make("GameMenu", canvas);
        ui.Times = Make<Text>("Times", canvas);
        // TimesEnd and TextDead sit under hidden menus, so the texts command, which lists only
        // active objects, omits them until those menus are shown.
        ui.TimesEnd = Make<Text>("TimesEnd", ui.FinishMenuPlayGame);
        ui.TextDead = Make<Text>("TextDead", ui.Dead);
        ui.MissionMenu = Hidden("MissionMenu", canvas);
        ui.TimeMissionText = Make<Text>("TimeMission", ui.MissionMenu);
        ui.TimeMissionOk = Make<Toggle>("TimeMissionOk", ui.MissionMenu);
        // 100f is boxed as a float. A field of that name must be declared on GameUI itself, or
        // SetPrivate throws.
        SetPrivate(ui, "minimumSwipeDistanceX", 100f);
        SetPrivate(ui, "minimumSwipeDistanceY", 100f);
    }

    /// <summary>
    /// The rider on the bike: the ragdoll's parts (each with the SpringJoint2D that hel_contr
    /// poses), the frame, the wheels with their contact scripts, and the joints join breaks.
    /// </summary>
    static GameObject Rider()
    {
        // NameToLayer returns -1 for a layer name the project does not define.
        int body = LayerMask.NameToLayer("player"), bike = LayerMask.NameToLayer("vehicle");
        GameObject root = Make("Player", null, typeof(join), typeof(hel_contr));
        // Every part gets a Rigidbody2D and a PolygonCollider2D ahead of its extras. Tags are
        // case-sensitive, so the body's "player" and the bike's "Player" are two different tags.
        GameObject Part(string name, string tag, int layer, params Type[] components)
        {
            GameObject g = Make(name, root, new[] { typeof(Rigidbody2D), typeof(PolygonCollider2D) }.Concat(components).ToArray());
            g.tag = tag;
            g.layer = layer;
            return g;
        }
        // The order of these 14 names is the order of h.joint: joint[0] is the head's spring, and
        // so on through joint[13] for leg_l_c.
        string[] parts = { "head", "tors_a", "arm_r_a", "arm_r_b", "arm_r_c", "arm_l_a", "arm_l_b", "arm_l_c", "leg_r_a", "leg_r_b", "leg_r_c", "leg_l_a", "leg_l_b", "leg_l_c" };
        var ragdoll = parts.ToDictionary(p => p, p => Part(p, "player", body, typeof(SpringJoint2D), typeof(HingeJoint2D)));
        GameObject torsA = ragdoll["tors_a"];
        torsA.AddComponent<HingeJoint2D>();
        // tors_a gets a second hinge and a second spring. GetComponents lists them in the order
        // they were added, so [0] is the spring from Part, anchored at (0, 2), and [1] is the new
        // one at (0, -2). h.joint takes the first through GetComponent.
        torsA.AddComponent<SpringJoint2D>();
        torsA.GetComponents<SpringJoint2D>()[0].connectedAnchor = new Vector2(0, 2);
        torsA.GetComponents<SpringJoint2D>()[1].connectedAnchor = new Vector2(0, -2);
        // tors_b is not in parts, so it has no spring and stays out of h.joint. centr is its
        // child.
        GameObject torsB = Part("tors_b", "player", body, typeof(HingeJoint2D));
        GameObject centr = Make("centr", torsB);

        GameObject rama = Part("rama", "Player", bike, typeof(ConstantForce2D));
        GameObject zve = Part("zve", "Player", bike, typeof(HingeJoint2D));
        // Only the rear wheel carries colission and coliss_jump_zad; the front wheel carries only
        // coliss_jump. Each sets a static flag on collision messages. The contact command sends
        // only Enter, and no console command sends Exit to clear them.
        GameObject rear = Part("coleso_zad", "Player", bike, typeof(HingeJoint2D), typeof(colission), typeof(coliss_jump_zad));
        // The front wheel is kept in no field, so it is reachable only by name, as coleso_pered in
        // the contact command.
        Part("coleso_pered", "Player", bike, typeof(coliss_jump));
        GameObject handR = Part("hand_r", "player", body, typeof(SpriteMeshAnimation));
        GameObject handL = Part("hand_l", "player", body, typeof(SpriteMeshAnimation));

        join j = root.GetComponent<join>();
        j.tors_a = torsA;
        j.tors_b = torsB;
        j.centr = centr;
        j.leg_r_b = ragdoll["leg_r_b"];
        j.leg_l_b = ragdoll["leg_l_b"];
        j.SprHead = ragdoll["head"].AddComponent<FrictionJoint2D>();
        // The four FixedJoint2D go to hand_r, hand_l, leg_r_c and leg_l_c, in that order in
        // join.fj.
        j.fj = new[] { handR, handL, ragdoll["leg_r_c"], ragdoll["leg_l_c"] }.Select(g => g.AddComponent<FixedJoint2D>()).ToArray();

        hel_contr h = root.GetComponent<hel_contr>();
        h.Player = 1;
        h.joint = parts.Select(p => ragdoll[p].GetComponent<SpringJoint2D>()).ToArray();
        h.zve = zve;
        h.coleso_zad = rear;
        h.rama = rama;
        h.com = Make("com", rama);
        h.tors_a = torsA;
        h.arm_ra = ragdoll["arm_r_a"];
        h.arm_la = ragdoll["arm_l_a"];
        h.leg_ra = ragdoll["leg_r_a"];
        h.leg_la = ragdoll["leg_l_a"];
        h.hand_r = handR;
        h.hand_l = handL;
        h.gas_audio = Make<AudioSource>("gas", root);
        h.stop_audio = Make<AudioSource>("stop", root);
        h.wind_audio = Make<AudioSource>("wind", root);
        h.standart_audio = Make<AudioSource>("standart", root);
        h.VehControlAdd = Make("VehControlAdd", root);
        // VehControlAdd starts active and HelControlAdd starts hidden.
        h.HelControlAdd = Hidden("HelControlAdd", root);
        h.speed = 10;
        h.SpeedPed = 2000;
        h.ramanacl = 150;
        h.speed_naklon = 0.1f;
        h.sj_l_new = new Vector2(-1, 1.5f);
        h.sj_r_new = new Vector2(1, -1.5f);
        return root;
    }

    static void Editor()
    {
        // SliderTrigger, SliderWidth and SS share the object that Draw_my sends its show and hide
        // messages to. Program's select command reaches Draw_my.select through Camera.main.
        GameObject panels = Make("Panels", null, typeof(SliderTrigger), typeof(SliderWidth), typeof(SS));
        Camera(typeof(Draw_my)).GetComponent<Draw_my>().Panels = panels;

        SliderTrigger t = panels.GetComponent<SliderTrigger>();
        t.SelectTrigger = Make("SelectTrigger", panels);
        t.MASS = Slider("MASS", t.SelectTrigger, 100);
        t.ACTIVATE = Slider("ACTIVATE", t.SelectTrigger, 3);
        t.INVERT = Make<Button>("INVERT", t.SelectTrigger);
        t.BOUNCE = Slider("BOUNCE", t.SelectTrigger, 50);
        t.DELETE = Make<Toggle>("DELETE", t.SelectTrigger);
        t.SMOOTH = Slider("SMOOTH", t.SelectTrigger, 10);
        t.ROTATE = Slider("ROTATE", t.SelectTrigger, 10);
        // ROTATE is the only slider with a negative range, -10 to 10; the others run from 0 to
        // their max.
        t.ROTATE.minValue = -10;
        t.COLLISION = Slider("COLLISION", t.SelectTrigger, 3);
        t.OBJECT = Slider("OBJECT", t.SelectTrigger, 2);
        t.HIDETRIGGER = Make<Toggle>("HIDETRIGGER", t.SelectTrigger);
        t.SelectTriggerJoint = Hidden("SelectTriggerJoint", panels);
        t.Joint = Make<Toggle>("Joint", t.SelectTriggerJoint);
        t.SelectTriggerCamera = Hidden("SelectTriggerCamera", panels);
        t.INVERT_camera = Make<Button>("INVERT_camera", t.SelectTriggerCamera);
        t.SET_camera = Make<Button>("SET_camera", t.SelectTriggerCamera);
        t.ACTIVATE_camera = Slider("ACTIVATE_camera", t.SelectTriggerCamera, 3);
        t.FOLLOW = Make<Toggle>("FOLLOW", t.SelectTriggerCamera);

        SliderWidth w = panels.GetComponent<SliderWidth>();
        w.SelectLayer = Make("SelectLayer", panels);
        w.WIDTH = Slider("WIDTH", w.SelectLayer, 40);

        SS mission = panels.GetComponent<SS>();
        // These sit directly under the active Panels, so the type command reaches them by name:
        // type mm 2 sets mm's text to 2 and fires its onEndEdit.
        mission.text_obj_mm = Make<InputField>("mm", panels);
        mission.text_obj_ss = Make<InputField>("ss", panels);
        mission.text_obj_ms = Make<InputField>("ms", panels);

        // The level kept from the game scene is edited; opened directly, the scene has a light and a
        // text of its own. Either way it holds one switch, built as the editor builds switches.
        GameObject special = GameObject.Find("Special");
        // GameObject.Find sees only active objects, so an inactive Special counts as absent and a
        // new one is made.
        if (special == null)
        {
            special = Make("Special");
            // Clearing all_object lets the ids given here start at 1.
            Draw_my.all_object.Clear();
            editorF.CreateLight(2, 2, 0, Color.white, 4, 4, 0, 1, 0, special.transform, true, 0);
            // GB.Rage.id = 1 sets the shape's id and also yields 1 as the key, so the key and the
            // id agree. Whatever GB.Rage holds after the Create call is what gets registered.
            Draw_my.all_object.Add(GB.Rage.id = 1, GB.Rage);
            editorF.CreateText(6, 2, 0, Color.white, "text", 0, 0, 0, special.transform, 1, 20, 0);
            Draw_my.all_object.Add(GB.Rage.id = 2, GB.Rage);
        }
        // With the new light and text at ids 1 and 2, the switch gets 3. Max throws on an empty
        // dictionary, so a Special found in the scene must come with at least one registered
        // shape.
        int id = Draw_my.all_object.Keys.Max() + 1;
        editorF.CreateSwitch(4, 4, 0, Color.green, 0, 0, 0, 0, 0, new System.Collections.Generic.List<objects_trigger> { new objects_trigger() },
            new System.Collections.Generic.List<camera_trigger> { new camera_trigger { v = new Vector3(4, 4, -20), f = 1 } }, special.transform, true, 0);
        Draw_my.all_object.Add(GB.Rage.id = id, GB.Rage);
    }
}
