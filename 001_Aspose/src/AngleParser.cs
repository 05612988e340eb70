/*
 * Converts a trimmed angle string with a unit suffix into one float, using a different scale
 * factor for each of the four suffixes it checks, and returns false with 0 when none of them ends
 * the string.
 */
#pragma warning disable CS1591

using System;
using System.Globalization;

internal sealed class AngleParser
{
    public AngleParser()
    {
    }

    public static bool TryParseAngle(string str, out float f)
    {
        // Trimming first lets a suffix followed by trailing spaces still match EndsWith.
        str = str.Trim();
        if (str.EndsWith(StringTable.xjd(-301417014)))
        {
            // The suffix is removed wherever it occurs and a second fixed token is stripped too,
            // then the rest is parsed with the invariant culture. A malformed number throws from
            // Convert.ToSingle rather than returning false.
            f = Convert.ToSingle(str.Replace(StringTable.xjd(-301417014), string.Empty).Replace(StringTable.xjd(-301462680), string.Empty).Trim(), CultureInfo.InvariantCulture);
            return true;
        }

        if (str.EndsWith(StringTable.xjd(-300944753)))
        {
            // Scaled by 0.9, so 100 becomes 90.
            f = 0.9f * Convert.ToSingle(str.Replace(StringTable.xjd(-300944753), string.Empty).Replace(StringTable.xjd(-301462680), string.Empty).Trim(), CultureInfo.InvariantCulture);
            return true;
        }

        if (str.EndsWith(StringTable.xjd(-301416996)))
        {
            // 57.29577951308232 is 180/π, so an input of 3.14159 gives about 180.
            f = (float)(57.29577951308232 * Convert.ToSingle(str.Replace(StringTable.xjd(-301416996), string.Empty).Replace(StringTable.xjd(-301462680), string.Empty).Trim(), CultureInfo.InvariantCulture));
            return true;
        }

        if (str.EndsWith(StringTable.xjd(-300944764)))
        {
            // Scaled by 360, so 0.25 becomes 90.
            f = 360f * Convert.ToSingle(str.Replace(StringTable.xjd(-300944764), string.Empty).Replace(StringTable.xjd(-301462680), string.Empty).Trim(), CultureInfo.InvariantCulture);
            return true;
        }

        f = 0f;
        return false;
    }
}
