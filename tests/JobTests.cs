/*
 * Drives the example end to end through Game: each test starts it on a fresh PlayerPrefs file
 * unless given one, feeds text commands such as touch, click, wait, found, lost and seek, then
 * reads the active scene and named objects back. Pages, sprites, list entries and video files are
 * named by day counts, so with 80 left today a larger count is an earlier day and a smaller one a
 * later day.
 */
using System.Linq;
using DragonBones;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using Xunit;

/// <summary>
/// One test a job, on 21 Mar 2017 (80 days left, a Tuesday), through the example's scenes and commands.
/// </summary>
public class JobTests
{
    /// <summary>
    /// A drag from x 900 to x 100 at the same height moves one day later; Right mirrors it and
    /// moves one day earlier.
    /// </summary>
    const string Left = "touch 900 900 100 900", Right = "touch 100 900 900 900";
    /// <summary>
    /// The week row's colour for days after today, compared exactly through Equals, so every
    /// component must match.
    /// </summary>
    static readonly Color Grey = new Color(0.5f, 0.5f, 0.5f);

    /// <summary>
    /// Which of Bg1 to Bg7 exist, since a missing GameObject converts to false in the filter; a
    /// Tuesday leaves only Bg2.
    /// </summary>
    static string[] ShownDayBgs()
    {
        return Enumerable.Range(1, 7).Select(i => "Bg" + i).Where(b => Game.Find(b)).ToArray();
    }

    /// <summary>
    /// Text under a date-list entry, which is named by its count: child 0 holds the bracketed
    /// count, child 1 the date.
    /// </summary>
    static Text Cell(string day, int child)
    {
        return Game.Find(day).transform.GetChild(child).GetComponent<Text>();
    }

    /// <summary>
    /// Without the wait 3 the splash stays in view and plays its one animation once; Load is still
    /// active at 1.5 s and Bigen is active by 2.5 s.
    /// </summary>
    [Fact]
    public void SplashPlaysOnceThenCalendarAfterTwoAndAHalfSeconds()
    {
        Game.Start(toCalendar: false);
        UnityArmatureComponent splash = Game.Find("Splash").GetComponent<UnityArmatureComponent>();
        Assert.Equal(("newAnimation", 1), (splash.animation.lastAnimationName, splash.animation.playTimes));
        Game.Run("wait 1.5");
        Assert.Equal("Load", Game.Scene());
        Game.Run("wait 1");
        Assert.Equal("Bigen", Game.Scene());
    }

    /// <summary>
    /// The pictures run from two counts above the shown day down to it, and the five days after
    /// today are grey.
    /// </summary>
    [Fact]
    public void TodaysPageShowsDatePicturesWeekAndBackground()
    {
        Game.Start();
        Assert.Equal("MAR.21 2017", Game.Text("Date"));
        Assert.Equal(new[] { "82", "81", "80" }, new[] { "Pic0", "Pic1", "Pic2" }.Select(Game.Sprite));
        string[] week = { "Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Sun" };
        Assert.Equal(new[] { "20", "21", "22", "23", "24", "25", "26" }, week.Select(Game.Text));
        Assert.Equal(new[] { false, false, true, true, true, true, true }, week.Select(d => Game.Colour(d).Equals(Grey)));
        Assert.Equal(new[] { "Bg2" }, ShownDayBgs());
        // 5 Jun, a Monday with 4 days left: the week runs on past 8 Jun, the last day.
        string june = Game.StartOn("2017-06-05 09:00:00", "wait 3", "show");
        // StartOn runs a new process with the clock moved by FAKETIME, so these checks match the
        // printed show output rather than objects.
        Assert.Contains("Date \"JUN.5 2017\"", june);
        // The week past the last counted day is still filled, and its Sunday is grey.
        Assert.Contains("Sun \"11\" RGBA(0.5, 0.5, 0.5, 1)", june);
    }

    /// <summary>
    /// Yesterday's pictures are one count higher; back at today, a further left swipe is refused
    /// and Hint0 shows instead.
    /// </summary>
    [Fact]
    public void SwipesMoveADayAndStopAtToday()
    {
        Game.Start();
        Game.Run(Right);
        Assert.Equal(("MAR.20 2017", "83"), (Game.Text("Date"), Game.Sprite("Pic0")));
        Assert.False(Game.Find("Hint0"));
        Game.Run(Left);
        Assert.Equal(("MAR.21 2017", "82"), (Game.Text("Date"), Game.Sprite("Pic0")));
        Game.Run(Left);
        Assert.Equal("MAR.21 2017", Game.Text("Date"));
        Assert.True(Game.Find("Hint0"));
    }

