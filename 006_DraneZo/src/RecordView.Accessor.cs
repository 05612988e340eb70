internal sealed partial class RecordView : ElementBase6 {
    /// <summary>
    /// Each getter reads from Data at the byte offset in its name. Offset 0 is a signed 32-bit
    /// value, offsets 10 and 34 are signed 16-bit values, and the other 16-bit fields are unsigned.
    /// </summary>
    public int ValueAt0() {
        return Data.ReadInt32(0);
    }

    public int ValueAt4() {
        // Unsigned read widened to int, so this field ranges from 0 to 65535 and is never
        // negative.
        return Data.ReadUInt16(4);
    }

    public int ValueAt6() {
        return Data.ReadUInt16(6);
    }

    public int ValueAt8() {
        return Data.ReadUInt16(8);
    }

    public int ValueAt10() {
        // Signed read: 16 bits all set come back as -1 here, where an unsigned getter would give
        // 65535.
        return Data.ReadInt16(10);
    }

    public int ValueAt12() {
        return Data.ReadUInt16(12);
    }

    public int ValueAt14() {
        return Data.ReadUInt16(14);
    }

    public int ValueAt16() {
        return Data.ReadUInt16(16);
    }

    public int ValueAt18() {
        return Data.ReadUInt16(18);
    }

    public int ValueAt20() {
        return Data.ReadUInt16(20);
    }

    public int ValueAt22() {
        return Data.ReadUInt16(22);
    }

    public int ValueAt32() {
        // No getter reads bytes 24 through 31; the next field starts at 32.
        return Data.ReadUInt16(32);
    }

    public int ValueAt34() {
        return Data.ReadInt16(34);
    }

    internal sealed partial class RecordAccessor : AccessorBase {
        /// <summary>
        /// Static factory binding the accessor to a device and a byte buffer.
        /// </summary>
        public static RecordView.RecordAccessor Create(Device2 device, ByteBuffer buffer) {
            return new RecordAccessor(device, buffer);
        }

        /// <summary>
        /// Each cursor the base passes in becomes a RecordView on this accessor's device.
        /// </summary>
        protected override ElementResult CreateView(ElementCursor cursor) {
            return new RecordView(GetDevice(), cursor);
        }

        /// <summary>
        /// Each ReadAt and WriteAt pair goes through the base reader and writer at the byte offset
        /// in its name.
        /// </summary>
        public int ReadAt0() {
            return GetReader().ReadInt32(0);
        }

        public void WriteAt0(int value) {
            GetWriter().WriteInt32(0, value);
        }

        public int ReadAt4() {
            // Returns 0 to 65535. The matching WriteAt4 also uses the unsigned writer.
            return GetReader().ReadUInt16(4);
        }

        public void WriteAt4(int value) {
            GetWriter().WriteUInt16(4, value);
        }

        public int ReadAt6() {
            return GetReader().ReadUInt16(6);
        }

        public void WriteAt6(int value) {
            GetWriter().WriteUInt16(6, value);
        }

        public int ReadAt8() {
            return GetReader().ReadUInt16(8);
        }

        public void WriteAt8(int value) {
            GetWriter().WriteUInt16(8, value);
        }

        public int ReadAt10() {
            // The read and the write both use the signed form here, as does the view's ValueAt10.
            return GetReader().ReadInt16(10);
        }

        public void WriteAt10(int value) {
            GetWriter().WriteInt16(10, value);
        }

        public int ReadAt12() {
            return GetReader().ReadUInt16(12);
        }

        public void WriteAt12(int value) {
            GetWriter().WriteUInt16(12, value);
        }

        public int ReadAt14() {
            return GetReader().ReadUInt16(14);
        }

        public void WriteAt14(int value) {
            GetWriter().WriteUInt16(14, value);
        }

        public int ReadAt16() {
            return GetReader().ReadUInt16(16);
        }

        public void WriteAt16(int value) {
            GetWriter().WriteUInt16(16, value);
        }

        /// <summary>
        /// From offset 18 onward, this accessor uses the signed 16-bit form for writes; reads
        /// match the view's form for each field.
        /// </summary>
        public int ReadAt18() {
            return GetReader().ReadUInt16(18);
        }

        public void WriteAt18(int value) {
            GetWriter().WriteInt16(18, value);
        }

        public int ReadAt20() {
            return GetReader().ReadUInt16(20);
        }

        public void WriteAt20(int value) {
            GetWriter().WriteInt16(20, value);
        }

        public int ReadAt22() {
            return GetReader().ReadUInt16(22);
        }

        public void WriteAt22(int value) {
            GetWriter().WriteInt16(22, value);
        }

        public int ReadAt32() {
            return GetReader().ReadUInt16(32);
        }

        public void WriteAt32(int value) {
            GetWriter().WriteInt16(32, value);
        }

        public int ReadAt34() {
            // Offset 34 is signed for the view, the read and the write alike.
            return GetReader().ReadInt16(34);
        }

        public void WriteAt34(int value) {
            GetWriter().WriteInt16(34, value);
        }
    }
}
