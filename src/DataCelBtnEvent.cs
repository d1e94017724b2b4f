/*
 * Handles a click on one day cell. Cells numbered at least Datamgr's leftDay toggle the list and
 * move the calendar to that day. Lower cells show hint 0 on the "Canvas" object.
 */
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

public class DataCelBtnEvent : MonoBehaviour {
    [HideInInspector] public int myDataNum;

	// Use this for initialization
	void Start () {
		Button btn = gameObject.AddComponent<Button>();
        btn.onClick.AddListener(OnClick);

		// The GameObject name must be an integer string, which DataListCtrl sets, or int.Parse
		// throws.
		myDataNum = int.Parse(name);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnClick(){
        //btn按钮可交互的时候才能点击
        if (myDataNum >= Datamgr.Instance.leftDay) {
            DataListCtrl.Instance.OpenList();
            Debug.Log(myDataNum);
            Singleton<CalendarData>.Instance.ToSpecifyDate(myDataNum);
        }
        else {
            NetMgr.Instance.DisplayHint(GameObject.Find("Canvas").GetComponent<Canvas>(),0);
        }
    }
}
