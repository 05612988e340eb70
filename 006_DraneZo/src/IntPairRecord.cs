/*
 * Holds two integers and serializes them as two consecutive 16-bit fields through BinaryHelper.
 */
using System.IO;

internal sealed class IntPairRecord : BinaryRecord10
{
    private int first;
    private int second;

    internal int GetFirst()
    {
        return first;
    }

    internal void SetFirst(int value)
    {
        first = value;
    }

    internal int GetSecond()
    {
        return second;
    }

    internal void SetSecond(int value)
    {
        second = value;
    }

    protected override void ReadContent(BinaryReader reader)
    {
        // The read order must match WriteContent: first, then second. Each field is read as an
        // unsigned 16-bit value.
        SetFirst(BinaryHelper.ReadUInt16(reader));
        SetSecond(BinaryHelper.ReadUInt16(reader));
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        BinaryHelper.WriteInt16(writer, GetFirst());
        BinaryHelper.WriteInt16(writer, GetSecond());
    }
}
