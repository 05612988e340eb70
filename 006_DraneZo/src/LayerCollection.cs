/// <summary>
/// A named entry holding a list of ItemList12, exposed read-only by count, by index and as an array
/// copy, plus a layer table and a decoded name.
/// </summary>
internal sealed class LayerCollection : NamedEntry2 {
    private GlyphRangeTable layer;

    private System.Collections.Generic.List<ItemList12> items = new System.Collections.Generic.List<ItemList12>();

    internal LayerCollection(long a, int b): base(a, b) { }

    public GlyphRangeTable GetLayer() => layer;

    public int GetCount() => items.Count;

    public ItemList12 this[int a] => items[a];

    public ItemList12[] GetItemArray() => items.ToArray();

    [System.Runtime.CompilerServices.SpecialName]
    internal override string GetName() => StringDecoder2.GetString(1580480030);
}
