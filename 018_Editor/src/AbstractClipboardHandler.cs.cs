/*
 * Holds an ordered collection of non-null items that starts from the one item given to the
 * constructor, and creates a backing list only when an item is first added, inserted or set. While
 * ListHelper.fxv returns true for that list, every read answers from the constructor's item as a
 * collection of exactly one. These reads are Count, the indexer, GetFirst and GetLast. Otherwise
 * reads and writes go straight to the list. InsertAt, RemoveDuplicates and the enumerator are
 * built on Count, the indexer and RemoveAt, so they follow the same rule.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal abstract class ValueCollection<T0> : ListBase<T0>, IReadOnlyList<T0>
{
    /// <summary>
    /// Set once by the constructor. GetSingleItem always returns it, even after the list has been
    /// created.
    /// </summary>
    private readonly T0 singleItem;
    /// <summary>
    /// Null until the first write. Every write path creates it with capacity 1, holding only the
    /// new item.
    /// </summary>
    private List<T0> items;

    public ValueCollection(T0 item)
    {
        // For a non-nullable value type T0 this comparison is always false, so the check can only
        // reject null references and empty nullable values.
        if (item == null)
        {
            throw new ArgumentNullException(StringTable.Lookup(2080166462));
        }

        this.singleItem = item;
    }

    public T0 GetSingleItem()
    {
        return this.singleItem;
    }

    public T0 GetFirst()
    {
        // The constructor's item stands in as the first element only while fxv reports true for
        // the list.
        if (ListHelper.fxv<T0>(this.items))
        {
            return this.singleItem;
        }

        // Index 0 is the front of the list, which is where AddFirst, InsertFirst and InsertAt(0,
        // ...) write.
        return this.items[0];
    }

    /// <summary>
    /// Behaves exactly like InsertFirst: it puts the item ahead of all list entries and creates the
    /// list if there is none.
    /// </summary>
    public void AddFirst(T0 item)
    {
        if (item == null)
        {
            throw new ArgumentNullException(StringTable.Lookup(2080166469));
        }

        if (this.items == null)
        {
            this.items = new List<T0>(1) { item };
            return;
        }

        this.items.Insert(0, item);
    }

    public T0 GetLast()
    {
        if (ListHelper.fxv<T0>(this.items))
        {
            return this.singleItem;
        }

        // With three list entries this reads items[2], the last one appended by AddLast, Append or
        // InsertAt.
        return this.items[this.items.Count - 1];
    }

    /// <summary>
    /// Behaves exactly like Append: it adds the item after all list entries and creates the list if
    /// there is none.
    /// </summary>
    public void AddLast(T0 item)
    {
        if (item == null)
        {
            throw new ArgumentNullException(StringTable.Lookup(2080166480));
        }

        if (this.items == null)
        {
            this.items = new List<T0>(1) { item };
            return;
        }

        this.items.Add(item);
    }

    #region IReadOnlyList<T> Members

    public int Count
    {
        get
        {
            // While fxv reports true, the constructor's item counts as the only element, so Count
            // is 1 and never 0 in that state.
            if (ListHelper.fxv<T0>(this.items))
            {
                return 1;
            }

            return this.items.Count;
        }
    }

    public void InsertFirst(T0 item)
    {
        if (item == null)
        {
            throw new ArgumentNullException(StringTable.Lookup(2080166495));
        }

        if (this.items == null)
        {
            this.items = new List<T0>(1) { item };
            return;
        }

        this.items.Insert(0, item);
    }

    public void Append(T0 item)
    {
        if (item == null)
        {
            throw new ArgumentNullException(StringTable.Lookup(2080166506));
        }

        if (this.items == null)
        {
            this.items = new List<T0>(1) { item };
            return;
        }

        this.items.Add(item);
    }

    public T0 this[int index]
    {
        get
        {
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException(StringTable.Lookup(2080166513), index, StringTable.Lookup(2080166524));
            }

            if (ListHelper.fxv<T0>(this.items))
            {
                if (index == 0)
                {
                    return this.singleItem;
                }

                throw new ArgumentOutOfRangeException(StringTable.Lookup(2080166579), index, StringTable.Lookup(2080166590));
            }

            // From here on, List<T>'s own indexer checks the upper bound and throws
            // ArgumentOutOfRangeException when index >= Count.
            return this.items[index];
        }
        set
        {
            if (value == null)
            {
                throw new ArgumentNullException(StringTable.Lookup(2080167244));
            }

            if (index < 0)
            {
                throw new ArgumentOutOfRangeException(StringTable.Lookup(2080167259), index, StringTable.Lookup(2080166524));
            }

            // With no list yet, writing index 0 creates the list holding value. Writing any other
            // index throws.
            if (this.items == null)
            {
                if (index == 0)
                {
                    this.items = new List<T0>(1) { value };
                    return;
                }

                throw new ArgumentOutOfRangeException(StringTable.Lookup(2080167270), index, StringTable.Lookup(2080166590));
            }

            // Writing exactly one past the end appends. With two entries, this[2] = x makes three
            // entries, while this[3] = x throws below.
            if (index == this.items.Count)
            {
                this.items.Add(value);
                return;
            }

            if (index > this.items.Count)
            {
                throw new ArgumentOutOfRangeException(StringTable.Lookup(2080167277), index, StringTable.Lookup(2080167288));
            }

            this.items[index] = value;
        }
    }

    public void InsertAt(int index, T0 item)
    {
        if (item == null)
        {
            throw new ArgumentNullException(StringTable.Lookup(2080167359));
        }

        if (index < 0)
        {
            throw new ArgumentOutOfRangeException(StringTable.Lookup(2080167370), index, StringTable.Lookup(2080166524));
        }

        // Out-of-range indexes are not rejected here. Any index >= Count appends, so with Count 3,
        // InsertAt(10, x) puts x last.
        if (index == 0)
        {
            this.InsertFirst(item);
            return;
        }

        if (index >= this.Count)
        {
            this.Append(item);
            return;
        }

        if (this.items == null)
        {
            this.items = new List<T0>(1) { item };
            return;
        }

        this.items.Insert(index, item);
    }

    public T0 RemoveAt(int index)
    {
        if (index < 0)
        {
            throw new ArgumentOutOfRangeException(StringTable.Lookup(2080167377), index, StringTable.Lookup(2080166524));
        }

        int num = this.Count;
        if (index >= num)
        {
            throw new ArgumentOutOfRangeException(StringTable.Lookup(2080167388), index, string.Format(StringTable.Lookup(2080167403), index, num));
        }

        // While the collection answers from the constructor's item there is nothing to remove, so
        // index 0 fails with InvalidOperationException instead of deleting that item.
        if (ListHelper.fxv<T0>(this.items))
        {
            throw new InvalidOperationException(StringTable.Lookup(2080166990));
        }

        T0 result = this.items[index];
        this.items.RemoveAt(index);
        return result;
    }

    /// <summary>
    /// Keeps the first occurrence of each value, removes the later equal ones and returns how many
    /// were removed. The nested loop compares every remaining pair, so the cost grows with the
    /// square of Count. A null comparer falls back to EqualityComparer&lt;T0&gt;.Default.
    /// </summary>
    public int RemoveDuplicates(IEqualityComparer<T0> comparer)
    {
        if (this.Count == 1)
        {
            return 0;
        }

        if (comparer == null)
        {
            comparer = EqualityComparer<T0>.Default;
        }

        int num = 0;
        for (int i = 0; i < this.Count - 1; i++)
        {
            T0 value = this[i];
            int num2 = i + 1;
            while (num2 < this.Count)
            {
                T0 arg = this[num2];
                if (comparer.Equals(value, arg))
                {
                    // num2 is not advanced after a removal, because the next element has shifted
                    // into that slot. Example: for [a, b, a, a] with i = 0, b is kept, then the a
                    // at index 2 is removed twice, leaving [a, b] and returning 2.
                    this.RemoveAt(num2);
                    num++;
                }
                else
                {
                    num2++;
                }
            }
        }

        return num;
    }

    /// <summary>
    /// Sorts the backing list in place with List&lt;T&gt;.Sort, which is not a stable sort, so
    /// equal items may swap places. A null comparer means Comparer&lt;T0&gt;.Default.
    /// </summary>
    public void Sort(IComparer<T0> comparer)
    {
        if (this.Count < 2)
        {
            return;
        }

        if (comparer == null)
        {
            comparer = Comparer<T0>.Default;
        }

        this.items.Sort(comparer);
    }

    #endregion

    #region IEnumerable<T> Members

    public IEnumerator<T0> GetEnumerator()
    {
        return new Enumerator(this);
    }

    #endregion

    #region IEnumerable Members

    System.Collections.IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    #endregion

    /// <summary>
    /// Walks the collection by index through its public indexer and reads Count again on each step.
    /// Items added or removed during enumeration are therefore seen, and no exception is raised.
    /// </summary>
    private sealed class Enumerator : IEnumerator<T0>
    {
        private readonly ValueCollection<T0> collection;
        private T0 current;
        private int position;

        internal Enumerator(ValueCollection<T0> collection)
        {
            this.collection = collection;
            this.position = 0;
            this.current = default(T0);
        }

        #region IEnumerator<T> Members

        public void Dispose()
        {
        }

        #endregion

        #region IEnumerator Members

        public bool MoveNext()
        {
            if (this.position < this.collection.Count)
            {
                this.current = this.collection[this.position];
                this.position++;
                return true;
            }

            // Moves position past the end so that later MoveNext calls keep returning false while
            // Count is unchanged. Reset starts the walk over from index 0.
            this.position = this.collection.Count + 1;
            this.current = default(T0);
            return false;
        }

        public void Reset()
        {
            this.position = 0;
            this.current = default(T0);
        }

        public T0 Current
        {
            get { return this.current; }
        }

        object IEnumerator.Current
        {
            get { return this.Current; }
        }

        #endregion
    }

}
