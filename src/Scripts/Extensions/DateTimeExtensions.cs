/*
 * Adds a WeekOfYear extension that numbers a date's week using the current culture's calendar,
 * week rule and first day of week.
 */
using System;
using System.Globalization;
using UnityEngine;

public static class DateTimeExtensions
{
    static int[] moveByDays = new int[] { 6, 7, 8, 9, 10, 4, 5 };

    public static int WeekOfYear(this DateTime date)
    {
        CultureInfo cul = CultureInfo.CurrentCulture;

        return cul.Calendar.GetWeekOfYear(date, cul.DateTimeFormat.CalendarWeekRule, cul.DateTimeFormat.FirstDayOfWeek);
    }
}
