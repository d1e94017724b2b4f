// The scenes Load, Bigen, ARScan, Clct and Hello, built in code with the objects, fields and button
// wiring a scene file would hold (engine scenes are not written).
using System;
using System.Linq;
using DragonBones;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Animation = UnityEngine.Animation;
using Vuforia;

/// <summary>
/// Each builder runs inside Engine.Build, which holds back Awake until the whole scene exists, so
/// every field wired here is set before any script's Awake reads it.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // The keys are the names LoadScene takes, from the host and from buttons; a name with no
        // builder throws KeyNotFoundException when the load happens.
        SceneManager.builders["Load"] = Load;
        SceneManager.builders["Bigen"] = Bigen;
        SceneManager.builders["ARScan"] = ARScan;
        SceneManager.builders["Clct"] = Clct;
        SceneManager.builders["Hello"] = () => Make("Hello", null, typeof(HelloDragonBones));
    }

    static GameObject Make(string name, Transform parent, params Type[] types)
    {
        // Components are added in the order given; a RectTransform in the list replaces the plain
        // Transform.
        var g = new GameObject(name, types);
        // worldPositionStays false keeps the local position at zero; a null parent leaves a root
        // object.
        g.transform.SetParent(parent, false);
        return g;
    }

    static T Add<T>(string name, Transform parent) where T : Component
    {
        return Make(name, parent, typeof(T)).GetComponent<T>();
    }

    static Button Btn(string name, Transform parent, UnityAction action, params Type[] types)
    {
        // Button is added after the given types; a null action leaves onClick empty, so the caller
        // can add a listener that needs a component of the new object, as with Hinting.
        Button button = Make(name, parent, types.Append(typeof(Button)).ToArray()).GetComponent<Button>();
        if (action != null) button.onClick.AddListener(action);
        return button;
    }

    static Sprite[] Sprites(params string[] names)
    {
        // These sprites carry only a name, which show prints in brackets.
        return names.Select(n => new Sprite { name = n }).ToArray();
    }

    static AnimationClip Clip(float length, string endEvent)
    {
        // With no event name the clip loops and has no events; otherwise it plays once and its
        // single event, at the clip's last instant, sends the name to the object's scripts, after
        // about nine frames for 0.3 s.
        return new AnimationClip
        {
            length = length,
            loop = endEvent == null,
            events = endEvent == null ? new AnimationEvent[0] : new[] { new AnimationEvent { time = length, functionName = endEvent } }
        };
    }

    static void Load()
    {
        // LoadBigen reaches the splash armature on its own object.
        GameObject splash = Make("Splash", null, typeof(UnityArmatureComponent), typeof(LoadBigen));
        splash.GetComponent<LoadBigen>().uac = splash.GetComponent<UnityArmatureComponent>();
    }

    static void Bigen()
    {
        // UIMgr and NetMgr on Calendar are the ones Singleton's Instance finds in this scene
        // through FindObjectOfType.
        GameObject calendar = Make("Calendar", null, typeof(CalendarData), typeof(Animation), typeof(CalenderMoveCtrl),
            typeof(FingerCtrl), typeof(DataListCtrl), typeof(UIMgr), typeof(NetMgr));
        Animation anim = calendar.GetComponent<Animation>();
        // Add and Minus play 0.3 s once and then send OnAddPlayOver or OnMinePlayOver to
        // Calendar's scripts; Idle loops with no event.
        anim.AddClip(Clip(0.3f, "OnAddPlayOver"), "Add");
        anim.AddClip(Clip(0.3f, "OnMinePlayOver"), "Minus");
        anim.AddClip(Clip(1, null), "Idle");

        Transform canvas = Make("Canvas", null, typeof(Canvas)).transform;
        CalendarData data = calendar.GetComponent<CalendarData>();
        data.date = Add<Text>("Date", canvas);
        // Three Pic images go under CalendarPics, then seven weekday texts under WeekData in
        // Monday-to-Sunday order.
        data.calendarPics = Make("CalendarPics", canvas);
        for (int i = 0; i < 3; i++)
        {
            Make("Pic" + i, data.calendarPics.transform, typeof(Image));
        }
        data.WeekData = Make("WeekData", canvas);
        foreach (string day in new[] { "Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Sun" })
        {
            Make(day, data.WeekData.transform, typeof(Text));
        }

        UIMgr ui = calendar.GetComponent<UIMgr>();
        Transform dayBgs = Make("DayBgs", canvas).transform;
        // Bg1 to Bg7 land at indexes 0 to 6, matching ChangeCrntDayBg, which shows dayBgs[weekDay
        // - 1]; Monday (1) shows Bg1.
        ui.dayBgs = Enumerable.Range(1, 7).Select(i => Make("Bg" + i, dayBgs, typeof(Image))).ToArray();

        DataListCtrl list = calendar.GetComponent<DataListCtrl>();
        Btn("DateBtn", canvas, list.OpenList);
        Btn("TodayBtn", canvas, data.ToToday);
        // A click sets the scene pending, and it changes at the end of the next frame.
        Btn("ScanBtn", canvas, () => SceneManager.LoadScene("ARScan"));
        Btn("ClctBtn", canvas, () => SceneManager.LoadScene("Clct"));
        ui.sharePanel = Make("SharePanel", canvas);
        // The path is built when the button is clicked, so it names the day shown at that moment.
        Btn("ShareBtn", ui.sharePanel.transform, () => CallJarFac.Instance.Share("image", Datamgr.Instance.ImgPath + Datamgr.Instance.crntDisplayDay + ".jpg"));
        Btn("ShopBtn", ui.sharePanel.transform, () => CallJarFac.Instance.OpenStore(Datamgr.Instance.ShopUrl));
        // Hidden until UIMgr.ToShareModel(true).
        ui.sharePanel.SetActive(false);

        Transform listPanel = Make("ListPanel", canvas).transform;
        list.parent = Make("List", listPanel);
        list.mGLG = Add<GridLayoutGroup>("Content", list.parent.transform);
        list.widthAmend = 0.8f;
        list.gridAspect = 2;
        Btn("Button", listPanel, list.OpenList);

        // Btn gets no action because Hinting exists only once the object is made; the listener is
        // added after.
        Hinting hinting = Btn("Hinting", canvas, null, typeof(Image), typeof(Hinting)).GetComponent<Hinting>();
        hinting.imgs = Sprites("hint1", "hint2", "hint3");
        hinting.GetComponent<Button>().onClick.AddListener(hinting.NextHint);

        NetMgr net = calendar.GetComponent<NetMgr>();
        // Bigen has a single hint, so only DisplayHint(canvas, 0) has an entry here and any other
        // number is out of range; it starts hidden.
        net.hints = new[] { Btn("Hint0", canvas, net.CloseHint).gameObject };
        net.hints[0].SetActive(false);

        GameObject prefabs = Make("Prefabs", null);
        list.cell = Make("Cell", prefabs.transform);
        Make("Num", list.cell.transform, typeof(Text));
        Make("Day", list.cell.transform, typeof(Text));
        // The inactive Prefabs root keeps Cell out of Awake, Update and show; Cell itself stays
        // active, so an Instantiate copy with no parent comes out active.
        prefabs.SetActive(false);
    }

    static void ARScan()
    {
        GameObject camera = Make("ARCamera", null, typeof(Camera), typeof(VuforiaBehaviour));
        Make("Camera", camera.transform);
        // Targets are named 1 to 102, the names the host's found and lost commands look for.
        for (int n = 1; n <= 102; n++)
        {
            GameObject target = Make(n.ToString(), null, typeof(TrackableBehaviour), typeof(WireframeTrackableEventHandler));
            target.GetComponent<TrackableBehaviour>().TrackableName = n.ToString();
            GameObject page = Make("Page", target.transform, typeof(Renderer), typeof(Collider), typeof(WireframeBehaviour));
            // Each Page starts with its Renderer, Collider and WireframeBehaviour disabled.
            foreach (Behaviour b in page.GetComponentsInChildren<Behaviour>(true))
            {
                b.enabled = false;
            }
        }

        videoPlayer player = VideoParts(false);
        // ARSceneMgr joins the player's holder and gets the same two canvases.
        ARSceneMgr ar = player.gameObject.AddComponent<ARSceneMgr>();
        ar.VideoCanvas = player.VideoCanvas;
        ar.UICanvas = player.UICanvas;
    }

    static void Clct()
    {
        videoPlayer player = VideoParts(true);
        ClctCtrl clct = player.gameObject.AddComponent<ClctCtrl>();
        // The list and its exit button sit on the player's UICanvas; Backbtn is the back button on
        // the full-screen panel.
        clct.UICanvas = player.UICanvas.gameObject;
        clct.clctParent = Make("List", clct.UICanvas.transform);
        Btn("ExitBtn", clct.UICanvas.transform, clct.ExitCLct);
        clct.Backbtn = player.backBtn;

        GameObject prefabs = Make("Prefabs", null);
        // Template with Icon and Label children; no listener is added to it here.
        clct.clct = Btn("Clct", prefabs.transform, null).gameObject;
        Make("Icon", clct.clct.transform, typeof(Image));
        Make("Label", clct.clct.transform, typeof(Text));
        prefabs.SetActive(false);
    }

    /// <summary>
    /// The video canvas, the full-screen panel, the loading animation and the player with its managers.
    /// </summary>
    static videoPlayer VideoParts(bool inPanel)
    {
        GameObject holder = Make("Player", null, typeof(videoPlayer), typeof(MediaPlayer), typeof(DBAnimCtrl),
            typeof(hideVideoPlayer), typeof(NetMgr), typeof(UIMgr));
        videoPlayer player = holder.GetComponent<videoPlayer>();
        player.mediaPlayer = holder.GetComponent<MediaPlayer>();
        player.ImageArr = Sprites("play", "pause", "saved", "unsaved");

        // The RectTransform in the list gives VideoCanvas a RectTransform in place of a Transform.
        player.VideoCanvas = Make("VideoCanvas", null, typeof(RectTransform), typeof(Canvas)).GetComponent<Canvas>();
        Transform video = player.VideoCanvas.transform;
        player.playBtn = Btn("PlayBtn", video, player.PauseAndPlay, typeof(Image));
        player.fullScanBtn = Btn("FullBtn", video, player.fullscene);
        player.clctBtn = Btn("ClctBtn", video, player.Collction, typeof(Image));
        player._videoSeekSlider = Add<Slider>("Slider", video);
        player.c_time = Add<Text>("CTime", video);
        player.a_Time = Add<Text>("ATime", video);
        player.OverPlane = Make("OverPlane", video);
        Btn("CloseBtn", player.OverPlane.transform, player.CloseOverPlan);

        player.UICanvas = Add<Canvas>("UICanvas", null);
        NetMgr net = holder.GetComponent<NetMgr>();
        // Three hints sit on UICanvas, and hint 2 carries WifiPlayBtn; CloseHint then hides all
        // three before any frame runs.
        net.hints = new[] { Make("Hint0", player.UICanvas.transform), Make("Hint1", player.UICanvas.transform), Make("Hint2", player.UICanvas.transform) };
        Btn("WifiPlayBtn", net.hints[2].transform, player.PlayVideoWithOutWifi);
        net.CloseHint();

        GameObject panel = Make("VideoPanel", null, typeof(CanvasGroup));
        holder.GetComponent<hideVideoPlayer>().canvasGroup = panel.GetComponent<CanvasGroup>();
        player.backBtn = Btn("BackBtn", panel.transform, null);
        // In the favourites the controls belong to the full-screen panel; on the page they wait for a page.
        if (inPanel) video.SetParent(panel.transform, false); else video.gameObject.SetActive(false);
        // The panel starts hidden; in Clct the video controls moved under it are hidden with it.
        panel.SetActive(false);

        // DBAnimCtrl's uac is the armature on a separate root object named Loading.
        holder.GetComponent<DBAnimCtrl>().uac = Add<UnityArmatureComponent>("Loading", null);
        return player;
    }
}
