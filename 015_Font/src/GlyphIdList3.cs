/*
 * Holds a list of ushort values read from a font reader. GetCount and GetValues return data only
 * after ReadFrom runs. GetValues returns a new array each call, so edits to it leave the list
 * unchanged.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class GlyphIdList3 : GlyphTableBase
{
    List<ushort> offsets = new List<ushort>();

    internal GlyphIdList3(long offset, long len) : base(offset, len) { }

    /// <summary>
    /// Gets count of values.
    /// </summary>
    public int GetCount()
    {
        return offsets.Count;
    }

    /// <summary>
    /// Gets collection of values
    /// </summary>
    public ushort[] GetValues()
    {
        return offsets.ToArray();
    }

    internal override void ReadFrom(BinaryFontReader reader)
    {
        reader.SeekTo(version);
        this.offsets = GlyphTableBase.ReadUShortList(reader);
    }
}
