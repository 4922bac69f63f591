/*
 * Static helpers for display text and for a weighted random pick. formatMoney and formatPercent
 * wrap formatNumber, which shortens large values with one suffix letter for each factor of a
 * thousand.
 */
using UnityEngine;

public class MyUtils
{
    public static string formatMoney(float num)
    {
        return "$" + formatNumber(num);
    }

    public static string formatPercent(float num)
    {
        return formatNumber(num) + "%";
    }

    public static string format2dec(float num)
    {
        return num.ToString("#0.00");
    }

    public static string formatNumber(float num)
    {
        // Values under 1000, negatives included, are cut to whole numbers with no suffix, so 999.9
        // becomes "999".
        if (num < 1000)
        {
            return ((int)num) + "";
        }

        string fixName = "";
        float res = 0;
        if (num < 1000000)
        {
            res = num / 1000;
            fixName = "K";
        }
        else if (num < 1000000000)
        {
            res = num / 1000000;
            fixName = "M";
        }
        else if (num < 1000000000000f)
        {
            res = num / 1000000000;
            fixName = "B";
        }
        else if (num < 1000000000000000f)
        {
            res = num / 1000000000000;
            fixName = "T";
        }
        else if (num < 1000000000000000000f)
        {
            res = num / 1000000000000000;
            fixName = "Q";
        }
        else if (num < 1000000000000000000000f)
        {
            res = num / 1000000000000000000;
            fixName = "C";
        }
        else if (num < 1000000000000000000000000f)
        {
            res = num / 1000000000000000000000f;
            fixName = "D";
        }
        else
        {
            // Anything from 1e24 up uses E, so the scaled part can go past 1000.
            res = num / 1000000000000000000000000f;
            fixName = "E";
        }
        // The scaled text is cut, not rounded, to its first six characters: 1234567 gives
        // 1.234567, which becomes "1.2345M".
        string xx = res.ToString();
        if (xx.Length > 6)
        {
            return xx.Substring(0, 6) + fixName;
        }
        return xx + fixName;
    }

    /// Returns an index picked at random, each weighted by its value in array.
    public static int GetRandWeightedIndex(int[] array)
    {
        // Index i is chosen with probability array[i] divided by the sum.
        int sum = 0;
        for (int i = 0; i < array.Length; i++)
        {
            sum += array[i];
        }
        // Picks a value from 1 to sum inclusive, and the first index whose running total reaches
        // it wins. With {50, 30, 10, 3}, 50 gives 0, 51 gives 1 and 93 gives 3.
        int rand = Random.Range(1, sum + 1);

        int status = 0;
        for (int i = 0; i < array.Length; i++)
        {
            status += array[i];
            if (rand <= status)
            {
                return i;
            }
        }
        // An empty array or all-zero weights reach this line and give 0.
        return 0;
    }



}
