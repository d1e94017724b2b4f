/*
 * Drives target-triggered video playback on an AVProVideo MediaPlayer. GetTracker or PalyVideo
 * builds a URL from Datamgr.Instance.url plus the name and ".mp4", opens and plays it, and starts
 * a DBAnimCtrl buffering animation. Each frame, Update formats the elapsed and total time, keeps
 * the seek slider in step, shows OverPlane near the end, and starts or ends buffering when seeking
 * begins or stops. CurtTracker is shared by these methods: an empty name falls back to it, and
 * Collction stores or removes it as a PlayerPrefs key. fullscene parents VideoCanvas to the main
 * camera and stops Vuforia object tracking, and exitFullScene restarts tracking and restores the
 * world-space layout.
 */
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vuforia;


public class videoPlayer : Singleton<videoPlayer> {

	[Header("Canvas")]
	public Canvas VideoCanvas;
	public Canvas UICanvas;

	public Button fullScanBtn;
	public Button playBtn;
	public Button clctBtn;
	/// <summary>
	/// Update skips all timeline work while Info is null or the duration is zero.
	/// </summary>
	public MediaPlayer mediaPlayer;
	public Slider _videoSeekSlider;
	//视频seek条的值
    float _setVideoSeekSliderValue;
	/// <summary>
	/// URL of the current clip; it is emptied whenever playback is stopped.
	/// </summary>
	private string videoPath;
    //识别的名字
    private string CurtTracker;


    public GameObject OverPlane;
    /// <summary>
    /// Sprite table: 0 and 1 are the play button's paused and playing icons, and 2 and 3 are the
    /// collect button's saved and unsaved icons.
    /// </summary>
    public Sprite[] ImageArr;

    public Text c_time;
    public Text a_Time;

    public Button backBtn;

    /// <summary>
    /// The seeking state sampled this frame and the state at the last change; comparing them lets
    /// Update call StartBuffer or EndBuffer only on transitions.
    /// </summary>
    bool IsInBuffer;
    bool TempIsInBuffer;

    #region 相关辅助
    bool IsInTrackerWiatPlay;//是否处于找到目标等待播放
    bool IsInPause;//是否正在暂停
    public bool InFullScan = false;//是否是全屏阅读
    bool _wasPlayingOnScrub = false;//影片播放的拉动

    #endregion

	/// <summary>
	/// The back button gets its exitFullScene listener only in the ARScan scene, and it starts
	/// hidden there.
	/// </summary>
	void Start()
    {
        OverPlane.SetActive(false);
        if (SceneManager.GetActiveScene().name == "ARScan")
        {
            backBtn.onClick.AddListener(exitFullScene);
            backBtn.gameObject.SetActive(false);
        }

    }

