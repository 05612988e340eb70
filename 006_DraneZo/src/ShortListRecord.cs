/*
 * Stores a list of 16-bit values in a binary record. The data is written as a one-byte count
 * followed by that many little-endian shorts, and read back the same way.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class ShortListRecord : BinaryRecord10
{
    private List<short> values = new List<short>();

    public ShortListRecord()
    {
    }

    public List<short> GetValues()
    {
        return values;
    }

    protected override void ReadContent(BinaryReader reader)
    {
        byte b = reader.ReadByte();
        // The count is a single unsigned byte, so a read yields 0 to 255 values. They are appended
        // to the existing list.
        for (int i = 0; i < b; i++)
        {
            values.Add(reader.ReadInt16());
        }
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        // The count is stored in one byte to match ReadContent.
        writer.Write((byte)values.Count);
        foreach (short item in values)
        {
            writer.Write(item);
        }
    }
}
