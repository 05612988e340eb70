/*
 * Parses an indexed section table from BinaryReader2: a stored count, then one header per entry
 * holding two values and an offset, then each entry's body at that offset. Perform reads every
 * header before any body because ReadBody seeks the shared reader, which would move it off the
 * contiguous header list. Each body's Kind picks its payload: kind 0 loads a 256-entry byte table
 * and kind 4 loads parallel per-row arrays. Any other kind is reported to standard error and gets
 * no payload.
 */
using Aspose;
using System;
using System.Text;
using System.Data;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Resources;
internal sealed class DataIndex : ScriptStep
{
    public int EntryCount;
    public DataIndex.SectionEntry[] Entries;
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetName()
    {
        return StringDecoder2.GetString(1580594602);
    }
    public override void Perform()
    {
        // This value is only stored; the array length comes from the next int.
        EntryCount = BinaryReader2.ReadInt32();
        Entries = new DataIndex.SectionEntry[BinaryReader2.ReadInt32()];
        for (int a = 0; a < Entries.Length; a++)
        {
            Entries[a] = new DataIndex.SectionEntry(this);
            Entries[a].ReadHeader();
        }
        // Bodies are read in header order, each after its own seek, so header order, not file
        // position, decides the read order.
        for (int c = 0; c < Entries.Length; c++)
        {
            Entries[c].ReadBody();
        }
    }
    public override string ToString()
    {
        string a = base.ToString() + StringDecoder2.GetString(1580210551) + EntryCount.ToString();
        for (int b = 0; b < Entries.Length; b++)
        {
            a = a + StringDecoder2.GetString(1580210685) + Entries[b]?.ToString();
        }
        return a;
    }
    internal abstract class SectionPayload
    {
        private readonly DataIndex owner;
        public abstract void Load();
        public abstract int ReadValue(int p0);
        public SectionPayload(DataIndex a)
        {
            owner = a;
        }
    }
    internal sealed class SectionEntry
    {
        private readonly DataIndex owner;
        public int FirstValue;
        public int SecondValue;
        public long Offset;
        public int Kind;
        public int Size;
        public int Checksum;
        public DataIndex.SectionPayload payload;
        public SectionEntry(DataIndex a)
        {
            owner = a;
        }
        public void ReadHeader()
        {
            FirstValue = owner.BinaryReader2.ReadInt32();
            SecondValue = owner.BinaryReader2.ReadInt32();
            Offset = owner.BinaryReader2.ReadInt64();
        }
        public void ReadBody()
        {
            // Because of this seek, the reader is left wherever the payload's Load stops.
            owner.BinaryReader2.Seek(Offset);
            Kind = owner.BinaryReader2.ReadInt32();
            Size = owner.BinaryReader2.ReadInt32();
            Checksum = owner.BinaryReader2.ReadInt32();
            switch (Kind)
            {
                case 0:
                    payload = new DataIndex.LookupTable(owner);
                    break;
                case 4:
                    payload = new DataIndex.IndexSection(owner);
                    break;
                // Kinds 2 and 6 print one message and every other kind prints another; in each
                // case payload stays null, so Load is skipped.
                case 2:
                case 6:
                    System.Console.Error.WriteLine(StringDecoder2.GetString(1580211936) + Kind.ToString());
                    break;
                case 1:
                case 3:
                case 5:
                default:
                    System.Console.Error.WriteLine(StringDecoder2.GetString(1580211860) + Kind.ToString());
                    break;
            }
            if (payload != null)
            {
                payload.Load();
            }
        }
        public override string ToString()
        {
            return StringDecoder2.GetString(1580210500) + FirstValue.ToString() + StringDecoder2.GetString(1580210514) + SecondValue.ToString() + StringDecoder2.GetString(1580210534) + Kind.ToString() + StringDecoder2.GetString(1580210551) + Checksum.ToString() + (payload != null ? payload.ToString() : StringDecoder2.GetString(1580210446));
        }
    }
    internal sealed class LookupTable : DataIndex.SectionPayload
    {
        private readonly DataIndex owner;
        /// <summary>
        /// Fixed at 256 slots, each filled by one ReadByte in Load.
        /// </summary>
        public int[] Table = new int[256];
        public LookupTable(DataIndex a) : base(a)
        {
            owner = a;
        }
        public override void Load()
        {
            for (int a = 0; a < Table.Length; a++)
            {
                Table[a] = owner.BinaryReader2.ReadByte();
            }
        }
        public override string ToString()
        {
            string b = string.Empty;
            for (int a = 0; a < Table.Length; a++)
            {
                // Every 16th entry starts a new row, labelled with a/16 formatted by a format
                // string.
                if ((a & 15) == 0)
                {
                    b = b + StringDecoder2.GetString(1580264646) + (a / 16).ToString(StringDecoder2.GetString(1580719855)) + StringDecoder2.GetString(1580210452);
                }
                string c = Table[a].ToString() ?? string.Empty;
                // Left-pads each value with the padding string until it is at least three
                // characters long.
                while (c.Length < 3)
                {
                    c = StringDecoder2.GetString(1580706615) + c;
                }
                b = b + c + StringDecoder2.GetString(1580706615);
            }
            return b;
        }
        public override int ReadValue(int a)
        {
            // Indexes the table directly, so any index outside 0 to 255 throws
            // IndexOutOfRangeException.
            return Table[a];
        }
    }
    internal sealed class IndexSection : DataIndex.SectionPayload
    {
        private readonly DataIndex owner;
        public int Rows;
        public int[] Codes;
        public int[] Lengths;
        public int[] Offsets;
        public short[] Flags;
        public IndexSection(DataIndex a) : base(a)
        {
            owner = a;
        }
        public override void Load()
        {
            // The stored count is halved to get the row count, so 20 gives 10 rows; the next three
            // ints are read and discarded.
            Rows = owner.BinaryReader2.ReadInt32() / 2;
            owner.BinaryReader2.ReadInt32();
            owner.BinaryReader2.ReadInt32();
            owner.BinaryReader2.ReadInt32();
            Codes = owner.BinaryReader2.ReadInt32Array(Rows);
            // An int between Codes and Lengths is expected to be zero; any other value is reported
            // to standard error and parsing continues.
            int a = owner.BinaryReader2.ReadInt32();
            if (a != 0)
            {
                System.Console.Error.WriteLine(StringDecoder2.GetString(1580210478) + a.ToString() + StringDecoder2.GetString(1580704052));
            }
            // Lengths, Flags and Offsets are sized from Codes, so all four arrays share one index
            // per row; Flags is read as 16-bit values.
            Lengths = owner.BinaryReader2.ReadInt32Array(Codes.Length);
            Flags = owner.BinaryReader2.ReadInt16Array(Codes.Length);
            Offsets = owner.BinaryReader2.ReadInt32Array(Codes.Length);
        }
        public override string ToString()
        {
            string b = StringDecoder2.GetString(1580210636) + Codes.Length.ToString() + StringDecoder2.GetString(1580210625);
            for (int a = 0; a < Codes.Length; a++)
            {
                b = b + StringDecoder2.GetString(1580264646) + Lengths[a].ToString() + StringDecoder2.GetString(1580709837) + Codes[a].ToString() + StringDecoder2.GetString(1580210640) + Flags[a].ToString() + StringDecoder2.GetString(1580210666) + Offsets[a].ToString() + StringDecoder2.GetString(1580704161);
            }
            return b;
        }
        public override int ReadValue(int a)
        {
            return 0;
        }
    }
}
