/*
 * Parses a binary table of entry records: a 16-bit version and count, then that many records, each
 * read completely before the next. Each record starts with three 16-bit fields. The third, stored
 * as the length, is split into bits: four booleans from bits 0–3, a four-element flag array from
 * bits 4–7, and a kind from bits 8–15 that selects how the body is read. Kind 0 carries four
 * 16-bit values and a list of keyed mappings, kind 2 has no body, and any other kind stops parsing
 * with an exception. The nested pair structs give value equality, and UshortPair serves as the
 * mapping key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

internal sealed class EntryTable2
{
    private ushort tableVersion;

    private ushort tableCount;

    private readonly IList<EntryRecord> entries;

    private readonly IRecordList recordList;

    /// <summary>
    /// LookupTable
    /// </summary>
    /// <param name="input">Resource Stream</param>
    internal EntryTable2(BinaryStreamReader input, TextLayout2 document)
    {
        recordList = document.GetOrigin();
        entries = new List<EntryRecord>();

        // The header is read in this fixed order: version, then count.
        tableVersion = input.ReadUInt16();
        tableCount = input.ReadUInt16();

        // The count is unsigned 16-bit, so the table holds at most 65535 records; a count of zero
        // leaves the list empty.
        for (int i = 0; i < tableCount; i++)
        {
            ReadEntry(input);
        }
    }

    private void ReadEntry(BinaryStreamReader input)
    {
        var lookupTable = new EntryRecord();

        lookupTable.SetId(input.ReadUInt16());
        lookupTable.SetIndex(input.ReadUInt16());
        lookupTable.SetLength(input.ReadUInt16());

        // Example on a little-endian machine: length 0x0205 gives bytes [0x05, 0x02]. Bits 0 and 2
        // are set, so enabled and readOnly are true and visible and deleted are false. Bits 4–7
        // are all false. The kind is 2, so no body is read.
        var bitArray = new BitArray(ToBytes(lookupTable.GetLength()));

        // Flags must be applied before the body is read, because ReadBody switches on the kind
        // they set.
        ApplyFlags(lookupTable, bitArray);

        ReadBody(lookupTable, input);

        // Added only after the body is read; an unsupported kind throws out of the constructor, so
        // no partly built table is returned.
        entries.Add(lookupTable);
    }

    private void ReadBody(EntryRecord lookupTable, BinaryStreamReader input)
    {
        switch (lookupTable.GetKind())
        {
            case 0:
                lookupTable.SetEntryCount(input.ReadUInt16());
                lookupTable.SetWidth(input.ReadUInt16());
                lookupTable.SetHeight(input.ReadUInt16());
                lookupTable.SetDepth(input.ReadUInt16());
                // ReadMappings loops over the entry count, so it must come after SetEntryCount.
                lookupTable.ReadMappings(input);
                break;

            case 2:
                break;

            default:
                string message = "CC do not support Type ";
                // The message ends with the numeric kind that was rejected.
                throw new ArgumentException(message + lookupTable.GetKind());
        }
    }

    private void ApplyFlags(EntryRecord lookupTable, BitArray beArray)
    {
        lookupTable.SetEnabled(beArray[0]);
        lookupTable.SetVisible(beArray[1]); 
        lookupTable.SetReadOnly(beArray[2]);
        lookupTable.SetDeleted(beArray[3]);
        lookupTable.SetBitFlags(ReadBitFlags(beArray));
        lookupTable.SetKind(ReadKind(beArray));
    }

    private byte ReadKind(BitArray bitArray)
    {
        // Copies bits 8–15 into a fresh 8-bit array; BitArray.CopyTo puts bit 0 in the byte's
        // lowest bit, so the result equals the second byte, e.g. 0x0205 → 2.
        var secondPartOfOctet = new BitArray(8);
        for (var i = 8; i < 16; i++)
        {
            secondPartOfOctet[i - 8] = bitArray[i];
        }

        var secondOctetArr = new byte[1];
        secondPartOfOctet.CopyTo(secondOctetArr, 0);
        return secondOctetArr[0];
    }

    private bool[] ReadBitFlags(BitArray bitArray)
    {
        // Bits 4–7 go to indices 0–3 in order.
        var bArr = new bool[4];
        for (var i = 4; i < 8; i++)
        {
            bArr[i - 4] = bitArray[i];
        }

        return bArr;
    }

    internal IList<EntryRecord> GetEntries()
    {
        return entries;
    }

    /// <summary>
    /// Get bytes array by unshort
    /// </summary>
    /// <param name="bytes">ushort</param>
    public static byte[] ToBytes(ushort bytes)
    {
        // Byte order follows BitConverter.IsLittleEndian, which decides which byte supplies the
        // flags and which the kind.
        return BitConverter.GetBytes(bytes);
    }

    /// <summary>
    /// Check value of bit on ubyte
    /// </summary>
    /// <param name="bytByte">value in Byte format</param>
    /// <param name="bytNumber">bit number, starting at 1</param>
    public static bool GetBit(byte bytByte, int bytNumber)
    {
        // Subtraction binds tighter than <<, so the shift is bytNumber − 1; example: GetBit(0x04,
        // 3) tests 1 << 2 = 4, and 0x04 & 4 is non-zero, so the result is true.
        return (bytByte & 1 << bytNumber - 1) != 0;
    }

    /// <summary>
    /// Value pair of two chars; equality needs both chars to match, and equal pairs hash alike
    /// because the hash uses the same two fields.
    /// </summary>
    internal struct CharPair : System.IEquatable<CharPair>
    {
        private readonly char first;
        private readonly char second;

        public CharPair(char bwidth, char bheight)
        {
            first = bwidth;
            second = bheight;
        }

        public char GetFirst()
        {
            return first;
        }

        public char GetSecond()
        {
            return second;
        }

        public bool Equals(CharPair other)
        {
            if (first == other.first)
                return second == other.second;
            return false;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (obj is CharPair pair)
                return Equals(pair);
            return false;
        }

        public override int GetHashCode()
        {
            return first.GetHashCode() * 397 ^ second.GetHashCode();
        }
    }

    /// <summary>
    /// Ordered pair used as the mapping key: (1, 2) and (2, 1) are different keys.
    /// </summary>
    internal struct UshortPair : System.IEquatable<UshortPair>
    {
        private readonly ushort low;
        private readonly ushort high;

        public UshortPair(ushort blangId, ushort bhexId)
        {
            low = blangId;
            high = bhexId;
        }

        public ushort GetLow()
        {
            return low;
        }

        public ushort GetHigh()
        {
            return high;
        }

        public bool Equals(UshortPair other)
        {
            if (low == other.low)
                return high == other.high;
            return false;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (obj is UshortPair pair)
                return Equals(pair);
            return false;
        }

        public override int GetHashCode()
        {
            return low.GetHashCode() * 397 ^ high.GetHashCode();
        }
    }

    /// <summary>
    /// One parsed record: header fields, decoded flags, and for kind 0 the four body values and the
    /// mapping table; setters are internal, so values are filled in during parsing.
    /// </summary>
    internal sealed class EntryRecord
    {
        private ushort id;
        private ushort index;
        private ushort length;
        private bool enabled;
        private bool visible;
        private bool readOnly;
        private bool deleted;
        private bool[] bitFlags;
        private byte kind;
        private ushort entryCount;
        private ushort width;
        private ushort height;
        private ushort depth;
        private readonly IDictionary<UshortPair, short> mappings;

        public EntryRecord()
        {
            mappings = new Dictionary<UshortPair, short>();
        }

        public ushort GetId()
        {
            return id;
        }

        internal void SetId(ushort value)
        {
            id = value;
        }

        public ushort GetIndex()
        {
            return index;
        }

        internal void SetIndex(ushort value)
        {
            index = value;
        }

        public ushort GetLength()
        {
            return length;
        }

        internal void SetLength(ushort value)
        {
            length = value;
        }

        public bool GetEnabled()
        {
            return enabled;
        }

        internal void SetEnabled(bool value)
        {
            enabled = value;
        }

        public bool GetVisible()
        {
            return visible;
        }

        internal void SetVisible(bool value)
        {
            visible = value;
        }

        public bool GetReadOnly()
        {
            return readOnly;
        }

        internal void SetReadOnly(bool value)
        {
            readOnly = value;
        }

        public bool GetDeleted()
        {
            return deleted;
        }

        internal void SetDeleted(bool value)
        {
            deleted = value;
        }

        public bool[] GetBitFlags()
        {
            return bitFlags;
        }

        internal void SetBitFlags(bool[] value)
        {
            bitFlags = value;
        }

        public byte GetKind()
        {
            return kind;
        }

        internal void SetKind(byte value)
        {
            kind = value;
        }

        public ushort GetEntryCount()
        {
            return entryCount;
        }

        internal void SetEntryCount(ushort value)
        {
            entryCount = value;
        }

        public ushort GetWidth()
        {
            return width;
        }

        internal void SetWidth(ushort value)
        {
            width = value;
        }

        public ushort GetHeight()
        {
            return height;
        }

        internal void SetHeight(ushort value)
        {
            height = value;
        }

        public ushort GetDepth()
        {
            return depth;
        }

        internal void SetDepth(ushort value)
        {
            depth = value;
        }

        public IDictionary<UshortPair, short> GetMappings()
        {
            return mappings;
        }

        /// <summary>
        /// Returns null when the key is absent, which keeps "no mapping" apart from a stored value
        /// of 0.
        /// </summary>
        public short? TryGetMapping(ushort low, ushort high)
        {
            var key = new UshortPair(low, high);
            if (mappings.ContainsKey(key))
            {
                return mappings[key];
            }
            return null;
        }

        /// <summary>
        /// Each mapping takes six bytes (two unsigned keys, then a signed value), so an entry count
        /// of 2 reads 12 bytes. A repeated key is overwritten by the indexer, so the last value
        /// wins. A count of 0 reads nothing.
        /// </summary>
        internal void ReadMappings(BinaryStreamReader input)
        {
            for (int i = 0; i < GetEntryCount(); i++)
            {
                ushort low = input.ReadUInt16();
                ushort high = input.ReadUInt16();
                short value = input.ReadInt16();
                mappings[new UshortPair(low, high)] = value;
            }
        }
    }
}
