/*
 * Formats numbers for labels: seconds as clock text, and counts shortened to fit a character
 * limit.
 */
using System.Globalization;

public class SHFormatter
{
    public static string TimeFormat(int seconds)
    {
        // Example: 125 gives 02:05; 3725 gives 01:02:05, with minutes reduced mod 60 only when
        // hours show, and hours wrap at 24.
        int hours = seconds / 3600;   //hour
        int minutes = seconds / 60;   //minutes
        int second = seconds % 60;    //second

        if (0 == hours)
        {
            return string.Format("{0:D2}:{1:D2}", minutes, second);
        }

        return string.Format("{0:D2}:{1:D2}:{2:D2}", hours % 24, minutes % 60, second);
    }

    public static string CurrencyFormat(long value, int maxLength = 0)
    {
        // Zero or no limit gives plain digits.
        if (0 == value || 0 >= maxLength)
        {
            return value.ToString();
        }

        // Patterns are tried in turn until one fits: 1234567 with limit 4 gives 1,234,567 (9),
        // 1,235K (6), then 1M (2). If none fits, plain digits are returned.
        string turnString = value.ToString("#,#", CultureInfo.InvariantCulture);

        if (turnString.Length <= maxLength)
        {
            return turnString;
        }

        turnString = value.ToString("#,##0,K", CultureInfo.InvariantCulture);  //1k 
        if (turnString.Length <= maxLength)
        {
            return turnString;
        }

        turnString = value.ToString("#,##0,,M", CultureInfo.InvariantCulture);  //1m
        if (turnString.Length <= maxLength)
        {
            return turnString;
        }

        turnString = value.ToString("#,##0,,,B", CultureInfo.InvariantCulture);   //1b
        if (turnString.Length <= maxLength)
        {
            return turnString;
        }

        return value.ToString();
    }
}
