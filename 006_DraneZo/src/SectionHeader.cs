/*
 * Reads and writes a fixed-layout record of fields at set byte offsets. SectionHeader exposes
 * typed readers over m_data. The nested SectionHeaderAccessor pairs each reader with a writer on
 * its property stream and reads through a SectionHeader obtained from GetOrCreateWta. Two codecs
 * turn the 16-bit words at offsets 16 and 44 into flag arrays and back. After CaptureLength,
 * IsCacheable rewrites the 32-bit field at offset 8 from m_CRC, the captured start offset and the
 * table checksum, then defers to the base class.
 */
using System.Collections.Generic;

internal sealed partial class SectionHeader : TypedElement
{
    /// <summary>
    /// Public and mutable; IsCacheable subtracts the captured start offset and the table checksum
    /// from it to get the value written at offset 8.
    /// </summary>
    public static long m_CRC = 2981146554L;

    public static long ReservedSize = 1594834165L;

    /// <summary>
    /// Installed on the table by IsCacheable; the values match the byte offsets read by ReadIntAt0,
    /// ReadLongAt8 and ReadLongAt12.
    /// </summary>
    private static int[] m_offsets = {0, 8, 12};

    /// <summary>
    /// Fields sit back to back: 4-byte values at 0 and 4, 32-bit values at 8 and 12, 16-bit values
    /// at 16 and 18, 64-bit values at 20 and 28, then 16-bit words every two bytes from 36 to 52,
    /// so the record ends at byte 54.
    /// </summary>
    public int ReadIntAt0()
    {
        return this.m_data.ReadFixedInt32(0);
    }

    public int ReadIntAt4()
    {
        return this.m_data.ReadFixedInt32(4);
    }

    public long ReadLongAt8()
    {
        return this.m_data.ReadUInt32(8);
    }

    public long ReadLongAt12()
    {
        return this.m_data.ReadUInt32(12);
    }

    public int ReadIntAt16()
    {
        return this.m_data.ReadUInt16(16);
    }

    /// <summary>
    /// Decodes the word at 16 into every flag whose bit, 1 shifted left by the flag's value, is
    /// set.
    /// </summary>
    public SectionHeader.AttributeFlag[] ReadAttributeFlags()
    {
        return SectionHeader.AttributeFlagCodec.FromBitValue(ReadIntAt16());
    }

    public int ReadIntAt18()
    {
        return this.m_data.ReadUInt16(18);
    }

    public long ReadLongAt20()
    {
        return this.m_data.ReadUInt64(20);
    }

    public long ReadLongAt28()
    {
        return this.m_data.ReadUInt64(28);
    }

    public int ReadIntAt36()
    {
        return this.m_data.ReadUInt16(36);
    }

    public int ReadIntAt38()
    {
        return this.m_data.ReadUInt16(38);
    }

    public int ReadIntAt40()
    {
        return this.m_data.ReadUInt16(40);
    }

    public int ReadIntAt42()
    {
        return this.m_data.ReadUInt16(42);
    }

    public int ReadIntAt44()
    {
        return this.m_data.ReadUInt16(44);
    }

    /// <summary>
    /// Applies the same decoding to the word at 44, using CharacteristicFlagCodec.
    /// </summary>
    public SectionHeader.CharacteristicFlag[] ReadCharacteristics()
    {
        return SectionHeader.CharacteristicFlagCodec.FromBitValue(this.ReadIntAt44());
    }

    public int ReadIntAt46()
    {
        return this.m_data.ReadUInt16(46);
    }

    /// <summary>
    /// Offsets 48 to 52 use signed ReadInt16, while 36 to 46 use ReadUInt16, so a stored 0xFFFF
    /// reads back here as -1.
    /// </summary>
    public int ReadIntAt48()
    {
        return this.m_data.ReadInt16(48);
    }

    /// <summary>
    /// The cast does not check that the number names a defined HintType; undefined numbers pass
    /// through unchanged.
    /// </summary>
    public SectionHeader.HintType ReadTypeAt48()
    {
        return (SectionHeader.HintType)this.ReadIntAt48();
    }

    public int ReadIntAt50()
    {
        return this.m_data.ReadInt16(50);
    }

    public SectionHeader.CodecKind ReadEnumAt50()
    {
        return (SectionHeader.CodecKind)this.ReadIntAt50();
    }

    public int ReadIntAt52()
    {
        return this.m_data.ReadInt16(52);
    }

