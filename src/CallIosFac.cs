/*
 * Forwards share and store-link requests to native functions linked into the iOS build as
 * "__Internal", reached through one instance created on first access.
 */
using System.Runtime.InteropServices;

public class CallIosFac
{
     private static CallIosFac instance;
    public static CallIosFac Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CallIosFac();
            }
            return instance;
        }
    }


    /// <summary>
    /// The type and path strings go to the native share function exactly as passed.
    /// </summary>
    [DllImport("__Internal", EntryPoint = "share")]
    static extern void share(string type, string path);

    public void Share(string type, string path) {
        share(type, path);
    }

    [DllImport("__Internal", EntryPoint = "openUrl")]
    static extern void openUrl(string url);

    public void OpenStore(string url) {
        openUrl(url);
    }
}
