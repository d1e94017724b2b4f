/*
 * Starts the video for a numeric tracker name. GetTracker ignores numbers below Datamgr.leftDay,
 * remembers the last name so an empty call replays it, shows VideoCanvas and passes videoPlayer a
 * URL built from Datamgr.url.
 */
using UnityEngine;

public class ARSceneMgr : Singleton<ARSceneMgr>
{
    [Header("Canvas")]
    public Canvas VideoCanvas;
    public Canvas UICanvas;
    string CurtTracker;

    bool IsInTrackerWiatPlay;

    // Use this for initialization
    void Start ()
    {
        
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void GetTracker(string trackerName)
    {
        // int.Parse throws FormatException for a non-numeric name; with leftDay 40, tracker "39"
        // returns here while "40" goes on to play.
        if (trackerName != string.Empty && int.Parse(trackerName) < Datamgr.Instance.leftDay)
            return;

        if(trackerName == string.Empty)
        {
            trackerName = CurtTracker;
        }
        else
        {
            CurtTracker = trackerName;
        }

        VideoCanvas.gameObject.SetActive(true);


        string videoUrl = Datamgr.Instance.url + trackerName + ".mp4";



        Singleton<videoPlayer>.Instance.setVideoPath(videoUrl);

    }
}
