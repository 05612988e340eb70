/// <summary>
/// Holds a fixed sequence of header fields for an OpenTypeFont table, with defaults set by the
/// constructor, values replaced by Load and bytes rebuilt by Serialize. Load and Serialize handle
/// the same seventeen fields in the same order, so a field added to one must go in the other at the
/// same position. Serialize writes the fields itself only when GetOwnsSource() is true and gain
/// equals exactly 1; otherwise the base class produces the bytes.
/// </summary>
internal sealed class CheckpointRecord : DataBlock7
{
    private float gain;
    private ushort level;
    private float offset;
    private uint seed;
    private uint mask;
    private uint width;
    private System.DateTime created;
    private System.DateTime modified;
    private short shiftA;
    private short shiftB;
    private short limit;
    private short bound;
    private ushort tag;
    private ushort stride;
    private short lead;
    private short step;
    private short trail;
    /// <summary>
    /// Set to 8 at the start of every Serialize call, whichever path then writes the bytes.
    /// </summary>
    internal long PayloadLength;
    /// <summary>
    /// Defaults describe a record that has not been loaded: gain 1 makes it eligible for the custom
    /// Serialize path, and limit and bound start equal to width (2048) rather than zero.
    /// </summary>
    internal CheckpointRecord(ComponentRegistry3 registry, OpenTypeFont font) : base(registry, font)
    {
        this.gain = 1;
        this.level = 0;
        this.offset = 0.0f;
        this.seed = 0;
        this.mask = 1594834165;
        this.width = 2048;
        // Both timestamps take the local clock at construction, so they differ between records
        // until Load replaces them.
        this.created = System.DateTime.Now;
        this.modified = System.DateTime.Now;
        this.shiftA = 0;
        this.shiftB = 0;
        this.limit = (short)this.width;
        this.bound = (short)this.width;
        this.tag = 0;
        this.stride = 6;
        this.lead = 0;
        this.step = 1;
        this.trail = 0;
    }
    public static string Kind()
    {
        return StringDecoder2.DecodeString(1580594623);
    }
    public float GetGain()
    {
        return this.gain;
    }
    public ushort GetLevel()
    {
        return this.level;
    }
    internal void SetLevel(ushort value)
    {
        this.level = value;
    }
    public float GetOffset()
    {
        return this.offset;
    }
    internal void SetOffset(float value)
    {
        this.offset = value;
    }
    public uint GetSeed()
    {
        return this.seed;
    }
    public uint GetMask()
    {
        return this.mask;
    }
    public uint GetWidth()
    {
        return this.width;
    }
    /// <summary>
    /// Width is held as a uint, but Serialize casts it to ushort, so a value above 65535 keeps only
    /// its low 16 bits on write; for example, 70000 is written as 4464.
    /// </summary>
    internal void SetWidth(uint value)
    {
        this.width = value;
    }
    public System.DateTime GetCreated()
    {
        return this.created;
    }
    public System.DateTime GetModified()
    {
        return this.modified;
    }
    public short GetShiftA()
    {
        return this.shiftA;
    }
    internal void SetShiftA(short value)
    {
        this.shiftA = value;
    }
    public short GetShiftB()
    {
        return this.shiftB;
    }
    internal void SetShiftB(short value)
    {
        this.shiftB = value;
    }
    public short GetLimit()
    {
        return this.limit;
    }
    internal void SetLimit(short value)
    {
        this.limit = value;
    }
    public short GetBound()
    {
        return this.bound;
    }
    internal void SetBound(short value)
    {
        this.bound = value;
    }
    public ushort GetTag()
    {
        return this.tag;
    }
    internal void SetTag(ushort value)
    {
        this.tag = value;
    }
    public ushort GetStride()
    {
        return this.stride;
    }
    internal void SetStride(ushort value)
    {
        this.stride = value;
    }
    public short GetLead()
    {
        return this.lead;
    }
    internal void SetLead(short value)
    {
        this.lead = value;
    }
    public short GetStep()
    {
        return this.step;
    }
    internal void SetStep(short value)
    {
        this.step = value;
    }
    /// <summary>
    /// Gain, seed, mask, created, modified and trail have no setter, so only the constructor or
    /// Load changes them.
    /// </summary>
    public short GetTrail()
    {
        return this.trail;
    }
    internal override void Load(BigEndianReader reader)
    {
        // The reader is positioned at GetLength() before any field is read. base.Load runs only
        // after all seventeen fields are read.
        reader.Seek(this.GetLength());
        this.gain = reader.ReadFixed();
        this.offset = reader.ReadFixed();
        this.seed = reader.ReadUInt32();
        this.mask = reader.ReadUInt32();
        this.level = reader.ReadUInt16();
        // Width is read as 16 bits, so a loaded value always fits the ushort cast in Serialize.
        this.width = reader.ReadUInt16();
        this.created = reader.ReadMacDate(true);
        this.modified = reader.ReadMacDate(true);
        this.shiftA = reader.ReadShort();
        this.shiftB = reader.ReadShort();
        this.limit = reader.ReadShort();
        this.bound = reader.ReadShort();
        this.tag = reader.ReadUInt16();
        this.stride = reader.ReadUInt16();
        this.lead = reader.ReadInt16();
        this.step = reader.ReadInt16();
        this.trail = reader.ReadInt16();
        base.Load(reader);
    }
    internal override void Serialize(out byte[] data, out uint checksum, out uint length)
    {
        this.PayloadLength = 8;
        if (this.GetOwnsSource())
        {
            // This is an exact float comparison: a loaded gain of 1.5, or any value not exactly 1,
            // sends the record to base.Serialize even when it owns its source.
            if (this.gain == 1)
            {
                using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
                {
                    using (FontWriter3 writer = new FontWriter3(stream, true))
                    {
                        writer.WriteFixed(this.gain);
                        writer.WriteFixed(this.offset);
                        writer.WriteTag(this.seed);
                        writer.WriteTag(this.mask);
                        writer.WriteUInt16(this.level);
                        writer.WriteUInt16((ushort)this.width);
                        writer.WriteLongDateTime(this.created);
                        writer.WriteLongDateTime(this.modified);
                        writer.WriteFWord(this.shiftA);
                        writer.WriteFWord(this.shiftB);
                        writer.WriteFWord(this.limit);
                        writer.WriteFWord(this.bound);
                        writer.WriteUInt16(this.tag);
                        writer.WriteUInt16(this.stride);
                        writer.WriteInt16(this.lead);
                        writer.WriteInt16(this.step);
                        writer.WriteInt16(this.trail);
                        // FinishWrite fills the three out values. Returning inside the using
                        // blocks disposes the writer and the stream after that call.
                        this.FinishWrite(writer, stream, out data, out checksum, out length);
                        return;
                    }
                }
            }
        }
        base.Serialize(out data, out checksum, out length);
    }
}