    internal sealed partial class SectionHeaderAccessor : LazyWtaBase
    {
        /// <summary>
        /// Set by the first CaptureLength and cleared only by ResetCapture; while it is set, every
        /// IsCacheable call recomputes offset 8.
        /// </summary>
        private bool m_lengthAndCRCWasCleared;
        /// <summary>
        /// The start offset kept from that first CaptureLength call.
        /// </summary>
        private long m_chunkStartOffset;

        public static SectionHeaderAccessor Create4(SortableKey key, ByteStreamWriter2 writer)
        {
            return new SectionHeader.SectionHeaderAccessor(key, writer);
        }

        /// <summary>
        /// When CanRead reports true, m_offsets is installed on the table before the base class
        /// decides cacheability.
        /// </summary>
        internal override bool IsCacheable()
        {
            if (this.CanRead())
            {
                this.getTable().SetTableData(SectionHeader.m_offsets);
            }
            if (this.m_lengthAndCRCWasCleared)
            {
                BigEndianTable header = this.getTable();
                header.SetTableData(SectionHeader.m_offsets);
                // Computed in long arithmetic: with m_CRC 2981146554, a start of 100 and a
                // checksum of 1000, the result is 2981145454.
                long lengthOfData = SectionHeader.m_CRC - (
                    this.m_chunkStartOffset + header.GetChecksum());
                this.WriteLongAt8(lengthOfData);
            }
            // The write at offset 8 happens before the base check runs.
            return base.IsCacheable();
        }

        protected override CachedValue CreateValue(BigEndianTable table)
        {
            // Wraps the table and the accessor's source in a SectionHeader; the readers below cast
            // what GetOrCreateWta returns to that type.
            return new SectionHeader(GetSource(), table);
        }

        public void CaptureLength(long chunkStartOffset)
        {
            // Later calls keep the first start offset: CaptureLength(100) followed by
            // CaptureLength(200) leaves 100 until ResetCapture.
            if (this.m_lengthAndCRCWasCleared)
            {
                return;
            }
            this.m_lengthAndCRCWasCleared = true;
            this.m_chunkStartOffset = chunkStartOffset;
        }

        public void ResetCapture()
        {
            // Only clears the flag; the stored start offset stays until the next CaptureLength
            // replaces it.
            this.m_lengthAndCRCWasCleared = false;
        }

        public int ReadIntAt0()
        {
            // Readers cast GetOrCreateWta's result to SectionHeader and forward to the matching
            // field reader; a result of any other type throws InvalidCastException.
            return ((SectionHeader)this.GetOrCreateWta()).ReadIntAt0();
        }

        public void WriteIntAt0(int value)
        {
            // Writers go straight to the property stream at the same offset their reader uses.
            this.getPropertyStream().WriteInt32(0, value);
        }

        public int ReadIntAt4()
        {
            return ((SectionHeader)this.GetOrCreateWta()).ReadIntAt4();
        }

        public void WriteIntAt4(int value)
        {
            this.getPropertyStream().WriteInt32(4, value);
        }

        public long ReadLongAt8()
        {
            return ((SectionHeader)this.GetOrCreateWta()).ReadLongAt8();
        }

        public void WriteLongAt8(long value)
        {
            // IsCacheable also writes through this method, so a later IsCacheable with capture
            // active overwrites whatever is written here.
            this.getPropertyStream().WriteUInt32BigEndian(8, value);
        }

        public long ReadLongAt12()
        {
            return ((SectionHeader)this.GetOrCreateWta()).ReadLongAt12();
        }

        public void WriteLongAt12(long value)
        {
            this.getPropertyStream().WriteUInt32BigEndian(12, value);
        }

        public int ReadIntAt16()
        {
            return ((SectionHeader)this.GetOrCreateWta()).ReadIntAt16();
        }

        public SectionHeader.AttributeFlag[] ReadAttributeFlags()
        {
            return ((SectionHeader)this.GetOrCreateWta()).ReadAttributeFlags();
        }

        public void WriteIntAt16(int bytesPerScanline)
        {
            // Writes the raw word that ReadIntAt16 and ReadAttributeFlags decode.
            this.getPropertyStream().WriteUInt16BigEndian(16, bytesPerScanline);
        }

        public void WriteAttributeFlags(SectionHeader.AttributeFlag[] colorTypesArray)
        {
            // Reserved14 and Reserved15 are dropped before encoding, so their bits stay clear.
            this.WriteIntAt16(SectionHeader.AttributeFlagCodec.ToBitmaskWithoutReserved(colorTypesArray));
        }

