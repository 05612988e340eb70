/// <summary>
/// Parses a big-endian head table from its byte array, which is also handed to the base under
/// FourCc.KnownTag03. It throws InvalidOperationException if the version is not 65536, if the magic
/// number differs, or if the bytes read (54) do not equal the data length. Setting the checksum
/// adjustment to 0 happens before that field's 4 bytes are skipped, so the value stored there is
/// never read. Each setter calls hbq or WriteUInt16Value with its field's offset (8, 16, 36 to 42,
/// 50) before updating the field. SetFlag16 sets or clears bit 0x10 through SetFlags.
/// </summary>
internal sealed class HeadTable : TableWriter
{
    #region Fields

    public int Version;
    public int FontRevision;
    public uint MagicNumber;
    public ushort UnitsPerEm;
    public long Created;
    public long Modified;
    public ushort MacStyle;
    public ushort LowestRecPpem;
    public short FontDirectionHint;
    public short GlyphDataFormat;

    private uint _ChecksumAdjustment;
    private ushort _Flags;
    private short _XMin;
    private short _YMin;
    private short _XMax;
    private short _YMax;
    private short _IndexToLocFormat;

    #endregion

    #region Constructors and Destructors

    public HeadTable(byte[] data)
        : base(FourCc.KnownTag03, data)
    {
        BigEndianReader b = new BigEndianReader(data);

        this.Version = b.ReadInt32();
        if (this.Version != 65536)
        {
            throw new System.InvalidOperationException(string.Format(StringDecoder.GetString(1905220511), this.Version, 65536));
        }

        this.FontRevision = b.ReadInt32();
        this.SetChecksumAdjustment(0U);
        b.SetPosition(b.GetPosition() + 4);
        this.MagicNumber = b.ReadUInt32();
        if (this.MagicNumber != 1594834165U)
        {
            throw new System.InvalidOperationException(string.Format(StringDecoder.GetString(1905220582), this.MagicNumber, 1594834165));
        }

        this._Flags = b.ReadUInt16();
        this.UnitsPerEm = b.ReadUInt16();
        this.Created = b.ReadInt64();
        this.Modified = b.ReadInt64();
        this._XMin = b.ReadInt16();
        this._YMin = b.ReadInt16();
        this._XMax = b.ReadInt16();
        this._YMax = b.ReadInt16();
        this.MacStyle = b.ReadUInt16();
        this.LowestRecPpem = b.ReadUInt16();
        this.FontDirectionHint = b.ReadInt16();
        this._IndexToLocFormat = b.ReadInt16();
        this.GlyphDataFormat = b.ReadInt16();
        if (data.Length != b.GetPosition())
        {
            throw new System.InvalidOperationException(StringDecoder.GetString(1905220645));
        }
    }

    #endregion

    #region Public Methods

    public uint GetChecksumAdjustment()
    {
        return this._ChecksumAdjustment;
    }

    public void SetChecksumAdjustment(uint value)
    {
        this.hbq(8, value);
        this._ChecksumAdjustment = value;
    }

    public ushort GetFlags()
    {
        return this._Flags;
    }

    public void SetFlags(ushort value)
    {
        this.WriteUInt16Value(16, value);
        this._Flags = value;
    }

    public short GetXMin()
    {
        return this._XMin;
    }

    public void SetXMin(short value)
    {
        this.hbq(36, value);
        this._XMin = value;
    }

    public short GetYMin()
    {
        return this._YMin;
    }

    public void SetYMin(short value)
    {
        this.hbq(38, value);
        this._YMin = value;
    }

    public short GetXMinAlias()
    {
        return this._XMin;
    }

    public void SetXMax(short value)
    {
        this.hbq(40, value);
        this._XMax = value;
    }

    public short GetYMinAlias()
    {
        return this._YMin;
    }

    public void SetYMax(short value)
    {
        this.hbq(42, value);
        this._YMax = value;
    }

    public short GetIndexToLocFormat()
    {
        return this._IndexToLocFormat;
    }

    public void SetIndexToLocFormat(short value)
    {
        this.hbq(50, value);
        this._IndexToLocFormat = value;
    }

    public bool IsFlag16Set()
    {
        return (this.GetFlags() & 0x10) == 0x10;
    }

    public void SetFlag16(bool value)
    {
        if (value)
        {
            this.SetFlags((ushort) (this.GetFlags() | 0x10));
        }
        else
        {
            this.SetFlags((ushort) (this.GetFlags() & ~0x10));
        }
    }

    #endregion
}