	void Update()
	{
        // Android back key: in full screen it leaves full screen in ARScan or calls ClctCtrl.Back
        // elsewhere; otherwise ARScan calls UIMgr.ToBigen and other scenes call ClctCtrl.ExitCLct.
        if (Input.GetKeyDown(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
        {
            if (InFullScan)
            {
                //如果是体验场景
                if (SceneManager.GetActiveScene().name == "ARScan")
                {
                    exitFullScene();
                }
                else
                {
                    Singleton<ClctCtrl>.Instance.Back();

                }
                  
            }
            else
            {
                //如果是体验场景
                if (SceneManager.GetActiveScene().name == "ARScan")
                {
                    Singleton<UIMgr>.Instance.ToBigen();
                }
                else
                {
                    Singleton<ClctCtrl>.Instance.ExitCLct();

                }
            }

        }

		//播放条处理
        if (mediaPlayer && mediaPlayer.Info != null && mediaPlayer.Info.GetDurationMs() > 0f)
        {

            // The first frame with a known duration after GetTracker or PalyVideo ends the
            // buffering animation that those methods started.
            if (IsInTrackerWiatPlay)
            {
                IsInTrackerWiatPlay = false;
                EndBuffer();
            }

            float currentTime = mediaPlayer.Control.GetCurrentTimeMs();
            float allduration = mediaPlayer.Info.GetDurationMs();
            // The float is cast to int before dividing, so milliseconds truncate to whole seconds:
            // 75400 ms becomes 75 s.
            int currentSecond = (int)currentTime / 1000;
            int allDurationSecond = (int)allduration / 1000;


            // Seconds below ten get a leading zero, so 75 s prints as 1:15 and 65 s as 1:05;
            // minutes are not padded and can exceed 59.
            if (currentSecond % 60 < 10)
            {
                c_time.text = (currentSecond / 60) + ":0" + currentSecond % 60;
            }
            else
            {

                c_time.text = (currentSecond / 60) + ":" + currentSecond % 60;
            }

            if (allDurationSecond % 60 < 10)
            {
                a_Time.text = (allDurationSecond / 60) + ":0" + allDurationSecond % 60;
            }
            else
            {

                a_Time.text = (allDurationSecond / 60) + ":" + allDurationSecond % 60;
            }

            // Progress fraction from 0 to 1, e.g. 30000 of 120000 ms gives 0.25; it is remembered
            // so that OnVideoSeekSlider can ignore this value.
            float time = (currentTime / allduration);


            _setVideoSeekSliderValue = time;
            _videoSeekSlider.value = time;


            //播放完成事件
            if (currentTime >= allduration*0.999f)
            {
                // The clip counts as finished from 99.9% of its duration, e.g. 119880 ms of a
                // 120000 ms clip; it is then paused and OverPlane is shown.
                mediaPlayer.Pause();
                OverPlane.gameObject.SetActive(true);
            }
            else
            {
                IsInBuffer = mediaPlayer.Control.IsSeeking();

                if (IsInBuffer != TempIsInBuffer)
                {
                    TempIsInBuffer = IsInBuffer;

                    if (IsInBuffer)
                    {
                        StartBuffer();
                    }
                    else
                    {
                        EndBuffer();
                    }
                }


            }
        }


        
	}

    /// <summary>
    /// Only remembers the name; PlayVideoWithOutWifi plays it later.
    /// </summary>
    public void GetTrackerNoWifi(string trackerName)
    {
        Debug.Log(trackerName);
        CurtTracker = trackerName;
    }

    public void PlayVideoWithOutWifi()
    {
        // Sets the NetMgr flag before GetTracker runs.
        Singleton<NetMgr>.Instance.userPlayVideoWithoutWifi = true;

        Debug.Log(CurtTracker);

        GetTracker(CurtTracker);
    }

    //进入
    public void GetTracker(string trackerName)
    {
        // Opening a clip hides OverPlane first. An empty name replays CurtTracker, and any other
        // name replaces it.
        CloseOverPlan();

        //如果是为空，那么trackername就是curtracker
        if (trackerName == string.Empty)
        {
            trackerName = CurtTracker;
        }
        else
        {
            CurtTracker = trackerName;
        }

        // The name must parse as an integer. A value below Datamgr.Instance.leftDay shows hint 0
        // and returns before any video opens; otherwise hint 1 is shown and playback continues.
        if (int.Parse(trackerName) < Datamgr.Instance.leftDay)
        {
            Singleton<NetMgr>.Instance.DisplayHint(UICanvas, 0);
            return;
        }
        else
        {
            Singleton<NetMgr>.Instance.DisplayHint(UICanvas, 1);
        }

        //展示画布
        VideoCanvas.gameObject.SetActive(true);
        //链接视频
        //设置播放URL
        videoPath = Datamgr.Instance.url + trackerName + ".mp4";
        // IsInPause is reset before PauseAndPlay, so that call always takes its play branch.
        IsInPause = false;
        setVideoPath(videoPath);
        onLinkVideo();
        PauseAndPlay();
        // The collect icon shows whether a PlayerPrefs key with this name exists, which is the key
        // that Collction writes.
        if (PlayerPrefs.HasKey(trackerName))
        {
            clctBtn.GetComponent<Image>().sprite = ImageArr[2];
        }
        else
        {
            clctBtn.GetComponent<Image>().sprite = ImageArr[3];
        }

        IsInTrackerWiatPlay = true;

        StartBuffer();

    }

    //丢
    public void LostTracker()
    {
        // Buffering ends even in full screen, where the early return keeps the video playing after
        // the target is lost.
        EndBuffer();

        if (InFullScan) { return; }


        Singleton<NetMgr>.Instance.CloseHint();


        CurtTracker = string.Empty;

        //画布恢复
        VideoCanvas.gameObject.SetActive(false);


        //结束视频播放
        videoPath = string.Empty;



        onStop();

          // InFullScan is already false here, so exitFullScene only restores the canvas layout and
          // buttons.
          exitFullScene();
    }

    public void CloseOverPlan()
    {
        OverPlane.SetActive(false);
    }
    //进入
    public void PalyVideo(string VideoName)
    {

        CloseOverPlan();
        //如果是为空，那么trackername就是curtracker
        if (VideoName == string.Empty)
        {
            VideoName = CurtTracker;
        }
        else
        {
            CurtTracker = VideoName;
        }
        videoPath = Datamgr.Instance.url + VideoName + ".mp4";

        //展示画布
        Singleton<hideVideoPlayer>.Instance.canvasGroup.gameObject.SetActive(true);

        // Unlike GetTracker, this path shows the hideVideoPlayer canvas group, hides the
        // full-screen and collect buttons, and skips the leftDay check.
        fullScanBtn.gameObject.SetActive(false);


        //设置视频
        setVideoPath(videoPath);
        onLinkVideo();
        IsInPause = false;
        PauseAndPlay();

        clctBtn.gameObject.SetActive(false);

        IsInTrackerWiatPlay = true;

        StartBuffer();
    }

    public void EndVideo()
    {
        //结束视频播放
        videoPath = string.Empty;
        onStop();
    }

    //设置视频地址
    public void setVideoPath(string path)
    {
        // A null path is logged and stored as null, which makes onLinkVideo refuse to open the
        // clip.
        if (path == null)
        {
            Debug.LogError("path null");
            videoPath = null;
            return;
        }
        videoPath = path;
    }

    //视频链接
    private bool onLinkVideo()
    {
        // Opens videoPath as an absolute path or URL with autoplay set and returns the player's
        // result.
        if (videoPath == null)
        {
            Debug.LogError("videoPath null");
            return false;
        }
        //设置视频链接
        return mediaPlayer.OpenVideoFromFile(RenderHeads.Media.AVProVideo.MediaPlayer.FileLocation.AbsolutePathOrURL, videoPath, true);
    }
    

    //视频开始与暂停切换
    public void PauseAndPlay()
    {
        // IsInPause true means the clip is playing and this call pauses it; false means this call
        // plays it with looping turned off.
        Debug.Log("OnPlay" + IsInPause);
        if (IsInPause)
        {
            playBtn.GetComponent<Image>().sprite = ImageArr[0];
            mediaPlayer.Pause();
            IsInPause = false;
        }
        else
        {
            playBtn.GetComponent<Image>().sprite = ImageArr[1];
            mediaPlayer.Play();
            mediaPlayer.Control.SetLooping(false);
            IsInPause = true;

        }

    }

    //挺播放
    public void onStop()
    {
        mediaPlayer.CloseVideo();
    }



    //全扫描
    public void fullscene()
    {
        // Does nothing while NetMgr.InCPM is set.
        if (Singleton<NetMgr>.Instance.InCPM)
        {
            return;
        }


        Singleton<NetMgr>.Instance.CloseHint();




        InFullScan = true;

        //暂停跟踪
        ObjectTracker tracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
        // Vuforia object tracking stops while in full screen; exitFullScene starts it again.
        tracker.Stop();

        //隐藏UICanvas
        UICanvas.gameObject.SetActive(false);
        //显示视频画布
        Singleton<hideVideoPlayer>.Instance.canvasGroup.gameObject.SetActive(true);
        //隐藏全屏TEXT
        fullScanBtn.gameObject.SetActive(false);

        //显示退出按钮
        backBtn.gameObject.SetActive(true);


        //找到摄像机
        Transform camera = Camera.main.transform.GetChild(0);
        //设置videocanvas的父节点为相机
        VideoCanvas.transform.SetParent(Camera.main.transform);
        //设置坐标
        VideoCanvas.transform.position = camera.transform.position;

        // The canvas sits at the camera's first child and is turned 90 degrees about the camera's
        // forward axis.
        VideoCanvas.transform.localRotation = Quaternion.Euler(0, 0, 90);

        Debug.Log("_______________________________" + camera.localScale);
        //视频控件的位置
        VideoCanvas.transform.localScale = (camera.localScale.x / 1000) * Vector3.one * 1.57f;

        Singleton<hideVideoPlayer>.Instance.canvasGroup.transform.SetSiblingIndex(1);

    }

    public void exitFullScene()
    {

        // Only a real full-screen exit restarts tracking, clears CurtTracker, hides VideoCanvas
        // and closes the clip; the layout reset below always runs.
        if (InFullScan)
        {
            Singleton<NetMgr>.Instance.CloseHint();

            //开始跟踪
            ObjectTracker tracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
            tracker.Start();

            InFullScan = false;


            CurtTracker = string.Empty;

            //画布恢复
            VideoCanvas.gameObject.SetActive(false);

            //结束视频播放
            videoPath = string.Empty;

            onStop();
        } 



        //显示UICanvas
        UICanvas.gameObject.SetActive(true);
        //隐藏退出按钮
        backBtn.gameObject.SetActive(false);

        fullScanBtn.gameObject.SetActive(true);
        //隐藏视频画布
        Singleton<hideVideoPlayer>.Instance.canvasGroup.gameObject.SetActive(false);


        // VideoCanvas is detached from the camera and given a fixed world placement: 1280×720,
        // rotated 90 degrees about x, and scaled by 0.07.
        VideoCanvas.transform.SetParent(null);

        RectTransform r = VideoCanvas.GetComponent<RectTransform>();
        //设置坐标
        r.localPosition = new Vector3(0, 0.1f, 34.7f);
        r.sizeDelta = new Vector2(1280, 720);
        r.rotation = Quaternion.Euler(90, 0, 0);
        //视频控件的位置
        r.localScale = Vector3.one * 0.07f;


    }


    //开始缓冲
    void StartBuffer()
    {
        Debug.Log("缓冲！！");
        // Always starts the animation; EndBuffer stops it only while DBAnimCtrl reports
        // IsInActive.
        Singleton<DBAnimCtrl>.Instance.StartBuffer();
    }

    //结束缓冲
    void EndBuffer()
    {
        if (Singleton<DBAnimCtrl>.Instance.IsInActive)
        {
            Debug.Log("结束缓冲！！");
            Singleton<DBAnimCtrl>.Instance.EndBuffer();

        }

    }

    //视频拉动
    public void OnVideoSliderDown()
    {
        // The prior playing state is saved and the clip is paused during the drag, so
        // OnVideoSliderUp resumes only clips that were playing.
        if (mediaPlayer)
        {
            // Play and Pause
            _wasPlayingOnScrub = mediaPlayer.Control.IsPlaying();
            if (_wasPlayingOnScrub)
            {
                Debug.Log("drag down and pause");
                mediaPlayer.Control.Pause();
            }
            // Set the video position
           OnVideoSeekSlider();
        }
    }

    //影片播放
    public void OnVideoSliderUp()
    {
        Debug.Log(mediaPlayer + " " + _wasPlayingOnScrub);
        // Resumes only when the drag paused a playing clip, then clears the flag so that a second
        // release does nothing.
        if (mediaPlayer &&  _wasPlayingOnScrub)
        {
            mediaPlayer.Control.Play();
            Debug.Log("drag up and play");
            _wasPlayingOnScrub = false;
        }
    }

    //视频拉动滑动
    public void OnVideoSeekSlider()

    {
        // Seeks to the slider fraction times the duration, e.g. 0.5 of 200000 ms gives 100000 ms;
        // a value equal to the one Update wrote is skipped, so Update's own writes never cause a
        // seek.
        if (mediaPlayer && _videoSeekSlider && _videoSeekSlider.value != _setVideoSeekSliderValue)
        {
            mediaPlayer.Control.Seek(_videoSeekSlider.value * mediaPlayer.Info.GetDurationMs());
        }
    }

    //收藏与取消收藏
    public void Collction()
    {
        // Toggles a PlayerPrefs key named CurtTracker with the value "true" and swaps the collect
        // icon between sprites 2 and 3.
        if (PlayerPrefs.HasKey(CurtTracker))
        {
            PlayerPrefs.DeleteKey(CurtTracker);
            clctBtn.GetComponent<Image>().sprite = ImageArr[3];
        }
        else
        {
            PlayerPrefs.SetString(CurtTracker, "true");
            clctBtn.GetComponent<Image>().sprite = ImageArr[2];
        }
    }

}
