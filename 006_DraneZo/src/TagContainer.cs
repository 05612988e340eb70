/// <summary>
/// Holds three lists of RangeTable4 and a list of IndexPair tags. The getters return the lists
/// themselves, so changes made by callers are stored in the container. GetTagArray returns a copy
/// instead.
/// </summary>
internal class TagContainer : SizedElementBase {
    protected global::System.Collections.Generic.List<RangeTable4> primaryItems = new global::System.Collections.Generic.List<RangeTable4>();
    protected global::System.Collections.Generic.List<RangeTable4> secondaryItems = new global::System.Collections.Generic.List<RangeTable4>();
    protected global::System.Collections.Generic.List<RangeTable4> tertiaryItems = new global::System.Collections.Generic.List<RangeTable4>();
    protected global::System.Collections.Generic.List<IndexPair> tags = new global::System.Collections.Generic.List<IndexPair>();
    internal TagContainer(long id, int size) : base(id, size) {
    }

    internal global::System.Collections.Generic.List<RangeTable4> GetSecondaryItems() {
        return secondaryItems;
    }

    internal global::System.Collections.Generic.List<RangeTable4> GetPrimaryItems() {
        return primaryItems;
    }

    internal global::System.Collections.Generic.List<RangeTable4> GetTertiaryItems() {
        return tertiaryItems;
    }

    internal int TagCount() {
        return tags.Count;
    }

    internal IndexPair[] GetTagArray() {
        // Returns a new array, so changing it leaves tags unchanged.
        return tags.ToArray();
    }

    internal override string GetKindName() {
        // The kind name comes from a string table lookup.
        return StringDecoder2.GetString(1580479316);
    }

    public IndexPair GetTag(int index) {
        // An index outside 0..TagCount()-1 throws ArgumentOutOfRangeException.
        return tags[index];
    }
}
