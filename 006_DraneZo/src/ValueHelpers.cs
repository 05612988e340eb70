using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System;
using System.Linq;

internal static class ValueHelpers
{
    #region Methods

    /// <summary>
    ///     Converts a value to the target unit and formats it as an unsigned integer.
    /// </summary>
    /// <param name="unit">Unit of the value.</param>
    /// <param name="value">Value to convert.</param>
    /// <param name="targetUnit">Unit to convert to.</param>
    /// <returns>Returns the converted value as text.</returns>
    public static string FormatUIntValue(DecimalMode unit, float value, DecimalMode targetUnit)
    {            
        var c = new Length2(unit, value);
        // The converted value is cast to uint before formatting. How a negative or out-of-range
        // value is narrowed depends on the cast, not on any check here.
        return ((uint)c.ConvertTo(targetUnit)).ToString(Resources2.Culture);
    }

    public static long ConvertToLong(DecimalMode unit, double value, DecimalMode targetUnit)
    {
        return (long)new Length2(unit, value).ConvertTo(targetUnit);
    }

    public static uint ConvertToUInt(DecimalMode unit, double value, DecimalMode targetUnit)
    {
        return (uint)new Length2(unit, value).ConvertTo(targetUnit);
    }

    /// <summary>
    /// Gets the metric of the state converted to the target unit.
    /// </summary>
    /// <param name="state">The state.</param>
    /// <param name="targetUnit">Unit to convert to.</param>
    /// <returns>Returns the converted metric.</returns>
    public static int GetIntMetric(StateHandle state, DecimalMode targetUnit)
    {
        // A state in its initial state reports 0 with no conversion. Otherwise the source is read
        // as Option10 and treated as points.
        if (state.IsInitialState())
        {
            return 0;
        }

        double hhi = state.GetSource().ConvertTo(TagKind.Option10);
        return (int) new Length2(DecimalMode.Point, hhi).ConvertTo(targetUnit);
    }

    public static double GetDoubleMetric(StateHandle state, TagKind kind)
    {
        if (state.IsInitialState())
        {
            return 0;
        }

        return state.GetSource().ConvertTo(kind);
    }

    /// <summary>
    /// Generates the random HEX string.
    /// </summary>
    /// <param name="length">Length of the string.</param>
    /// <returns>Returns ranodmly generated HEX string.</returns>
    public static string CreateRandomHex(int length)
    {
        // Produces length / 2 random bytes, each formatted by the decoded format string. For an
        // odd length one extra random value from 0 to 15 is appended.
        var value = string.Concat(
            RandomHelper.NextBytes(new byte[length / 2].Length).Select(iv => iv.ToString(StringDecoder2.GetString(1580466581))).ToArray<string>());
        if (length % 2 == 0)
        {
            return value;
        }

        return value + RandomHelper.NextInt(16).ToString(StringDecoder2.GetString(1580565930));
    }

    public static Stream DecodeBase64Stream(string base64)
    {
        return new MemoryStream(Convert.FromBase64String(base64));
    }
    #endregion
}
