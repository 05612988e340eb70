/*
 * Binary record holding a list of strings. The layout is a 0xffff marker, an Int16 count and a
 * zero Int16, then each string as an Int16 character count followed by its UTF-16 little-endian
 * bytes. ReadContent checks each limit and throws on a bad value; WriteContent writes the same
 * layout from the entries list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class StringListRecord: BinaryRecord10
{
    private short count;

    private ushort marker = 0xffff;

    private List<string> entries = new List<string>();

    public StringListRecord()
    {
    }

    public List<string> GetEntries()
    {
        var self = this;

        return self.entries;
    }

    protected override void ReadContent(BinaryReader reader)
    {
        marker = reader.ReadUInt16();

        if (marker != 0xffff)
        {
            throw new Exception(
                StringDecoder2.GetString(1579470961));
        }

        count = reader.ReadInt16();
        // Counts above 16380 are refused, and a negative count reads no entries.
        if (count > 16380)
        {
            throw new Exception(
                StringDecoder2.GetString(1579470871));
        }

        if (reader.ReadInt16() != 0)
        {
            throw new Exception(
                StringDecoder2.GetString(1579470899));
        }

        // Entries are appended to the existing list, which is not cleared first.
        for (var i = 0; i < count; i++)
        {
            short v = reader.ReadInt16();
            if (v > 40)
            {
                throw new Exception(
                    StringDecoder2.GetString(1579471066));
            }

            entries.Add(
                Encoding.Unicode
                    .GetString(reader.ReadBytes(v * 2)));
        }
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        writer.Write(marker);
        writer.Write((short)entries.Count);
        writer.Write((short)0);
        foreach (string item in entries)
        {
            var s = item;
            byte[] v = Encoding.Unicode.GetBytes(s);
            // The length is counted in UTF-16 code units, so "abc" writes 3 followed by 6 bytes,
            // and a string over 40 units throws.
            if (v.Length / 2 > 40)
            {
                throw new Exception(
                    StringDecoder2.GetString(1579471066));
            }

            var len = (short)(v.Length / 2);
            writer.Write(len);
            writer.Write(v);
        }
    }
}
