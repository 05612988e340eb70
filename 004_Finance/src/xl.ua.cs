/*
 * Parses a text format pattern into literal segments split at '@' and marker records for '*' and
 * '_'. It then formats a value by writing its text between the segments. Patterns with no '@' have
 * one segment and output only that literal, prefixed with '-' for negative numbers. FormatText and
 * AppendSegment share two cursor fields that are reset for every formatted value.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;

internal sealed class FormatPattern : FormatterBase
{
    /// <summary>
    /// One entry per piece between '@' signs, so there are always one more than the number of '@'.
    /// An empty piece is stored as null.
    /// </summary>
    private char[][] segments;
    private int totalLength;
    /// <summary>
    /// markerSegmentIndexes, markerPositions and markers are parallel arrays, each with one slot
    /// per '*' or '_' marker. They stay null when the pattern has none.
    /// </summary>
    private int[] markerSegmentIndexes;
    private int[] markerPositions;
    private int[] markers;
    /// <summary>
    /// writePosition and markerIndex are cursors reset at each multi-segment FormatText call and
    /// advanced by AppendSegment.
    /// </summary>
    private int writePosition;
    private int markerIndex;

    internal FormatPattern(ColorParser parser, string pattern) : base(parser, pattern)
    {
    }

    internal override int[] GetOffsets()
    {
        return this.markers;
    }

    internal int GetTotalLength()
    {
        return this.totalLength;
    }

    internal bool IsSingleSegment()
    {
        return this.segments.Length < 2;
    }

    /// <summary>
    /// Worked example: the pattern "Name: "@"!" gives the segments "Name: " and "!", with
    /// totalLength 7. An unterminated quote copies up to the end, and a trailing backslash is
    /// dropped.
    /// </summary>
    protected override void ProcessChars(char[] chars, int index, int end)
    {
        ArrayList parts = new ArrayList(3);
        ArrayList segmentIndexes = null;
        ArrayList positions = null;
        ArrayList codes = null;
        StringBuilder current = new StringBuilder(end - index);
        while (index < end)
        {
            switch (chars[index])
            {
                case '"':
                    index++;
                    while (index < end && chars[index] != '"')
                    {
                        current.Append(chars[index]);
                        index++;
                    }
                    // The closing quote is skipped by the index++ after the switch.
                    break;
                case '@':
                    if (current.Length > 0)
                    {
                        parts.Add(current.ToString());
                        current.Length = 0;
                    }
                    else
                    {
                        // A '@' with nothing before it records a null segment, which keeps segment
                        // indexes aligned with '@' positions.
                        parts.Add(null);
                    }
                    break;
                case '\\':
                    index++;
                    if (index < end)
                    {
                        current.Append(chars[index]);
                    }
                    break;
                case '*':
                case '_':
                    // A '*' or '_' in the last position is ignored. Otherwise the marker records
                    // the current segment, its offset within that segment and the following char,
                    // which is consumed.
                    if (index + 1 < end)
                    {
                        if (segmentIndexes == null)
                        {
                            segmentIndexes = new ArrayList(3);
                            positions = new ArrayList(3);
                            codes = new ArrayList(3);
                        }
                        segmentIndexes.Add(parts.Count);
                        positions.Add(current.Length);
                        codes.Add(FormatResult.bxl(chars[index] == '*', current.Length, chars[index + 1]));
                        index++;
                    }
                    break;
                case '[':
                    // ParseColorToken returns the next index to read, so continue skips the usual
                    // increment.
                    index = this.source.ParseColorToken(chars, index, end, null, true);
                    continue;
                default:
                    current.Append(chars[index]);
                    break;
            }
            index++;
        }
        if (current.Length > 0)
        {
            parts.Add(current.ToString());
        }
        else
        {
            parts.Add(null);
        }
        this.segments = new char[parts.Count][];
        this.totalLength = 0;
        for (int i = 0; i < this.segments.Length; i++)
        {
            object part = parts[i];
            if (part != null)
            {
                this.segments[i] = ((string)part).ToCharArray();
                this.totalLength += this.segments[i].Length;
            }
        }
        if (codes != null)
        {
            this.markers = new int[codes.Count];
            this.markerSegmentIndexes = new int[this.markers.Length];
            this.markerPositions = new int[this.markers.Length];
            for (int j = 0; j < this.markers.Length; j++)
            {
                this.markerSegmentIndexes[j] = (int)segmentIndexes[j];
                this.markerPositions[j] = (int)positions[j];
                this.markers[j] = (int)codes[j];
            }
        }
    }

    public override FormatResult BindTyped(SectionMarkerSettings settings, System.TypeCode typeCode, object value)
    {
        return this.FormatValue(settings, typeCode, value, false);
    }

    /// <summary>
    /// The base result wins whenever its category is not None. Otherwise Booleans are upper-cased,
    /// so true becomes "TRUE". Int32 and Double values use ToString, and a DateTime is converted to
    /// its serial number first.
    /// </summary>
    internal FormatResult FormatValue(SectionMarkerSettings settings, System.TypeCode typeCode, object value, bool hideText)
    {
        FormatResult result = base.BindTyped(settings, typeCode, value);
        if (result.myp() != CellFormatCategory.None)
        {
            return result;
        }
        switch (typeCode)
        {
            case System.TypeCode.Boolean:
                this.FormatText(settings, value.ToString().ToUpper(), result, hideText);
                break;
            case System.TypeCode.Int32:
            {
                int number = (int)value;
                this.FormatNumber(settings, number.ToString(), result, hideText, number < 0);
                break;
            }
            case System.TypeCode.Double:
            {
                double number = (double)value;
                this.FormatNumber(settings, number.ToString(), result, hideText, number < 0.0);
                break;
            }
            case System.TypeCode.DateTime:
            {
                double serial = this.ToSerialNumber((DateTime)value);
                this.FormatNumber(settings, serial.ToString(), result, hideText, serial < 0.0);
                break;
            }
            default:
                this.FormatText(settings, value.ToString(), result, hideText);
                break;
        }
        return result;
    }

    /// <summary>
    /// A single-segment pattern shows only its literal, with the sign, and never the number. With
    /// several segments the number text, or an empty string when hideText is set, becomes plain
    /// text and the segments are not used.
    /// </summary>
    private void FormatNumber(SectionMarkerSettings settings, string text, FormatResult result, bool hideText, bool isNegative)
    {
        if (this.IsSingleSegment())
        {
            this.SetSignedLiteral(result, isNegative);
            return;
        }
        this.FormatText(result, hideText ? string.Empty : text);
    }

    private void FormatText(FormatResult result, string text)
    {
        this.SetPlainText(result, text);
    }

    private void FormatText(SectionMarkerSettings settings, string text, FormatResult result, bool hideText)
    {
        if (this.IsSingleSegment())
        {
            if (hideText)
            {
                this.SetSignedLiteral(result, false);
                return;
            }
            this.SetPlainText(result, text);
            return;
        }
        if (this.markers != null)
        {
            result.bxl(this.markers);
        }
        char[] textChars = text.ToCharArray();
        // The output holds all literals plus one copy of the text per gap. For "Name: "@"!" and
        // "Bob", that is 7 + 3 × 1 = 10 chars: "Name: Bob!".
        char[] output = new char[this.totalLength + textChars.Length * (this.segments.Length - 1)];
        this.writePosition = 0;
        this.markerIndex = 0;
        // The order is first segment, then text and segment for each further segment, so markers
        // come out in segment order.
        this.AppendSegment(output, 0, result);
        for (int i = 1; i < this.segments.Length; i++)
        {
            Array.Copy(textChars, 0, output, this.writePosition, textChars.Length);
            this.writePosition += textChars.Length;
            this.AppendSegment(output, i, result);
        }
        result.bxl(CellFormatCategory.Text, output);
    }

    private void SetPlainText(FormatResult result, string text)
    {
        // Plain text carries no markers and no colour, which clears anything the base step may
        // have set.
        result.bxl(null);
        result.bxl(Color.Empty);
        result.bxl(CellFormatCategory.Text, text);
    }

    private void SetSignedLiteral(FormatResult result, bool isNegative)
    {
        if (this.markers != null)
        {
            result.bxl(this.markers);
            for (int i = 0; i < this.markers.Length; i++)
            {
                int position = this.markerPositions[i];
                // A negative value gets a '-' prepended, so each marker shifts one place right.
                // For example, an offset of 1 becomes 2.
                result.bxl(i, isNegative ? (1 + position) : position);
            }
        }
        char[] literal;
        if (isNegative)
        {
            if (this.segments[0] == null)
            {
                char[] sign = new char[1];
                sign[0] = '-';
                literal = sign;
            }
            else
            {
                literal = new char[this.segments[0].Length + 1];
                Array.Copy(this.segments[0], 0, literal, 1, this.segments[0].Length);
                literal[0] = '-';
            }
        }
        else if (this.segments[0] == null)
        {
            // A non-negative value with an empty literal yields an empty char array, not null.
            literal = new char[0];
        }
        else
        {
            literal = this.segments[0];
        }
        result.bxl(CellFormatCategory.Text, literal);
    }

    private void AppendSegment(char[] output, int segmentIndex, FormatResult result)
    {
        if (this.markers != null)
        {
            // This relies on ProcessChars having recorded the markers in ascending segment order,
            // so a single forward scan emits each marker at its absolute output position.
            while (this.markerIndex < this.markerSegmentIndexes.Length && this.markerSegmentIndexes[this.markerIndex] == segmentIndex)
            {
                result.bxl(this.markerIndex, this.writePosition + this.markerPositions[this.markerIndex]);
                this.markerIndex++;
            }
        }
        char[] segment = this.segments[segmentIndex];
        if (segment != null)
        {
            Array.Copy(segment, 0, output, this.writePosition, segment.Length);
            this.writePosition += segment.Length;
        }
    }

    /// <summary>
    /// Always reports Text, whatever the pattern contains.
    /// </summary>
    public override CellFormatCategory GetSourceName()
    {
        return CellFormatCategory.Text;
    }

    public override void Release(FormatSettings settings)
    {
    }
}
