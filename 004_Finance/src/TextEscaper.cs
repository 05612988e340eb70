/*
 * Static helpers that turn strings, enum values and cells into output text. The escape methods
 * walk a string one character at a time and ask a per-character switch for a replacement, copying
 * the character when it returns null. The enum methods map each value to a fixed StringTable2
 * string. EncodeHtmlText escapes, then collapses runs of spaces, and stores its results in the
 * static ConversionCache, which every caller shares.
 */
using System;
using System.Text;
using System.Globalization;
using System.Collections;
using System.Drawing;
using System.Xml.Serialization;

internal sealed class TextEscaper
{
    /// <summary>
    /// Keyed by the original input and valued by the converted output; only EncodeHtmlText adds
    /// entries, and nothing in this class removes them.
    /// </summary>
    internal static Hashtable ConversionCache = new Hashtable();

    /// <summary>
    /// Prepends zeros until the text reaches nDigits characters: PadNumber(7, 3) turns "7" into
    /// "007", while a number already that long or longer is returned as is. A negative nDigits
    /// makes the StringBuilder constructor throw ArgumentOutOfRangeException.
    /// </summary>
    internal static string PadNumber(int integer, int nDigits)
    {
        StringBuilder sbuilder = new StringBuilder(nDigits);
        string valString = integer.ToString();

        sbuilder.Append(valString);

        for (int idx = 0; idx < nDigits - valString.Length; idx++)
            sbuilder.Insert(0, '0');

        return sbuilder.ToString();
    }
    /// <summary>
    /// Null stays null and empty stays empty; otherwise "a&lt;b" becomes "a", the replacement for
    /// '&lt;', then "b".
    /// </summary>
    internal static string EscapeXml(string value)
    {
        if (value == null)
            return null;

        if (value.Length == 0)
            return string.Empty;

        StringBuilder sb = new StringBuilder(value.Length);

        for (int i = 0; i < value.Length; i++)
        {
            char ch = value[i];

            string cur = EscapeXmlChar(ch);
            if (cur != null) sb.Append(cur);
            else sb.Append(ch);
        }

        return sb.ToString();
    }
    /// <summary>
    /// Handles newline, carriage return, ampersand, double quote and both angle brackets; any other
    /// character returns null, telling the caller to copy it.
    /// </summary>
    static string EscapeXmlChar(char ch)
    {
        switch (ch)
        {
            case '\n':
                return StringTable2.fmp(1901519246);
            case '\r':
                return StringTable2.fmp(1901519290);

            case '&':
                return StringTable2.fmp(1901524250);
            case '"':
                return StringTable2.fmp(1901519270);
            case '<':
                return StringTable2.fmp(1901519189);
            case '>':
                return StringTable2.fmp(1901519198);
        }

        return null;
    }
    /// <summary>
    /// Same replacements as EscapeXmlChar plus one for a space.
    /// </summary>
    static string EscapeFormChar(char ch)
    {
        switch (ch)
        {
            case '\n':
                return StringTable2.fmp(1901519246);
            case '\r':
                return StringTable2.fmp(1901519290);

            case '&':
                return StringTable2.fmp(1901524250);
            case '"':
                return StringTable2.fmp(1901519270);
            case '<':
                return StringTable2.fmp(1901519189);
            case '>':
                return StringTable2.fmp(1901519198);
            case ' ':
                return StringTable2.fmp(1901519179);
        }

        return null;
    }
    /// <summary>
    /// All eight listed characters return one and the same string; others return null and are
    /// copied.
    /// </summary>
    private static string EscapeUriChar(char ch)
    {
        switch (ch)
        {
            case ' ':
            case '#':
            case '%':
            case '&':
            case '+':
            case '/':
            case '=':
            case '?':
                return StringTable2.fmp(1901536382);
        }

        return null;
    }

