/*
 * Collects page overlays with their sizes and identifiers. It writes them as one entry containing
 * a name/value pair, the key count, the key list between two raw markers and a nested entry of
 * resource entries. All resource objects are written after that entry closes.
 */
using System.Collections.Generic;

internal sealed class ReportSection : ItemBase {
    private readonly ResourceManager2 resources;

    private readonly SerializableStringList keys;

    private readonly List<System.Drawing.SizeF> sizes = [];

    private readonly List<PageOverlay> items = [];

    internal ReportSection(RenderContext4 a)
        : base(a) {
        keys = new SerializableStringList();
        resources = new ResourceManager2(a);
    }

    internal List<System.Drawing.SizeF> GetSizes() => sizes;
    internal List<PageOverlay> GetItems() => items;
    /// <summary>
    /// Keeps the three lists parallel, so index i in sizes, items and keys describes the same
    /// overlay. Adding to one list alone would break that pairing.
    /// </summary>
    internal void AddItem(PageOverlay a, System.Drawing.SizeF b) {
        sizes.Add(b);
        GetItems().Add(a);
        keys.Add(a.GetIdentifier());
    }

    /// <summary>
    /// Each WriteBeginEntry is closed by a later WriteEndArray before WriteEnd. The resource
    /// objects are written only after WriteEnd, outside the entry.
    /// </summary>
    public override void Render(StreamTableWriter a) {
        a.WriteNode(this);
        a.WriteBeginEntry();
        a.WriteNameValue(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580245857));
        // The count comes from keys, so it matches the number of items written just after it.
        a.WriteNameInteger(StringDecoder2.GetString(1580247662), keys.Count);
        a.WriteRaw(StringDecoder2.GetString(1580292876));
        keys.WriteItems(a);
        a.WriteRaw(StringDecoder2.GetString(1580293026));
        a.WriteBeginEntry();
        resources.WriteResourceEntries(a);
        a.WriteEndArray();
        a.WriteEndArray();
        a.WriteEnd();
        resources.WriteAllObjects(a);
    }

    internal int GetKeyCount() => keys.Count;

    internal ResourceManager2 GetBodyWriter() => resources;

    internal SerializableStringList GetKeyTable() => keys;
}
