/*
 * Groups a byte buffer, an int offset and a FilterKind2 owner in one mutable object; each Get/Set
 * pair reads or replaces one field with no checks.
 */
using System;

internal sealed class BufferState3
{
    private byte[] bufferStrip;

    private FilterKind2 touchupOperator;

    /// <summary>
    /// GetOffset returns int.MinValue until SetOffset is called, a value no non-negative index can
    /// take.
    /// </summary>
    private int foundTJOperatorIndex = int.MinValue;

    public BufferState3()
    {
    }

    public byte[] GetBuffer()
    {
        Object l_Temp = bufferStrip;
        return (byte[]) l_Temp;
    }

    public void SetBuffer(byte[] value)
    {
        bufferStrip = value;
    }

    public int GetOffset()
    {
        Object l_Temp = foundTJOperatorIndex;
        return (int) l_Temp;
    }

    public void SetOffset(int value)
    {
        foundTJOperatorIndex = value;
    }

    public FilterKind2 GetOwner()
    {
        Object l_Temp = touchupOperator;
        return (FilterKind2) l_Temp;
    }

    public void SetOwner(FilterKind2 value)
    {
        touchupOperator = value;
    }
}
