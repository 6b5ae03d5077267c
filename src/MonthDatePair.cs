/*
 * Stores a month and day as obscured ints and turns them into a date for a chosen year.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;

[System.Serializable]
public class MonthDatePair
{
    public ObscuredInt month;
    public ObscuredInt day;

    public MonthDatePair( int month, int day)
    {
        this.month = month;
        this.day = day;
    }
    public DateTime Get_DateTime( int year )
    {
        // Throws ArgumentOutOfRangeException when that year lacks the day, such as February 29
        // outside leap years.
        return new DateTime( year, month, day );
    }
}
