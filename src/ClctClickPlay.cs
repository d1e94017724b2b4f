/*
 * Sets the full-screen flag, hides the UI canvas and plays the video numbered myNum when this
 * collection entry's button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ClctClickPlay : MonoBehaviour {
	public string myNum;
    void Start () {
        // Clearing listeners first leaves exactly one click handler.
        GetComponent<Button>().onClick.RemoveAllListeners();
        GetComponent<Button>().onClick.AddListener(clickPlayVideo);
    }

    private void clickPlayVideo() {
		videoPlayer.Instance.InFullScan = true;
		ClctCtrl.Instance.UICanvas.SetActive(false);
        videoPlayer.Instance.PalyVideo(myNum);
    }
}
