/*
 * Maps feature tags to FeatureEntry objects for a table at a given offset.
 */
using System.Collections.Generic;
using Aspose.Font;
using Aspose.Font.Ttf;

internal sealed class TableRegistry : GlyphTableBase
{
    private Dictionary<string, FeatureEntry> entries;

    internal TableRegistry(long offset) : base(offset)
    {
        entries = new Dictionary<string, FeatureEntry>();
    }

    /// <summary>
    /// An unknown tag returns null instead of throwing, so callers must check the result. GetTables
    /// exposes the live dictionary that the entries are added to.
    /// </summary>
    public FeatureEntry this[string tag]
    {
        get
        {
            if (!entries.ContainsKey(tag))
            {
                return null;
            }
            return entries[tag];
        }
    }

    public Dictionary<string, FeatureEntry> GetTables()
    {
        return entries;
    }
}
