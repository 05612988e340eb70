/// <summary>
/// Orders SortableItem objects by ascending sort key; passing any other type makes the cast throw
/// InvalidCastException.
/// </summary>
internal sealed class SortKeyComparer : System.Collections.IComparer
{
    public SortKeyComparer() {
    }

    public int Compare(object x, object y) {
        SortableItem left = (SortableItem) x;
        SortableItem right = (SortableItem) y;
        if (left.GetSortKey() < right.GetSortKey()) {
            return -1;
        }

        if (left.GetSortKey() > right.GetSortKey()) {
            return 1;
        }

        return 0;
    }
}
