/*
 * Reads and writes a font table of glyph limits: a version and a glyph count, followed for version
 * 65536 (0x00010000) by thirteen 16-bit limits. Version 20480 (0x00005000) carries only the glyph
 * count, and any other version is rejected on read. Write emits the fields in exactly the order
 * the constructor reads them, so both must change together.
 */
using System;

internal sealed class MaxProfileTable : SpanOwner
{
    internal uint Version;
    internal ushort NumGlyphs;
    internal ushort MaxPoints;
    internal ushort MaxContours;
    internal ushort MaxCompositePoints;
    internal ushort MaxCompositeContours;
    internal ushort MaxZones;
    internal ushort MaxTwilightPoints;
    internal ushort MaxStorage;
    internal ushort MaxFunctionDefs;
    internal ushort MaxInstructionDefs;
    internal ushort MaxStackDepth;
    internal ushort MaxInstructionSize;
    internal ushort MaxComponentElements;
    internal ushort MaxComponentDepth;
    /// <summary>
    /// Reads the fields in order from the big-endian reader. When the version is neither form, it
    /// throws NotSupportedException before reading any limit.
    /// </summary>
    internal MaxProfileTable(BigEndianReader reader)
    {
        Version = reader.ReadUInt32();
        NumGlyphs = reader.ReadUInt16();
        // The short form stops after the glyph count, leaving every limit field at zero.
        if (Version == 20480u)
        {
            return;
        }

        if (Version != 65536u)
        {
            throw new NotSupportedException(StringTable5.Lookup(-844903748));
        }

        MaxPoints = reader.ReadUInt16();
        MaxContours = reader.ReadUInt16();
        MaxCompositePoints = reader.ReadUInt16();
        MaxCompositeContours = reader.ReadUInt16();
        MaxZones = reader.ReadUInt16();
        MaxTwilightPoints = reader.ReadUInt16();
        MaxStorage = reader.ReadUInt16();
        MaxFunctionDefs = reader.ReadUInt16();
        MaxInstructionDefs = reader.ReadUInt16();
        MaxStackDepth = reader.ReadUInt16();
        MaxInstructionSize = reader.ReadUInt16();
        MaxComponentElements = reader.ReadUInt16();
        MaxComponentDepth = reader.ReadUInt16();
    }

    internal override void Write(BinaryStreamWriter2 writer)
    {
        writer.WriteUInt(Version);
        writer.WriteInt16(NumGlyphs);
        // Matches the constructor: the short form writes only the version and the glyph count.
        if (Version == 20480u)
        {
            return;
        }

        writer.WriteInt16(MaxPoints);
        writer.WriteInt16(MaxContours);
        writer.WriteInt16(MaxCompositePoints);
        writer.WriteInt16(MaxCompositeContours);
        writer.WriteInt16(MaxZones);
        writer.WriteInt16(MaxTwilightPoints);
        writer.WriteInt16(MaxStorage);
        writer.WriteInt16(MaxFunctionDefs);
        writer.WriteInt16(MaxInstructionDefs);
        writer.WriteInt16(MaxStackDepth);
        writer.WriteInt16(MaxInstructionSize);
        writer.WriteInt16(MaxComponentElements);
        writer.WriteInt16(MaxComponentDepth);
    }
}