        public int ReadIntAt18()
        {
            return ((SectionHeader)this.GetOrCreateWta()).ReadIntAt18();
        }

        public void WriteIntAt18(int compressedColorDepth)
        {
            this.getPropertyStream().WriteUInt16BigEndian(18, compressedColorDepth);
        }

        public long ReadLongAt20()
        {
            return ((SectionHeader)this.GetOrCreateWta()).ReadLongAt20();
        }

        public void WriteLongAt20(long paletteSize)
        {
            this.getPropertyStream().WriteUInt64BigEndian(20, paletteSize);
        }

        public long ReadLongAt28()
        {
            return ((SectionHeader)this.GetOrCreateWta()).ReadLongAt28();
        }

        public void WriteLongAt28(long size)
        {
            this.getPropertyStream().WriteUInt64BigEndian(28, size);
        }

        public int ReadIntAt36()
        {
            return ((SectionHeader)this.GetOrCreateWta()).ReadIntAt36();
        }

        public void WriteIntAt36(int value)
        {
            // Offsets 36 to 42 and 48 to 52 use WriteUInt16, while 16, 18, 44 and 46 use
            // WriteUInt16BigEndian.
            this.getPropertyStream().WriteUInt16(36, value);
        }

        public int ReadIntAt38()
        {
            return ((SectionHeader)this.GetOrCreateWta()).ReadIntAt38();
        }

        public void WriteIntAt38(int value)
        {
            this.getPropertyStream().WriteUInt16(38, value);
        }

        public int ReadIntAt40()
        {
            return ((SectionHeader)this.GetOrCreateWta()).ReadIntAt40();
        }

        public void WriteIntAt40(int value)
        {
            this.getPropertyStream().WriteUInt16(40, value);
        }

        public int ReadIntAt42()
        {
            return ((SectionHeader)this.GetOrCreateWta()).ReadIntAt42();
        }

        public void WriteIntAt42(int value)
        {
            this.getPropertyStream().WriteUInt16(42, value);
        }

        public int ReadIntAt44()
        {
            return ((SectionHeader)this.GetOrCreateWta()).ReadIntAt44();
        }

        public void WriteIntAt44(int value)
        {
            this.getPropertyStream().WriteUInt16BigEndian(44, value);
        }

        public SectionHeader.CharacteristicFlag[] ReadCharacteristics()
        {
            return ((SectionHeader)this.GetOrCreateWta()).ReadCharacteristics();
        }

        public void WriteCharacteristics(SectionHeader.CharacteristicFlag[] value)
        {
            // Keeps only the first seven CharacteristicFlag values, in GetValues order, before
            // encoding.
            this.WriteIntAt44(SectionHeader.CharacteristicFlagCodec.ToBitmaskWithoutReserved(value));
        }

        public int ReadIntAt46()
        {
            return ((SectionHeader)this.GetOrCreateWta()).ReadIntAt46();
        }

        public void WriteIntAt46(int value)
        {
            this.getPropertyStream().WriteUInt16BigEndian(46, value);
        }

        public int ReadIntAt48()
        {
            return ((SectionHeader)this.GetOrCreateWta()).ReadIntAt48();
        }

        public void WriteIntAt48(int value)
        {
            this.getPropertyStream().WriteUInt16(48, value);
        }

        public SectionHeader.HintType ReadTypeAt48()
        {
            return ((SectionHeader)this.GetOrCreateWta()).ReadTypeAt48();
        }

        public void WriteTypeAt48(SectionHeader.HintType value)
        {
            // Writes the enum's underlying number, the inverse of ReadTypeAt48's cast.
            this.WriteIntAt48((int)value);
        }

        public int ReadIntAt50()
        {
            return ((SectionHeader)this.GetOrCreateWta()).ReadIntAt50();
        }

        public void WriteIntAt50(int value)
        {
            this.getPropertyStream().WriteUInt16(50, value);
        }

        public SectionHeader.CodecKind ReadEnumAt50()
        {
            return ((SectionHeader)this.GetOrCreateWta()).ReadEnumAt50();
        }

        public void WriteEnumAt50(SectionHeader.CodecKind value)
        {
            this.WriteIntAt50((int)value);
        }

        public int ReadIntAt52()
        {
            return ((SectionHeader)this.GetOrCreateWta()).ReadIntAt52();
        }

        public void WriteIntAt52(int value)
        {
            // The word at 52 is the last field of the record and has no typed reader or writer.
            this.getPropertyStream().WriteUInt16(52, value);
        }
    }

