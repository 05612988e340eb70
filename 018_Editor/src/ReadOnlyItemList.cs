/*
 * A read-only ListItem collection. The shared Empty instance is flagged so that enumeration and
 * Count ignore the backing list, while instances made with the public constructor expose it
 * directly.
 */
using Collections = System.Collections.Generic;
using System.Collections.Generic;
using System.Linq;

internal sealed class ReadOnlyItemList : IReadOnlyCollection<ListItem>
{
    public static readonly ReadOnlyItemList Empty = new ReadOnlyItemList(true);

    readonly Collections.List<ListItem> items = new Collections.List<ListItem>();

    readonly bool isEmpty;

    public ReadOnlyItemList() : this(false)
    {
    }

    ReadOnlyItemList(bool isNew)
    {
        isEmpty = isNew;
    }

    public Collections.IEnumerator<ListItem> GetEnumerator()
    {
        // For Empty this yields nothing, and Count is 0, whatever the list holds.
        if (isEmpty == true)
        {
            return Enumerable.Empty<ListItem>().GetEnumerator();
        }

        return items.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public int Count => isEmpty == true ? 0 : items.Count;
}
