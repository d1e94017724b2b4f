/*
 * Plays the calendar's Add and Minus animations. When each one finishes, it returns to Idle and
 * has CalendarData shift the pictures one day later or one day earlier.
 */
using UnityEngine;

public class CalenderMoveCtrl : Singleton<CalenderMoveCtrl>
{
    Animation anim;

    // Use this for initialization
    void Start ()
    {
        anim = GetComponent<Animation>();


	}
	
    public void AddData()
    {
        // A new slide starts only when nothing or Idle is playing, so swipes made during a slide
        // are dropped.
        if(!anim.isPlaying || anim.IsPlaying("Idle"))
        anim.Play("Add");
    }

    public void MiutData()
    {
        if (!anim.isPlaying || anim.IsPlaying("Idle"))
            anim.Play("Minus");

    }

    void OnAddPlayOver()
    {
        anim.Play("Idle");

        Timer_FacEvent changeDataPic = () =>
        {
            Singleton<CalendarData>.Instance.ChangeDataPic(true);
        };

        //由于Annimation播放的时候调用该动作，所以先等待动画结束，再进行切图操作
        Singleton<TimerMgr>.Instance.WaitEndFram(changeDataPic);


    }

    void OnMinePlayOver()
    {
        anim.Play("Idle");
        Singleton<CalendarData>.Instance.ChangeDataPic(false);
    }

}
