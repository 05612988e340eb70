/*
 * Turns comma-separated text into a flat list of values. When a comma is present it parses each
 * part separately and concatenates the results, so parts are never nested.
 */
using System;
using System.Collections.Generic;

internal sealed class ValueListParser : List<object>
{
    public static ValueListParser Parse(string text) {
        object value;
        ValueListParser result = new ValueListParser();
        string[] parts = text.Split(',', StringSplitOptions.None);
        string part;
        if (parts.Length > 1)
        {
            foreach (string item in parts)
            {
                ValueListParser nested = Parse(item);
                result.AddRange(nested);
            }
        }
        else
        {
            // A part that is not an int, or that overflows int, goes to StringResolver.ergn, and
            // its trimmed text is kept when that returns null. Example: "1, abc ,99999999999"
            // gives 1, then ergn's value or "abc", then ergn's value or "99999999999".
            part = parts[0].Trim();
            value = null;
            try
            {
                value = int.Parse(part);
            }
            catch (Exception ex)
            {
                if (ex is FormatException || ex is OverflowException)
                {
                    value = StringResolver.ergn(part);
                    if (value == null)
                    {
                        value = part;
                    }
                }
            }
            if (value != null)
            {
                result.Add(value);
            }
        }
        return result;
    }
}
