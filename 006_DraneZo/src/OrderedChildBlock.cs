/// <summary>
/// Writes a sorted map of keys to child identifiers. Each non-empty page overlay first becomes a
/// rendered group keyed by its struct id; children added through AddIndexed then join the same map.
/// </summary>
internal sealed class OrderedChildBlock : Node3
{
    public OrderedChildBlock(RenderContext4 a, Node3 b, PageOverlay c) : base(a, b, c)
    {
    }
    public override void Render(StreamTableWriter a)
    {
        System.Collections.Generic.SortedDictionary<int, string> entries = new System.Collections.Generic.SortedDictionary<int, string>();
        foreach (PageOverlay overlay in GetLayoutHost().GetReportSection().cbug())
        {
            // Overlays with no items are skipped and get no entry.
            if (overlay.GetItems().Count == 0) continue;
            GroupNode group = new GroupNode(GetLayoutHost());
            foreach (Node3 item in overlay.GetItems())
            {
                group.AddChild2(item);
            }

            group.Render(a);
            // SortedDictionary.Add throws on a repeated key, so overlay struct ids and indexed
            // keys must all differ.
            entries.Add(overlay.GetStructId(), group.GetIdentifier());
        }

        a.WriteNode(this);
        a.WriteBeginEntry();
        a.WriteRaw(StringDecoder2.GetString(1580249487));
        foreach (System.Collections.Generic.KeyValuePair<int, Node3> kvp in indexedChildren)
        {
            entries.Add(kvp.Key, kvp.Value.GetIdentifier());
        }
        // Entries come out in ascending key order whatever their source: keys 7 and 3 write 3
        // first, and each key is written as a float.
        foreach (System.Collections.Generic.KeyValuePair<int, string> entry in entries)
        {
            a.WriteRaw(StringDecoder2.GetString(1580706615));
            a.WriteRaw((float)entry.Key);
            a.WriteRaw(StringDecoder2.GetString(1580706615));
            a.WriteRaw(entry.Value);
        }

        a.WriteRaw(StringDecoder2.GetString(1580709332));
        a.WriteEndArray();
        a.WriteEnd();
    }
    internal void AddIndexed(int a, Node3 b)
    {
        // Null children are ignored; reusing a key replaces the earlier child.
        if (b == null)
            return;
        indexedChildren[a] = b;
    }
    private readonly System.Collections.Generic.SortedDictionary<int, Node3> indexedChildren = new System.Collections.Generic.SortedDictionary<int, Node3>();
}