    /// <summary>
    /// Same loop as EscapeXml but driven by EscapeFormChar, so spaces are replaced too.
    /// </summary>
    internal static string EscapeForm(string value)
    {
        if (value == null)
            return null;

        if (value.Length == 0)
            return string.Empty;

        StringBuilder sb = new StringBuilder(value.Length);

        for (int i = 0; i < value.Length; i++)
        {
            char ch = value[i];

            string cur = EscapeFormChar(ch);
            if (cur != null) sb.Append(cur);
            else sb.Append(ch);
        }

        return sb.ToString();
    }
    /// <summary>
    /// Null and empty come back unchanged; otherwise each character EscapeUriChar lists is
    /// replaced.
    /// </summary>
    internal static string EscapeUri(string value)
    {
        if (value == null)
            return null;

        if (value.Length == 0)
            return string.Empty;

        StringBuilder sb = new StringBuilder(value.Length);

        for (int i = 0; i < value.Length; i++)
        {
            char ch = value[i];

            string cur = EscapeUriChar(ch);
            if (cur != null) sb.Append(cur);
            else sb.Append(ch);
        }

        return sb.ToString();
    }

    /// <summary>
    /// Every listed style has its own string; any other value throws ProcessingException with
    /// InvalidArgument and a message ending in the style's value.
    /// </summary>
    internal static string BorderStyleToText(BorderStyle style)
    {
        switch (style)
        {
            case BorderStyle.None:
                return StringTable2.fmp(1901556961);
            case BorderStyle.Thin:
                return StringTable2.fmp(1901519222);
            case BorderStyle.Medium:
                return StringTable2.fmp(1901519209);
            case BorderStyle.Dashed:
                return StringTable2.fmp(1901519131);
            case BorderStyle.Dotted:
                return StringTable2.fmp(1901519117);
            case BorderStyle.Thick:
                return StringTable2.fmp(1901519167);
            case BorderStyle.Double:
                return StringTable2.fmp(1901519057);
            case BorderStyle.Hair:
                return StringTable2.fmp(1901519042);
            case BorderStyle.MediumDashed:
                return StringTable2.fmp(1901519094);
            case BorderStyle.DashDot:
                return StringTable2.fmp(1901519083);
            case BorderStyle.MediumDashDot:
                return StringTable2.fmp(1901519007);
            case BorderStyle.DashDotDot:
                return StringTable2.fmp(1901519026);
            case BorderStyle.MediumDashDotDot:
                return StringTable2.fmp(1901519018);
            case BorderStyle.SlantedDashDot:
                return StringTable2.fmp(1901518917);

            default:
                throw new ProcessingException(ErrorCode.InvalidArgument, StringTable2.fmp(1901518944) + style);
        }
    }
    /// <summary>
    /// Returns three slots filled per display kind: slot 0 is a fixed kind string, slot 1 the value
    /// text, slot 2 a second form. A kind with no case returns all three slots null.
    /// </summary>
    internal static string[] CellToStrings(Cell cell)
    {
        string[] results = new string[3];
        switch (cell.GetDisplayKind())
        {
            case CellType.Color:
            case CellType.ColorFix:
                results[0] = StringTable2.fmp(1901536898);
                results[1] = cell.GetText();
                results[2] = results[1];
                break;
            case CellType.Theme:
            case CellType.ThemeTintShade:
                results[0] = StringTable2.fmp(1901518856);
                results[1] = cell.GetText();
                // For theme kinds slot 2 stays null unless this tag has a non-zero raw format code
                // or a non-empty raw formula; then it holds the cell's double passed through
                // NumberFormatter.eex.
                Cell2 themeColorTag = cell.GetFormula();
                if (themeColorTag.GetRawFormatCode() != 0 || (themeColorTag.GetFormulaRaw() != null && themeColorTag.GetFormulaRaw() != String.Empty))
                    results[2] = NumberFormatter.eex(cell.GetDouble());
                break;

            case CellType.Automatic:
                results[0] = StringTable2.fmp(1901533587);
                // Slot 1 is one of two fixed strings chosen by the cell's bool, and slot 2 repeats
                // it.
                results[1] = cell.GetBool() == true ? StringTable2.fmp(1901546763) : StringTable2.fmp(1901546804);
                results[2] = results[1];
                break;

            case CellType.Index:
                results[0] = StringTable2.fmp(1901518898);
                // Slot 1 starts at a fixed default and takes the normalized value's text only when
                // that value is non-null.
                results[1] = StringTable2.fmp(1901554161);
                if (cell.GetNormalizedValue() != null)
                    results[1] = (cell.GetNormalizedValue().ToString());
                results[2] = results[1];
                break;
        }
        return results;
    }

