/*
 * Parses a big-endian table whose layout matches OpenType's maxp: a 32-bit version followed by one
 * ushort for version 0x00005000 (0.5), or by fourteen ushorts for 0x00010000 (1.0). It then checks
 * that the whole buffer was consumed. The two spacing fields can be changed later, and each setter
 * writes through the base ContentWriter at the offset the constructor read from, so the bytes and
 * the cached field agree.
 */
using System;

/// <summary>
/// Represents a 'maxp' table with TrueType and 1.0 versions
/// </summary>
internal sealed class VersionedHeader : ContentWriter
{

    public int Version;

    public ushort Flags;

    public ushort Ascender;

    public ushort Descender;

    public ushort LineGap;

    public ushort AdvanceWidthMax;

    public ushort MinLeftBearing;

    public ushort MinRightBearing;

    public ushort MaxExtent;

    public ushort CaretSlopeRise;

    public ushort CaretSlopeRun;

    public ushort CaretOffset;

    public ushort MaxComponentDepth;

    private ushort spacingA;

    private ushort spacingB;

    public VersionedHeader(byte[] data) : base(FourCcCodes.LookupKey06, data)
    {
        BigEndianReader2 reader = new BigEndianReader2(data);
        // Only 20480 and 65536 are accepted; any other version throws, with a message formatted
        // from the value read and both accepted versions.
        Version = reader.ReadInt32();if (Version != 20480)
        {
            if (Version != 65536)
            {
                throw new System.InvalidOperationException(string.Format(StringDecoder2.GetString(1580592036), (object)Version, 20480, 65536));
            }

        }
        
        // Version 20480 stops after this field at byte 6, while version 65536 continues to byte
        // 32.
        Flags = reader.ReadUInt16();if (Version == 65536)
        {
            Ascender = reader.ReadUInt16();
            Descender = reader.ReadUInt16();
            LineGap = reader.ReadUInt16();
            AdvanceWidthMax = reader.ReadUInt16();
            MinLeftBearing = reader.ReadUInt16();
            MinRightBearing = reader.ReadUInt16();
            MaxExtent = reader.ReadUInt16();
            CaretSlopeRise = reader.ReadUInt16();
            CaretSlopeRun = reader.ReadUInt16();
            CaretOffset = reader.ReadUInt16();
            spacingA = reader.ReadUInt16();
            spacingB = reader.ReadUInt16();
            MaxComponentDepth = reader.ReadUInt16();
        }

        // Bytes left over beyond the layout for the version cause an exception.
        if (data.Length != reader.GetPosition())
        {
            throw new System.InvalidOperationException(StringDecoder2.GetString(1580591629));
        }

    }

    public ushort GetSpacingA()
    {
        return spacingA;
    }

    public void SetSpacingA(ushort value)
    {
        // Offset 26 is the 4-byte version plus Flags plus the ten ushorts before spacingA;
        // spacingB follows at 28.
        WriteUShort(26, value);
        spacingA = value;
    }

    public ushort GetSpacingB()
    {
        return spacingB;
    }

    public void SetSpacingB(ushort value)
    {
        WriteUShort(28, value);
        spacingB = value;
    }
}
