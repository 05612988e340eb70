/*
 * Helpers for path strings in formulas. They test for fixed table prefixes, percent-escape
 * selected characters with context exceptions, undo that escaping, and add or drop a table prefix.
 * Encoding escapes first and then prefixes drive-style paths; decoding unescapes first and then
 * strips.
 */
using System;

internal sealed class FormulaParser5
{
	public FormulaParser5()
	{
	}

	internal static bool HasLocalPrefix(string str)
	{
		if (str.StartsWith(StringTable.xjd(-301255206)) || str.StartsWith(StringTable.xjd(-301255212)) || str.StartsWith(StringTable.xjd(-301243545)) || str.StartsWith(StringTable.xjd(-301243567)))
		{
			return true;
		}
		return false;
	}

	internal static bool HasRemotePrefix(string str)
	{
		if (str.StartsWith(StringTable.xjd(-301243572)) || str.StartsWith(StringTable.xjd(-301244232)) || str.StartsWith(StringTable.xjd(-301244245)) || str.StartsWith(StringTable.xjd(-301244249)))
		{
			return true;
		}
		return false;
	}

    /// <summary>
    /// A ':' as the second character marks a drive-style path such as C:\x, which gets the table
    /// prefix.
    /// </summary>
    internal static string EncodeToFileUri(string dir)
    {
        dir = EscapePathCharacters(dir);

        if (dir.Length > 1 && dir[1] == ':')
        {
            dir = StringTable.xjd(-301439085) + dir;
        }
        return dir;
    }

    /// <summary>
    /// Drops the first 8 characters when the unescaped text starts with the table prefix. Null
    /// input stays null.
    /// </summary>
    internal static string DecodeFromUri(string dir)
    {
        dir = UnescapeUriString(dir);

        if (dir != null && dir.StartsWith(StringTable.xjd(-301439085)))
        {
            dir = dir.Substring(8);
        }
        return dir;
    }

    internal static string StripUriPrefix(string dir)
    {
        if (dir != null && dir.StartsWith(StringTable.xjd(-301439085)))
        {
            dir = dir.Substring(8);
        }
        return dir;
    }

    /// <summary>
    /// Each of [ ] space " { } becomes '%' plus its code formatted by FormatIntVariantH, unless it
    /// follows '.' or two backslashes; ']' is also kept before '.'. The look-back needs i &gt;= 2,
    /// so "a.[b" keeps '[' while ".[" escapes it.
    /// </summary>
    internal static string EscapePathCharacters(string dir)
    {
        System.Text.StringBuilder buf = new System.Text.StringBuilder(dir.Length);
        char[] arr = dir.ToCharArray();

        for (int i = 0; i < arr.Length; i++)
        {
            switch (((char)arr[i]))
            {
                case '[':
                    if (i >= 2)
                    {
                        if (arr[i - 1] == '.' || (arr[i - 1] == '\\' && arr[i - 2] == '\\'))
                        {
                            buf.Append(arr[i]);
                            break;
                        }
                    }
                    buf.Append('%');
                    buf.Append(NumberFormatter.FormatIntVariantH((int)arr[i]));
                    break;
                case ']':
                    //if ']' is followed by '.',  no encoding should be used for it.
                    if (i + 1 < arr.Length && arr[i + 1] == '.')
                    {
                        buf.Append(arr[i]);
                        break;
                    }
                    if (i >= 2)
                    {
                        if (arr[i - 1] == '.' || (arr[i - 1] == '\\' && arr[i - 2] == '\\'))
                        {
                            buf.Append(arr[i]);
                            break;
                        }
                    }
                    buf.Append('%');
                    buf.Append(NumberFormatter.FormatIntVariantH((int)arr[i]));
                    break;
                case ' ':
                case '"':
                case '{':
                case '}':
                    if (i >= 2)
                    {
                        if (arr[i - 1] == '.' || (arr[i - 1] == '\\' && arr[i - 2] == '\\'))
                        {
                            buf.Append(arr[i]);
                            break;
                        }
                    }
                    buf.Append('%');
                    buf.Append(NumberFormatter.FormatIntVariantH((int)arr[i]));
                    break;
                default:
                    buf.Append(arr[i]);
                    break;
            }

        }
        return buf.ToString();
    }

    /// <summary>
    /// Unlike EscapePathCharacters, this also escapes '#', and only a preceding double backslash
    /// keeps a character literal.
    /// </summary>
    internal static string EscapeSpecialChars(string dir)
    {
        System.Text.StringBuilder buf = new System.Text.StringBuilder(dir.Length);
        char[] arr = dir.ToCharArray();

        for (int i = 0; i < arr.Length; i++)
        {
            switch (((char)arr[i]))
            {
                case ' ':
                case '"':
                case '#':
                case '[':
                case ']':
                case '{':
                case '}':
                    if (i >= 2)
                    {
                        if (arr[i - 1] == '\\' && arr[i - 2] == '\\')
                        {
                            buf.Append(arr[i]);
                            break;
                        }
                    }
                    buf.Append('%');
                    buf.Append(NumberFormatter.FormatIntVariantH((int)arr[i]));
                    break;

                default:
                    buf.Append(arr[i]);
                    break;
            }

        }
        return buf.ToString();
    }

    /// <summary>
    /// A '%' is decoded only when two characters follow it and stt accepts both. The code is
    /// (stv(first) &lt;&lt; 4) + stv(second), so with stv giving 2 and 0, %20 becomes a space. A
    /// code above 127, or a '%' too near the end, is copied as text.
    /// </summary>
    internal static string UnescapeUriString(string str)
    {
        if (str == null)
        {
            return null;
        }
        System.Text.StringBuilder buf = new System.Text.StringBuilder(str.Length);
        char[] arr = str.ToCharArray();

        for (int i = 0; i < arr.Length; i++)
        {

            if (arr[i] == '%' && i + 2 < arr.Length)
            {
                if (DoubleFormatter.stt(arr[i + 1]) && DoubleFormatter.stt(arr[i + 2]))
                {
                    int cch = (DoubleFormatter.stv(arr[i + 1]) << 4) + DoubleFormatter.stv(arr[i + 2]);
                    if (cch > 127)
                    {
                        buf.Append(arr[i]);
                    }
                    else
                    {
                        buf.Append((char)cch);
                        i += 2;
                    }
                }
                else
                {
                    buf.Append(arr[i]);
                }
            }
            else
            {
                buf.Append(arr[i]);
            }
        }
        return buf.ToString();
    }
}
