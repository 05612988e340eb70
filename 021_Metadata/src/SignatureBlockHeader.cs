/// <summary>
/// Holds a signature block header and its payload. Read parses three unsigned 32-bit fields
/// (version, flags, offset) and accepts only version 1. LoadData then uses the offset to find a
/// length-prefixed byte block, and ToCms interprets that block as CMS signed data. Calls must come
/// in that order, since GetData stays null until LoadData runs. The setters are private, so only
/// Read and LoadData fill the fields.
/// </summary>
internal sealed class SignatureBlockHeader
{
    private uint version;

    private uint flags;

    private uint offset;

    private byte[] data;

    public uint GetVersion()
    {
        return this.version;
    }

    private void SetVersion(uint value)
    {
        this.version = value;
    }

    public uint GetFlags()
    {
        return this.flags;
    }

    private void SetFlags(uint value)
    {
        this.flags = value;
    }

    public uint GetOffset()
    {
        return this.offset;
    }

    private void SetOffset(uint value)
    {
        this.offset = value;
    }

    public byte[] GetData()
    {
        return this.data;
    }

    private void SetData(byte[] value)
    {
        this.data = value;
    }

    public GalnoRas.Metadata.Standards.Pkcs.Cms ToCms()
    {
        // If the bytes do not parse as signed data, an empty Cms is used, and the raw bytes are
        // attached in either case.
        GalnoRas.Metadata.Standards.Pkcs.Cms cryptographicMessageSyntax = CmsParser.ParseSignedData(this.GetData());
        if (cryptographicMessageSyntax == null)
            cryptographicMessageSyntax = new GalnoRas.Metadata.Standards.Pkcs.Cms();
        cryptographicMessageSyntax.SetCertificateRawData(this.GetData());
        return cryptographicMessageSyntax;
    }

    internal static SignatureBlockHeader Read(BinaryFieldReader reader)
    {
        uint int32 = reader.ReadUInt32();
        // Any version other than 1 throws InvalidFormatException before the flags and offset are
        // read.
        if (int32 != 1U)
            throw new GalnoRas.Metadata.Exceptions.InvalidFormatException(StringTable.GetTagName(-510295388));
        SignatureBlockHeader header = new SignatureBlockHeader();
        header.SetVersion(int32);
        header.SetFlags(reader.ReadUInt32());
        header.SetOffset(reader.ReadUInt32());
        return header;
    }

    internal void LoadData(long position, BinaryFieldReader reader)
    {
        // The count sits 4 bytes past position plus offset, and the data follows it at 8 bytes
        // past; with position 100 and offset 16, the count is read at 120 and the data from 124.
        reader.SetPosition(position + this.GetOffset() + 4L);
        uint count = reader.ReadUInt32();
        byte[] bytes = reader.ReadBytes(position + this.GetOffset() + 8L, count);
        this.SetData(bytes);
    }
}
