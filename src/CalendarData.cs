/*
 * Builds a countdown calendar for 27 Feb to 8 Jun 2017 and drives its display. Start derives
 * today's key and fills two lookup tables in GanerateCalenderDic. It then stores today's days-left
 * count in Datamgr as leftDay and crntDisplayDay and draws the pictures and the week strip. Date
 * keys have the form year_month_day_weekday with no zero padding, and the weekday runs from 1 for
 * Monday to 7 for Sunday, so 8 Jun 2017 is 2017_6_8_4 and maps to 1. ToToday, ToSpecifyDate and
 * ChangeDataPic move the shown day and keep Datamgr.crntDisplayDay in step, while DisPlayDate
 * looks up neighbouring days by count in leftDaysDic.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 日历相关数据
/// </summary>
public class CalendarData:Singleton<CalendarData>
{
    /// <summary>
    /// 日期对应的剩余天数
    /// </summary>
    [HideInInspector]
    public Dictionary<string, int> calenderDic = new Dictionary<string, int>();
    /// <summary>
    /// Reverse of calenderDic, from days left to the date key, with 9 to 11 Jun (0 to -2) added for
    /// the last week strip.
    /// </summary>
    [HideInInspector]
    public Dictionary<int, string> leftDaysDic = new Dictionary<int, string>();

    public GameObject calendarPics;
    /// <summary>
    /// 一周的显示
    /// </summary>
    public GameObject WeekData;
    /// <summary>
    /// 当前年月日
    /// </summary>
    public Text date;

 



    // Use this for initialization
    void Start()
    {

        Datamgr.Instance.NowDay = DateTime.Now.Year + "_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" +
            ConvertWeek(DateTime.Now.DayOfWeek.ToString());
        GanerateCalenderDic();

        // Today's key must be one of the generated dates, 27 Feb to 8 Jun 2017; otherwise the
        // indexer throws KeyNotFoundException and nothing is drawn.
        Datamgr.Instance.leftDay = calenderDic[Datamgr.Instance.NowDay];
        Datamgr.Instance.crntDisplayDay = Datamgr.Instance.leftDay;

        DisPlayPic(Datamgr.Instance.leftDay);
        DisPlayDate(Datamgr.Instance.NowDay);

    }


    /// <summary>
    /// 恢复今天
    /// </summary>
    public void ToToday()
    {
        DisPlayPic(Datamgr.Instance.leftDay);
        DisPlayDate(Datamgr.Instance.NowDay);
        Datamgr.Instance.crntDisplayDay = Datamgr.Instance.leftDay;

    }

    public void ToSpecifyDate(int SpecifyData)
    {
        DisPlayPic(SpecifyData);
        // Counts outside -2 to 102 have no entry and throw KeyNotFoundException here, after the
        // picture row has already been changed.
        DisPlayDate(leftDaysDic[SpecifyData]);

        //当前显示更改
        Datamgr.Instance.crntDisplayDay = SpecifyData;

    }


    /// <summary>
    /// 生成天数的数据
    /// </summary>
    void GanerateCalenderDic()
    {

        //特异化出2月份

        calenderDic.Add(2017 + "_" + 2 + "_" + 27 + "_" + 1, 102);
        leftDaysDic.Add(102, 2017 + "_" + 2 + "_" + 27 + "_" + 1);
        calenderDic.Add(2017 + "_" + 2 + "_" + 28 + "_" + 2, 101);
        leftDaysDic.Add(101, 2017 + "_" + 2 + "_" + 28 + "_" + 2);

        int year = 2017;
        int month = 3;
        int day = 01;



        // Counts down from 100 on 1 Mar: 31 Mar is 70, 30 Apr is 40, 31 May is 9, and the last
        // pass, i = 99, gives 8 Jun as 1.
        for (int i = 0; i < 100; i++)
        {


            //大小月判断，是否进行了+1
            if (month % 2 != 0)
            {
                // Odd months roll over after 31 and even ones after 30, which matches March to
                // June, the only months this loop reaches.
                if (day > 31)
                {
                    day = 1;
                    month++;
                }
            }
            else
            {
                if (day > 30)
                {
                    day = 1;
                    month++;
                }
            }


            DateTime date = new DateTime(year, month, day);




            // The weekday comes from DateTime so these keys match the one Start builds from
            // DateTime.Now; Add throws ArgumentException on a repeated key, so a second run of
            // this method would fail.
            calenderDic.Add(year + "_" + month + "_" + day + "_" + ConvertWeek(date.DayOfWeek.ToString()), 100 - i);

            leftDaysDic.Add(100 - i, year + "_" + month + "_" + day + "_" + ConvertWeek(date.DayOfWeek.ToString()));
            day++;
        }

        // 9 to 11 Jun count 0 to -2 so the week strip for 8 Jun, a Thursday, has its Friday to Sunday.
        leftDaysDic.Add(0, year + "_" + 6 + "_" + 9 + "_" + 5);
        leftDaysDic.Add(-1, year + "_" + 6 + "_" + 10 + "_" + 6);
        leftDaysDic.Add(-2, year + "_" + 6 + "_" + 11 + "_" + 7);


    }

    /// <summary>
    /// 判断当前月最大天数
    /// </summary>
    /// <param name="month"></param>
    /// <returns></returns>
    int ChackMonthMaxDay(int month)
    {
        // Same odd/even rule as the loop: 3 gives 31, 4 gives 30.
        int day = 0;

        if (month%2 != 0)
        {
            day = 31;
        }
        else
        {
            day = 30;
        }

        return day;

    }

    /// <summary>
    /// 转化
    /// </summary>
    /// <param name="dayOfWeek"></param>
    /// <returns></returns>
    public int ConvertWeek(string dayOfWeek)
    {
        int shiftNum = 0;

        // Expects the English names that DayOfWeek.ToString returns; any other string yields 0.
        switch (dayOfWeek)
        {
            case "Monday":
                shiftNum = 1;
                break;
            case "Tuesday":
                shiftNum = 2;
                break;
            case "Wednesday":
                shiftNum = 3;
                break;
            case "Thursday":
                shiftNum = 4;
                break;
            case "Friday":
                shiftNum = 5;
                break;
            case "Saturday":
                shiftNum = 6;
                break;
            case "Sunday":
                shiftNum = 7;
                break;
        }

        return shiftNum;
    }

    public int GetLeftDay(string Data = "")
    {

        // An empty argument means today; an unknown key throws KeyNotFoundException.
        if (Data == string.Empty)
        {
            Data = Datamgr.Instance.NowDay;
        }
        return calenderDic[Data];

    }

    public int[] GetWeekDate(int curtNum)
    {
        int[] allDay = new int[7];

        return allDay;
    }



    void Update()
    {


    }


    void DisPlayPic(int num)
    {
        for (int i = 0; i < calendarPics.transform.childCount; i++)
        {
            // Child i gets the sprite named num + 2 - i, so with 50 and five children the row
            // shows 52, 51, 50, 49, 48, and the shown day sits at index 2.
            calendarPics.transform.GetChild(i).GetComponent<Image>().sprite =
                Singleton<ResMgr>.Instance.LoadPicReturnSpr((num + 2 - i).ToString(), "CalendarPic/");
        }
    }

    void DisPlayDate(string nowDate)
    {


        string[] datas = nowDate.Split('_');

        //当前Date
        date.text = ConverDataToFormat(nowDate);

        //一周摸几
        int num = int.Parse(datas[3]);
        // Days-left count of the shown date, the base for finding the other six days of its week.
        int tempCalenDicCount = calenderDic[nowDate];

        for (int i = 0; i < 7; i++)
        {

            // Index i = 0 is that week's Monday: for 8 Jun (count 1, weekday 4) the counts run
            // from 4 down to -2, which are 5 to 11 Jun.
            string temp = leftDaysDic[tempCalenDicCount + num - 1 - i];

            int day = int.Parse(temp.Split('_')[2]);



            string realDay = day.ToString();
            // Single-digit days get a leading space so every label has two characters.
            if (day < 10)
            {
                realDay = " " + day;
            }

            WeekData.transform.GetChild(i).GetComponent<Text>().text = realDay;

            // A smaller count is a later date, so days after today are grey while today and
            // earlier days stay white.
            if (tempCalenDicCount + num - 1 - i < Datamgr.Instance.leftDay)
            {

                WeekData.transform.GetChild(i).GetComponent<Text>().color = new Color(0.5f, 0.5f, 0.5f, 1);
            }
            else
            {
                WeekData.transform.GetChild(i).GetComponent<Text>().color = Color.white;
            }




        }


        //当前星期几的背景
        Singleton<UIMgr>.Instance.ChangeCrntDayBg(num);



    }

    /// <summary>
    /// 转化年月日
    /// </summary>
    /// <returns></returns>
    public string ConverDataToFormat(string nowDate)
    {
        string[] datas = nowDate.Split('_');

        string monthStr = string.Empty;
        // Only months 3 to 6 get a name, so 2017_6_8_4 becomes "JUN.8 2017" while 27 Feb gives
        // ".27 2017".
        switch (datas[1])
        {
            //switchmonth
            case "3":
                monthStr = "MAR";
                break;

            case "4":
                monthStr = "APR";
                break;
            case "5":
                monthStr = "MAY";
                break;
            case "6":
                monthStr = "JUN";
                break;

            default:
                break;
        }




        return monthStr + "." + datas[2] + " " + datas[0];
    }

    //++或者--的时候切图
    public void ChangeDataPic(bool IsAdd)
    {

        if (IsAdd)
        {
            // Moves one day later: each picture takes the next child's sprite and the last child
            // loads the sprite numbered one below its own, so 52..48 becomes 51..47.
            for (int i = 0; i < calendarPics.transform.childCount; i++)
            {
                if (i != calendarPics.transform.childCount - 1)
                {
                    calendarPics.transform.GetChild(i).GetComponent<Image>().sprite =
                    calendarPics.transform.GetChild(i + 1).GetComponent<Image>().sprite;

                }
                else
                {
                    // Relies on sprite names being the numbers DisPlayPic loaded; int.Parse throws
                    // on any other name.
                    calendarPics.transform.GetChild(i).GetComponent<Image>().sprite = Singleton<ResMgr>.Instance.LoadPicReturnSpr((int.Parse(calendarPics.transform.GetChild(i).GetComponent<Image>().sprite.name) - 1).ToString(), "CalendarPic/");

                }
                Debug.Log(calendarPics.transform.GetChild(i).GetComponent<Image>().sprite.name);
            }

            // One day fewer left means the next calendar date.
            Datamgr.Instance.crntDisplayDay--;
        }
        else
        {
            // Walks backwards so each child copies its left neighbour's sprite before that
            // neighbour is overwritten.
            for (int i = calendarPics.transform.childCount - 1; i >= 0; i--)
            {
                if (i != 0)
                {
                    calendarPics.transform.GetChild(i).GetComponent<Image>().sprite =
                    calendarPics.transform.GetChild(i - 1).GetComponent<Image>().sprite;

                }
                else
                {


                    // By now child 1 holds child 0's old sprite, so child 0 loads that number plus
                    // one: 52..48 becomes 53..49.
                    calendarPics.transform.GetChild(i).GetComponent<Image>().sprite = Singleton<ResMgr>.Instance.LoadPicReturnSpr((int.Parse(calendarPics.transform.GetChild(1).GetComponent<Image>().sprite.name) + 1).ToString(), "CalendarPic/");

                };

            }

            Datamgr.Instance.crntDisplayDay++;

        }



        // Redraws the week strip and date text for the new count; the pictures were already
        // shifted above.
        DisPlayDate(leftDaysDic[Datamgr.Instance.crntDisplayDay]);
    }





}
