using UnityEngine;
using UnityEngine.SceneManagement;
using DragonBones;

public class LoadBigen : MonoBehaviour {


    public UnityArmatureComponent uac;


	// Use this for initialization
	void Start ()
    {
        // Plays the intro once, then loads the Bigen scene 2.5 seconds later without blocking.
        uac.animation.Play("newAnimation",1);
        //等待2.5秒跳入场景
        Singleton<TimerMgr>.Instance.WaitTime(2.5f,load);

	}

    void load()
    {
        SceneManager.LoadSceneAsync("Bigen");

    }
	
	// Update is called once per frame
	void Update ()
    {

	}
}
