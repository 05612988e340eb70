/*
 * Keeps the caller's CffGlyphData list itself, so ToArray copies show any later changes to it.
 */
using System.Collections.Generic;

internal sealed class SnapshotCollection
{
    private List<CffGlyphData> m_data_lookup = new List<CffGlyphData>();

    internal SnapshotCollection(List<CffGlyphData> imageData)
    {
        this.m_data_lookup = imageData;
    }

    public CffGlyphData[] ToArray()
    {
        return this.m_data_lookup.ToArray();
    }
}
