/*
 * Keeps an ordered list of text entries and writes each to a StringBuilder on its own line,
 * optionally followed by one closing fragment line.
 */
using System;
using System.Collections.Generic;

using System.Text;



internal class LineBuffer
{
    protected readonly List<string> Lines;

    private bool endsWithNewline;

    internal LineBuffer()
    {
        Lines = new List<string>();
    }

    internal bool GetEndsWithNewline()
    {
        return endsWithNewline;
    }

    internal void SetEndsWithNewline(bool value)
    {
        endsWithNewline = value;
    }

    internal bool Contains(string value)
    {
        return Lines.Contains(value);
    }

    /// <summary>
    /// The newline is stored as a separate entry and WriteTo adds its own line break after it, so
    /// each such entry writes two line breaks.
    /// </summary>
    internal void AddLine(string line, bool appendNewline)
    {
        Lines.Add(line);
        if (appendNewline)
        {
            Lines.Add(Environment.NewLine);
        }
    }

    internal void InsertLine(int index, string line, bool appendNewline)
    {
        Lines.Insert(index, line);
        if (appendNewline)
        {
            Lines.Insert(index + 1, Environment.NewLine);
        }
    }

    /// <summary>
    /// Copies the other buffer's current entries; later changes to that buffer do not show here.
    /// </summary>
    internal void AppendLines(LineBuffer display)
    {
        Lines.AddRange((IEnumerable<string>)display.Lines);
    }

    internal void AddSection(string title, LineBuffer section)
    {
        AddLine(title, false);
        AppendLines(section);
    }

    internal void Clear()
    {
        Lines.Clear();
    }

    internal virtual void WriteTo(StringBuilder builder)
    {
        foreach (string item in Lines)
        {
            builder.AppendLine(item);
        }
        // Clear leaves this flag unchanged.
        if (endsWithNewline)
        {
            builder.AppendLine(StringDecoder2.GetString(1580696611));
        }
    }
}
