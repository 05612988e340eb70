/*
 * Holds, reads and writes a fixed 76-byte little-endian header: an 8-byte signature, 16 zero
 * bytes, version and shift fields, then sector counts and start sectors. The reading constructor
 * and Write walk the same field order, skipping or emitting filler in the reserved slots. Any new
 * field must be added to both at the same position.
 */
using System;
using System.IO;

internal sealed class CompoundFileHeader
{
    internal UInt16 HeaderSize;
    internal UInt16 FormatVersion;
    internal UInt16 SectorShift;
    internal UInt16 MiniSectorShift;
    internal Int32 DirectorySectorCount;
    internal Int32 FatSectorCount;
    internal UInt32 FirstDirectorySector;
    internal UInt32 MiniStreamCutoff;
    internal UInt32 FirstMiniFatSector;
    internal Int32 MiniFatSectorCount;
    internal UInt32 FirstDifatSector;
    internal Int32 DifatSectorCount;

    /// <summary>
    /// The defaults give 2^9 = 512-byte sectors, 2^6 = 64-byte mini sectors and a 4096-byte cutoff,
    /// and all counts and start sectors stay zero.
    /// </summary>
    internal CompoundFileHeader()
    {
        HeaderSize = 0x21;
        FormatVersion = 3;
        SectorShift = 9;
        MiniSectorShift = 6;
        MiniStreamCutoff = 0x1000;
    }

    /// <summary>
    /// Throws InvalidOperationException when the signature differs and NotSupportedException when
    /// FormatVersion is above 3; the fields after these checks are taken as read.
    /// </summary>
    internal CompoundFileHeader(BinaryReader e)
    {
        Int64 f = e.ReadInt64();
        if (f != -2226271756974174256)
        {
            throw new InvalidOperationException(StringTable.GetString2(-231308038));
        }
        e.ReadBytes(16);
        HeaderSize = e.ReadUInt16();
        FormatVersion = e.ReadUInt16();
        if (FormatVersion > 3)
        {
            throw new NotSupportedException(StringTable.GetString2(-231308113));
        }
        e.ReadUInt16();
        SectorShift = e.ReadUInt16();
        MiniSectorShift = e.ReadUInt16();
        e.ReadUInt16();
        e.ReadUInt32();
        DirectorySectorCount = e.ReadInt32();
        FatSectorCount = e.ReadInt32();
        FirstDirectorySector = e.ReadUInt32();
        e.ReadUInt32();
        MiniStreamCutoff = e.ReadUInt32();
        FirstMiniFatSector = e.ReadUInt32();
        MiniFatSectorCount = e.ReadInt32();
        FirstDifatSector = e.ReadUInt32();
        DifatSectorCount = e.ReadInt32();
    }

    internal void Write(BinaryWriter e)
    {
        e.Write(-2226271756974174256);
        e.Write(new byte[16]);
        e.Write(HeaderSize);
        e.Write(FormatVersion);
        // A fixed 0xFFFE goes into the two bytes that reading skips.
        e.Write((UInt16)0xFFFE);
        e.Write(SectorShift);
        e.Write(MiniSectorShift);
        e.Write((Int16)0);
        e.Write((Int32)0);
        e.Write(DirectorySectorCount);
        e.Write(FatSectorCount);
        e.Write(FirstDirectorySector);
        e.Write((Int32)0);
        e.Write(MiniStreamCutoff);
        e.Write(FirstMiniFatSector);
        e.Write(MiniFatSectorCount);
        e.Write(FirstDifatSector);
        e.Write(DifatSectorCount);
    }

    /// <summary>
    /// Uses &gt;=, so with the default cutoff a 4096-byte stream counts as large and a 4095-byte
    /// one does not.
    /// </summary>
    internal Boolean IsLargeStream(Int64 e)
    {
        return e >= MiniStreamCutoff;
    }

    internal Int32 GetMiniFatByteLength()
    {
        // Uses a fixed 512 bytes per sector, e.g. 3 mini FAT sectors give 1536 bytes.
        return MiniFatSectorCount * 512;
    }
}
