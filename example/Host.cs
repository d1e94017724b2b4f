// The start: does the host's part for the scripts and no more. It registers the scenes, loads Load,
// runs frames and turns typed lines into the phone's touches, taps and keys and the camera's sightings.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using DragonBones;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vuforia;

/// <summary>
/// Start prepares the phone and the first scene; each typed line then goes through Run, which
/// applies one command and runs frames so its effects play out.
/// </summary>
public static class Host
{
    public static void Main(string[] args)
    {
        // With no argument the media folder is stubs/media, resolved against the current
        // directory.
        Start(args.Length > 0 ? args[0] : "stubs/media");
        string line;
        // Stops at end of input or at a line reading quit, spaces around it allowed.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Run(line);
        }
    }

    /// <summary>
    /// The phone: 1080 x 1920, Android, on wifi; the media server is the given folder.
    /// </summary>
    public static void Start(string mediaFolder)
    {
        // Set before the first scene is built, so its scripts see the phone's screen, platform and
        // network from their first Awake.
        Screen.width = 1080;
        Screen.height = 1920;
        Application.platform = RuntimePlatform.Android;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // The trailing slash lets a file name be appended directly.
        Datamgr.Instance.url = Path.GetFullPath(mediaFolder) + "/";
        Scenes.Register();
        // LoadScene only marks the scene as pending; Run("") runs 15 frames, and the first of them
        // builds Load at its end.
        SceneManager.LoadScene("Load");
        Run("");
    }

    /// <summary>
    /// One typed command, then half a second of frames (wait S: S seconds).
    /// </summary>
    public static void Run(string line)
    {
        // Runs of spaces are dropped, so an empty line yields no words and only runs frames.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float seconds = 0.5f;
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "show":
                Engine.Live().Where(g => !g.transform.parent).ToList().ForEach(g => Show(g.transform, ""));
                break;
            case "touch":
                // touch x0 y0 x1 y1: the press exists for one frame at the first point, since
                // RunFrame clears touches after each frame, and the release at the second point is
                // seen by the first frame that follows.
                float[] p = words.Skip(1).Select(Number).ToArray();
                Input.touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(p[0], p[1]) });
                Engine.RunFrame();
                Input.touches.Add(new Touch { phase = TouchPhase.Ended, position = new Vector2(p[2], p[3]) });
                break;
            case "click":
                // Only a live object of that name with an enabled Button counts, so hidden buttons
                // can't be clicked; listeners run at once, between frames.
                Button button = Engine.Live().Where(g => g.name == words[1]).Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b && b.enabled);
                if (button) button.onClick.Invoke(); else Console.WriteLine("no button " + words[1]);
                break;
            case "back":
                // GetKeyDown(Escape) is true during the first following frame only.
                Input.keysDown.Add(KeyCode.Escape);
                break;
            case "found":
            case "lost":
                // Image targets are the objects named 1 to 102 in ARScan; found sets TRACKED and
                // lost sets NOT_FOUND.
                TrackableBehaviour target = Engine.Live().Where(g => g.name == words[1]).Select(g => g.GetComponent<TrackableBehaviour>()).FirstOrDefault(t => t);
                target.SetStatus(words[0] == "found" ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND);
                break;
            case "seek":
                // Plays a drag on the seek slider in a touch's order: press, new value, value
                // handler, release; setting the value fires no handler by itself.
                videoPlayer player = UnityEngine.Object.FindObjectOfType<videoPlayer>();
                player.OnVideoSliderDown();
                player._videoSeekSlider.value = Number(words[1]);
                player.OnVideoSeekSlider();
                player.OnVideoSliderUp();
                break;
            case "net":
                // net data means mobile data; any other word means wifi.
                Application.internetReachability = words[1] == "data" ? NetworkReachability.ReachableViaCarrierDataNetwork : NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            case "scene":
                SceneManager.LoadScene(words[1]);
                break;
            case "wait":
                // wait 2 runs Math.Round(2 / (1/30)) = 60 frames.
                seconds = Number(words[1]);
                break;
            default:
                Console.WriteLine("unknown command " + words[0]);
                break;
        }
        // Rounding keeps float error from losing a frame: 0.5 / (1/30) comes to 15.
        for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
        {
            Engine.RunFrame();
        }
    }

    /// <summary>
    /// Invariant culture makes 0.5 parse the same on any machine; a bad number throws
    /// FormatException, which nothing catches.
    /// </summary>
    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Each active object, indented, with what it shows. Pages the camera doesn't see are left out.
    /// </summary>
    static void Show(Transform t, string indent)
    {
        TrackableBehaviour page = t.GetComponent<TrackableBehaviour>();
        if (page && page.CurrentStatus == TrackableBehaviour.Status.NOT_FOUND) return;
        string line = indent + t.name;
        Text text = t.GetComponent<Text>();
        // The color is printed only when it isn't exactly white.
        if (text) line += " \"" + text.text + "\"" + (text.color.Equals(Color.white) ? "" : " " + text.color);
        Image image = t.GetComponent<Image>();
        // Empty brackets mean an enabled image with no sprite.
        if (image) line += image.enabled ? " [" + (image.sprite ? image.sprite.name : "") + "]" : " [disabled]";
        Renderer renderer = t.GetComponent<Renderer>();
        if (renderer) line += renderer.enabled ? " (drawn)" : " (hidden)";
        UnityArmatureComponent armature = t.GetComponent<UnityArmatureComponent>();
        // Last animation asked for, its play count (0 loops), flipX when set, and the local
        // position.
        if (armature) line += " {" + armature.animation.lastAnimationName + " x" + armature.animation.playTimes + (armature.armature.flipX ? " flipX" : "") + " at " + t.localPosition + "}";
        MediaPlayer media = t.GetComponent<MediaPlayer>();
        // Milliseconds are shown as seconds with one decimal, so 65400 ms prints as 65.4.
        if (media) line += FormattableString.Invariant($" <{media.m_VideoPath} {media.GetCurrentTimeMs() / 1000:0.0}/{media.GetDurationMs() / 1000:0.0}s{(media.IsPlaying() ? " playing" : "")}>");
        Slider slider = t.GetComponent<Slider>();
        if (slider) line += FormattableString.Invariant($" ={slider.value:0.00}");
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++)
        {
            // Children turned off with SetActive(false) are skipped with their whole subtree.
            if (t.GetChild(i).gameObject.activeSelf) Show(t.GetChild(i), indent + "  ");
        }
    }
}
