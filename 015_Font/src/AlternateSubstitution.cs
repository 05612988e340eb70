/*
 * Holds one glyph with its alternate glyph values: ReadFrom reads a 16-bit glyph id, a 16-bit
 * count and then the values, which the getters expose.
 */
using Aspose.Font.Glyphs;
using System.Collections.Generic;
internal sealed class AlternateSubstitution : GlyphTableBase
{
    private GlyphId glyphId;
    private ushort alternateCount;
    private List<ushort> alternates = new List<ushort>();
    internal AlternateSubstitution(long offset, long length) : base(offset, length)
    {
    }
    public int GetAlternateCount()
    {
        return alternateCount;
    }
    /// <summary>
    /// Returns a new array on each call, so callers cannot change the stored list.
    /// </summary>
    public ushort[] GetAlternates()
    {
        return alternates.ToArray();
    }
    public GlyphId GetGlyphId()
    {
        return glyphId;
    }
    internal override void ReadFrom(BinaryFontReader reader)
    {
        reader.SeekTo(version);
        glyphId = new GlyphUInt32Id(reader.ReadUInt16());
        alternateCount = reader.ReadUInt16();
        for (int i = 0; i < alternateCount - 1; i++)
        {
            alternates.Add(reader.ReadUInt16());
        }
    }
}
