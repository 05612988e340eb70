/*
 * Holds two ints, set directly or read from a BinaryReader as two consecutive Int32 values.
 * WriteTo writes them back in the same order, so a written pair reads back unchanged.
 */
using System.IO;

internal sealed class IntPair
{
    internal int FirstValue;
    internal int SecondValue;

    internal IntPair(int nWidth, int nHeight)
    {
        FirstValue = nWidth;
        SecondValue = nHeight;
    }

    internal IntPair(BinaryReader stm)
    {
        FirstValue = stm.ReadInt32();
        SecondValue = stm.ReadInt32();
    }

    internal void WriteTo(BinaryWriter writer)
    {
        writer.Write(FirstValue);
        writer.Write(SecondValue);
    }
}
