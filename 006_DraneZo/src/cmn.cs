/*
 * Converts numeric text into a typed integer or floating value, and keeps a lazily built map from
 * script values to symbol wrappers. Parse reads numbers with one fixed culture's number format, so
 * the result does not depend on the current culture. NameRegistry3 creates its dictionary on the
 * first Register, so any lookup before then reports nothing found.
 */
using System;
using System.Globalization;

internal sealed class ValueParser2
{
    /// <summary>
    /// Информация о локале.
    /// </summary>
    internal static NumberFormatInfo
        numberFormat
            = CultureInfo.GetCultureInfo(StringDecoder2.GetString(1580696624)).NumberFormat;

    /// <summary>
    /// Парсинг числа из строки в наиболее правильном типе
    /// </summary>
    /// <param name="text">строка с значением числа</param>
    /// <returns>число в наиболее правильном типе</returns>
    public static NumericValue3 Parse(string text)
    {

        NumericValue3 result;
        try
        {
            // A '#' after at least one character marks radix notation: the digits before it give
            // the base, and the rest is converted in that base, so "16#FF" yields
            // IntegerValue6(255). A '#' at index 0 is not treated as a radix.
            int separatorPos =
                text.IndexOf('#');

            bool hasRadix =
                separatorPos >
                0;

            if (hasRadix)
            {
                int radix =
                    int.Parse(
                        text.Substring(
                            0,
                            separatorPos));

                // Convert.ToInt32 accepts only bases 2, 8, 10 and 16. Any other base throws
                // ArgumentException, and too-large values throw OverflowException; neither is
                // caught here.
                result = new IntegerValue6(
                    Convert.ToInt32(
                        text.Substring(
                            separatorPos
                            + 1),
                        radix));
            }
            else
            {
                int intValue;
                // Text that fits in an int becomes IntegerValue6. Anything else, such as
                // "3000000000", falls through to double parsing and becomes NumericValue5.
                if (int.TryParse(text, NumberStyles.Integer, numberFormat, out intValue))
                {
                    result = new IntegerValue6(intValue);
                }
                else
                {
                    result = new NumericValue5(
                        double.Parse(text, numberFormat));
                }
            }
        }
        catch (FormatException)
        {
            // A FormatException from any branch retries the whole text as a double, and the
            // exception leaves Parse if that also fails. Null text throws NullReferenceException
            // at IndexOf, which this catch does not handle.
            double value =
                double.Parse(text, numberFormat);
            result = new NumericValue5(value);
        }

        return result;
    }
}


internal sealed class NameRegistry3
{
    private System.Collections.Generic.
        Dictionary
        <ScriptValue2,
            SymbolWrapper> entries;

    /// <summary>
    /// Thirteen shared wrappers. This class never adds them to entries itself.
    /// </summary>
    public static readonly SymbolWrapper Builtin01 = new SymbolWrapper(StringDecoder2.GetString(1579513521));
    public static readonly SymbolWrapper Builtin02 = new SymbolWrapper(StringDecoder2.GetString(1579512154));
    public static readonly SymbolWrapper Builtin03 = new SymbolWrapper(StringDecoder2.GetString(1579512189));
    public static readonly SymbolWrapper Builtin04 = new SymbolWrapper(StringDecoder2.GetString(1579512093));
    public static readonly SymbolWrapper Builtin05 = new SymbolWrapper(StringDecoder2.GetString(1579512107));
    public static readonly SymbolWrapper Builtin06 = new SymbolWrapper(StringDecoder2.GetString(1579512116));
    public static readonly SymbolWrapper Builtin07 = new SymbolWrapper(StringDecoder2.GetString(1579512258));
    public static readonly SymbolWrapper Builtin08 = new SymbolWrapper(StringDecoder2.GetString(1579512297));
    public static readonly SymbolWrapper Builtin09 = new SymbolWrapper(StringDecoder2.GetString(1579512309));
    public static readonly SymbolWrapper Builtin10 = new SymbolWrapper(StringDecoder2.GetString(1579512192));
    public static readonly SymbolWrapper Builtin11 = new SymbolWrapper(StringDecoder2.GetString(1579512237));
    public static readonly SymbolWrapper Builtin12 = new SymbolWrapper(StringDecoder2.GetString(1579512244));
    public static readonly SymbolWrapper Builtin13 = new SymbolWrapper(StringDecoder2.GetString(1579511903));

    internal bool TryGetEntry(
        ScriptValue2 key, out SymbolWrapper entry)
    {
        if (
            entries == null)
        {
            entry = null;
            return false;
        }

        return
            entries.TryGetValue(key, out entry);
    }


    /// <summary>
    /// Keys the entry by its glot. Registering another entry with an equal glot replaces the
    /// earlier one.
    /// </summary>
    internal void Register(SymbolWrapper entry)
    {
        if (entries == null)
        {
            entries
                =
                new System.Collections.Generic.
                    Dictionary
                    <ScriptValue2,
                        SymbolWrapper>();
        }

        entries[entry.glot] = entry;
    }


    /// <summary>
    /// Builds a wrapper around key without registering it.
    /// </summary>
    internal static SymbolWrapper CreateEntry(
        ScriptValue2 key)
    {
        ScriptValue2 name
            = key;

        SymbolWrapper entry
            = new
                SymbolWrapper(name);

        return entry;
    }

    /// <summary>
    /// Only a key that is itself a SymbolWrapper can be found, and the lookup then uses that
    /// wrapper's glot rather than the key object. Any other key, or an empty registry, gives false.
    /// </summary>
    internal bool ContainsKey(
        ScriptValue2 key)
    {
        SymbolWrapper entry =
            key as
                SymbolWrapper;

        if ((ScriptValue2)entry !=
            (ScriptValue2)null)
        {
            if (entries != null)
            {
                return
                    entries.
                        ContainsKey(
                            entry.glot);
            }
        }

        return false;
    }
}
