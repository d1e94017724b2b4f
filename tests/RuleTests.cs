/*
 * Checks CalendarData directly and the swipe limits through Game. Day keys read
 * year_month_day_weekday with Monday as 1 and Sunday as 7, and counts fall by one a day across
 * month ends, down to 1 on the last day.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// The rules the jobs rest on: the calendar's keys, counts and texts, and the swipe limits.
/// </summary>
public class RuleTests
{
    [Fact]
    public void CalendarCountsDownAcrossMonthEnds()
    {
        Game.Start();
        CalendarData data = CalendarData.Instance;
        Assert.Equal((102, 105), (data.calenderDic.Count, data.leftDaysDic.Count));
        Assert.Equal(80, data.GetLeftDay());
        string[] days = { "2017_2_27_1", "2017_2_28_2", "2017_3_1_3", "2017_3_31_5", "2017_4_1_6", "2017_4_30_7", "2017_5_1_1", "2017_5_31_3", "2017_6_1_4", "2017_6_8_4" };
        Assert.Equal(new[] { 102, 101, 100, 70, 69, 40, 39, 9, 8, 1 }, days.Select(d => data.GetLeftDay(d)));
        Assert.Equal(days, new[] { 102, 101, 100, 70, 69, 40, 39, 9, 8, 1 }.Select(n => data.leftDaysDic[n]));
        // Today is a Tuesday, so a key with weekday digit 3 is absent and the lookup throws.
        Assert.Throws<KeyNotFoundException>(() => data.GetLeftDay("2017_3_21_3"));
    }

    [Fact]
    public void DateTextAndWeekdayNumbers()
    {
        Game.Start();
        CalendarData data = CalendarData.Instance;
        Assert.Equal(("APR.9 2017", "JUN.8 2017", ".27 2017"), (data.ConverDataToFormat("2017_4_9_7"), data.ConverDataToFormat("2017_6_8_4"), data.ConverDataToFormat("2017_2_27_1")));
        // An unknown day name gives 0.
        Assert.Equal(new[] { 1, 3, 7, 0 }, new[] { "Monday", "Wednesday", "Sunday", "Someday" }.Select(data.ConvertWeek));
    }

    [Fact]
    public void SwipesStopAtDayHundredAndWaitWhileTheListIsOpen()
    {
        Game.Start();
        // A swipe while the date list is open is ignored.
        Game.Run("click DateBtn", "touch 100 900 900 900");
        Assert.Equal("MAR.21 2017", Game.Text("Date"));
        Game.Run("click 100");
        Assert.Equal(("MAR.1 2017", "102"), (Game.Text("Date"), Game.Sprite("Pic0")));
        // Single-digit days in the week row carry a leading space.
        Assert.Equal(new[] { "27", "28", " 1", " 5" }, new[] { "Mon", "Tue", "Wed", "Sun" }.Select(Game.Text));
        // Day 100 is the limit, so this right swipe is refused.
        Game.Run("touch 100 900 900 900");
        Assert.Equal("MAR.1 2017", Game.Text("Date"));
        Game.Run("touch 900 900 100 900");
        Assert.Equal(("MAR.2 2017", "101"), (Game.Text("Date"), Game.Sprite("Pic0")));
    }
}
