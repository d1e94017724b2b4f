using UnityEngine;
using UnityEngine.SceneManagement;

public class UIMgr : Singleton<UIMgr>
{
    /// <summary>
    /// Backgrounds of Monday to Sunday.
    /// </summary>
    public GameObject[] dayBgs;
    public GameObject sharePanel;

    /// <summary>
    /// weekDay is 1 (Monday) to 7 (Sunday).
    /// </summary>
    public void ChangeCrntDayBg(int weekDay)
    {
        for (int i = 0; i < dayBgs.Length; i++)
        {
            dayBgs[i].SetActive(i == weekDay - 1);
        }
    }

    public void ToShareModel(bool InShareModel)
    {
        sharePanel.SetActive(InShareModel);
    }

    public void ToBigen()
    {
        SceneManager.LoadScene("Bigen");
    }
}
