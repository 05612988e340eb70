/// <summary>
/// Header record read either from a byte array or from explicit values. The array form reads four
/// 32-bit fields at offsets 0, 4, 8 and 12 and a 16-bit major version at 16, so 18 bytes from
/// offset must exist. The predicates classify the record by these values. Legacy means major
/// versions 64–79, streamed means 208–222, and binary means bit value 2 is set. Compressed covers
/// code 20, codes 108 or 13 with a positive start offset (13 except version 116), and versions 29,
/// 30 and 80–95. GetFormatVersion is fixed at 18.
/// </summary>
internal sealed class ShapeRecord6 : BinaryFormatHeader
{
    public ShapeRecord6(byte[] data, int offset)
    {
        SetFormatCode(BinaryConverter.ReadInt32(data, offset));
        SetHeaderSize(BinaryConverter.ReadInt32(data, offset + 4));
        SetSectorSize(BinaryConverter.ReadInt32(data, offset + 8));
        SetStartOffset(BinaryConverter.ReadInt32(data, offset + 12));
        SetMajorVersion(BinaryConverter.ReadInt16(data, offset + 16));
    }

    internal ShapeRecord6(int formatCode, int headerSize, int sectorSize, int startOffset, short majorVersion)
    {
        SetFormatCode(formatCode);
        SetHeaderSize(headerSize);
        SetSectorSize(sectorSize);
        SetStartOffset(startOffset);
        SetMajorVersion(majorVersion);
    }

    public override bool IsLegacyFormat()
    {
        return 64 <= GetMajorVersion() && GetMajorVersion() < 80;
    }

    public override bool IsCompressedFormat()
    {
        if (GetFormatCode() == 20 || (GetFormatCode() == 108 && GetStartOffset() > 0) || (GetFormatCode() == 13 && GetStartOffset() > 0 && GetMajorVersion() != 116))
        {
            return true;
        }

        if (GetMajorVersion() == 29 || GetMajorVersion() == 30)
        {
            return true;
        }

        return 80 <= GetMajorVersion() && GetMajorVersion() < 96;
    }

    public override bool IsStreamedFormat()
    {
        return 208 <= GetMajorVersion() && GetMajorVersion() < 223;
    }

    public override bool IsBinaryFormat()
    {
        return (GetMajorVersion() & 2) > 0;
    }

    public override int GetFormatVersion()
    {
        return 18;
    }
}
