/*
 * Parses a maxp table from its raw bytes. It accepts version 0.5, which carries only NumGlyphs,
 * and version 1.0, which adds thirteen more 16-bit limits, and the data must be exactly as long as
 * its version implies. Two limits are private and change only through setters. Each setter passes
 * the field's byte offset and the new value to WriteUInt16Value, then updates the cached field.
 */
using System;

internal sealed class MaximumProfileTable : TableWriter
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

    private ushort maxSizeOfInstructions;

    private ushort maxComponentElements;

    public MaximumProfileTable(byte[] data)
        : base(FourCc.KnownTag06, data)
    {
        BigEndianReader reader = new BigEndianReader(data);
        Version = reader.ReadInt32();
        // Version is a 16.16 fixed-point number read as Int32, so 0.5 reads as 20480 and 1.0 reads
        // as 65536; any other value throws.
        bool isNotVersion05 = Version != 20480;
        if (isNotVersion05)
        {
            bool isNotVersion10 = Version != 65536;
            if (isNotVersion10)
            {
                throw new InvalidOperationException(string.Format(StringDecoder.GetString(1905220944), Version, 20480, 65536));
            }
        }
        NumGlyphs = reader.ReadUInt16();
        bool isVersion10 = Version == 65536;
        if (isVersion10)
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
            maxSizeOfInstructions = reader.ReadUInt16();
            maxComponentElements = reader.ReadUInt16();
            MaxComponentDepth = reader.ReadUInt16();
        }
        // Trailing bytes beyond the fields read are rejected; a version 0.5 table ends after 6
        // bytes and a version 1.0 table after 32.
        bool hasUnreadData = data.Length != reader.GetPosition();
        if (hasUnreadData)
        {
            throw new InvalidOperationException(StringDecoder.GetString(1905221035));
        }
    }

    public ushort GetMaxSizeOfInstructions()
    {
        return maxSizeOfInstructions;
    }

    public void SetMaxSizeOfInstructions(ushort value)
    {
        // 26 is where the constructor read this field: 4 bytes for the version, 2 for NumGlyphs
        // and ten 2-byte fields before it.
        WriteUInt16Value(26, value);
        maxSizeOfInstructions = value;
    }

    public ushort GetMaxComponentElements()
    {
        return maxComponentElements;
    }

    public void SetMaxComponentElements(ushort value)
    {
        // 28 follows the same layout, one 2-byte field past maxSizeOfInstructions.
        WriteUInt16Value(28, value);
        maxComponentElements = value;
    }
}
