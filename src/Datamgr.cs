/// <summary>
/// 整体数据数据管理
/// </summary>
public class Datamgr
{
    static Datamgr instance;
    /// <summary>
    /// Created on first access; CalendarData.Start fills NowDay, leftDay and crntDisplayDay.
    /// </summary>
    public static Datamgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new Datamgr();
            }
            return instance;
        }
    }

    /// <summary>
    /// 当前天数
    /// </summary>
    public string NowDay;
    /// <summary>
    /// Days left on today's date, taken from CalendarData's table.
    /// </summary>
    public int leftDay;
    /// <summary>
    /// Days-left count of the date on screen; ChangeDataPic lowers it for a later date and raises
    /// it for an earlier one.
    /// </summary>
    public int crntDisplayDay;
    /// <summary>
    /// 物料存放跳转处
    /// </summary>
    public string clctBackScene = "Bigen";
    //Clct跳转的场景

    /// <summary>
    /// 服务器存放附件路径
    /// </summary>
    public string url = "http://img.media-host.example/";
    public string ShopUrl= "https://shop.example/goods/100000001";
    public string ImgPath = "http://www.baidu.com/";

}
