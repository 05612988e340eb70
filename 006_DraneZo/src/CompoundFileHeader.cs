/*
 * Holds the fixed-layout header of a sector-based compound file. One constructor fills in defaults
 * for a new file, the other parses an existing header from a BinaryReader, and Write emits the
 * same field order back out. Fields that are not kept (the 16 bytes after the signature, the
 * byte-order value and the reserved words) are skipped on read and written as constants or zeros.
 * A read-then-write round trip therefore keeps only the stored fields.
 */
using System;
using System.IO;

internal sealed class CompoundFileHeader
{
    internal ushort MinorVersion;
    internal ushort MajorVersion;
    internal ushort SectorShift;
    internal ushort MiniSectorShift;
    internal int DirectorySectorCount;
    internal int FatSectorCount;
    internal uint FirstDirectorySector;
    internal uint MiniStreamCutoff;
    internal uint FirstMiniFatSector;
    internal int MiniFatSectorCount;
    internal uint FirstDifatSector;
    internal int DifatSectorCount;

    /// <summary>
    /// Defaults: shift 9 gives 512-byte sectors, shift 6 gives 64-byte mini sectors, and streams
    /// under 4096 bytes go to the mini stream.
    /// </summary>
    internal CompoundFileHeader()
    {
        MinorVersion = 0x0021;
        MajorVersion = 3;
        SectorShift = 9;
        MiniSectorShift = 6;
        MiniStreamCutoff = 4096;
    }

    internal CompoundFileHeader(BinaryReader a)
    {
        // The first eight bytes must match the signature read as one little-endian 64-bit value;
        // anything else is rejected before any other field is read.
        if (a.ReadInt64() != -2226271756974174256L)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1579634530));
        }

        a.ReadBytes(16);
        MinorVersion = a.ReadUInt16();
        MajorVersion = a.ReadUInt16();
        // Major versions up to 3 are accepted; 4 or higher throws.
        if (MajorVersion > 0x0003)
        {
            throw new NotSupportedException(StringDecoder2.GetString(1579634449));
        }
        a.ReadUInt16();
        SectorShift = a.ReadUInt16();
        MiniSectorShift = a.ReadUInt16();
        a.ReadUInt16();
        a.ReadUInt32();
        DirectorySectorCount = a.ReadInt32();
        FatSectorCount = a.ReadInt32();
        FirstDirectorySector = a.ReadUInt32();
        a.ReadUInt32();
        MiniStreamCutoff = a.ReadUInt32();
        FirstMiniFatSector = a.ReadUInt32();
        MiniFatSectorCount = a.ReadInt32();
        FirstDifatSector = a.ReadUInt32();
        DifatSectorCount = a.ReadInt32();
    }

    internal void Write(BinaryWriter a)
    {
        a.Write(-2226271756974174256L);
        a.Write(new byte[16]);
        a.Write(MinorVersion);
        a.Write(MajorVersion);
        a.Write((ushort)0xFFFE);
        a.Write(SectorShift);
        a.Write(MiniSectorShift);
        a.Write((short)0);
        a.Write((int)0);
        a.Write(DirectorySectorCount);
        a.Write(FatSectorCount);
        a.Write(FirstDirectorySector);
        a.Write((uint)0);
        a.Write(MiniStreamCutoff);
        a.Write(FirstMiniFatSector);
        a.Write(MiniFatSectorCount);
        a.Write(FirstDifatSector);
        a.Write(DifatSectorCount);
    }

    internal bool IsAboveMiniCutoff(long a)
    {
        // The cutoff itself counts as large: with the default 4096, a length of 4096 returns true
        // and 4095 returns false.
        return a >= (long)MiniStreamCutoff;
    }

    internal int ComputeMiniFatSize()
    {
        // Uses a fixed 512 bytes per sector rather than SectorShift: 3 mini FAT sectors give 1536.
        return MiniFatSectorCount * 0x0200;
    }
}
