/*
 * Parses a big-endian table: a version, a subtable count, then that many subtables, each turned
 * into a TableEntry in read order. Each subtable header holds two ids and a 16-bit field whose
 * bits give four flags, four more flag bits and a format byte. The format decides what follows:
 * format 0 reads four values and a list of pair adjustments, format 2 reads nothing more, and any
 * other format throws. Parsed entries are kept in a list returned by GetEntries.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class FontTable3
{
    private ushort _version;
    private ushort _subtableCount;
    private readonly IList<TableEntry> _entries;
    private readonly IItemList4 _items;

    internal FontTable3(BigEndianReader2 reader, FontSource source)
    {
        _items = source.GetItems();
        _entries = new List<TableEntry>();
        _version = reader.ReadUInt16();
        _subtableCount = reader.ReadUInt16();
        // A count of zero leaves the entry list empty.
        for (int i = 0; i < _subtableCount; i++)
        {
            ReadEntry(reader);
        }
    }

    private void ReadEntry(BigEndianReader2 reader)
    {
        var entry = new TableEntry();
        entry.SetSourceId(reader.ReadUInt16());
        entry.SetTargetId(reader.ReadUInt16());
        entry.SetLength(reader.ReadUInt16());
        // The third header field is split into bits through BitConverter, which uses the host byte
        // order. On a little-endian host bits 0–7 come from its low byte and bits 8–15 from its
        // high byte, so 0x0201 gives flag A set and format 2.
        var coverage = new BitArray(ToBytes(entry.GetLength()));
        // Coverage must be decoded before ReadSubtable, because the format it sets picks the
        // subtable layout.
        ReadCoverage(entry, coverage);
        ReadSubtable(entry, reader);
        _entries.Add(entry);
    }

    private void ReadSubtable(TableEntry entry, BigEndianReader2 reader)
    {
        byte format = entry.GetFormat();
        if (format == 0)
        {
            entry.SetOffsetA(reader.ReadUInt16());
            entry.SetOffsetB(reader.ReadUInt16());
            entry.SetOffsetC(reader.ReadUInt16());
            entry.SetOffsetD(reader.ReadUInt16());
            entry.ReadPairs(reader);
            return;
        }

        // Format 2 consumes no further bytes here, so the reader stays right after the header.
        if (format == 2)
        {
            return;
        }

        // The exception text ends with the unsupported format number.
        throw new ArgumentException(StringTable5.Lookup(-844902405) + format.ToString());
    }

    private void ReadCoverage(TableEntry entry, BitArray bits)
    {
        entry.SetFlagA(bits[0]);
        entry.SetFlagB(bits[1]);
        entry.SetFlagC(bits[2]);
        entry.SetFlagD(bits[3]);
        entry.SetFlagBits(ReadFlagBits(bits));
        entry.SetFormat(ReadFormat(bits));
    }

    private byte ReadFormat(BitArray bits)
    {
        var formatBits = new BitArray(8);
        // Bits 8–15 are copied into an 8-bit array so that CopyTo packs them into one byte, with
        // bit 8 becoming its lowest bit.
        for (int i = 8; i < 16; i++)
        {
            formatBits[i - 8] = bits[i];
        }

        var result = new byte[1];
        formatBits.CopyTo(result, 0);
        return result[0];
    }

    private bool[] ReadFlagBits(BitArray bits)
    {
        var flags = new bool[4];
        // Bits 4–7 map to array slots 0–3.
        for (int i = 4; i < 8; i++)
        {
            flags[i - 4] = bits[i];
        }

        return flags;
    }

    internal IList<TableEntry> GetEntries()
    {
        // Returns the live list, not a copy, so callers see the parsed entries and can change
        // them.
        return _entries;
    }

    public static byte[] ToBytes(ushort value)
    {
        return BitConverter.GetBytes(value);
    }

    /// <summary>
    /// Bit numbers are 1-based: TestBit(0x04, 3) checks mask 1 &lt;&lt; 2 and returns true.
    /// </summary>
    public static bool TestBit(byte value, int bit)
    {
        return (value & (1 << (bit - 1))) != 0;
    }

    internal sealed class TableEntry
    {
        private ushort _sourceId;
        private ushort _targetId;
        private ushort _length;
        private bool _flagA;
        private bool _flagB;
        private bool _flagC;
        private bool _flagD;
        private bool[] _flagBits;
        private byte _format;
        private ushort _offsetA;
        private ushort _offsetB;
        private ushort _offsetC;
        private ushort _offsetD;
        private readonly IDictionary<UShortPair, short> _pairs;

        public TableEntry()
        {
            _pairs = new Dictionary<UShortPair, short>();
        }

        public ushort GetSourceId()
        {
            return _sourceId;
        }

        internal void SetSourceId(ushort value)
        {
            _sourceId = value;
        }

        public ushort GetTargetId()
        {
            return _targetId;
        }

        internal void SetTargetId(ushort value)
        {
            _targetId = value;
        }

        public ushort GetLength()
        {
            return _length;
        }

        internal void SetLength(ushort value)
        {
            _length = value;
        }

        public bool GetFlagA()
        {
            return _flagA;
        }

        internal void SetFlagA(bool value)
        {
            _flagA = value;
        }

        public bool GetFlagB()
        {
            return _flagB;
        }

        internal void SetFlagB(bool value)
        {
            _flagB = value;
        }

        public bool GetFlagC()
        {
            return _flagC;
        }

        internal void SetFlagC(bool value)
        {
            _flagC = value;
        }

        public bool GetFlagD()
        {
            return _flagD;
        }

        internal void SetFlagD(bool value)
        {
            _flagD = value;
        }

        public bool[] GetFlagBits()
        {
            return _flagBits;
        }

        internal void SetFlagBits(bool[] value)
        {
            _flagBits = value;
        }

        public byte GetFormat()
        {
            return _format;
        }

        internal void SetFormat(byte value)
        {
            _format = value;
        }

        public ushort GetOffsetA()
        {
            return _offsetA;
        }

        internal void SetOffsetA(ushort value)
        {
            _offsetA = value;
        }

        public ushort GetOffsetB()
        {
            return _offsetB;
        }

        internal void SetOffsetB(ushort value)
        {
            _offsetB = value;
        }

        public ushort GetOffsetC()
        {
            return _offsetC;
        }

        internal void SetOffsetC(ushort value)
        {
            _offsetC = value;
        }

        public ushort GetOffsetD()
        {
            return _offsetD;
        }

        internal void SetOffsetD(ushort value)
        {
            _offsetD = value;
        }

        public IDictionary<UShortPair, short> GetPairs()
        {
            return _pairs;
        }

        /// <summary>
        /// Returns null when the pair was never read, so a missing pair is distinct from a stored
        /// zero.
        /// </summary>
        public short? FindPair(ushort first, ushort second)
        {
            var key = new UShortPair(first, second);
            if (_pairs.ContainsKey(key))
            {
                return _pairs[key];
            }

            return null;
        }

        /// <summary>
        /// Reads as many (first, second, value) triples as OffsetA holds, each made of three
        /// big-endian 16-bit numbers. A repeated key overwrites the earlier value.
        /// </summary>
        internal void ReadPairs(BigEndianReader2 reader)
        {
            int i = 0;
            while (i < GetOffsetA())
            {
                ushort first = reader.ReadUInt16();
                ushort second = reader.ReadUInt16();
                short value = reader.ReadInt16();
                _pairs[new UShortPair(first, second)] = value;
                i++;
            }
        }
    }

    /// <summary>
    /// A value type that compares both chars, so pairs with the same chars match as dictionary
    /// keys.
    /// </summary>
    internal struct CharPair : IEquatable<CharPair>
    {
        private readonly char _first;
        private readonly char _second;

        public CharPair(char first, char second)
        {
            _first = first;
            _second = second;
        }

        public char GetFirstChar()
        {
            return _first;
        }

        public char GetSecondChar()
        {
            return _second;
        }

        public bool Equals(CharPair other)
        {
            return _first == other._first && _second == other._second;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            return obj is CharPair && Equals((CharPair)obj);
        }

        public override int GetHashCode()
        {
            // Multiplying the first hash by 397 before the XOR makes (a, b) and (b, a) hash
            // differently in most cases.
            return (_first.GetHashCode() * 397) ^ _second.GetHashCode();
        }
    }

    /// <summary>
    /// Key type for the pair dictionary. Equality and hashing use both values in order, so (1, 2)
    /// and (2, 1) are distinct keys.
    /// </summary>
    internal struct UShortPair : IEquatable<UShortPair>
    {
        private readonly ushort _first;
        private readonly ushort _second;

        public UShortPair(ushort first, ushort second)
        {
            _first = first;
            _second = second;
        }

        public ushort GetFirstValue()
        {
            return _first;
        }

        public ushort GetSecondValue()
        {
            return _second;
        }

        public bool Equals(UShortPair other)
        {
            return _first == other._first && _second == other._second;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            return obj is UShortPair && Equals((UShortPair)obj);
        }

        public override int GetHashCode()
        {
            return (_first.GetHashCode() * 397) ^ _second.GetHashCode();
        }
    }
}
