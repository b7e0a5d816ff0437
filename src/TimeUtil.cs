/*
 * Converts between Unix-second timestamps, date strings and local DateTime values, and formats
 * second counts as hh:mm:ss. The day and remaining-time helpers build on TimeStampToDateTime,
 * GetDiffToSecond and SecondToStrTime.
 */
using System;

/// <summary>
/// Time helpers. Timestamps are seconds since 1970-01-01 UTC, shown in local time.
/// </summary>
public class TimeUtil
{
    //时间戳转本地时间
    public static DateTime TimeStampToDateTime(long lTimeStamp)
    {
        return DateTimeOffset.FromUnixTimeSeconds(lTimeStamp).LocalDateTime;
    }

    //日期字符串转时间戳
    public static long StringDataToTimeStamp(string sDate)
    {
        // A parsed DateTime of Unspecified or Local kind is taken as local time here, so the
        // string is read as a local date.
        return new DateTimeOffset(StringToDateTime(sDate)).ToUnixTimeSeconds();
    }

    //日期字符串转时间，格式不对时抛出异常
    public static DateTime StringToDateTime(string sDate)
    {
        // Parsing follows the current culture; a null string gives DateTime.MinValue.
        return Convert.ToDateTime(sDate);
    }

    //从dtFrom到现在的秒数
    public static float GetDiffToSecond(DateTime dtFrom)
    {
        return GetDiffToSecond(DateTime.Now, dtFrom);
    }

    //dtEnd减去dtStart的秒数
    public static float GetDiffToSecond(DateTime dtEnd, DateTime dtStart)
    {
        return (float)(dtEnd - dtStart).TotalSeconds;
    }

    //从时间戳那天到今天的天数
    public static int DayOffWithTimeStep(long lTimeStamp)
    {
        return (DateTime.Today - TimeStampToDateTime(lTimeStamp).Date).Days;
    }

    public static bool IsTheSameDay(DateTime dt1, DateTime dt2)
    {
        return dt1.Date == dt2.Date;
    }

    //现在是否在两个时间之间
    public static bool IsBetweenDateTime(DateTime dtStart, DateTime dtEnd)
    {
        DateTime dtNow = DateTime.Now;
        return dtNow >= dtStart && dtNow <= dtEnd;
    }

    //秒数转 时:分:秒
    public static string SecondToStrTime(int nSecond)
    {
        // Hours are not wrapped: 3725 gives "01:02:05" and 90000 gives "25:00:00".
        return string.Format("{0:D2}:{1:D2}:{2:D2}", nSecond / 3600, nSecond / 60 % 60, nSecond % 60);
    }

    //到明天0点的剩余时间
    public static string GetLeftTimeToNextDay()
    {
        // The cast drops fractional seconds, so 59.9 seconds left shows as "00:00:59".
        return SecondToStrTime((int)GetDiffToSecond(DateTime.Today.AddDays(1), DateTime.Now));
    }
}
