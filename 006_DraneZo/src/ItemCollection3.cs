/*
 * A list-backed collection of Node5 that can also reorder, in place, just the elements that
 * implement ICounter by their GetOrder value, while every other element keeps its index.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class ItemCollection3 : ICollection<Node5>, IEnumerable<Node5>, IEnumerable
{
    private List<Node5> items = new List<Node5>();

    public ItemCollection3()
    {
    }

    public IEnumerator<Node5> GetEnumerator()
    {
        return items.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public bool Remove(Node5 item)
    {
        return items.Remove(item);
    }

    public int Count
    {
        get { return items.Count; }
    }

    public bool IsReadOnly
    {
        get { return false; }
    }

    public void Add(Node5 item)
    {
        items.Add(item);
    }

    public void Clear()
    {
        items.Clear();
    }

    public bool Contains(Node5 item)
    {
        return items.Contains(item);
    }

    public void CopyTo(Node5[] array, int arrayIndex)
    {
        items.CopyTo(array, arrayIndex);
    }

    public Node5 this[int index]
    {
        get { return items[index]; }
        // Indexes outside 0..Count-1 throw ArgumentOutOfRangeException from the underlying list.
        set { items[index] = value; }
    }

    public Node5[] ToArray()
    {
        // Returns a new array, so later adds or removes on the collection do not change it.
        Node5[] result = new Node5[items.Count];
        CopyTo(result, 0);
        return result;
    }

    public void SortEntries()
    {
        // Records where the ICounter items sit along with their keys, sorts only the keys, then
        // writes them back into those same positions. For [A order 2, X not a counter, B order 0,
        // C order 1] the positions are 0, 2, 3 and the result is [B, X, C, A].
        List<ItemKey> keys = new List<ItemKey>();
        List<int> positions = new List<int>();
        for (int i = 0; i < items.Count; i++)
        {
            ICounter counter = (object)items[i] as ICounter;
            if (counter != null)
            {
                positions.Add(i);
                keys.Add(new ItemKey(counter, i));
            }
        }

        keys.Sort(new ItemKeyComparer());

        for (int j = 0; j < keys.Count; j++)
        {
            this[positions[j]] = (Node5)(object)keys[j].GetItem();
        }
    }

    private sealed class ItemKeyComparer : IComparer<ItemKey>
    {
        public int Compare(ItemKey x, ItemKey y)
        {
            // Two order-0 items keep their original relative order through the stored index. Equal
            // non-zero orders compare as 0, and since List.Sort is not stable their relative order
            // is not guaranteed. Otherwise the smaller GetOrder value comes first.
            if (x.GetItem().GetOrder() == 0 && y.GetItem().GetOrder() == 0)
            {
                return x.GetIndex().CompareTo(y.GetIndex());
            }
            if (x.GetItem().GetOrder() == y.GetItem().GetOrder())
            {
                return 0;
            }
            return x.GetItem().GetOrder().CompareTo(y.GetItem().GetOrder());
        }
    }

    private sealed class ItemKey
    {
        private ICounter item;
        private int index;

        public ItemKey(ICounter item, int index)
        {
            this.item = item;
            this.index = index;
        }

        public ICounter GetItem()
        {
            return item;
        }

        public int GetIndex()
        {
            return index;
        }
    }
}
