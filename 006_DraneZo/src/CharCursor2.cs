/*
 * Walks a StringBuilder one character at a time, keeping the index of the last character returned,
 * a line count and a column within that line. Flags reads forward, Clear steps back one so that
 * the next Flags call returns the same character again, and Index peeks ahead without moving. A
 * saved mark lets text be spliced into the buffer behind the cursor, and Reset empties the buffer.
 */
using System;
using System.Diagnostics;
using System.Text;

internal class CharCursor2 : IBufferWindow, IDisposable, ItemMeta
{
    /// <summary>
    /// This is the index of the last character returned, and -1 means nothing has been read yet, so
    /// the first read takes index 0.
    /// </summary>
    protected int position = -1;
    private int line = 1;
    private int column;
    protected int length;
    private int mark = -1;
    private bool pushedBack;
    [DebuggerBrowsable(DebuggerBrowsableState.Collapsed)]
    protected readonly StringBuilder buffer;

    [DebuggerStepThrough]
    protected CharCursor2(StringBuilder text)
    {
        buffer = text;
        length = text.Length;
    }

    public int Position()
    {
        return line;
    }

    public int Length()
    {
        return column;
    }

    public int Capacity()
    {
        return position;
    }

    [DebuggerStepThrough]
    public virtual int Flags()
    {
        if (pushedBack)
        {
            pushedBack = false;
            return buffer[position = position + 1];
        }
        if (position == length - 1)
            return -1;
        position++;
        char current = buffer[position];
        column++;
        if ('\n' == current || '\r' == current || 12 == current)
        {
            line++;
            column = 0;
        }
        return current;
    }

    public void Clear()
    {
        pushedBack = true;
        position--;
    }

    [DebuggerStepThrough]
    public int Index() => Index(1);

    [DebuggerStepThrough]
    public int Index(int count)
    {
        int num = position;
        if (count == 0)
            return buffer[num];
        num += count;
        if (num >= length)
            return -1;
        return buffer[num];
    }

    public void MarkPosition() => mark = position;

    public void ClearMark() => mark = -1;

    public void InsertAtMark(string text)
    {
        if (mark != -1)
        {
            // Inserting at mark + 1 puts the text just after the marked character, and moving mark
            // past it makes the next insert follow this one.
            buffer.Insert(mark + 1, text);
            mark += text.Length;
            length += text.Length;
        }
    }

    public virtual string Substring(int start, int end) => buffer.ToString(start, end - start + 1);

    public string DebugLabel() => StringDecoder2.GetString(1580464321);

    public override string ToString() => Substring(position + 1, length - 1);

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
