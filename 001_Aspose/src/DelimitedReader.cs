/*
 * Splits a string on a separator, one field per NextField call, returning each field's raw text
 * with quotes and backslashes left in. A double quote toggles quoted mode, in which separators and
 * backslashes are ordinary; outside it, a backslash makes the next character literal. Remainder
 * hands back everything after the current position.
 */
using System;

internal sealed class DelimitedReader
{
    private readonly string text;
    private readonly char separator;
    private int position;

    public DelimitedReader(string c) : this(c, ',')
    {
    }

    public DelimitedReader(string c, char e)
    {
        if (c == null)
        {
            throw new System.ArgumentNullException(StringTable.Get(-301737857));
        }
        else
        {
            // Quote and backslash are refused as separators because the scanner already gives them
            // their own meaning.
            if (e == '"' || e == '\\')
            {
                throw new System.ArgumentException(StringTable.Get(-301737868), StringTable.Get(-301737911));
            }
            else
            {
                text = c;
                separator = e;
                // position marks the last separator consumed; -1 makes the first field start at
                // index 0, and 0 for an empty string makes HasMore false at once.
                position = c.Length < 1 ? 0 : -1;
            }
        }
    }

    public bool HasMore()
    {
        return position < text.Length;
    }

    public string NextField()
    {
        int length = text.Length;
        if (position >= length)
        {
            return null;
        }
        else
        {
            bool inQuotes = false;
            bool escaped = false;
            int start = position + 1;
            while (++position < length)
            {
                char ch = text[position];
                if (escaped)
                {
                    escaped = false;
                }
                else if (ch == '"')
                {
                    inQuotes = !inQuotes;
                }
                else if (!inQuotes)
                {
                    if (ch == '\\')
                    {
                        escaped = true;
                    }
                    else if (ch == separator)
                    {
                        return text.Substring(start, position - start);
                    }
                }
            }

            // An open quote or a trailing backslash throws. A trailing separator yields a final
            // empty field: for "a," the calls return "a", then "", then null.
            if (escaped || inQuotes)
            {
                throw new System.ArgumentException(StringTable.Get(-301737780));
            }

            return text.Substring(start, position - start);
        }
    }

    public string Remainder()
    {
        int c = text.Length;
        if (position >= c)
        {
            return null;
        }
        else
        {
            int e = position + 1;
            position = c;
            return text.Substring(e, c - e);
        }
    }
}
