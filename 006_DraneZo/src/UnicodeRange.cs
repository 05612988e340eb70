/*
 * Parses a range string into inclusive integer bounds and tests codes against them. After a prefix
 * check the first two characters are dropped, and the rest is either two hex numbers around a dash
 * or one hex number whose '?' wildcards become 0 for the start and F for the end, so 4?? spans 400
 * to 4FF hex.
 */
using System;
using System.Linq;

internal sealed class UnicodeRange
{
    private int rangeStart;

    private int rangeEnd;

    public UnicodeRange(string text)
    {
        if (text.StartsWith(StringTable5.Lookup(-844784731)) && text.Length > 2)
        {
            text = text.Substring(2);
            int dash = text.IndexOf('-');
            string first, last;
            if (dash != -1)
            {
                first = text.Substring(0, dash);
                last = text.Substring(dash + 1);
            }
            else
            {
                first = text;
                last = text;
                if (text.IndexOf('?') != -1)
                {
                    first = first.Replace('?', '0');
                    last = last.Replace('?', 'F');
                }
            }

            try
            {
                rangeStart = System.Convert.ToInt32(first, 16);
                rangeEnd = System.Convert.ToInt32(last, 16);
            }
            catch (System.Exception)
            {
                // Bad hex, and text without the prefix, set both bounds to -1, which no character
                // code can match.
                rangeStart = -1;
                rangeEnd = -1;
            }
        }
        else
        {
            rangeStart = -1;
            rangeEnd = -1;
        }
    }

    public bool IsInRange(string text)
    {
        // Only a single UTF-16 unit is tested, so a surrogate pair or an empty string gives false.
        if (text.Length != 1)
        {
            return false;
        }

        return IsInRange((int)text[0]);
    }

    public bool IsInRange(int code)
    {
        if (code < rangeStart)
        {
            return false;
        }

        return code <= rangeEnd;
    }
}
