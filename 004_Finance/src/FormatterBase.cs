/*
 * Provides shared logic for formatters that compile a format string and bind values into a
 * FormatResult. When no format is given, the format comes from the ColorParser's color name. The
 * constructor passes the characters to the abstract ProcessChars. Derived classes can then use
 * ReadToken, CopyToken and the quoting helpers to build output text, and AppendSegments to merge
 * offset lists from nested results. Binding first checks strings with
 * ReferenceTypeParser.IsExtendedKey and applies the parser's color otherwise.
 */
using System;
using System.Text;

internal abstract class FormatterBase : IObjectBinder
{
    protected ColorParser source;

    protected FormatResult output = new FormatResult();

    internal FormatterBase(ColorParser parser, string format)
    {
        source = parser;
        if (format == null)
        {
            format = parser.GetColorName();
        }
        // ProcessChars is dispatched from the base constructor, so a derived override runs before
        // the derived constructor body has run.
        char[] array = format.ToCharArray();
        ProcessChars(array, 0, array.Length);
    }

    public abstract void Release(FormatSettings settings);

    protected abstract void ProcessChars(char[] chars, int start, int count);

    /// <summary>
    /// value must be non-null, because its runtime type supplies the TypeCode.
    /// </summary>
    public virtual FormatResult Bind(SectionMarkerSettings settings, object value)
    {
        return BindTyped(settings, Type.GetTypeCode(value.GetType()), value);
    }

    public virtual FormatResult BindTyped(SectionMarkerSettings settings, TypeCode typeCode, object value)
    {
        // output is a single field, so every call on this formatter returns the same FormatResult
        // object.
        output.bxl();
        switch (typeCode)
        {
            case TypeCode.String:
                // A string that IsExtendedKey accepts is returned as Text at once and skips the
                // color step.
                if (ReferenceTypeParser.IsExtendedKey((string)value))
                {
                    output.bxl(CellFormatCategory.Text, value.ToString());
                    return output;
                }
                break;
        }
        // Any other value only receives the parser's color, and only when ColorAccessor.IsEmpty
        // reports the color as non-empty.
        if (!ColorAccessor.IsEmpty(source.GetColor()))
        {
            output.bxl(source.GetColor());
        }
        return output;
    }

    public virtual string GetSourceName()
    {
        return source.GetColorName();
    }

    internal virtual int[] GetOffsets()
    {
        return null;
    }

    /// <summary>
    /// A Boolean maps to one of two string-table texts, and anything else uses ToString.
    /// WriteScalar does the same but tests the runtime type instead of a TypeCode.
    /// </summary>
    protected void WriteValue(object value, TypeCode typeCode, FormatResult result)
    {
        switch (typeCode)
        {
            case TypeCode.Boolean:
                result.bxl(CellFormatCategory.Text, ((bool)value) ? StringTable2.fmp(1901546763) : StringTable2.fmp(1901546804));
                break;
            default:
                result.bxl(CellFormatCategory.Text, value.ToString());
                break;
        }
    }

    protected void WriteScalar(object value, FormatResult result)
    {
        if (value is bool)
        {
            result.bxl(CellFormatCategory.Text, ((bool)value) ? StringTable2.fmp(1901546763) : StringTable2.fmp(1901546804));
        }
        else
        {
            result.bxl(CellFormatCategory.Text, value.ToString());
        }
    }

    protected DateTime ToSerialDate(double value)
    {
        return DateConverter.ewy(value, source.GetHost().GetUseSystemCulture());
    }

    protected double ToSerialNumber(DateTime value)
    {
        return DateConverter.ewy(value, source.GetHost().GetUseSystemCulture());
    }

    /// <summary>
    /// Copies segment's offsets into target, shifted by the builder's current length and numbered
    /// from index, then appends segment's text. With builder length 5 and segment offsets 1 and 3,
    /// target receives (index, 6) and (index + 1, 8), and index + 2 is returned.
    /// </summary>
    protected int AppendSegments(FormatResult target, FormatResult segment, StringBuilder builder, int index)
    {
        int count = segment.myu();
        if (count > 0)
        {
            int offset = builder.Length;
            for (int i = 0; i < count; i++)
            {
                target.bxl(index, offset + segment.myw(i));
                index++;
            }
        }
        builder.Append(segment.myq());
        return index;
    }

    /// <summary>
    /// Returns the index just past the consumed token. A quoted run is appended as one literal, and
    /// an unterminated quote consumes the rest of the input. A backslash quotes the next character,
    /// and a backslash in last position is dropped. '[' is handed to the ColorParser, which returns
    /// the new index.
    /// </summary>
    protected virtual int ReadToken(char[] chars, int index, int end, StringBuilder builder)
    {
        switch (chars[index])
        {
            case '"':
                {
                    index++;
                    int start = index;
                    for (; index < end; index++)
                    {
                        if (chars[index] == '"')
                        {
                            AppendQuotedChars(builder, chars, start, index);
                            return index + 1;
                        }
                    }
                    AppendQuotedChars(builder, chars, start, index);
                    break;
                }
            case '\\':
                index++;
                if (index < end)
                {
                    AppendQuotedChar(builder, chars[index]);
                    index++;
                }
                break;
            case '[':
                index = source.ParseColorToken(chars, index, end, builder, true);
                break;
            default:
                AppendQuotedChar(builder, chars[index]);
                index++;
                break;
        }
        return index;
    }

    /// <summary>
    /// Copies one token verbatim, delimiters included. '*' and '_' take the following character
    /// with them, and an unclosed quote or bracket copies to end.
    /// </summary>
    internal static int CopyToken(char[] chars, int index, int end, StringBuilder builder)
    {
        switch (chars[index])
        {
            case '"':
                builder.Append('"');
                index++;
                for (; index < end; index++)
                {
                    builder.Append(chars[index]);
                    if (chars[index] == '"')
                    {
                        index++;
                        break;
                    }
                }
                break;
            case '[':
                builder.Append('[');
                index++;
                for (; index < end; index++)
                {
                    builder.Append(chars[index]);
                    if (chars[index] == ']')
                    {
                        index++;
                        break;
                    }
                }
                break;
            case '\\':
                builder.Append('\\');
                index++;
                if (index < end)
                {
                    builder.Append(chars[index]);
                    index++;
                }
                break;
            case '*':
            case '_':
                builder.Append(chars[index]);
                index++;
                if (index < end)
                {
                    builder.Append(chars[index]);
                    index++;
                }
                break;
            default:
                builder.Append(chars[index]);
                index++;
                break;
        }
        return index;
    }

    /// <summary>
    /// Adjacent literals merge: when the builder ends in a closing quote, that quote is removed so
    /// the new character joins the run. For example, a builder holding 'a' plus b becomes 'ab'
    /// rather than 'a''b'.
    /// </summary>
    internal static void AppendQuotedChar(StringBuilder builder, char c)
    {
        if (builder.Length > 0 && builder[builder.Length - 1] == '\'')
        {
            builder.Length--;
        }
        else
        {
            builder.Append('\'');
        }
        DateTimeHelper.AppendEscapedChar(builder, c);
        builder.Append('\'');
    }

    internal static void AppendQuotedChars(StringBuilder builder, char[] chars, int start, int end)
    {
        if (builder.Length > 0 && builder[builder.Length - 1] == '\'')
        {
            builder.Length--;
        }
        else
        {
            builder.Append('\'');
        }
        while (start < end)
        {
            DateTimeHelper.AppendEscapedChar(builder, chars[start]);
            start++;
        }
        builder.Append('\'');
    }
}
