/*
 * Holds a scale, an Enabled flag, two GlyphIndexTable2 tables, a ChunkTable and an OutlineSegment,
 * exposing most through getters. TableName and FromByte's error message come from StringDecoder,
 * and FromByte maps integers to GlyphClass.
 */
using System;

internal sealed partial class GlyphClassHelper : Aspose.Font.TtfTables.TtfTableBase, IFontTable
{
    private float scale;
    protected bool Enabled;
    private GlyphIndexTable2 primaryTable;
    private GlyphIndexTable2 secondaryTable;
    private ChunkTable headerTable;
    private OutlineSegment outlineSegment;

    public static string TableName()
    {
        return StringDecoder.GetString(1905205283);
    }

    public float GetScale()
    {
        return scale;
    }

    public GlyphIndexTable2 GetPrimaryTable()
    {
        return primaryTable;
    }

    public GlyphIndexTable2 GetSecondaryTable()
    {
        return secondaryTable;
    }

    public ChunkTable GetHeaderTable()
    {
        return headerTable;
    }

    public bool IsEnabled()
    {
        return Enabled;
    }

    public static GlyphClass FromByte(int value)
    {
        // Accepts 0 through 4 and casts directly, so 4 becomes GlyphClass value 4; -1 or 5 throws
        // ArgumentException with the value in its message.
        if (value < 0 || value > 4)
        {
            throw new ArgumentException(string.Format(StringDecoder.GetString(1905190453), value));
        }

        return (GlyphClass) value;
    }
}
