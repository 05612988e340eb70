/*
 * Exception that can carry a source, line and column, filled either directly or from a text
 * source, and puts them before its message when formatted.
 */
using System;

internal class LocatedException : Exception
{
    private string source;

    private int line;

    private int column;

    private string detail;

    public LocatedException(string message, string source, int line, int column)
        : base(message)
    {
        this.source = source;
        this.line = line;
        this.column = column;
    }

    public LocatedException(string message, ITextSource text)
        : base(message)
    {
        CopyFrom(text);
    }

    public void CopyFrom(ITextSource text)
    {
        if (text != null)
        {
            // Line comes from the text source's GetLength and column from its GetPosition.
            source = text.ReadText();
            line = text.GetLength();
            column = text.GetPosition();
        }
    }

    public void SetLocation(string source, int line, int column)
    {
        this.source = source;
        this.line = line;
        this.column = column;
    }

    /// <summary>
    /// A line of 0 or below counts as no location, whatever the column.
    /// </summary>
    public bool HasLocation()
    {
        return line > 0;
    }

    /// <summary>
    /// Declared with new, so a call through an Exception reference still runs Exception.ToString,
    /// not this one.
    /// </summary>
    public new virtual string ToString()
    {
        if (!HasLocation())
        {
            return base.Message;
        }

        return string.Concat(
            new string[]
            {
                source,
                StringTable.GetString(-702304475),
                line.ToString(),
                StringTable.GetString(-702304475),
                column.ToString(),
                StringTable.GetString(-702042830),
                base.Message
            }
        );
    }

    public void SetDetail(string value)
    {
        detail = value;
    }

    /// <summary>
    /// Falls back to Message only when detail is null; an empty detail is returned as is.
    /// </summary>
    public string GetDetail()
    {
        if (detail != null)
        {
            return detail;
        }
        return base.Message;
    }
}
