/// <summary>
///     Reads fixed-offset fields of a big-endian table.
/// </summary>
internal sealed partial class SlotReader : TypedElement
{
    /// <summary>
    /// Reads offset 0 with the fixed 32-bit reader, so this field spans bytes 0 to 3 and the 16-bit
    /// slots start at byte 4.
    /// </summary>
    public int ReadSlot0()
    {
        return gamf.ReadFixedInt32(0);
    }

    public int ReadSlot4()
    {
        // Each ReadSlotN below reads the two bytes at offset N and returns them as an int. With
        // the big-endian layout, the byte at N is the high byte: bytes 0x01, 0x02 give 258.
        return gamf.ReadUInt16(4);
    }

    public int ReadSlot6()
    {
        return gamf.ReadUInt16(6);
    }

    public int ReadSlot8()
    {
        return gamf.ReadUInt16(8);
    }

    public int ReadSlot10()
    {
        return gamf.ReadUInt16(10);
    }

    public int ReadSlot12()
    {
        return gamf.ReadUInt16(12);
    }

    public int ReadSlot14()
    {
        return gamf.ReadUInt16(14);
    }

    public int ReadSlot16()
    {
        return gamf.ReadUInt16(16);
    }

    public int ReadSlot18()
    {
        return gamf.ReadUInt16(18);
    }

    public int ReadSlot20()
    {
        return gamf.ReadUInt16(20);
    }

    /// <summary>
    /// No accessor here reads bytes 22 and 23, so the numbering jumps from slot 20 to slot 24.
    /// </summary>
    public int ReadSlot24()
    {
        return gamf.ReadUInt16(24);
    }

    public int ReadSlot26()
    {
        return gamf.ReadUInt16(26);
    }

    public int ReadSlot28()
    {
        return gamf.ReadUInt16(28);
    }

    public int ReadSlot30()
    {
        return gamf.ReadUInt16(30);
    }

    /// <summary>
    ///     Reads and writes the fixed-offset fields of the table.
    /// </summary>
    internal sealed partial class SlotAccessor : LazyWtaBase
    {
        /// <summary>
        /// Passes the key and the writer stream directly to the constructor; no other setup happens
        /// here.
        /// </summary>
        public static SlotAccessor Create8(SortableKey nom, ByteStreamWriter2 stream)
        {
            return new SlotAccessor(nom, stream);
        }

        /// <summary>
        ///     Creates read instance.
        /// </summary>
        protected override CachedValue __n658b16fafea0e8158428062b(BigEndianTable table)
        {
            // Overrides the base factory, pairing the table it is handed with GetSource() in a new
            // SlotReader. That reader serves the read-only slot methods above.
            return new SlotReader(GetSource(), table);
        }

        public int ReadField0()
        {
            // Unlike ReadSlot0, this accessor treats offset 0 as a two-byte field read through
            // gamt().
            return gamt().ReadUInt16(0);
        }

        /// <summary>
        /// Each WriteFieldN pairs with ReadFieldN at the same offset but writes through gamu(), not
        /// gamt(). Writing 258 to field 0 stores 0x01 at byte 0 and 0x02 at byte 1.
        /// </summary>
        public void WriteField0(int value)
        {
            gamu().WriteUInt16BigEndian(0, value);
        }

        public int ReadField4()
        {
            return gamt().ReadUInt16(4);
        }

        public void WriteField4(int value)
        {
            gamu().WriteUInt16BigEndian(4, value);
        }

        public int ReadField6()
        {
            return gamt().ReadUInt16(6);
        }

        public void WriteField6(int value)
        {
            gamu().WriteUInt16BigEndian(6, value);
        }

        public int ReadField8()
        {
            return gamt().ReadUInt16(8);
        }

        public void WriteField8(int value)
        {
            gamu().WriteUInt16BigEndian(8, value);
        }

        public int ReadField10()
        {
            return gamt().ReadUInt16(10);
        }

        public void WriteField10(int value)
        {
            gamu().WriteUInt16BigEndian(10, value);
        }

        public int ReadField12()
        {
            return gamt().ReadUInt16(12);
        }

        public void WriteField12(int value)
        {
            gamu().WriteUInt16BigEndian(12, value);
        }

        public int ReadField14()
        {
            return gamt().ReadUInt16(14);
        }

        public void WriteField14(int value)
        {
            gamu().WriteUInt16BigEndian(14, value);
        }

        public int ReadField16()
        {
            return gamt().ReadUInt16(16);
        }

        public void WriteField16(int value)
        {
            gamu().WriteUInt16BigEndian(16, value);
        }

        public int ReadField18()
        {
            return gamt().ReadUInt16(18);
        }

        public void WriteField18(int value)
        {
            gamu().WriteUInt16BigEndian(18, value);
        }

        public int ReadField20()
        {
            return gamt().ReadUInt16(20);
        }

        public void WriteField20(int value)
        {
            gamu().WriteUInt16BigEndian(20, value);
        }

        /// <summary>
        /// Offsets 22 and 23 again have no accessor, so the fields go from 20 to 24.
        /// </summary>
        public int ReadField24()
        {
            return gamt().ReadUInt16(24);
        }

        public void WriteField24(int value)
        {
            gamu().WriteUInt16BigEndian(24, value);
        }

        public int ReadField26()
        {
            return gamt().ReadUInt16(26);
        }

        public void WriteField26(int value)
        {
            gamu().WriteUInt16BigEndian(26, value);
        }

        public int ReadField28()
        {
            return gamt().ReadUInt16(28);
        }

        public void WriteField28(int value)
        {
            gamu().WriteUInt16BigEndian(28, value);
        }

        public int ReadField30()
        {
            return gamt().ReadUInt16(30);
        }

        public void WriteField30(int value)
        {
            // The last field covers bytes 30 and 31, so the accessors use the first 32 bytes of
            // the table.
            gamu().WriteUInt16BigEndian(30, value);
        }
    }
}
