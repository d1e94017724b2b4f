/*
 * Shows and hides a scrollable list of 100 day cells. OpenList toggles the panel and its peer
 * "Button". On each opening it restores the content to the position first recorded and, the first
 * time only, builds the cells. Each cell shows its number and a formatted date from CalendarData,
 * gets a DataCelBtnEvent, and is greyed when it falls below Datamgr's leftDay.
 */
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

public class DataListCtrl : Singleton<DataListCtrl> {
    public GameObject parent;
    public GameObject cell;

    [HideInInspector] public bool isInSelect;

    //设备宽度
    private float width;
    //设备高度
    private float height;
    //画板占计算机总宽的比例
	public float widthAmend;
    //画板宽度
    private float gridWidth;
    //画板长宽比
    public float gridAspect;
    //画板高度
    private float gridHeight;

    //begin
    private int leftPadding;

    public GridLayoutGroup mGLG;

    //startPostion
    private Vector3 startPostion;

    // Use this for initialization
    void Start () {
        parent.SetActive(false);
        Utils.Peer(parent, "Button").SetActive(false);
        //用于布局显示
        width = Screen.width;
        height = Screen.height;

        // With width 1080, widthAmend 0.5 and gridAspect 2, gridWidth is 540 and gridHeight 270. A
        // gridAspect of 0 makes the float division yield infinity.
        getAmend();
    }

    private void CreatList() {
        // A grid that already has children is taken as built, so reopening the list adds no second
        // set of 100.
        if (mGLG.transform.childCount == 0) {
            //scroww有子对象，那么就默认已经实例化
            for (int i = 100 ; i > 0 ; i--) {
                GameObject newCell = Instantiate(cell);
                newCell.transform.SetParent(mGLG.transform);
                newCell.transform.localScale = Vector3.one;
                newCell.transform.localPosition = Vector3.zero;

                newCell.name = i.ToString();
                newCell.transform.GetChild(0).GetComponent<Text>().text = "[" + i.ToString() + "]";
                // leftDaysDic must hold every key from 1 to 100, or the indexer throws
                // KeyNotFoundException.
                string s = CalendarData.Instance.leftDaysDic[i];
                newCell.transform.GetChild(1).GetComponent<Text>().text = CalendarData.Instance.ConverDataToFormat(s);
                newCell.AddComponent<DataCelBtnEvent>();
                // With leftDay 30, cells 1 to 29 turn grey and 30 to 100 keep their colour, the
                // same bound DataCelBtnEvent uses to allow a click.
                if (i < Datamgr.Instance.leftDay) {
                    newCell.transform.GetChild(0).GetComponent<Text>().color = new Color(0.3f,0.3f,0.3f);
                    newCell.transform.GetChild(1).GetComponent<Text>().color = new Color(0.3f, 0.3f, 0.3f);
                }
            }
            Debug.Log(mGLG.transform.childCount);

            setGrid();
        }
    }

    //获取缩放比例
    private void getAmend() {
        gridWidth = width * widthAmend;
        gridHeight = gridWidth / gridAspect;
    }

    //范围约定好了就用固定值
    private void setGrid() {
        // The cell size is fixed at 460 by 100 whatever the computed grid size.
        mGLG.cellSize = new Vector2(460, 100);
    }

    // Update is called once per frame
    void Update () {
        
    }

    public void OpenList() {
        // Each call flips the state, so the same method both opens and closes the list.
        isInSelect = !isInSelect;
        parent.SetActive(isInSelect);
        Utils.Peer(parent, "Button").SetActive(isInSelect);

        //这里开始实例化创建
        //如果代码实例化了100条，必须把content的位置归零
        if (isInSelect) {
            // Zero stands for "not yet recorded", so the first opening captures the content's
            // layout position.
            if (startPostion == Vector3.zero) {
                startPostion = mGLG.transform.localPosition;
            }
            // Putting the content back at its recorded position returns the scroll view to its
            // start on every opening.
            mGLG.transform.localPosition = startPostion;
            CreatList();
        }
    }
}
