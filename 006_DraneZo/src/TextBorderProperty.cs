/*
 * Holds a text style's combine settings and lists them as five named pairs for the style catalog.
 * Both enum fields start at NullValue until something changes them. GetSheets always returns the
 * pairs in the same fixed order. GetRules always returns an empty array, so this style has no
 * child rules.
 */
using System.Collections.Generic;

internal sealed class TextBorderProperty : IStyleCatalog
{
    /// <summary>
    /// NullValue is the last member, so it equals 2 and the real choices stay 0 and 1.
    /// </summary>
    internal enum WcombineType
    {
        [System.ComponentModel.Description("lines")]
        Lines = 0,
        [System.ComponentModel.Description("letters")]
        Letters,
        /// <summary>
        /// Нулевое значение
        /// </summary>
        [System.ComponentModel.Description("null value")]
        NullValue,
    }

    /// <summary>
    /// Вид скобок
    /// </summary>
    internal enum WcombineBracketsType
    {
        /// <summary>
        /// Нет
        /// </summary>
        [System.ComponentModel.Description("none")]
        None = 0,
        /// <summary>
        /// Круглые
        /// </summary>
        [System.ComponentModel.Description("round")]
        Round,
        /// <summary>
        /// Квадратные
        /// </summary>
        [System.ComponentModel.Description("square")]
        Square,
        /// <summary>
        /// Уголковые
        /// </summary>
        [System.ComponentModel.Description("angle")]
        Angle,
        /// <summary>
        /// Фигурные
        /// </summary>
        [System.ComponentModel.Description("curly")]
        Curly,
        /// <summary>
        /// Нулевое значение
        /// </summary>
        [System.ComponentModel.Description("null value")]
        NullValue,
    }

    private ExtensionList extensions;
    /// <summary>
    /// Starts at NullValue, so an untouched instance reports that value rather than Lines.
    /// </summary>
    private WcombineType combineType = WcombineType.NullValue;
    private WcombineBracketsType bracketsType = WcombineBracketsType.NullValue;
    private BoolSetting firstSetting;
    private BoolSetting secondSetting;

    /// <summary>
    /// Enum fields go through fbvt, while object fields are cast to IValueHolder. A null field
    /// passes the cast unchanged, and a field whose type lacks that interface throws
    /// InvalidCastException.
    /// </summary>
    public NameValuePair2[] GetSheets()
    {
        List<NameValuePair2> pairs = new List<NameValuePair2>();
        pairs.Add(new NameValuePair2(StringTable5.Lookup(-844728622), (IValueHolder)extensions));
        pairs.Add(NameValuePair2.fbvt(StringTable5.Lookup(-844728397), combineType));
        pairs.Add(NameValuePair2.fbvt(StringTable5.Lookup(-844730299), bracketsType));
        pairs.Add(new NameValuePair2(StringTable5.Lookup(-844730273), (IValueHolder)firstSetting));
        pairs.Add(new NameValuePair2(StringTable5.Lookup(-844730268), (IValueHolder)secondSetting));
        return pairs.ToArray();
    }

    public ChildNode2[] GetRules()
    {
        // A new empty array is created on each call, so callers may change it without side
        // effects.
        return new ChildNode2[] { };
    }
}
