/// <summary>
/// Holds one fixed-layout binary record and reads or writes it in a single set order through
/// ReadFields and WriteFields. The layout is a 4-byte length, a kind byte, a flags byte packing a
/// 2-bit mode with five single-bit flags, 9 data bytes, a trailer byte, a 4-byte extent, 4 skipped
/// bytes, then four single bytes, 28 bytes when data has 9 entries. Each field has a plain getter
/// and setter, and the two length pairs share one field.
/// </summary>
internal sealed class BinaryRecord2 : RecordBase {
    /// <summary>
    /// First Int32 of the record, shared by GetLength/SetLength and GetLengthAlias/SetLengthAlias.
    /// </summary>
    private int length;
    private byte kind;
    /// <summary>
    /// Occupies the low two bits of the flags byte, so it should stay within 0 to 3; WriteFields
    /// ORs it in without masking, and a larger value would set flag bits.
    /// </summary>
    private byte mode;
    private bool flagOne;
    private bool flagTwo;
    private bool flagThree;
    private bool flagFour;
    private bool flagFive;
    /// <summary>
    /// ReadFields always fills 9 bytes, but WriteFields writes whatever length the array has, so
    /// another length set through SetData changes the record size.
    /// </summary>
    private byte[] data;
    private byte trailer;
    private int extent;
    private byte valueB;
    private byte valueC;
    private byte valueD;
    private byte valueE;
    public int GetLength() {
        return length;
    }
    public void SetLength(int value) {
        length = value;
    }
    public bool GetFlagOne() {
        return flagOne;
    }
    public void SetFlagOne(bool value) {
        flagOne = value;
    }
    public bool GetFlagTwo() {
        return flagTwo;
    }
    public void SetFlagTwo(bool value) {
        flagTwo = value;
    }
    public bool GetFlagThree() {
        return flagThree;
    }
    public void SetFlagThree(bool value) {
        flagThree = value;
    }
    public bool GetFlagFour() {
        return flagFour;
    }
    public void SetFlagFour(bool value) {
        flagFour = value;
    }
    public bool GetFlagFive() {
        return flagFive;
    }
    public void SetFlagFive(bool value) {
        flagFive = value;
    }
    public int GetExtent() {
        return extent;
    }
    public void SetExtent(int value) {
        extent = value;
    }
    public byte GetValueD() {
        return valueD;
    }
    public void SetValueD(byte value) {
        valueD = value;
    }
    public byte GetValueE() {
        return valueE;
    }
    public void SetValueE(byte value) {
        valueE = value;
    }
    public byte[] GetData() {
        return data;
    }
    public void SetData(byte[] value) {
        data = value;
    }
    public int GetLengthAlias() {
        return length;
    }
    public void SetLengthAlias(int value) {
        length = value;
    }
    public byte GetKind() {
        return kind;
    }
    public void SetKind(byte value) {
        kind = value;
    }
    public byte GetMode() {
        return mode;
    }
    public void SetMode(byte value) {
        mode = value;
    }
    public byte GetTrailer() {
        return trailer;
    }
    public void SetTrailer(byte value) {
        trailer = value;
    }
    public byte GetValueB() {
        return valueB;
    }
    public void SetValueB(byte value) {
        valueB = value;
    }
    public byte GetValueC() {
        return valueC;
    }
    public void SetValueC(byte value) {
        valueC = value;
    }
    /// <summary>
    /// The read order here must match the write order in WriteFields byte for byte.
    /// </summary>
    protected override void ReadFields(System.IO.BinaryReader reader) {
        length = reader.ReadInt32();
        kind = reader.ReadByte();
        // Example: a flags byte of 45 (32+8+4+1) gives mode 1 with flagOne, flagTwo and flagFour
        // set; bit 128 is not kept anywhere.
        int flags = reader.ReadByte();
        mode = (byte)(flags & 3);
        flagOne = (flags & 4) == 4;
        flagTwo = (flags & 8) == 8;
        flagThree = (flags & 16) == 16;
        flagFour = (flags & 32) == 32;
        flagFive = (flags & 64) == 64;
        data = new byte[9];
        for (int i = 0; i < data.Length; i++) {
            data[i] = reader.ReadByte();
        }
        trailer = reader.ReadByte();
        extent = reader.ReadInt32();
        // These four bytes are read and discarded, so a read-then-write round trip replaces them
        // with zeros.
        reader.ReadInt32();
        valueB = reader.ReadByte();
        valueC = reader.ReadByte();
        valueD = reader.ReadByte();
        valueE = reader.ReadByte();
    }
    protected override void WriteFields(System.IO.BinaryWriter writer) {
        writer.Write(length);
        writer.Write(kind);
        // Rebuilds the flags byte: mode 2 with flagThree set gives 2 | 16 = 18.
        writer.Write((byte)(mode | (flagOne ? 4 : 0) | (flagTwo ? 8 : 0) | (flagThree ? 16 : 0) | (flagFour ? 32 : 0) | (flagFive ? 64 : 0)));
        foreach (byte value in data) {
            writer.Write(value);
        }
        writer.Write(trailer);
        writer.Write(extent);
        // The literal 0 is an int, so this writes four zero bytes, filling the slot skipped in
        // ReadFields.
        writer.Write(0);
        writer.Write(valueB);
        writer.Write(valueC);
        writer.Write(valueD);
        writer.Write(valueE);
    }
}