    internal sealed class AttributeFlagCodec
    {
        /// <summary>
        /// Enum.GetValues returns values sorted by magnitude, so decoded arrays come out in
        /// ascending flag order.
        /// </summary>
        private static SectionHeader.AttributeFlag[] m_types =
            (SectionHeader.AttributeFlag[])System.Enum.GetValues(typeof(SectionHeader.AttributeFlag));

        public static int ToBitValue(SectionHeader.AttributeFlag value)
        {
            // A flag with value 3 gives 8; C# masks an int shift count to its low five bits, so
            // values of 32 and above wrap.
            return 1 << (int)value;
        }

        public static SectionHeader.AttributeFlag[] FromBitValue(int value)
        {
            List<SectionHeader.AttributeFlag> colorTypes =
                new List<SectionHeader.AttributeFlag>();
            foreach (SectionHeader.AttributeFlag type in SectionHeader.AttributeFlagCodec.m_types)
            {
                // Bits that match no defined flag are ignored: with only flags 1 and 3 defined,
                // 0b1110 yields those two and drops bit 2, and 0 yields an empty array.
                if ((value & ToBitValue(type)) ==
                    ToBitValue(type))
                    colorTypes.Add(type);
            }
            return colorTypes.ToArray();
        }

        public static int ToBitmask(SectionHeader.AttributeFlag[] colorTypes)
        {
            // ORs together each flag's bit; a duplicate sets the same bit again, and an empty
            // array gives 0.
            int colorTypelist = 0;
            foreach (SectionHeader.AttributeFlag type in colorTypes)
            {
                colorTypelist |= ToBitValue(type);
            }
            return colorTypelist;
        }

        public static int ToBitmaskWithoutReserved(SectionHeader.AttributeFlag[] colorTypes)
        {
            List<SectionHeader.AttributeFlag> colorTypeList =
                new List<SectionHeader.AttributeFlag>();
            foreach (SectionHeader.AttributeFlag type in colorTypes)
            {
                colorTypeList.Add(type);
            }
            // List.Remove drops only the first match, so a reserved flag passed twice still sets
            // its bit.
            colorTypeList.Remove(SectionHeader.AttributeFlag.Reserved14);
            colorTypeList.Remove(SectionHeader.AttributeFlag.Reserved15);
            return ToBitmask(colorTypeList.ToArray());
        }
    }

    internal sealed class CharacteristicFlagCodec
    {
        /// <summary>
        /// Kept in the same ascending GetValues order; ToBitmaskWithoutReserved relies on that
        /// order to pick flags by index.
        /// </summary>
        private static SectionHeader.CharacteristicFlag[] m_values =
            (SectionHeader.CharacteristicFlag[])System.Enum.GetValues(typeof(SectionHeader.CharacteristicFlag));

        public static int ToBitValue(SectionHeader.CharacteristicFlag value)
        {
            return 1 << (int)value;
        }

        public static SectionHeader.CharacteristicFlag[] FromBitValue(int value)
        {
            List<SectionHeader.CharacteristicFlag> overrideValues = new List<SectionHeader.CharacteristicFlag>();
            foreach (SectionHeader.CharacteristicFlag type in SectionHeader.CharacteristicFlagCodec.m_values)
            {
                if ((value & SectionHeader.CharacteristicFlagCodec.ToBitValue(type))
                    == ToBitValue(type))
                    overrideValues.Add(type);
            }
            return overrideValues.ToArray();
        }

        public static int ToBitmask(SectionHeader.CharacteristicFlag[] overrideValues)
        {
            int overridelist = 0;
            foreach (SectionHeader.CharacteristicFlag type in overrideValues)
            {
                overridelist |= ToBitValue(type);
            }
            return overridelist;
        }

        public static int ToBitmaskWithoutReserved(SectionHeader.CharacteristicFlag[] overrideValues)
        {
            List<SectionHeader.CharacteristicFlag> overrideValuesList =
                new List<SectionHeader.CharacteristicFlag>();
            foreach (SectionHeader.CharacteristicFlag type in overrideValues)
            {
                overrideValuesList.Add(type);
            }
            // Removes every value from index 7 onward, keeping the seven lowest-valued flags. If
            // seven or fewer values are defined, nothing is removed. As above, only one occurrence
            // of each value is dropped.
            for (int i = 7; i < SectionHeader.CharacteristicFlagCodec.m_values.Length; i++)
            {
                overrideValuesList.Remove(SectionHeader.CharacteristicFlagCodec.m_values[i]);
            }
            return ToBitmask(overrideValuesList.ToArray());
        }
    }
}
