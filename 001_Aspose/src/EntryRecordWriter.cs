/*
 * Serializes a list of entries into records tagged 255, each entry taking 8 bytes (4 for Position,
 * 2 for Flags, 2 left zero) after a 2-byte header whose first byte holds the entry size. A list
 * that fits in 8224 bytes goes out as one record, and a longer one is split into several records.
 * Every record is written as tag, length and bytes.
 */
using System;
using System.Collections;

internal sealed class EntryRecordWriter : TaggedBlock
{
    private short entrySize;

    internal EntryRecordWriter()
    {
        this.SetTag((short)255);
        this.entrySize = 8;
    }

    internal void WriteEntries(BinaryStreamWriter c, ArrayList e)
    {
        int num;
        // Three entries give 3 * 8 + 2 = 26 bytes; 1027 entries give 8218 and still fit, while
        // 1028 give 8226 and take the split path.
        int num3 = e.Count * (int)this.entrySize + 2;
        num = 0;
        if (num3 <= 8224)
        {
            this.Data = new byte[num3];
            this.Data[0] = (byte)this.entrySize;
            num = 2;
            for (int i = 0; i < e.Count; i++)
            {
                LinkEntry entry = (LinkEntry)e[i];
                Array.Copy(BitConverter.GetBytes(entry.Position), 0, this.Data, num, 4);
                Array.Copy(BitConverter.GetBytes(entry.Flags), 0, this.Data, num + 4, 2);
                num += 8;
            }
            c.WriteShort(this.GetTag());
            c.WriteUShort((ushort)num3);
            c.WriteBytesCount(this.Data, this.Data.Length);
        }
        else
        {
            // Each full chunk holds 8222 / 8 = 1027 entries. Its buffer is 2 + 1027 * 8 = 8218 bytes,
            // which includes the 2-byte header.
            int num5 = 8222 / (int)this.entrySize;
            num3 = num5 * (int)this.entrySize + 2;
            for (int i = 0; i < e.Count; i++)
            {
                if (i == 0)
                {
                    this.Data = new byte[num3];
                    this.Data[0] = (byte)this.entrySize;
                    num = 2;
                }
                else if (i % num5 == 0)
                {
                    c.WriteShort(this.GetTag());
                    c.WriteUShort((ushort)this.Data.Length);
                    c.WriteBytesCount(this.Data, this.Data.Length);
                    // With 1500 entries, at i = 1027 the remaining 473 need 2 + 473 * 8 = 3786
                    // bytes, so the last buffer is sized exactly; more than 1027 left gets a
                    // full-size buffer.
                    int num6 = 2 + this.entrySize * (e.Count - i);
                    if (num6 <= 8224)
                    {
                        this.Data = new byte[num6];
                    }
                    else
                    {
                        this.Data = new byte[num3];
                    }
                    this.Data[0] = (byte)this.entrySize;
                    num = 2;
                }
                LinkEntry entry2 = (LinkEntry)e[i];
                Array.Copy(BitConverter.GetBytes(entry2.Position), 0, this.Data, num, 4);
                Array.Copy(BitConverter.GetBytes(entry2.Flags), 0, this.Data, num + 4, 2);
                num += 8;
            }
            // Writes the last buffer only if it received an entry after its header.
            if (num != 2)
            {
                c.WriteShort(this.GetTag());
                c.WriteUShort((ushort)this.Data.Length);
                c.WriteBytesCount(this.Data, this.Data.Length);
            }
        }
    }
}
