/*
 * Reads and writes a fixed 76-byte binary header. It checks an 8-byte signature, skips 16 bytes,
 * then holds size, version, offset and count fields in a set order. The reading constructor and
 * Save must keep the exact same field order and widths, or files written by Save will not read
 * back. The parameterless constructor gives a new header its starting values. The two helpers
 * derive a page bound and a byte length from the stored fields.
 */
using System;
using System.IO;

internal sealed class FileHeader
{
    /// <summary>
    /// Compared with the first eight bytes read and written back first by Save.
    /// </summary>
    private const long Signature = -2226271756974174256L;

    internal ushort BlockSizeLog;

    internal ushort FormatVersion;

    internal ushort WidthBits;

    internal ushort HeightBits;

    internal int FirstOffset;

    internal int SecondOffset;

    internal uint FirstTotal;

    internal uint PageLimit;

    internal uint Checksum;

    internal int BlockCount;

    internal uint ReservedCount;

    internal int TrailerOffset;

    internal FileHeader()
    {
        // Starting values for a header built in memory instead of read from a stream.
        this.BlockSizeLog = 33;
        this.FormatVersion = 3;
        this.WidthBits = 9;
        this.HeightBits = 6;
        this.PageLimit = 4096;
    }

    internal FileHeader(BinaryReader br)
    {
        // A mismatch stops the read before any field is filled.
        if (br.ReadInt64() != Signature)
        {
            throw new InvalidOperationException(StringTable2.GetString(1901456359));
        }

        br.ReadBytes(16);
        this.BlockSizeLog = br.ReadUInt16();
        this.FormatVersion = br.ReadUInt16();
        // Versions above 3 are refused, while 3 and below are accepted.
        if (this.FormatVersion > 3)
        {
            throw new NotSupportedException(StringTable2.GetString(1901456306));
        }

        // Skipped on read, but Save writes 65534 in this slot, so the sizes stay aligned.
        br.ReadUInt16();
        this.WidthBits = br.ReadUInt16();
        this.HeightBits = br.ReadUInt16();
        br.ReadUInt16();
        br.ReadUInt32();
        this.FirstOffset = br.ReadInt32();
        this.SecondOffset = br.ReadInt32();
        this.FirstTotal = br.ReadUInt32();
        br.ReadUInt32();
        this.PageLimit = br.ReadUInt32();
        this.Checksum = br.ReadUInt32();
        this.BlockCount = br.ReadInt32();
        this.ReservedCount = br.ReadUInt32();
        this.TrailerOffset = br.ReadInt32();
    }

    internal void Save(BinaryWriter bw)
    {
        bw.Write(Signature);
        bw.Write(new byte[16]);
        bw.Write(this.BlockSizeLog);
        bw.Write(this.FormatVersion);
        // Fills the ushort slot that the reading constructor skips.
        bw.Write((ushort)65534);
        bw.Write(this.WidthBits);
        bw.Write(this.HeightBits);
        bw.Write((short)0);
        bw.Write(0);
        bw.Write(this.FirstOffset);
        bw.Write(this.SecondOffset);
        bw.Write(this.FirstTotal);
        bw.Write(0);
        bw.Write(this.PageLimit);
        bw.Write(this.Checksum);
        bw.Write(this.BlockCount);
        bw.Write(this.ReservedCount);
        bw.Write(this.TrailerOffset);
    }

    internal bool IsPastLimit(long position)
    {
        // The uint is widened without a sign, so with the default 4096, position 4095 gives false
        // and 4096 gives true.
        return position >= (long)(ulong)this.PageLimit;
    }

    internal int GetByteLength()
    {
        // Counts 512-byte blocks, so a BlockCount of 3 gives 1536.
        return this.BlockCount * 512;
    }
}
