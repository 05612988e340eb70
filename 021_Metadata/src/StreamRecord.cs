/// <summary>
/// This class holds a record whose value is preceded by a flags byte and a three-byte count.
/// </summary>
internal class StreamRecord : BinaryRecord2
{
    /// <summary>
    /// The flags byte is the first byte of the four-byte header that comes before the value.
    /// </summary>
    private byte flags;
    /// <summary>
    /// Bytes 1 to 3 of the header hold the count in little-endian order, so only its low 24 bits
    /// are written.
    /// </summary>
    private int count;

    internal StreamRecord(string id, byte flags, int count, MetadataBoxContainer container)
        : base(0, 0, id, false, container)
    {
        this.SetFlags(flags);
        this.SetCount(count);
    }

    internal byte GetFlags()
    {
        return flags;
    }

    private void SetFlags(byte value)
    {
        flags = value;
    }

    internal int GetCount()
    {
        return count;
    }

    private void SetCount(int value)
    {
        count = value;
    }

    public override long GetDataStart()
    {
        // Skips the four header bytes, so the value begins after the flags and count.
        return base.GetDataStart() + 4;
    }

    public override long GetDataEnd()
    {
        return base.GetDataEnd() - 4;
    }

    internal override void WriteData(System.IO.Stream stream)
    {
        this.ThrowIfReadOnly();

        using (var compound = new System.IO.MemoryStream())
        {
            compound.WriteByte(this.GetFlags());
            // For example, a count of 0x012345 is written as the bytes 0x45, 0x23, 0x01.
            compound.WriteByte((byte)this.GetCount());
            compound.WriteByte((byte)(this.GetCount() >> 8));
            compound.WriteByte((byte)(this.GetCount() >> 16));
            this.SaveValue(compound);

            // The header and the saved value are passed to the record store together as one
            // payload.
            this.GetRecordStore().WriteRecord(stream, this.Type, compound.ToArray());
        }
    }

    protected override void LoadInfo()
    {
        // Seeks to the base start, which is before the header, because this class's own data start
        // already skips it.
        this.GetStream().Seek(base.GetDataStart(), System.IO.SeekOrigin.Begin);

        byte[] fileInfo = this.GetReader().ReadBytes(this.GetStream(), 4);
        this.SetFlags(fileInfo[0]);
        // Rebuilds the 24-bit count from its three little-endian bytes.
        this.SetCount(fileInfo[1] | fileInfo[2] << 8 | fileInfo[3] << 16);

        this.LoadValue(this.GetReader().ReadBytes(this.GetStream(), (int)this.GetDataEnd()));
    }
}
