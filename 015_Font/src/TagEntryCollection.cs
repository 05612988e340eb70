using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Entries are looked up by exact, case-sensitive four-character name.
/// </summary>
internal sealed class TagEntryCollection : GlyphTableBase
{
    private List<GlyphIdList2> horMetricsList;

    internal TagEntryCollection(long offset) : base(offset)
    {
        horMetricsList = new List<GlyphIdList2>();
    }

    /// <summary>
    /// Returns count of entries
    /// </summary>
    public int GetCount()
    {
        return horMetricsList.Count;
    }

    /// <summary>
    /// Gets entry at specified index.
    /// </summary>
    /// <param name="index">index</param>
    /// <returns>entry</returns>
    public GlyphIdList2 this[int index]
    {
        get
        {
            return horMetricsList[index];
        }
    }

    /// <summary>
    /// Returns entries in form of array.
    /// </summary>
    /// <returns>array of entries</returns>
    public GlyphIdList2[] GetItems()
    {
        return horMetricsList.ToArray();
    }

    /// <summary>
    /// Returns entry by its four-letter tag.
    /// </summary>
    /// <param name="tag">tag</param>
    /// <returns>entry or null</returns>
    public GlyphIdList2 FindByTag(string tag)
    {
        // Tags of any other length throw instead of returning null.
        if (tag.Length != 4)
            throw new ArgumentException("Glypn name must contain 4 letters.");

        GlyphIdList2 result = null;
        foreach (GlyphIdList2 item in horMetricsList)
        {
            // The first entry with a matching name wins if names repeat.
            if (item.GetName().Equals(tag))
            {
                result = item;
                break;
            }
        }

        if (result == null)
            return null;

        return result;
    }

    private sealed class TagEntry
    {
        public string Tag = string.Empty;

        public ushort Id;
    }
}
