/// <summary>
/// Equality comparer for ItemRef keys. When the first item's Reference has a Builder, items compare
/// by that Builder; otherwise they compare by the Reference itself. Hashing follows the same split.
/// </summary>
internal sealed class CellKeyComparer : System.Collections.Generic.IEqualityComparer<ItemRef> {
    public static readonly CellKeyComparer Instance = new CellKeyComparer();

    public bool Equals(ItemRef x, ItemRef y)
    {
        if (x.Reference.Builder != null) {
            return x.Reference.Builder == y.Reference.Builder;
        }
        return x.Reference == y.Reference;
    }

    public int GetHashCode(ItemRef item)
    {
        if (item.Reference.Builder != null)
        {
            return item.Reference.Builder.GetHashCode();
        }
        return item.Reference.GetHashCode();
    }
}
