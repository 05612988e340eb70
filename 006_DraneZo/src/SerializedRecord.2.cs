/*
 * Reads and writes a six-byte record body, an unsigned 32-bit value followed by a signed 16-bit
 * value, in the same order both ways.
 */
using System.IO;

internal sealed class SerializedRecord : RecordBase
{
    private uint firstValue;

    private short secondValue;

    protected override void ReadFields(System.IO.BinaryReader reader)
    {
        firstValue = reader.ReadUInt32();
        secondValue = reader.ReadInt16();
    }

    protected override void WriteFields(BinaryWriter writer)
    {
        writer.Write(this.firstValue);
        writer.Write(secondValue);
    }
}
