/*
 * Reads and writes a block of 18 optional strings behind a fixed header of 65535, 18 and 0. Each
 * string is stored as a 16-bit count of UTF-16 code units followed by its UTF-16 little-endian
 * bytes. A count of 0 stands for an absent string.
 */
using System.IO;
using System.Text;

internal sealed class NameTable8 : BinaryRecord10
{
    private string[] names = new string[18];

    public NameTable8()
    {
    }

    internal string[] GetNames()
    {
        return names;
    }

    internal void SetNames(string[] value)
    {
        names = value;
    }

    protected override void ReadContent(BinaryReader reader)
    {
        // Any header mismatch throws. Because of short-circuiting, no further header values are
        // read after the first mismatch.
        if (BinaryHelper.ReadUInt16(reader) != 65535 || BinaryHelper.ReadUInt16(reader) != 18 || BinaryHelper.ReadUInt16(reader) != 0)
        {
            throw new System.Exception(StringDecoder2.GetString(1579470943));
        }
        for (int i = 0; i < 18; i++)
        {
            int length = BinaryHelper.ReadUInt16(reader);
            if (length != 0)
            {
                // The count is in characters, so a length of 5 reads 10 bytes.
                byte[] bytes = reader.ReadBytes(length * 2);
                names[i] = Encoding.Unicode.GetString(bytes);
            }
        }
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        BinaryHelper.WriteInt16(writer, 65535);
        BinaryHelper.WriteInt16(writer, 18);
        BinaryHelper.WriteInt16(writer, 0);
        // Slots 6 and 7 are overwritten on every write, which also changes the array that GetNames
        // returns.
        names[6] = StringDecoder2.GetString(1580717323);
        names[7] = StringDecoder2.GetString(1580717323);
        for (int i = 0; i < 18; i++)
        {
            if (names[i] != null)
            {
                // An empty string writes length 0 and so reads back as null.
                BinaryHelper.WriteInt16(writer, names[i].Length);
                writer.Write(Encoding.Unicode.GetBytes(names[i]));
            }
            else
            {
                BinaryHelper.WriteInt16(writer, 0);
            }
        }
    }
}
