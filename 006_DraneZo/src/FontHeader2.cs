/*
 * Parses a fixed 54-byte big-endian header into fields and passes each setter's new value to the
 * base ContentWriter at that field's byte offset, together with updating the cached copy. The
 * constructor checks the version and magic values and sets the checksum adjustment to zero instead
 * of reading it. It also requires the data to end exactly where the last field ends. Assigning one
 * of the public fields directly changes only the field and never reaches WriteValue, so only the
 * setters keep the cached value and the byte offset paired.
 */
using System;

internal sealed class FontHeader2 : ContentWriter
{
    public int Version;
    public int FontRevision;
    private uint checksumAdjustment;
    public uint Magic;
    public ushort UnitsPerEm;
    public long Created;
    public long Modified;
    private ushort flags;
    private short xMin;
    private short yMin;
    private short xMax;
    private short yMax;
    private short glyphDataFormat;
    public ushort MacStyle;
    public ushort LowestRecPpem;
    public short FontDirectionHint;
    public short IndexToLocFormat;

    public FontHeader2(byte[] data)
      : base(FourCcCodes.LookupKey03, data)
    {
        BigEndianReader2 reader = new BigEndianReader2(data);
        this.Version = reader.ReadInt32();
        // Only version 0x00010000 (65536) is accepted.
        if (this.Version != 65536)
            throw new InvalidOperationException(string.Format("The version of the format is unknown: 0x{0:X8} instead of expected 0x{1:X8}", (object) this.Version, (object) 65536));
        this.FontRevision = reader.ReadInt32();
        // Sets the checksum adjustment to zero through its setter at offset 8; the reader then
        // skips those 4 bytes without reading them.
        this.SetChecksumAdjustment(0U);
        int position = reader.GetPosition();
        reader.SetPosition(position + 4);
        this.Magic = reader.ReadUInt32();
        if (this.Magic != 1594834165U)
            throw new InvalidOperationException(string.Format("This is not a valid NTFS MTXX stream: 0x{0:X8} instead of expected 0x{1:X8}", (object) this.Magic, (object) 1594834165));
        this.flags = reader.ReadUInt16();
        this.UnitsPerEm = reader.ReadUInt16();
        this.Created = reader.ReadInt64();
        this.Modified = reader.ReadInt64();
        this.xMin = reader.ReadInt16();
        this.yMin = reader.ReadInt16();
        this.xMax = reader.ReadInt16();
        this.yMax = reader.ReadInt16();
        this.MacStyle = reader.ReadUInt16();
        this.LowestRecPpem = reader.ReadUInt16();
        this.FontDirectionHint = reader.ReadInt16();
        this.glyphDataFormat = reader.ReadInt16();
        this.IndexToLocFormat = reader.ReadInt16();
        // The fields read add up to 54 bytes (4 four-byte, 2 eight-byte and 11 two-byte values).
        // Data longer than that throws here.
        if (data.Length != reader.GetPosition())
            throw new InvalidOperationException("Invalid XNB header. Unexpected longer size in 'XNB Header'.");
    }

    public uint GetChecksumAdjustment() {
        return this.checksumAdjustment;
    }

    /// <summary>
    /// Setter offsets follow the read order: 8 for the checksum adjustment, 16 for flags, 36 to 42
    /// for the four bounds and 50 for the glyph data format.
    /// </summary>
    public void SetChecksumAdjustment(uint value) {
        this.WriteValue(8, value);
        this.checksumAdjustment = value;
    }

    public ushort GetFlags() {
        return this.flags;
    }

    public void SetFlags(ushort value) {
        this.WriteUShort(16, value);
        this.flags = value;
    }

    public short GetXMin() {
        return this.xMin;
    }

    public void SetXMin(short value) {
        this.WriteValue(36, value);
        this.xMin = value;
    }

    public short GetYMin() {
        return this.yMin;
    }

    public void SetYMin(short value) {
        this.WriteValue(38, value);
        this.yMin = value;
    }

    public short GetXMinReadback() {
        return this.xMin;
    }

    public void SetXMax(short value) {
        this.WriteValue(40, value);
        this.xMax = value;
    }

    public short GetYMinReadback() {
        return this.yMin;
    }

    public void SetYMax(short value) {
        this.WriteValue(42, value);
        this.yMax = value;
    }

    public short GetGlyphDataFormat() {
        return this.glyphDataFormat;
    }

    public void SetGlyphDataFormat(short value) {
        this.WriteValue(50, value);
        this.glyphDataFormat = value;
    }

    public bool IsBit4Set() {
        // The flag value 16 is bit 4; for example, flags 0x0013 give true.
        return ((int) this.GetFlags() & 16) == 16;
    }

    public void SetBit4(bool value) {
        // Setting ORs in 16. Clearing ANDs with 4294967279 (0xFFFFFFEF), which keeps every other
        // bit, so 0x0013 becomes 0x0003.
        if (value)
            this.SetFlags((ushort) ((uint) this.GetFlags() | 16U));
        else
            this.SetFlags((ushort) ((uint) this.GetFlags() & 4294967279U));
    }
}
