/// <summary>
/// Reads characters one at a time from a caller-supplied StringBuilder and counts lines and columns
/// as it goes. Unread gives one step of pushback and Peek gives lookahead without moving. A mark
/// saves a position so that InsertAtMark can splice text in right after it, with length grown to
/// match.
/// </summary>
internal class SourceCursor : eka, System.IDisposable, IStringProvider
{
    private int column;

    protected int length;

    private bool pushedBack;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Collapsed)]
    protected readonly System.Text.StringBuilder buffer;

    /// <summary>
    /// Index of the last character read; -1 means nothing has been read yet, so the first Read
    /// returns buffer[0].
    /// </summary>
    protected int position = -1;

    private int line = 1;

    private int mark = -1;

    [System.Diagnostics.DebuggerStepThrough]
    protected SourceCursor(System.Text.StringBuilder source)
    {
        // The builder is kept by reference, so Reset clears the caller's builder as well.
        buffer = source;
        length = source.Length;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetLine()
    {
        return line;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetColumn()
    {
        return column;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int Position()
    {
        return position;
    }

    [System.Diagnostics.DebuggerStepThrough]
    public virtual int Read()
    {
        // A character pushed back by Unread is returned again without changing line or column,
        // because they were already counted the first time.
        if (pushedBack)
        {
            pushedBack = false;
            int next = position + 1;
            position = next;
            return buffer[next];
        }
        if (position == length - 1)
        {
            return -1;
        }
        position++;
        char c = buffer[position];
        column++;
        if ('\n' == c || '\r' == c || '\f' == c)
        {
            line++;
            column = 0;
        }
        return c;
    }

    public void Unread()
    {
        pushedBack = true;
        position--;
    }

    [System.Diagnostics.DebuggerStepThrough]
    public int Peek()
    {
        return Peek(1);
    }

    [System.Diagnostics.DebuggerStepThrough]
    public int Peek(int offset)
    {
        int index = position;
        if (offset == 0)
        {
            return buffer[index];
        }
        index += offset;
        if (index >= length)
        {
            return -1;
        }
        return buffer[index];
    }

    public void SetMark()
    {
        mark = position;
    }

    public void ClearMark()
    {
        mark = -1;
    }

    public void InsertAtMark(string text)
    {
        if (mark != -1)
        {
            // Text goes in right after the mark, and the mark moves past it: with mark 3,
            // inserting "ab" puts it at index 4 and leaves mark at 5.
            buffer.Insert(mark + 1, text);
            mark += text.Length;
            length += text.Length;
        }
    }

    public virtual string Substring(int start, int end)
    {
        // end is inclusive: Substring(2, 4) returns three characters.
        return buffer.ToString(start, end - start + 1);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string GetLabel()
    {
        return StringTable5.Lookup(-844997600);
    }

    public override string ToString()
    {
        // Returns the unread remainder, from position + 1 through the last character.
        return Substring(position + 1, length - 1);
    }

    public void Reset()
    {
        buffer.Length = 0;
        buffer.Capacity = 0;
        length = 0;
        position = -1;
        pushedBack = false;
        mark = -1;
    }

    public void Dispose()
    {
    }
}
