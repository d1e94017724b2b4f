/*
 * Builds the collection screen. On Start it checks PlayerPrefs for the keys "1" to "100" and makes
 * one entry for each key found, labelled with that day count and wired through ClctClickPlay to
 * play its video. Back leaves full-screen playback and shows the list again, and ExitCLct loads
 * the scene stored in Datamgr.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class ClctCtrl : Singleton<ClctCtrl> {
	public GameObject UICanvas;
	public GameObject clct;
	public GameObject clctParent;
    public Button Backbtn;

    [HideInInspector] public Dictionary<string, string> clctDic = new Dictionary<string, string>();

    void Start () {
        Backbtn.onClick.RemoveAllListeners();
        Backbtn.onClick.AddListener(Back);

        // Emptying the dictionary first keeps Add from throwing on a key that is already present.
        clctDic.Clear();
		for(int i = 100 ; i > 0 ; i--){
			if(PlayerPrefs.HasKey(i.ToString())){
				clctDic.Add(i.ToString(),"距离我的高考还有" + i.ToString() + "天");
                Debug.Log("AFDDDD");
            }
		}

        Creatclct();
    }

    private void Creatclct() {
        foreach(KeyValuePair<string,string> kvp in clctDic){
			GameObject g = Instantiate(clct);
			g.transform.SetParent(clctParent.transform);
			// The template's second child must carry a Text, which receives the label.
			g.transform.GetChild(1).GetComponent<Text>().text = kvp.Value;
            ClctClickPlay ccp = g.AddComponent<ClctClickPlay>();
            ccp.myNum = kvp.Key;
		}
    }

	public void Back(){
		videoPlayer.Instance.InFullScan = false;
		UICanvas.SetActive(true);
		videoPlayer.Instance.EndVideo();
	}

    public void ExitCLct()
    {
		videoPlayer.Instance.InFullScan = false;
        SceneManager.LoadScene(Datamgr.Instance.clctBackScene);
    }
}
