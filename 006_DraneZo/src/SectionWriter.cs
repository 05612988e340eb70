/// <summary>
/// Serializes a font table into one byte buffer. The buffer holds a little-endian header, built
/// from fixed constants, os2 and head entry fields and four name records, followed by the
/// serialized font data. Build fills the SerializedHeader out parameter with the values it writes
/// and computes the buffer size up front. A running offset advances by the byte count that each
/// write helper returns. With compression enabled, the payload comes from PayloadBuilder and a flag
/// bit marks it.
/// </summary>
internal sealed class SectionWriter {
    private bool compressPayload;
    private ResourceSerializer serializer = ResourceSerializer.Create();
    public SectionWriter() {
        compressPayload = false;
    }
    public SectionWriter(bool compress) {
        compressPayload = compress;
    }
    private static long ReservedValue = 0L;
    private static short PaddingValue = 0;
    private static long FormatVersion = 131074L;
    private static short MagicNumber = 20556;
    private static long DefaultFlags = 0L;
    private static long CompressedFlag = 4L;
    private static byte CharsetValue = 1;
    private static long Signature = 1346851650L;
    public ByteStreamWriter2 Build(FontTable font, out SerializedHeader header) {
        header = new SerializedHeader();
        int offset;
        ByteStreamWriter2 writer;
        RecordView os2;
        byte[] fontData, familyName, styleName, versionName, fullName;
        long flags;
        // AutoFlush makes every write reach the MemoryStream, so ToArray sees the complete
        // document without an explicit flush.
        System.IO.StreamWriter stream = new System.IO.StreamWriter(new System.IO.MemoryStream());
        stream.AutoFlush = true;
        serializer.WriteDocument(font, stream);
        fontData = ((System.IO.MemoryStream)stream.BaseStream).ToArray();
        NameTable2 names = (NameTable2)font.FindEntry(FontTableTags.NameTag);
        // Each name record is byte-swapped in pairs. A missing record becomes an empty array and
        // is written as a zero-length block.
        familyName = SwapBytePairs(names.FindRecordBytes(3, 1, 1033, 1));
        styleName = SwapBytePairs(names.FindRecordBytes(3, 1, 1033, 2));
        versionName = SwapBytePairs(names.FindRecordBytes(3, 1, 1033, 5));
        fullName = SwapBytePairs(names.FindRecordBytes(3, 1, 1033, 4));
        flags = DefaultFlags;
        // The compressed payload replaces the serialized document, so the total size must be
        // computed after this branch.
        if (compressPayload) {
            flags |= CompressedFlag;
            PayloadBuilder builder = new PayloadBuilder();
            fontData = builder.Serialize(font);
        }
        // Example: names of 10, 8, 6 and 20 bytes with a 1000-byte payload give 100 + 44 + 1000 +
        // 20 = 1164 bytes.
        long totalSize = ComputeHeaderSize(familyName.Length, styleName.Length, versionName.Length, fullName.Length, fontData.Length);
        writer = CreateWriter((int)totalSize);
        os2 = (RecordView)font.FindEntry(FontTableTags.Os2Tag);
        offset = 0;
        // From here on, each write must follow the exact layout that ComputeHeaderSize counts.
        // Adding or removing a field without changing that count breaks the match between the size
        // written here and the bytes that follow.
        offset += writer.WriteUInt32LittleEndian(offset, totalSize);
        header.TotalLength = (uint)totalSize;
        offset += writer.WriteUInt32LittleEndian(offset, fontData.Length);
        header.HeaderFlags = (uint)fontData.Length;
        offset += writer.WriteUInt32LittleEndian(offset, FormatVersion);
        header.Version = (uint)FormatVersion;
        offset += writer.WriteUInt32LittleEndian(offset, flags);
        header.HeaderLength = (uint)flags;
        offset += WritePanose(offset, os2, writer);
        header.HeaderPayload = os2.ReadBlock10();
        offset += writer.WriteByte(offset, CharsetValue);
        header.Mode = CharsetValue;
        // Only the low bit of the value read at 62 is kept, which is the same bit stored in
        // header.Italic.
        offset += writer.WriteByte(offset, (byte)(os2.ReadIntAt62() & 1));
        header.Italic = (byte)(os2.ReadIntAt62() & 1);
        offset += writer.WriteUInt32LittleEndian(offset, os2.ReadIntAt4());
        header.Offset = (uint)os2.ReadIntAt4();
        offset += writer.WriteUInt16LittleEndian(offset, (short)os2.ReadIntAt8());
        header.MajorVersion = (ushort)os2.ReadIntAt8();
        offset += writer.WriteUInt16LittleEndian(offset, MagicNumber);
        // Writes the four 32-bit values read at 42, 46, 50 and 54 in that order, matching
        // header.Indices.
        offset += WriteUnicodeRanges(offset, os2, writer);
        header.Indices = new uint[]{(uint)os2.ReadLongAt42(), (uint)os2.ReadLongAt46(), (uint)os2.ReadLongAt50(), (uint)os2.ReadLongAt54()};
        offset += WriteCodePageRanges(offset, os2, writer);
        header.Offsets = new uint[]{(uint)os2.ReadGatedLongAt78(), (uint)os2.ReadLongAt82()};
        SectionHeader head = (SectionHeader)font.FindEntry(FontTableTags.HeadTag);
        offset += writer.WriteUInt32LittleEndian(offset, head.ReadLongAt8());
        header.CheckSumAdjustment = (uint)head.ReadLongAt8();
        offset += WriteReservedFields(offset, writer);
        offset += WritePadding(offset, writer);
        header.FirstBlockSize = (ushort)PaddingValue;
        offset += WriteSizedBytes(offset, familyName, writer);
        header.FirstBlockCount = (ushort)familyName.Length;
        header.FirstBlockData = familyName;
        offset += WritePadding(offset, writer);
        header.SecondBlockSize = (ushort)PaddingValue;
        offset += WriteSizedBytes(offset, styleName, writer);
        header.SecondBlockCount = (ushort)styleName.Length;
        header.SecondBlockData = styleName;
        offset += WritePadding(offset, writer);
        header.ThirdBlockSize = (ushort)PaddingValue;
        offset += WriteSizedBytes(offset, versionName, writer);
        header.ThirdBlockCount = (ushort)versionName.Length;
        header.ThirdBlockData = versionName;
        offset += WritePadding(offset, writer);
        header.FourthBlockSize = (ushort)PaddingValue;
        offset += WriteSizedBytes(offset, fullName, writer);
        header.FourthBlockCount = (ushort)fullName.Length;
        header.FourthBlockData = fullName;
        offset += WritePadding(offset, writer);
        header.FifthBlockSize = (ushort)PaddingValue;
        offset += WritePadding(offset, writer);
        header.TailCount = (ushort)PaddingValue;
        // FormatVersion is above this threshold at its current value, so the 20-byte trailer block
        // is written. ComputeHeaderSize tests the same condition to reserve room for it.
        if (FormatVersion > 131073L) {
            offset += writer.WriteUInt32LittleEndian(offset, Signature);
            offset += writer.WriteUInt32LittleEndian(offset, 0L);
            offset += WritePadding(offset, writer);
            offset += WritePadding(offset, writer);
            offset += writer.WriteUInt32LittleEndian(offset, 0L);
            offset += writer.WriteUInt32LittleEndian(offset, 0L);
        }
        // The payload goes last, straight after the header, and fills the buffer up to totalSize.
        writer.WriteBytes(offset, fontData, 0, fontData.Length);
        return writer;
    }
    private static long ComputeHeaderSize(int familyNameLength, int styleNameLength, int versionNameLength, int fullNameLength, int fontDataLength) {
        // The 100 covers the fixed fields: 80 bytes up to and including the reserved fields, six
        // 2-byte padding words and four 2-byte length prefixes.
        int size = 100 + familyNameLength + styleNameLength + versionNameLength + fullNameLength + fontDataLength;
        // The extra 20 bytes are the trailer: two 32-bit words, two padding words and two more
        // 32-bit words.
        int extra = FormatVersion > 131073L ? 20 : 0;
        return size + extra;
    }
    private static int WritePanose(int offset, RecordView os2, ByteStreamWriter2 writer) {
        byte[] panose = os2.ReadBlock10();
        return writer.WriteBytes(offset, panose, 0, panose.Length);
    }
    private static int WriteReservedFields(int offset, ByteStreamWriter2 writer) {
        int position = offset;
        // Writes four zero 32-bit words, 16 bytes in all.
        for (int index = 0; index < 4; index++) {
            position += writer.WriteUInt32LittleEndian(position, ReservedValue);
        }
        return position - offset;
    }
    private static int WriteUnicodeRanges(int offset, RecordView os2, ByteStreamWriter2 writer) {
        int position = offset;
        position += writer.WriteUInt32LittleEndian(position, os2.ReadLongAt42());
        position += writer.WriteUInt32LittleEndian(position, os2.ReadLongAt46());
        position += writer.WriteUInt32LittleEndian(position, os2.ReadLongAt50());
        position += writer.WriteUInt32LittleEndian(position, os2.ReadLongAt54());
        return position - offset;
    }
    private static int WriteCodePageRanges(int offset, RecordView os2, ByteStreamWriter2 writer) {
        int position = offset;
        position += writer.WriteUInt32LittleEndian(position, os2.ReadGatedLongAt78());
        position += writer.WriteUInt32LittleEndian(position, os2.ReadLongAt82());
        return position - offset;
    }
    /// <summary>
    /// Writes PaddingValue as a 16-bit zero and returns its width of 2 bytes.
    /// </summary>
    private static int WritePadding(int offset, ByteStreamWriter2 writer) {
        return writer.WriteUInt16LittleEndian(offset, PaddingValue);
    }
    private static int WriteSizedBytes(int offset, byte[] data, ByteStreamWriter2 writer) {
        int position = offset;
        // The 16-bit length prefix comes before the bytes, so a reader knows how many follow.
        position += writer.WriteUInt16LittleEndian(position, (short)data.Length);
        position += writer.WriteBytes(position, data, 0, data.Length);
        return position - offset;
    }
    /// <summary>
    /// Swaps each adjacent byte pair in place and returns the same array; for example, 00 41 00 42
    /// becomes 41 00 42 00. Null yields a new empty array.
    /// </summary>
    private static byte[] SwapBytePairs(byte[] data) {
        if (data == null) {
            return new byte[0];
        }
        for (int index = 0; index < data.Length; index += 2) {
            byte first = data[index];
            data[index] = data[index + 1];
            data[index + 1] = first;
        }
        return data;
    }
    private static ByteStreamWriter2 CreateWriter(int size) {
        return ByteStreamWriter2.Create(size);
    }
}
