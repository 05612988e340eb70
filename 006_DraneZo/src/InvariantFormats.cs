/*
 * Formats values as strings, using one shared NumberFormatInfo whose separators, digit grouping
 * and special symbols are fixed here, and fixed format strings for floating-point numbers,
 * booleans and dates.
 */
using System;
using System.Globalization;

internal static class InvariantFormats
{
    /// <summary>
    /// 99 is the largest value NumberDecimalDigits and CurrencyDecimalDigits accept, and group
    /// sizes of 3 group digits in thousands.
    /// </summary>
    public static readonly NumberFormatInfo InvariantNumberFormat = new NumberFormatInfo()
    {
        CurrencyDecimalSeparator = StringDecoder2.GetString(1580704052),
        CurrencyGroupSeparator = StringDecoder2.GetString(1580711826),
        CurrencyGroupSizes = [3],
        CurrencySymbol = string.Empty,
        CurrencyDecimalDigits = 99,
        NumberDecimalSeparator = StringDecoder2.GetString(1580704052),
        NumberGroupSeparator = StringDecoder2.GetString(1580711826),
        NumberGroupSizes = [3],
        NumberDecimalDigits = 99,

        NaNSymbol = StringDecoder2.GetString(1579420863),
        PositiveInfinitySymbol = StringDecoder2.GetString(1580279379),
        NegativeInfinitySymbol = StringDecoder2.GetString(1579420848),
    };
    /// <summary>
    /// Convert.ToString gives an empty string for null.
    /// </summary>
    public static string FormatObject(object a) {
         return Convert.ToString(a, InvariantNumberFormat); }
    public static string FormatDouble(double a) => a.ToString(StringDecoder2.GetString(1580565818), InvariantNumberFormat);
    public static string FormatSingle(float a) => a.ToString(StringDecoder2.GetString(1580565818), InvariantNumberFormat);
    /// <summary>
    /// Only a boxed true matches. False, other types and the string form of true all give the
    /// second string, and null throws.
    /// </summary>
    public static string FormatBool(object a) {
        if (a.Equals(true))
            return StringDecoder2.GetString(1580669102);
         return StringDecoder2.GetString(1580717535); }
    /// <summary>
    /// Throws InvalidCastException unless a is a boxed DateTime.
    /// </summary>
    public static string FormatDate(object a) => ((DateTime)a).ToString(StringDecoder2.GetString(1580717662), CultureInfo.InvariantCulture);
    public static string FormatTimeSpan(object a) => ((TimeSpan)a).ToString();
}
