/*
 * Stores four single-byte fields for a BinaryRecord10 record, reading and writing them in the same
 * fixed order, first to fourth, through the ReadContent and WriteContent overrides. FormatBytes
 * renders either the first three values or all four with a format string obtained from
 * StringDecoder2.
 */
using System.IO;

internal sealed class ByteQuad3 : BinaryRecord10
{
    private byte firstByte;
    private byte secondByte;
    private byte thirdByte;
    private byte fourthByte;

    internal byte GetFirstByte()
    {
        return firstByte;
    }

    internal void SetFirstByte(byte value)
    {
        firstByte = value;
    }

    internal byte GetSecondByte()
    {
        return secondByte;
    }

    internal void SetSecondByte(byte value)
    {
        secondByte = value;
    }

    internal byte GetThirdByte()
    {
        return thirdByte;
    }

    internal void SetThirdByte(byte value)
    {
        thirdByte = value;
    }

    internal byte GetFourthByte()
    {
        return fourthByte;
    }

    internal void SetFourthByte(byte value)
    {
        fourthByte = value;
    }

    /// <summary>
    /// Consumes exactly four bytes; BinaryReader.ReadByte throws EndOfStreamException if the stream
    /// ends first, leaving the fields read so far already set.
    /// </summary>
    protected override void ReadContent(BinaryReader reader)
    {
        SetFirstByte(reader.ReadByte());
        SetSecondByte(reader.ReadByte());
        SetThirdByte(reader.ReadByte());
        SetFourthByte(reader.ReadByte());
    }

    /// <summary>
    /// Must keep the same byte order as ReadContent so that a written record reads back unchanged.
    /// </summary>
    protected override void WriteContent(BinaryWriter writer)
    {
        writer.Write(GetFirstByte());
        writer.Write(GetSecondByte());
        writer.Write(GetThirdByte());
        writer.Write(GetFourthByte());
    }

    internal string FormatBytes(bool threeBytesOnly)
    {
        if (threeBytesOnly)
            return string.Format(StringDecoder2.GetString(1580718446), GetFirstByte(), GetSecondByte(), GetThirdByte());
        return string.Format(StringDecoder2.GetString(1579468945), GetFirstByte(), GetSecondByte(), GetThirdByte(), GetFourthByte());
    }
}
