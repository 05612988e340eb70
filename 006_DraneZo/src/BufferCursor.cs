/*
 * Reads integer values from a RowCursor through a position counter, with the source's count cached
 * at construction so that reads at or past it return -1 instead of indexing the source. Peek looks
 * at a value without moving, and Read returns the value and then advances.
 */
using System;
using System.Runtime.CompilerServices;
internal class BufferCursor : IDisposable
{
    private readonly RowCursor portableImage;
    private readonly int length;
    private readonly bool leaveOpen;
    private int changes;
    public BufferCursor(RowCursor source, bool keepOpen)
    {
        portableImage = source;
        changes = 0;
        // The length is fixed here, so later changes to the source's count are not seen by this
        // cursor.
        length = GetSource().GetCount();
        leaveOpen = keepOpen;
    }
    internal int GetPosition()
    {
        return changes;
    }
    internal RowCursor GetSource()
    {
        return portableImage;
    }
    public virtual void Advance()
    {
        changes++;
    }
    public virtual void Advance(int count)
    {
        changes += count;
    }
    public virtual void Retreat()
    {
        changes--;
    }
    public int Peek()
    {
        if (changes >= length)
        {
            return -1;
        }
        return GetSource()[changes];
    }
    public int Peek(int offset)
    {
        // The offset is relative to the current position: at position 3 with offset 2 and length
        // 5, index 5 is out of range and -1 comes back.
        int index = offset + changes;
        if (index >= length)
        {
            return -1;
        }
        return GetSource()[index];
    }
    public int Read()
    {
        if (changes >= length)
        {
            return -1;
        }
        int value = GetSource()[changes];
        changes++;
        return value;
    }
    protected virtual void Dispose18(bool disposing)
    {
        // The source is disposed only when the cursor owns it, which means keepOpen was false.
        if (disposing && GetSource() != null && !leaveOpen)
        {
            GetSource().Dispose();
        }
    }
    public void Dispose()
    {
        Dispose18(true);
        GC.SuppressFinalize(this);
    }
}
