/*
 * Converts text read with the system default encoding into new text and writes it back in the same
 * encoding. The input is split into lines of three kinds: plain text, header (a '%' was seen
 * before any cue start) or cue. Plain text lines are dropped. Header and cue lines are copied with
 * carriage-return endings, and their character offsets are recorded. Before each header line that
 * matches the end marker, the converter inserts a cue table listing each cue's number and offset,
 * then a trailer, then a footer holding the table's start offset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class SubtitleConverter
{
    internal static void Convert(Stream input, Stream output)
    {
        string text = PdfUtilities.ReadStreamAsText(input, Encoding.Default);
        byte[] bytes = Encoding.Default.GetBytes(Transform(text));
        output.Write(bytes, 0, bytes.Length);
    }

    private static string Transform(string text)
    {
        return BuildOutput(SplitLines(text));
    }

    /// <summary>
    /// Scans character by character with a kind that starts as Text and returns to Text after each
    /// flush. The line breaks that end a line are dropped, so "a\r\nb" yields "a", then an empty
    /// Text line, then "b".
    /// </summary>
    private static List<SubtitleLine> SplitLines(string text)
    {
        List<SubtitleLine> lines = new List<SubtitleLine>();
        LineKind kind = LineKind.Text;
        StringBuilder buffer = new StringBuilder();
        for (int i = 0; i < text.Length; i++)
        {
            char ch = text[i];
            if (ch == '\r' || ch == '\n')
            {
                if (kind == LineKind.Header)
                {
                    FlushLine(lines, buffer, ref kind);
                    continue;
                }

                if (kind == LineKind.Text)
                {
                    FlushLine(lines, buffer, ref kind);
                    continue;
                }

                // A cue line keeps collecting across line breaks, which are appended to it, until
                // its buffer contains the looked-up end string. Only then does a break close it.
                if (kind == LineKind.Cue && buffer.ToString().Contains(StringTable5.Lookup(-845086331)))
                {
                    FlushLine(lines, buffer, ref kind);
                    continue;
                }
            }

            // A '%' anywhere in a Text line, not only at its start, turns the rest of that line
            // into a Header. A Header or Cue line never changes kind before its flush.
            if (ch == '%' && kind == LineKind.Text)
            {
                kind = LineKind.Header;
            }
            else if (kind == LineKind.Text && text.Length >= i + 3 && text.Substring(i, 3) == StringTable5.Lookup(-844757468))
            {
                // The length check keeps Substring in range near the end of the text.
                kind = LineKind.Cue;
            }

            buffer.Append(text[i]);
        }

        // Flushes trailing text that had no final line break.
        if (buffer.Length > 0)
        {
            FlushLine(lines, buffer, ref kind);
        }

        return lines;
    }

    private static void FlushLine(List<SubtitleLine> lines, StringBuilder buffer, ref LineKind kind)
    {
        lines.Add(new SubtitleLine(buffer.ToString(), kind));
        buffer.Length = 0;
        kind = LineKind.Text;
    }

    /// <summary>
    /// Plain Text lines are skipped. Every cue line before the marker, including those from earlier
    /// sections, feeds the trailer's size. The cue table lists only the cues since the last end
    /// marker.
    /// </summary>
    private static string BuildOutput(List<SubtitleLine> lines)
    {
        StringBuilder output = new StringBuilder();
        int lastPosition = 0;
        List<SubtitleLine> cues = new List<SubtitleLine>();
        for (int i = 0; i < lines.Count; i++)
        {
            SubtitleLine line = lines[i];
            if (line.GetKind() == LineKind.Header)
            {
                if (line.IsEndMarker())
                {
                    AppendCueTable(cues, output);
                    // The size is the highest cue number before this line plus one: cues 1, 2 and
                    // 5 give 6, and with no cues it is 1.
                    AppendTrailer(lines, output, GetMaxCueNumber(lines, i) + 1);
                    // lastPosition is still the offset just after the previous copied line, which
                    // is where the cue table starts. After "%A\r" it is 3.
                    AppendFooter(output, lastPosition);
                    AppendLine(output, line, ref lastPosition);
                    cues.Clear();
                }
                else
                {
                    AppendLine(output, line, ref lastPosition);
                }
            }
            else if (line.IsCueLine())
            {
                AppendLine(output, line, ref lastPosition);
                cues.Add(line);
            }
        }

        return output.ToString();
    }

    private static void AppendLine(StringBuilder output, SubtitleLine line, ref int position)
    {
        // Records the line's starting offset, then advances position past the line and its '\r'.
        line.SetPosition(position);
        output.Append(line);
        output.Append('\r');
        position = output.Length;
    }

    private static void AppendCueTable(List<SubtitleLine> cues, StringBuilder output)
    {
        output.Append(StringTable5.Lookup(-844782785));
        output.Append('\r');
        output.Append(StringTable5.Lookup(-844445100));
        for (int i = 0; i < cues.Count; i++)
        {
            if (cues[i].IsCueLine())
            {
                output.Append(string.Format(StringTable5.Lookup(-844445066), cues[i].GetNumber()));
                output.Append('\r');
                int position = cues[i].GetPosition();
                output.Append(string.Format(StringTable5.Lookup(-844740112), position.ToString(StringTable5.Lookup(-844999862)), new string('0', 5), FontNames.Regular));
                output.Append('\r');
            }
        }
    }

    private static void AppendTrailer(List<SubtitleLine> lines, StringBuilder output, int size)
    {
        SubtitleLine marker = FindMarkerLine(lines);
        output.Append(StringTable5.Lookup(-845086642));
        output.Append('\r');
        output.Append(StringTable5.Lookup(-845084146));
        output.Append(StringTable5.Lookup(-844445062) + size.ToString());
        // The prefix is the marker line's text before the first cue-start string. An empty string
        // is used when there is no marker line.
        output.Append(StringTable5.Lookup(-844445171) + (marker != null ? marker.GetPrefix() : string.Empty) + StringTable5.Lookup(-845037392));
        output.Append(StringTable5.Lookup(-844445168) + string.Format(StringTable5.Lookup(-845086597), CreateUniqueId()));
        output.Append(StringTable5.Lookup(-845089176));
        output.Append('\r');
    }

    private static void AppendFooter(StringBuilder output, int position)
    {
        output.Append(StringTable5.Lookup(-845086712));
        output.Append('\r');
        output.Append(position.ToString());
        output.Append('\r');
    }

    /// <summary>
    /// Returns the first line that contains both looked-up substrings, or null.
    /// </summary>
    private static SubtitleLine FindMarkerLine(List<SubtitleLine> lines)
    {
        foreach (SubtitleLine line in lines)
        {
            if (!line.GetText().Contains(StringTable5.Lookup(-844737472)))
            {
                continue;
            }

            if (line.GetText().Contains(StringTable5.Lookup(-845047672)))
            {
                return line;
            }
        }

        return null;
    }

    private static int GetMaxCueNumber(List<SubtitleLine> lines, int count)
    {
        int max = 0;
        for (int i = 0; i < count; i++)
        {
            if (lines[i].IsCueLine() && lines[i].GetNumber() > max)
            {
                max = lines[i].GetNumber();
            }
        }

        return max;
    }

    /// <summary>
    /// Hashes the current tick count as UTF-16 bytes, then removes the looked-up string from the
    /// hex that BitConverter.ToString produces. Two calls in the same tick return the same id.
    /// </summary>
    private static string CreateUniqueId()
    {
        string ticks = DateTime.Now.Ticks.ToString();
        byte[] data = new UnicodeEncoding().GetBytes(ticks);
        return BitConverter.ToString(DigestHelper2.GetDefaultHashAlgorithm().ComputeHash(data)).Replace(StringTable5.Lookup(-844748075), string.Empty);
    }

    private sealed class SubtitleLine
    {
        private string text;
        private LineKind kind;
        private int position;
        private int number = int.MinValue;

        internal SubtitleLine(string text, LineKind kind)
        {
            SetText(text);
            SetKind(kind);
        }

        internal string GetText()
        {
            return text;
        }

        internal void SetText(string value)
        {
            text = value;
        }

        internal LineKind GetKind()
        {
            return kind;
        }

        private void SetKind(LineKind value)
        {
            kind = value;
        }

        internal int GetPosition()
        {
            return position;
        }

        internal void SetPosition(int value)
        {
            position = value;
        }

        /// <summary>
        /// int.MinValue marks a number that has not been parsed yet, so parsing happens on first
        /// use.
        /// </summary>
        internal int GetNumber()
        {
            if (number == int.MinValue)
            {
                number = ParseNumber();
            }

            return number;
        }

        internal bool IsCueLine()
        {
            return GetKind() == LineKind.Cue;
        }

        internal bool IsHeaderLine()
        {
            return GetKind() == LineKind.Header;
        }

        internal bool IsEndMarker()
        {
            if (!IsHeaderLine())
            {
                return false;
            }

            return GetText() == StringTable5.Lookup(-845084802);
        }

        /// <summary>
        /// The text before the first separator must be a decimal integer, or Convert.ToInt32
        /// throws. A missing separator makes Substring throw.
        /// </summary>
        private int ParseNumber()
        {
            int separator = GetText().IndexOf(StringTable5.Lookup(-844756260));
            return System.Convert.ToInt32(GetText().Substring(0, separator));
        }

        internal string GetPrefix()
        {
            int marker = GetText().IndexOf(StringTable5.Lookup(-844757468));
            return GetText().Substring(0, marker);
        }

        public override string ToString()
        {
            return GetText();
        }
    }

    private enum LineKind
    {
        Text = 0,
        Header = 1,
        Cue = 2
    }
}
