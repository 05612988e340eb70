/*
 * Reads, writes and queries a 256-entry byte lookup table. ReadFromFile skips one 16-bit field,
 * keeps the next as the version, and reads exactly 256 bytes before the base class continues
 * reading. GetBytes writes header fields and then the table back out.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class EncodingTable : ComponentRecord2
{
    private byte[] table;
    private ushort version;
    internal override void ReadFromFile(BigEndianReader reader)
    {
        reader.ReadUInt16();
        version = reader.ReadUInt16();
        table = new byte[256];
        for (int i = 0; i < table.Length; i++)
        {
            table[i] = reader.ReadUInt8();
        }
        base.ReadFromFile(reader);
    }
    public override uint Translate(uint id)
    {
        // Ids past the table map to 0 instead of indexing out of range; for example, id 300 yields
        // 0.
        if (id > 255)
            return (uint)0;
        return this.table[id];
    }
    internal override void GetBytes(out byte[] buf, out uint len)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            using (FontWriter3 w = new FontWriter3(ms, false))
            {
                w.WriteUInt16(0);
                w.WriteUInt16(262);
                w.WriteUInt16(version);
                w.WriteBytes(this.table);
            }
            len = (uint)ms.Length;
            buf = new byte[len];
            ms.Position = 0;
            ms.Read(buf, 0, buf.Length);
        }
    }
    public override List<uint> GetOffsets()
    {
        List<uint> ret = new List<uint>();
        for (int i = 0; i < table.Length; i++)
        {
            SymbolKey key = new SymbolKey(table[i]);
            // Positions whose byte forms a non-empty symbol key are collected, so the result holds
            // table indices, not the stored bytes.
            if (key != SymbolKey.GetEmpty())
            {
                ret.Add((uint)i);
            }
        }

        return ret;
    }
}
