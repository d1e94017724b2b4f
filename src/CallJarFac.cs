/*
 * Forwards share and store-link requests on Android to Java methods named share and openUrl on the
 * Unity player's current activity, reached through one instance created on first access.
 */
using UnityEngine;

public class CallJarFac
{
    private static CallJarFac instance;
    public static CallJarFac Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CallJarFac();
            }
            return instance;
        }
    }
    // 声明 android api 需要用到的工具类
    private AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

    public void Share(string type, string path) {

        // The activity is looked up on every call, so each call goes to whichever activity is
        // current at that moment.
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        Debug.Log("CallJarshare");
        currentActivity.Call("share", type, path);
    }

    public void OpenStore(string url)
    {

        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        Debug.Log("CallJarOpenURL");
        currentActivity.Call("openUrl", url);
    }
}
