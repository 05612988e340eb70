using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A collection of adapters that can be sorted by their order value.
/// </summary>
internal sealed class ElementCollection : ICollection<IAdapter>
{
    /// <summary>
    /// The items.
    /// </summary>
    private List<IAdapter> items = new List<IAdapter>();

    /// <summary>
    /// Gets the number of items.
    /// </summary>
    public int Count
    {
        get
        {
            return this.items.Count;
        }
    }

    /// <summary>
    /// Gets a value indicating whether the collection is read-only.
    /// </summary>
    public bool IsReadOnly
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Gets or sets the item at the given index.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <returns>The item.</returns>
    public IAdapter this[int index]
    {
        get
        {
            return this.items[index];
        }

        set
        {
            this.items[index] = value;
        }
    }

    /// <summary>
    /// Gets the enumerator.
    /// </summary>
    /// <returns>The enumerator.</returns>
    public IEnumerator<IAdapter> GetEnumerator()
    {
        // Changing the collection while enumerating makes the List enumerator throw.
        return this.items.GetEnumerator();
    }

    /// <summary>
    /// Gets the enumerator.
    /// </summary>
    /// <returns>The enumerator.</returns>
    IEnumerator IEnumerable.GetEnumerator()
    {
        return this.GetEnumerator();
    }

    /// <summary>
    /// Removes an item.
    /// </summary>
    /// <param name="item">The item.</param>
    /// <returns><c>true</c> if the item was removed.</returns>
    public bool Remove(IAdapter item)
    {
        // Only the first matching occurrence is removed.
        return this.items.Remove(item);
    }

    /// <summary>
    /// Adds an item.
    /// </summary>
    /// <param name="item">The item.</param>
    public void Add(IAdapter item)
    {
        this.items.Add(item);
    }

    /// <summary>
    /// Removes all items.
    /// </summary>
    public void Clear()
    {
        this.items.Clear();
    }

    /// <summary>
    /// Checks whether the collection holds an item.
    /// </summary>
    /// <param name="item">The item.</param>
    /// <returns><c>true</c> if the item is found.</returns>
    public bool Contains(IAdapter item)
    {
        return this.items.Contains(item);
    }

    /// <summary>
    /// Copies the items to an array.
    /// </summary>
    /// <param name="array">The target array.</param>
    /// <param name="arrayIndex">The start index in the array.</param>
    public void CopyTo(IAdapter[] array, int arrayIndex)
    {
        this.items.CopyTo(array, arrayIndex);
    }

    /// <summary>
    /// Gets the items as an array.
    /// </summary>
    /// <returns>The array of items.</returns>
    public IAdapter[] ToArray()
    {
        IAdapter[] result = new IAdapter[this.items.Count];
        // The result is a copy, so changing it does not affect the collection.
        this.CopyTo(result, 0);
        return result;
    }

    /// <summary>
    /// Sorts the items that carry an order value, keeping the others in place.
    /// </summary>
    public void SortByOrder()
    {
        // Only items implementing IIntValue are sorted. Other items and nulls keep their slots,
        // and the sorted items are written back into the slots recorded in ascending order.
        // Example: [A(2), x, B(1)] becomes [B, x, A].
        List<IndexedItem> ordered = new List<IndexedItem>();
        List<int> positions = new List<int>();
        for (int i = 0; i < this.items.Count; i++)
        {
            IIntValue item = this.items[i] as IIntValue;
            if (item != null)
            {
                positions.Add(i);
                ordered.Add(new IndexedItem(item, i));
            }
        }

        // List.Sort is unstable, so each entry carries its original index to order ties on zero.
        ordered.Sort(new OrderComparer());
        for (int i = 0; i < ordered.Count; i++)
        {
            // The cast back always succeeds, because every entry was taken from this list.
            this[positions[i]] = (IAdapter)ordered[i].GetItem();
        }
    }

    /// <summary>
    /// Compares items by order value, then by original index.
    /// </summary>
    private sealed class OrderComparer : IComparer<IndexedItem>
    {
        /// <summary>
        /// Compares two items.
        /// </summary>
        /// <param name="first">The first item.</param>
        /// <param name="second">The second item.</param>
        /// <returns>The comparison result.</returns>
        public int Compare(IndexedItem first, IndexedItem second)
        {
            // Items whose order is zero keep their original relative order. Equal nonzero values
            // compare as equal, so their relative order after the sort is not fixed.
            if (first.GetItem().__n6974db1b1bc976631877bed6() == 0 && second.GetItem().__n6974db1b1bc976631877bed6() == 0)
            {
                return first.GetIndex().CompareTo(second.GetIndex());
            }

            if (first.GetItem().__n6974db1b1bc976631877bed6() == second.GetItem().__n6974db1b1bc976631877bed6())
            {
                return 0;
            }

            // Ordering is ascending by numeric value, so -1, 0, 2 sort in that order.
            return first.GetItem().__n6974db1b1bc976631877bed6().CompareTo(second.GetItem().__n6974db1b1bc976631877bed6());
        }
    }

    /// <summary>
    /// An item with its original index.
    /// </summary>
    private sealed class IndexedItem
    {
        /// <summary>
        /// The item.
        /// </summary>
        private IIntValue item;

        /// <summary>
        /// The original index.
        /// </summary>
        private int index;

        /// <summary>
        /// Initializes a new instance of the <see cref="IndexedItem"/> class.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="index">The original index.</param>
        public IndexedItem(IIntValue item, int index)
        {
            this.item = item;
            this.index = index;
        }

        /// <summary>
        /// Gets the item.
        /// </summary>
        /// <returns>The item.</returns>
        public IIntValue GetItem()
        {
            return this.item;
        }

        /// <summary>
        /// Gets the original index.
        /// </summary>
        /// <returns>The original index.</returns>
        public int GetIndex()
        {
            return this.index;
        }
    }
}
