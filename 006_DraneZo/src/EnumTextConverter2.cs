using System;

/// <summary>
/// Text conversion for jtf. Three members have a text form in both directions. eqoj parses from its
/// own string, but ToText returns null for it.
/// </summary>
internal static class EnumTextConverter2
{
    /// <summary>
    /// Converts an enum member to its text form.
    /// </summary>
    /// <param name="value">enum member</param>
    /// <returns>text form, or null for the last member</returns>
    public static string ToText(ItemContainer3.jtf value)
    {
        // Because ToText gives null for eqoj, converting eqoj to text and back does not return
        // eqoj.
        switch (value)
        {
            case ItemContainer3.jtf.eqom:
                return StringDecoder2.GetString(1580716565);
            case ItemContainer3.jtf.eqol:
                return StringDecoder2.GetString(1580716547);
            case ItemContainer3.jtf.eqon:
                return StringDecoder2.GetString(1580726392);
            case ItemContainer3.jtf.eqoj:
                return null;
            default:
                // Values outside the declared members, such as cast integers, throw here.
                throw new ArgumentException(StringDecoder2.GetString(1580446610));
        }
    }

    /// <summary>
    /// Converts a string to an enum member, matching case exactly.
    /// </summary>
    /// <param name="value">a string representation of an enum member</param>
    /// <param name="result">out enum member</param>
    /// <returns>true if the string was recognized</returns>  
    public static bool TryParseExact(string value, out ItemContainer3.jtf result)
    {
        // String equality here is ordinal and case-sensitive.
        if (value == StringDecoder2.GetString(1580716565))
        {
            result = ItemContainer3.jtf.eqom;
            return true;
        }

        if (value == StringDecoder2.GetString(1580716547))
        {
            result = ItemContainer3.jtf.eqol;
            return true;
        }

        if (value == StringDecoder2.GetString(1580726392))
        {
            result = ItemContainer3.jtf.eqon;
            return true;

        }

        if (value == StringDecoder2.GetString(1580666726))
        {
            result = ItemContainer3.jtf.eqoj;
            return true;
        }

        // On failure, result is set to eqom, which is also a valid parse result, so check the
        // return value.
        result = ItemContainer3.jtf.eqom;
        return false;
    }

    /// <summary>
    /// Converts a string to an enum member, ignoring case.
    /// </summary>
    /// <param name="value">a string representation of an enum member</param>
    /// <param name="result">out enum member</param>
    /// <returns>true if the string was recognized</returns>  
    public static bool TryParseIgnoreCase(string value, out ItemContainer3.jtf result)
    {
        // ToLower uses the current culture and throws on null input. Only the input is lowered;
        // the stored forms are compared as they are.
        string lowered = value.ToLower();
        if (lowered == StringDecoder2.GetString(1580716565))
        {
            result = ItemContainer3.jtf.eqom;
            return true;
        }
        if (lowered == StringDecoder2.GetString(1580716547))
        {
            result = ItemContainer3.jtf.eqol;
            return true;
        }
        if (lowered == StringDecoder2.GetString(1580726392))
        {
            result = ItemContainer3.jtf.eqon;
            return true;
        }
        if (lowered == StringDecoder2.GetString(1580666726))
        {
            result = ItemContainer3.jtf.eqoj;
            return true;
        }
        // As in the exact version, a failed parse leaves eqom in result.
        result = ItemContainer3.jtf.eqom;
        return false;
    }
}
