/// <summary>
/// Named entry whose GetName returns "HSF". It holds a GlyphRangeTable header and a PartitionRange
/// list, which starts empty; GetEntries hands out that live list, so callers add to it directly.
/// </summary>
internal sealed class EntryGroup : NamedEntry2
{
    private GlyphRangeTable header;
    private System.Collections.Generic.List<PartitionRange> entries;
    internal EntryGroup(long a, int b) : base(a, b)
    {
        this.entries = new System.Collections.Generic.List<PartitionRange>();
    }
    public GlyphRangeTable GetHeader()
    {
        EntryGroup a = this;
        return a.header;
    }
    public System.Collections.Generic.List<PartitionRange> GetEntries()
    {
        EntryGroup a = this;
        return a.entries;
    }
    internal override string GetName()
    {
        return "HSF";
    }
}