    /// <summary>
    /// A vertical drag opens the share panel, which blocks horizontal swipes; its buttons log calls
    /// on currentActivity, the share one naming today's count 80, and the reverse drag closes it.
    /// </summary>
    [Fact]
    public void ShareModeOpensAndItsButtonsReachTheActivity()
    {
        Game.Start();
        Game.Run("touch 500 500 500 1500");
        Assert.True(Game.Find("SharePanel"));
        Game.Run(Right);
        Assert.Equal("MAR.21 2017", Game.Text("Date"));
        Assert.Contains("currentActivity.share(image, http://www.baidu.com/80.jpg)", Game.Log("click ShareBtn"));
        Assert.Contains("currentActivity.openUrl(https://shop.example/goods/100000001)", Game.Log("click ShopBtn"));
        Game.Run("touch 500 1500 500 500");
        Assert.False(Game.Find("SharePanel"));
    }

    /// <summary>
    /// Today's entry 80 is white and later ones dark grey. Clicking 95 jumps there, with Pic0 at
    /// 97, and closes the list; clicking 70, a later day, only shows Hint0, and Button closes the
    /// list.
    /// </summary>
    [Fact]
    public void DateListShowsDaysAndJumpsOnlyUpToToday()
    {
        Game.Start();
        Game.Run("click DateBtn");
        Transform content = Game.Find("Content").transform;
        Assert.Equal(100, content.childCount);
        Assert.Equal("100", content.GetChild(0).name);
        Assert.Equal(("[100]", "MAR.1 2017"), (Cell("100", 0).text, Cell("100", 1).text));
        Assert.Equal(Color.white, Cell("80", 1).color);
        Assert.Equal(new Color(0.3f, 0.3f, 0.3f), Cell("79", 1).color);
        Game.Run("click 95");
        Assert.Equal(("MAR.6 2017", "97"), (Game.Text("Date"), Game.Sprite("Pic0")));
        Assert.False(Game.Find("List"));
        Game.Run("click DateBtn", "click 70");
        Assert.Equal("MAR.6 2017", Game.Text("Date"));
        Assert.True(Game.Find("Hint0"));
        Game.Run("click Button");
        Assert.False(Game.Find("List"));
    }

    [Fact]
    public void TodayButtonReturnsToToday()
    {
        Game.Start();
        Game.Run(Right, Right, "click TodayBtn");
        Assert.Equal(("MAR.21 2017", "82"), (Game.Text("Date"), Game.Sprite("Pic0")));
        Assert.Equal(new[] { "Bg2" }, ShownDayBgs());
        // The refused left swipe shows the view is truly back at today.
        Game.Run(Left);
        Assert.Equal("MAR.21 2017", Game.Text("Date"));
    }

    /// <summary>
    /// The hint steps from hint1 to hint2 and then goes; a restart on the same PlayerPrefs file,
    /// whose path Start returned, keeps it gone.
    /// </summary>
    [Fact]
    public void FirstRunHintsStepAndAreGoneForGood()
    {
        string prefs = Game.Start();
        Assert.Equal("hint1", Game.Sprite("Hinting"));
        Game.Run("click Hinting");
        Assert.Equal("hint2", Game.Sprite("Hinting"));
        Game.Run("click Hinting", "click Hinting");
        Assert.False(Game.Find("Hinting"));
        Game.Start(prefs);
        Assert.False(Game.Find("Hinting"));
    }

