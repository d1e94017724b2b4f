/*
 * Shows a first-run tutorial overlay. Awake destroys it when the PlayerPrefs key Hinting already
 * exists. NextHint steps through imgs until it passes the last image, then removes the overlay and
 * saves the key.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hinting : Singleton<Hinting>
{


    public Sprite[] imgs;
    Image img;
    int tempHintNum;

    // Use this for initialization
    void Awake ()
    {

        //判读是不是第一次进入游戏
        if (PlayerPrefs.HasKey("Hinting"))
        {
            Destroy(gameObject);
        }
        else
        {
            img = GetComponent<Image>();
            img.enabled = false;
            GetComponent<Button>().enabled = false;

        }



    }
	
    // Only reached on a first run: otherwise Awake has destroyed the overlay.
    void Start()
    {
        StartHinting();
    }

    public void StartHinting()
    {
        img.enabled = true;
        GetComponent<Button>().enabled = true;
        img.sprite = imgs[0];
        tempHintNum = 0;


    }



    public void NextHint()
    {
        tempHintNum++;
        // With three images, the third call reaches 3 and ends the tutorial; the saved value is
        // empty because only the key's presence is checked.
        if (tempHintNum == imgs.Length)
        {
            Destroy(gameObject);
            //记录
            PlayerPrefs.SetString("Hinting", "");
        }
        else
        {
            img.sprite = imgs[tempHintNum];
        }

 




    }




}
