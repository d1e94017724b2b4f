using UnityEngine;

/// <summary>
/// Hints: 0 that day hasn't come yet, 1 page found, 2 on mobile data, play anyway?
/// </summary>
public class NetMgr : Singleton<NetMgr>
{
    public GameObject[] hints;

    [HideInInspector] public bool InCPM;
    [HideInInspector] public bool userPlayVideoWithoutWifi;

    /// <summary>
    /// Shows hint num on that canvas and hides the others.
    /// </summary>
    public void DisplayHint(Canvas canvas, int num)
    {
        hints[num].transform.SetParent(canvas.transform, false);
        for (int i = 0; i < hints.Length; i++)
        {
            hints[i].SetActive(i == num);
        }
    }

    public void CloseHint()
    {
        foreach (GameObject hint in hints)
        {
            hint.SetActive(false);
        }
    }
}
