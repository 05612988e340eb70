/*
 * Holds one fixed-size header of four numeric fields and turns two of them into typed values.
 * ReadFrom fills the fields in the same order from either a BinaryReader or an EndianReader.
 * GetKind maps known numbers to aje members, and GetFormat casts a checked range to bov.
 */
using System;
using System.IO;

internal sealed class ChunkHeader2

{
    /// <summary>
    /// Sentinel for fields not yet read; the getters return it unchanged and GetFormat rejects it.
    /// </summary>
    private static readonly int Unset = -1;
    private int kind = Unset;
    private int format = Unset;
    private int offset = Unset;
    private int length = Unset;
    public ChunkHeader2()
    {
    }


    /// <summary>
    /// Consumes 12 bytes: two 16-bit values, then two 32-bit values, in the field order kind,
    /// format, offset, length.
    /// </summary>
    internal void ReadFrom(BinaryReader reader)
    {
        kind = reader.ReadInt16();
        format = reader.ReadInt16();
        offset = reader.ReadInt32();
        length = reader.ReadInt32();
    }

    /// <summary>
    /// Same layout as the BinaryReader overload, with byte order left to the EndianReader.
    /// </summary>
    internal void ReadFrom(EndianReader reader)
    {
        kind = reader.ReadShort();
        format = reader.ReadShort();
        offset = reader.ReadInt();
        length = reader.ReadInt();
    }

    internal int GetLength()
    {
        return length;
    }

    internal int GetOffset()
    {
        return offset;
    }

    /// <summary>
    /// Only four numbers are recognised, for example 273 yields StripOffsets; anything else,
    /// including the unread -1, yields Unknown.
    /// </summary>
    internal aje GetKind()
    {
        aje result;
        switch (kind)
        {
            case 257:
                {
                    result = aje.ImageLength;
                    break;
                }

            case 278:
                {
                    result = aje.RowsPerStrip;
                    break;
                }

            case 273:
                {
                    result = aje.StripOffsets;
                    break;
                }

            case 279:
                {
                    result = aje.StripByteCounts;
                    break;
                }

            default:
                {
                    result = aje.Unknown;
                    break;
                }

        }

        return result;
    }

    internal bov GetFormat()
    {
        // Accepts 1 through 5 inclusive; 0, 6 or the unset -1 throw ArgumentException.
        if (format < 1 | format > 5)
        {
            throw new ArgumentException(string.Empty);
        }

        return ((bov)(format));
    }
}
