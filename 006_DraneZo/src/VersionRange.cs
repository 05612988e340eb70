/*
 * An inclusive integer range parsed from text such as "100-299" or "100.299". Contains tests
 * membership against both ends. GetBlockStarts splits the range into steps of 100 from the lower
 * end.
 */
using System;

internal sealed class VersionRange
{
    private int lower;

    private int upper;

    public VersionRange(int A_1, int A_2)
    {
        lower = A_1;
        upper = A_2;
    }

    public static VersionRange ParseRange(string A_0)
    {
        // Dashes become dots, so "100-299" and "100.299" both split into two parts; any other part
        // count returns null.
        string[] array = A_0.Replace("-", ".").Split('.');
        int num;
        int num2;
        VersionRange result = null;
        if (array.Length == 2)
        {
            string value = array[0].Trim();
            try
            {
                // Non-numeric parts are caught and give null; numbers too large for int throw
                // OverflowException, which is not caught here.
                num = int.Parse(value);
                _ = num % 100;
                num2 = int.Parse(array[1]);
                _ = num2 % 100;
                // Reversed input such as "300-100" returns null.
                if (num <= num2)
                {
                    result = new VersionRange(num, num2);
                }
            }
            catch (FormatException)
            {
            }
        }
        return result;
    }

    public bool Contains(int A_0)
    {
        if (A_0 >= lower)
        {
            if (A_0 <= upper)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    public override string ToString()
    {
        // Writes "lower-upper", which ParseRange can read back.
        return lower + "-" + upper;
    }

    public int[] GetBlockStarts()
    {
        // Counts the starts in steps of 100 while they do not pass upper. 100-299 gives 100 and
        // 200, and 150-350 gives 150, 250 and 350.
        int num = 0;
        int num2 = lower;
        while (num2 <= upper)
        {
            num++;
            num2 += 100;
        }
        int[] array = new int[num];
        for (int i = 0; i < num; i++)
        {
            array[i] = lower + i * 100;
        }
        return array;
    }
}
