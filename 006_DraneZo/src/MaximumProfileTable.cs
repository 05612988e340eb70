/*
 * Parses the font 'maxp' table from big-endian bytes. Version 0.5 (0x00005000) holds only the
 * glyph count; version 1.0 (0x00010000) adds thirteen 16-bit limits. Any other version, or bytes
 * left over after parsing, throws InvalidOperationException. Two limits have setters that also
 * patch the table's raw bytes, so the stored data and the fields stay in step.
 */
using System;

internal sealed class MaximumProfileTable : FontTable
{
    public int Version;
    public ushort NumGlyphs;
    public ushort MaxPoints;
    public ushort MaxContours;
    public ushort MaxCompositePoints;
    public ushort MaxCompositeContours;
    public ushort MaxZones;
    public ushort MaxTwilightPoints;
    public ushort MaxStorage;
    public ushort MaxFunctionDefs;
    public ushort MaxInstructionDefs;
    public ushort MaxStackElements;
    public ushort MaxComponentDepth;
    private ushort _maxSizeOfInstructions;
    private ushort _maxComponentElements;

    public MaximumProfileTable(byte[] data) : base(TableTag.Maxp, data)
    {
        var reader = new BigEndianReader(data);
        Version = reader.ReadInt32();
        if (Version != 0x00005000 && Version != 0x00010000)
        {
            throw new InvalidOperationException(string.Format(StringTable2.GetString2(2122158220), Version, 0x00005000, 0x00010000));
        }
        NumGlyphs = reader.ReadUInt16();
        // Only version 1.0 carries the TrueType limits; under version 0.5 they all stay 0.
        if (Version == 0x00010000)
        {
            MaxPoints = reader.ReadUInt16();
            MaxContours = reader.ReadUInt16();
            MaxCompositePoints = reader.ReadUInt16();
            MaxCompositeContours = reader.ReadUInt16();
            MaxZones = reader.ReadUInt16();
            MaxTwilightPoints = reader.ReadUInt16();
            MaxStorage = reader.ReadUInt16();
            MaxFunctionDefs = reader.ReadUInt16();
            MaxInstructionDefs = reader.ReadUInt16();
            MaxStackElements = reader.ReadUInt16();
            _maxSizeOfInstructions = reader.ReadUInt16();
            _maxComponentElements = reader.ReadUInt16();
            MaxComponentDepth = reader.ReadUInt16();
        }
        // The table must be consumed exactly: 6 bytes for version 0.5 (4 + 2), and 32 for version
        // 1.0 (4 + 2 + 13 × 2).
        if (data.Length != reader.GetPosition())
        {
            throw new InvalidOperationException(StringTable2.GetString2(2122158883));
        }
    }

    public ushort GetMaxSizeOfInstructions()
    {
        return _maxSizeOfInstructions;
    }

    public void SetMaxSizeOfInstructions(ushort value)
    {
        // Offset 26 is the version (4 bytes), plus the glyph count (2), plus the ten preceding
        // 16-bit fields (20). The setter at offset 28 follows it directly.
        WriteUInt16(26, value);
        _maxSizeOfInstructions = value;
    }

    public ushort GetMaxComponentElements()
    {
        return _maxComponentElements;
    }

    public void SetMaxComponentElements(ushort value)
    {
        WriteUInt16(28, value);
        _maxComponentElements = value;
    }
}
