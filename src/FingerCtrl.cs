/*
 * Turns single-finger swipes into calendar and share-mode actions. Update reads only the first
 * touch, keeps its start position on Began and compares it with the end position on Ended. A
 * vertical move beyond 15% of screen height toggles share mode through UIMgr. Otherwise, a
 * horizontal move beyond 15% of screen width steps the calendar through CalenderMoveCtrl, but only
 * while share mode is off.
 */
using UnityEngine;

/// <summary>
/// 监听触摸
/// </summary>
public class FingerCtrl :Singleton<FingerCtrl>
{
    bool touchStart = false;
    float touchDeltaPosX;
    float DeltaPosX;

    Vector3 oldPos;
    Vector3 newPos;

    //推上照片
    float TemposX;
    /// <summary>
    /// Mirrors the mode last sent to UIMgr.ToShareModel; Start sets it off.
    /// </summary>
    bool InShareModel;

    // Use this for initialization
	void Start ()
    {
	    
        InShareModel = false;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.touchCount > 0)
        {
            switch (Input.GetTouch(0).phase)
            {
                case TouchPhase.Began:
                    oldPos = Input.GetTouch(0).position;
                    break;
                case TouchPhase.Ended:

                    // While DataListCtrl is selecting, the swipe is ignored; this return also ends
                    // the whole Update call.
                    if (Singleton<DataListCtrl>.Instance.isInSelect) return;

                    newPos = Input.GetTouch(0).position;

                    //判断上滑半屏
                    if (Mathf.Abs(oldPos.y - newPos.y) > Screen.height*0.15f)
                    {


                        Debug.Log("InShareModel");
                        // Vertical is checked first, so a diagonal swipe past both thresholds only
                        // toggles share mode. Touch y grows upward, so a negative oldPos.y -
                        // newPos.y is an upward swipe that enters share mode, and a downward swipe
                        // leaves it.
                        if (!InShareModel)
                        {
                            if (oldPos.y - newPos.y < 0)
                            {
                                InShareModel = true;
                                Singleton<UIMgr>.Instance.ToShareModel(InShareModel);

                            }
                        }
                        else
                        {
                            if (oldPos.y - newPos.y > 0)
                            {
                                InShareModel = false;
                                Singleton<UIMgr>.Instance.ToShareModel(InShareModel);

                            }

                        }
                        

                    }
                    else if(Mathf.Abs(oldPos.x - newPos.x) > Screen.width*0.15f)
                    {
                        if (!InShareModel)
                        {
                            // A leftward swipe moves to a later date via AddData while the shown
                            // count is above today's leftDay and at most 100; on today itself it
                            // shows hint 0 instead.
                            if (oldPos.x - newPos.x > 0)
                            {
                                if (Datamgr.Instance.crntDisplayDay > Datamgr.Instance.leftDay &&
                                Datamgr.Instance.crntDisplayDay <= 100)
                                {
                                    Singleton<CalenderMoveCtrl>.Instance.AddData();
                                    Debug.Log("JIa");
                                }
                                else if (Datamgr.Instance.crntDisplayDay == Datamgr.Instance.leftDay)
                                {
                                    Singleton<NetMgr>.Instance.DisplayHint(GameObject.Find("Canvas").GetComponent<Canvas>(), 0);
                                }

                            }
                            else
                            {
                                // A rightward swipe moves to an earlier date, allowed from today
                                // until the count reaches 100, which is 1 Mar.
                                if (Datamgr.Instance.crntDisplayDay >= Datamgr.Instance.leftDay &&
                                Datamgr.Instance.crntDisplayDay < 100)
                                {
                                    Singleton<CalenderMoveCtrl>.Instance.MiutData();
                                    Debug.Log("Jian");
                                }
                            }

                        }
                    }





                    break;
                default:
                    break;
            }



        }
    }
   

   








}