    /// <summary>
    /// Page 95, an earlier day, plays its video, 2:05 long; after 2 s the slider sits near 2 / 125
    /// = 0.016. Losing it clears the path, and page 60, a later day, only shows Hint0.
    /// </summary>
    [Fact]
    public void ScanPlaysTodaysPagesOnlyAndStopsWhenLost()
    {
        Game.Start();
        Game.Run("click ScanBtn", "found 95");
        Assert.True(Game.Find("Hint1"));
        Assert.EndsWith("/stubs/media/95.mp4", Game.Media().m_VideoPath);
        Assert.True(Game.Media().IsPlaying());
        Assert.True(Game.Find("Loading"));
        Assert.Equal(("0:00", "2:05"), (Game.Text("CTime"), Game.Text("ATime")));
        Game.Run("wait 2");
        Assert.Equal("0:02", Game.Text("CTime"));
        Assert.False(Game.Find("Loading"));
        Assert.InRange(Game.Find("Slider").GetComponent<Slider>().value, 0.01f, 0.03f);
        Game.Run("lost 95");
        Assert.False(Game.Find("VideoCanvas"));
        Assert.Null(Game.Media().m_VideoPath);
        Game.Run("found 60");
        Assert.True(Game.Find("Hint0"));
        Assert.Null(Game.Media().m_VideoPath);
    }

    /// <summary>
    /// Seeking to 0.5 of 125 s gives 62.5 s, shown as 1:03; 0.9995 reaches the end and shows
    /// OverPlane, which CloseBtn only hides once a seek has moved away from the end.
    /// </summary>
    [Fact]
    public void VideoControlsPauseSeekAndEnd()
    {
        Game.Start();
        Game.Run("click ScanBtn", "found 95", "click PlayBtn");
        Assert.Equal("play", Game.Sprite("PlayBtn"));
        float paused = Game.Media().GetCurrentTimeMs();
        Game.Run("wait 1");
        Assert.Equal(paused, Game.Media().GetCurrentTimeMs());
        Game.Run("click PlayBtn", "seek 0.5");
        Assert.Equal("pause", Game.Sprite("PlayBtn"));
        Assert.True(Game.Media().IsPlaying());
        Assert.Equal("1:03", Game.Text("CTime"));
        Assert.False(Game.Find("OverPlane"));
        Game.Run("seek 0.9995");
        Assert.True(Game.Find("OverPlane"));
        Assert.False(Game.Media().IsPlaying());
        Game.Run("click CloseBtn");
        Assert.True(Game.Find("OverPlane"));
        Game.Run("seek 0.2", "click CloseBtn");
        Assert.Equal("0:25", Game.Text("CTime"));
        Assert.False(Game.Find("OverPlane"));
    }

    /// <summary>
    /// FullBtn stops the object tracker, and a stopped tracker makes SetStatus return before any
    /// handler hears it, so lost 95 leaves the video playing. BackBtn or the back key restarts the
    /// tracker and clears the path, the key staying in ARScan.
    /// </summary>
    [Fact]
    public void FullScreenKeepsPlayingUntilBack()
    {
        Game.Start();
        Game.Run("click ScanBtn", "found 95", "click FullBtn");
        ObjectTracker tracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
        Assert.False(tracker.IsActive);
        Assert.False(Game.Find("UICanvas"));
        Assert.True(Game.Find("VideoPanel"));
        Transform video = Game.Find("VideoCanvas").transform;
        Assert.Equal(("ARCamera", Quaternion.Euler(0, 0, 90)), (video.parent.name, video.localRotation));
        Game.Run("lost 95");
        Assert.True(Game.Media().IsPlaying());
        Game.Run("click BackBtn");
        Assert.True(tracker.IsActive);
        Assert.True(Game.Find("UICanvas"));
        Assert.False(Game.Find("VideoPanel"));
        Assert.Null(Game.Media().m_VideoPath);
        Game.Run("found 95", "click FullBtn", "back");
        Assert.Equal("ARScan", Game.Scene());
        Assert.True(tracker.IsActive);
        Assert.Null(Game.Media().m_VideoPath);
    }

    /// <summary>
    /// The icon follows a PlayerPrefs key named by the page count, so it still reads saved after
    /// the page is lost and found.
    /// </summary>
    [Fact]
    public void FavouriteIconTogglesTheSavedDay()
    {
        Game.Start();
        Game.Run("click ScanBtn", "found 95");
        Assert.Equal("unsaved", Game.Sprite("ClctBtn"));
        Game.Run("click ClctBtn");
        Assert.Equal("saved", Game.Sprite("ClctBtn"));
        Assert.True(PlayerPrefs.HasKey("95"));
        Game.Run("lost 95", "found 95");
        Assert.Equal("saved", Game.Sprite("ClctBtn"));
        Game.Run("click ClctBtn");
        Assert.Equal("unsaved", Game.Sprite("ClctBtn"));
        Assert.False(PlayerPrefs.HasKey("95"));
    }