    /// <summary>
    /// Accounting and any unlisted value give an empty string.
    /// </summary>
    internal static string HorizontalAlignToText(AccessLevel value)
    {
        switch (value)
        {
            case AccessLevel.Single:
                return StringTable2.fmp(1901518908);
            case AccessLevel.Double:
                return StringTable2.fmp(1901522936);
            case AccessLevel.DoubleAccounting:
                return StringTable2.fmp(1901522849);
            case AccessLevel.None:
                return StringTable2.fmp(1901522752);
            case AccessLevel.Accounting:
                return string.Empty;
            default:
                return string.Empty;
        }
    }
    /// <summary>
    /// Unlisted values return null here, whereas PatternToText and NumberFormatToText return an
    /// empty string for theirs.
    /// </summary>
    internal static string VerticalAlignToText(DataKind value)
    {
        switch (value)
        {
            case DataKind.Center:
                return StringTable2.fmp(1901522694);
            case DataKind.Distributed:
                return StringTable2.fmp(1901522750);
            case DataKind.Justify:
                return StringTable2.fmp(1901522653);
            case DataKind.Left:
                return StringTable2.fmp(1901522676);
            case DataKind.Right:
                return StringTable2.fmp(1901522666);
            case DataKind.CenterAcross:
                return StringTable2.fmp(1901522563);
            case DataKind.Fill:
                return StringTable2.fmp(1901522592);
            case DataKind.General:
                return StringTable2.fmp(1901522518);

        }
        return null;
    }
    /// <summary>
    /// Unset and unlisted values give an empty string; None gives the same table string as
    /// BorderStyle.None does in BorderStyleToText.
    /// </summary>
    internal static string NumberFormatToText(CellKind value)
    {
        switch (value)
        {
            case CellKind.Unset:
                return string.Empty;
            case CellKind.None:
                return StringTable2.fmp(1901556961);
            case CellKind.Solid:
                return StringTable2.fmp(1901522545);
            case CellKind.Gray50:
                return StringTable2.fmp(1901522559);
            case CellKind.Gray75:
                return StringTable2.fmp(1901522541);
            case CellKind.Gray25:
                return StringTable2.fmp(1901522459);
            case CellKind.Gray12:
                return StringTable2.fmp(1901522440);
            case CellKind.HorizontalStripe:
                return StringTable2.fmp(1901522488);
            case CellKind.VerticalStripe:
                return StringTable2.fmp(1901522474);
            case CellKind.ReverseDiagonalStripe:
                return StringTable2.fmp(1901522396);
            case CellKind.DiagonalStripe:
                return StringTable2.fmp(1901522422);
            case CellKind.DiagonalCrosshatch:
                return StringTable2.fmp(1901522408);
            case CellKind.ThickDiagonalCrosshatch:
                return StringTable2.fmp(1901522331);
            case CellKind.ThinHorizontalStripe:
                return StringTable2.fmp(1901522352);
            case CellKind.ThinVerticalStripe:
                return StringTable2.fmp(1901522345);
            case CellKind.ThinReverseDiagonalStripe:
                return StringTable2.fmp(1901522270);
            case CellKind.ThinDiagonalStripe:
                return StringTable2.fmp(1901522303);
            case CellKind.ThinHorizontalCrosshatch:
                return StringTable2.fmp(1901522196);
            case CellKind.ThinDiagonalCrosshatch:
                return StringTable2.fmp(1901522186);

        }
        return string.Empty;
    }
    /// <summary>
    /// Takes the same DataKind as VerticalAlignToText but maps only Bottom, Center, Distributed,
    /// Justify and Top, to a separate set of strings.
    /// </summary>
    internal static string PatternToText(DataKind value)
    {
        switch (value)
        {
            case DataKind.Bottom:
                return StringTable2.fmp(1901522208);
            case DataKind.Center:
                return StringTable2.fmp(1901522140);
            case DataKind.Distributed:
                return StringTable2.fmp(1901522168);
            case DataKind.Justify:
                return StringTable2.fmp(1901522075);
            case DataKind.Top:
                return StringTable2.fmp(1901522102);
        }
        return string.Empty;
    }
    internal static string DateToText(DateTime value)
    {
        // Invariant culture keeps the output the same whatever the current thread culture is.
        return value.ToString(StringTable2.fmp(1901533986), CultureInfo.InvariantCulture);
    }
    internal static long ToWidthUnits(int value)
    {
        // For example 10 becomes 320. The product is computed in int before widening, so in an
        // unchecked context inputs above 67,108,863 or below -67,108,864 wrap around.
        return value * 32;
    }
    internal static bool TryReadAddress(SheetCollection sheets, CellHyperlink link, out string pivotSource, out CellRange2 range)
    {
        if (link.ClassifyLinkAddress(sheets) == 2)
        {
            try
            {
                string dataSourceExp = link.LinkAddress();
                int pos = dataSourceExp.IndexOf('!');
                string[] results = dataSourceExp.Split('!');
                if (results.Length == 2 && results[0] != null && results[0] != string.Empty && results[1] != null)
                {
                    string cellName = results[1];
                }
            }
            catch
            {
            }
        }

        pivotSource = null;
        range = default(CellRange2);
        return false;
    }
    internal static string FormatReference(CellRange2 range)
    {
        // The range text comes from NumberFormatter.eex with a fixed prefix in front.
        return StringTable2.fmp(1901522001) + NumberFormatter.eex(range);
    }
    /// <summary>
    /// Null and empty both return an empty string, unlike EscapeXml, which returns null for null.
    /// For example "a,b" becomes "a", the fixed prefix, ",", then "b".
    /// </summary>
    internal static string EscapeCsv(string value)
    {
        if (value == null || value.Length == 0)
        {
            return string.Empty;
        }
        StringBuilder sb = new StringBuilder(value.Length);
        for (int i = 0; i < value.Length; i++)
        {
            char ch = value[i];
            sb.Append(EscapeCsvChar(ch));
        }
        return sb.ToString();
    }
    static string EscapeCsvChar(char ch)
    {
        // A double quote is replaced outright; a character IsCsvSpecial accepts keeps itself
        // behind a fixed prefix; any other is copied.
        if (ch == '\"') return StringTable2.fmp(1901522015);
        if (IsCsvSpecial(ch)) return StringTable2.fmp(1901521995) + ch;
        return ch.ToString();
    }
    /// <summary>
    /// True for twelve characters: both parentheses, comma, period, slash, semicolon, at sign,
    /// hash, backslash, colon and both square brackets.
    /// </summary>
    static bool IsCsvSpecial(char ch)
    {
        switch (ch)
        {
            case '(':
            case ')':
            case ',':
            case '.':
            case '/':
            case ';':
            case '@':
            case '#':
            case '\\':
            case ':':
            case ']':
            case '[':
                return true;
        }
        return false;
    }
    /// <summary>
    /// Three cases: a leading '=' marks a formula, numeric text is kept, and anything else is
    /// wrapped.
    /// </summary>
    internal static string FormatFormula(string value)
    {
        if (value == null || value.Length == 0)
        {
            return string.Empty;
        }
        if (value[0] == '=')
        {
            // Drops the '=' and replaces two fixed substrings with the strings EscapeXmlChar
            // returns for '>' and '<'; "=A1" becomes "A1" when neither substring occurs.
            return value.Substring(1).Replace(StringTable2.fmp(1901556998), StringTable2.fmp(1901519198)).Replace(StringTable2.fmp(1901557022), StringTable2.fmp(1901519189));
        }
        // Text that NumericText.IsNumericText accepts is returned without wrapping.
        if (NumericText.IsNumericText(value))
        {
            return value;
        }
        // Otherwise the same fixed string goes before and after the value.
        return StringTable2.fmp(1901546784) + value + StringTable2.fmp(1901546784);
    }
    /// <summary>
    /// Escapes in one pass and collapses spaces in a second; null returns null and an empty string
    /// is returned as the same instance.
    /// </summary>
    internal static string EncodeHtmlText(string xml, bool encodeNumbers)
    {
        if (xml == null)
            return null;
        if (xml.Length == 0)
            return xml;

        // A cache hit returns at once. The cache key is the input only, so it is used only for
        // calls with encodeNumbers off.
        string cachedEscaped = encodeNumbers ? null : (string) ConversionCache[xml];
        if (cachedEscaped != null)
            return cachedEscaped;

        int num = xml.Length;

        StringBuilder sb = new StringBuilder(num);
        for (int i = 0; i < num; i++)
        {
            char ch = xml[i];

            // Ampersand and newline are always replaced; the angle brackets are replaced only when
            // encodeNumbers is true and are copied otherwise.
            switch (ch)
            {
                case '&':
                    sb.Append(StringTable2.fmp(1901524250));
                    break;
                case '<':
                    if (encodeNumbers)
                        sb.Append(StringTable2.fmp(1901519189));
                    else
                        sb.Append(ch);
                    break;
                case '>':
                    if (encodeNumbers)
                        sb.Append(StringTable2.fmp(1901519198));
                    else
                        sb.Append(ch);
                    break;
                case '\n':
                    sb.Append(StringTable2.fmp(1901522035));
                    break;
                default:
                    sb.Append(ch);
                    break;
            }
        }

        num = sb.Length;
        StringBuilder sb_collapsedSpaces = new StringBuilder(num);
        // lastSpace starts true and is false only inside a run of two or more spaces. Trace "a
        // b" with three spaces: 'a' is copied; the first space, followed by a space, appends the
        // run-start string and clears lastSpace; the second appends the run-middle string; the
        // third, followed by 'b', appends the run-end string and sets lastSpace again; 'b' is
        // copied.
        bool lastSpace = true;
        // Stops one short of the end because each step peeks at sb[i + 1]; the last character is
        // handled after the loop.
        for (int i = 0; i < num - 1; i++)
        {
            char ch = sb[i];
            if (ch == ' ' && sb[i + 1] == ' ')
            {
                if (lastSpace)
                {
                    sb_collapsedSpaces.Append(StringTable2.fmp(1901522047));
                    lastSpace = false;
                }
                else
                {
                    sb_collapsedSpaces.Append(StringTable2.fmp(1901519179));
                }
            }
            else
                if (ch == ' ' && !lastSpace)
                {
                    sb_collapsedSpaces.Append(StringTable2.fmp(1901521931));
                    lastSpace = true;
                }
                else
                {
                    // Reached by non-space characters and by a lone space while lastSpace is true,
                    // so single spaces are copied unchanged.
                    sb_collapsedSpaces.Append(ch);
                }
        }
        // If the text ends inside a run, as in "a" followed by two spaces, the final space is
        // written as the run-end string instead of being copied.
        if (num > 0)
        {
            char ch = sb[num - 1];
            if (!lastSpace)
            {
                sb_collapsedSpaces.Append(StringTable2.fmp(1901521931));
            }
            else
            {
                sb_collapsedSpaces.Append(ch);
            }
        }
        string result = sb_collapsedSpaces.ToString();

        if (!encodeNumbers)
            ConversionCache[xml] = result;

        return result;
    }
}