    /// <summary>
    /// Once WifiPlayBtn allows mobile data, the next found page plays without Hint2.
    /// </summary>
    [Fact]
    public void MobileDataAsksBeforePlaying()
    {
        Game.Start();
        Game.Run("click ScanBtn", "net data", "found 90");
        Assert.True(Game.Find("Hint2"));
        Assert.Null(Game.Media().m_VideoPath);
        Game.Run("click WifiPlayBtn");
        Assert.EndsWith("/90.mp4", Game.Media().m_VideoPath);
        Game.Run("lost 90", "found 85");
        Assert.False(Game.Find("Hint2"));
        Assert.EndsWith("/85.mp4", Game.Media().m_VideoPath);
    }

    /// <summary>
    /// Saved days are set straight in PlayerPrefs; the list shows 90 before 85, and a clicked entry
    /// plays full screen until BackBtn. The back key and ExitBtn both stay in Bigen.
    /// </summary>
    [Fact]
    public void FavouritesListPlaysSavedDays()
    {
        Game.Start();
        PlayerPrefs.SetString("85", "true");
        PlayerPrefs.SetString("90", "true");
        Game.Run("click ClctBtn");
        Transform list = Game.Find("List").transform;
        Assert.Equal(new[] { "距离我的高考还有90天", "距离我的高考还有85天" }, new[] { 0, 1 }.Select(i => list.GetChild(i).GetChild(1).GetComponent<Text>().text));
        Game.Run("click Clct(Clone)");
        Assert.EndsWith("/90.mp4", Game.Media().m_VideoPath);
        Assert.False(Game.Find("UICanvas"));
        Assert.True(Game.Find("VideoPanel"));
        Game.Run("click BackBtn");
        Assert.True(Game.Find("UICanvas"));
        Assert.Null(Game.Media().m_VideoPath);
        Game.Run("back");
        Assert.Equal("Bigen", Game.Scene());
        Game.Run("click ClctBtn", "click ExitBtn");
        Assert.Equal("Bigen", Game.Scene());
    }

    [Fact]
    public void BackKeyInScannerReturnsToCalendar()
    {
        Game.Start();
        Game.Run("click ScanBtn");
        Assert.Equal("ARScan", Game.Scene());
        Game.Run("back");
        Assert.Equal("Bigen", Game.Scene());
    }

    /// <summary>
    /// Every Behaviour under the page's first child, inactive ones included, is on only while the
    /// page is found.
    /// </summary>
    [Fact]
    public void WireframeShowsFoundPagesOnly()
    {
        Game.Start();
        Game.Run("click ScanBtn", "found 95");
        GameObject page = Game.Find("95").transform.GetChild(0).gameObject;
        Assert.All(page.GetComponentsInChildren<Behaviour>(true), b => Assert.True(b.enabled));
        Game.Run("lost 95");
        Assert.All(page.GetComponentsInChildren<Behaviour>(true), b => Assert.False(b.enabled));
    }

    /// <summary>
    /// A later day opens no video canvas; after the path is overwritten, an empty name sets it back
    /// to the last page's file, read by reflection.
    /// </summary>
    [Fact]
    public void ARSceneMgrIgnoresLaterDaysAndReplaysTheLastPage()
    {
        Game.Start();
        Game.Run("click ScanBtn");
        ARSceneMgr.Instance.GetTracker("60");
        Assert.False(Game.Find("VideoCanvas"));
        ARSceneMgr.Instance.GetTracker("95");
        Assert.True(Game.Find("VideoCanvas"));
        videoPlayer.Instance.setVideoPath("other");
        ARSceneMgr.Instance.GetTracker("");
        Assert.EndsWith("/stubs/media/95.mp4", Game.VideoPath());
    }

    /// <summary>
    /// The armature sits at (5, 0, 1), walks and is flipped on x.
    /// </summary>
    [Fact]
    public void HelloBuildsAWalkingFlippedArmature()
    {
        Game.Start();
        Game.Run("scene Hello");
        UnityArmatureComponent armature = Game.Find("Armature").GetComponent<UnityArmatureComponent>();
        Assert.Equal(new Vector3(5, 0, 1), armature.transform.localPosition);
        Assert.Equal("walk", armature.animation.lastAnimationName);
        Assert.True(armature.armature.flipX);
    }
}
