/*
 * Keeps a growable list of ints in a backing array, where only the first count slots hold live
 * values and the rest stay zero. Add and Insert grow the array through EnsureCapacity, which
 * doubles it, and removals shift the tail left and zero the freed slots. Index, range and search
 * methods check their arguments against count, not against the array length, before handing the
 * work to System.Array or ArrayUtil2. Several range checks throw ArgumentException or
 * ArgumentOutOfRangeException with messages from StringDecoder2.
 */
using System;

/// <summary>
/// Summary description for IntegerCollection.
/// </summary>
internal sealed class IntList
{
    /// <summary>
    /// Backing store; its Length is the capacity and can be larger than count.
    /// </summary>
    private int[] items;
    /// <summary>
    /// Number of live items; slots from count up to items.Length are unused.
    /// </summary>
    private int count;

    public IntList()
    {
        this.items = new int[16];
    }

    public IntList(int capacity)
    {
        if (capacity < 0)
            throw new ArgumentOutOfRangeException("capacity");
        // A capacity of 0 is allowed; the first Add then grows the array to 16 through
        // EnsureCapacity.
        items = new int[capacity];
    }

    public int GetCapacity()
    {
        return this.items.Length;
    }

    /// <summary>
    /// Reallocates only when the size changes, copying the live items over. A request below count
    /// throws. A request of 0 on an empty list gives a 16-slot array rather than an empty one.
    /// </summary>
    public void SetCapacity(int value)
    {
        if (value != items.Length)
        {
            if (value < count)
            {
                throw new ArgumentOutOfRangeException("value");
            }
            else if (value > 0)
            {
                int[] newItem = new int[value];
                if (count > 0)
                {
                    Array.Copy(items, 0, newItem, 0, count);
                }
                items = newItem;
            }
            else
            {
                items = new int[16];
            }
        }
    }

    public int GetCount()
    {
        return this.count;
    }

    public bool IsFixedSize()
    {
        return false;
    }

    public bool IsReadOnly()
    {
        return false;
    }

    public bool IsSynchronized()
    {
        return false;
    }

    public object GetSyncRoot()
    {
        return this;
    }

    [System.Runtime.CompilerServices.IndexerName("Item")]
    public int this[int index]
    {
        get
        {
            // Checking against count keeps spare capacity slots out of reach even though they
            // exist in the array.
            if (index < 0 || index >= count)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            return items[index];
        }
        set
        {
            if (index < 0 || index >= count)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            items[index] = value;
        }
    }

    public int Add(int item)
    {
        if (count == items.Length)
        {
            EnsureCapacity(count + 1);
        }
        items[count] = item;
        // Returns the index the item was stored at, then increments count.
        return count++;
    }

    public int BinarySearch(int startIndex, int count, int value)
    {
        if (startIndex < 0 || count < 0)
        {
            throw new ArgumentOutOfRangeException(startIndex < 0 ? "index" : "count");
        }
        // Rejects ranges that run past the live items; with count 5, start 3 and length 3 it
        // throws.
        if (this.count - startIndex < count)
        {
            throw new ArgumentException(StringDecoder2.DecodeString(1580497920));
        }
        // A binary search gives a meaningful result only if the range is already sorted, for
        // example after Sort.
        return ArrayUtil2.BinarySearch(this.items, startIndex, count, value);
    }

    public int BinarySearch(int value)
    {
        return this.BinarySearch(0, this.GetCount(), value);
    }

    public void Clear()
    {
        // Zeroes only the live slots and keeps the capacity.
        System.Array.Clear(this.items, 0, this.count);
        this.count = 0;
    }

    public IntList Clone()
    {
        // The clone's capacity equals the live count, so a clone of an empty list has capacity 0.
        IntList collection = new IntList(this.count);
        collection.count = this.count;
        System.Array.Copy((Array)this.items, 0, (Array)collection.items, 0, this.count);
        return collection;
    }

    public bool Contains(int value)
    {
        for (int i = 0; i < this.count; i++)
        {
            if (value == this.items[i])
            {
                return true;
            }
        }
        return false;
    }

    private void EnsureCapacity(int min)
    {
        if (items.Length < min)
        {
            // Grows geometrically; a full 16-slot list needing 17 becomes 32, and a 0-length array
            // jumps to 16.
            int num = (items.Length == 0) ? 16 : (items.Length * 2);

            // Covers a requested minimum larger than double the current size.
            if (num < min)
            {
                num = min;
            }
            this.SetCapacity(num);
        }
    }

    public int IndexOf(int value)
    {
        return System.Array.IndexOf(this.items, value, 0, this.count);
    }

    public int IndexOf(int value, int startIndex)
    {
        if (startIndex > this.count)
        {
            throw new ArgumentOutOfRangeException(StringDecoder2.DecodeString(1580497966));
        }

        // The search covers the items from startIndex up to count; with startIndex equal to count
        // the range is empty.
        return System.Array.IndexOf(this.items, value, startIndex, this.count - startIndex);
    }

    public int IndexOf(int value, int startIndex, int count)
    {
        // startIndex is not checked for being negative here; System.Array.IndexOf throws for
        // negative arguments.
        if ((startIndex + count) > this.count)
        {
            throw new ArgumentOutOfRangeException(StringDecoder2.DecodeString(1580497955));
        }
        return System.Array.IndexOf(this.items, value, startIndex, count);
    }

    public void Insert(int index, int value)
    {
        if (index < 0 || index > count)
        {
            throw new ArgumentOutOfRangeException("index");
        }
        if (count == items.Length)
        {
            EnsureCapacity(count + 1);
        }
        if (index < count)
        {
            System.Array.Copy((Array)items, index, (Array)items, index + 1, count - index);
        }
        items[index] = value;
        count++;
    }

    public int LastIndexOf(int value)
    {
        // On an empty list this passes startIndex -1, but the three-argument overload returns -1
        // before validating it.
        return this.LastIndexOf(value, count - 1, count);
    }

    public int LastIndexOf(int value, int startIndex)
    {
        if (startIndex >= this.count)
        {
            throw new ArgumentOutOfRangeException(StringDecoder2.DecodeString(1580498121));
        }
        // Searches backward from startIndex through index 0, covering startIndex + 1 items.
        return this.LastIndexOf(value, startIndex, startIndex + 1);
    }

    public int LastIndexOf(int value, int startIndex, int count)
    {
        if (this.count == 0)
        {
            return -1;
        }
        if (startIndex < 0 || count < 0)
        {
            throw new ArgumentOutOfRangeException(startIndex < 0 ? "startIndex" : "count");
        }

        // A backward search from startIndex can cover at most startIndex + 1 items; with
        // startIndex 2, count 4 throws.
        if (startIndex >= this.count || count > startIndex + 1)
        {
            throw new ArgumentOutOfRangeException(startIndex >= this.count ? "startIndex" : "count");
        }
        return System.Array.LastIndexOf(this.items, value, startIndex, count);
    }

    public void Remove(int value)
    {
        int i = this.IndexOf(value);
        if (i >= 0)
        {
            this.RemoveAt(i);
        }
    }

    public void RemoveAt(int index)
    {
        if ((index < 0) || (index >= count))
        {
            throw new ArgumentOutOfRangeException("index");
        }
        // The count is reduced first so that the copy length and the cleared slot both use the new
        // count.
        count--;
        if (index < count)
        {
            System.Array.Copy((Array)items, index + 1, (Array)items, index, count - index);
        }
        // Clears the now-unused last slot so stale values don't linger past count.
        items[count] = 0;
    }

    public void RemoveRange(int index, int count)
    {
        if (index < 0 || count < 0)
        {
            throw new ArgumentOutOfRangeException(index < 0 ? "index" : "count");
        }
        if (this.count - index < count)
        {
            throw new ArgumentException(StringDecoder2.DecodeString(1580497920));
        }

        if (count > 0)
        {
            // With count 6, index 1 and count 2, items 3..5 move to 1..3 and slots 4 and 5 are
            // zeroed.
            int i = this.count;
            this.count -= count;
            if (index < this.count)
            {
                Array.Copy(items, index + count, items, index, this.count - index);
            }
            while (i > this.count)
            {
                items[--i] = 0;
            }
        }
    }

    public void Reverse()
    {
        this.Reverse(0, this.GetCount());
    }

    public void Reverse(int index, int count)
    {
        if (index < 0 || count < 0)
        {
            throw new ArgumentOutOfRangeException(index < 0 ? "index" : "count");
        }
        if (this.count - index < count)
        {
            throw new ArgumentException(StringDecoder2.DecodeString(1580497920));
        }
        // Only live items can be reversed, because the range check above uses count.
        System.Array.Reverse(items, index, count);
    }

    public void Sort()
    {
        this.Sort(0, this.GetCount());
    }

    public void Sort(int index, int count)
    {
        if (index < 0 || count < 0)
        {
            throw new ArgumentOutOfRangeException(index < 0 ? "index" : "count");
        }
        if (this.count - index < count)
        {
            throw new ArgumentException(StringDecoder2.DecodeString(1580497920));
        }
        System.Array.Sort(items, index, count);
    }

    public int[] ToArray()
    {
        int[] objArray = new int[count];
        System.Array.Copy(items, 0, objArray, 0, count);
        return objArray;
    }

    public void TrimToSize()
    {
        // Shrinks the array to the live count, or to 16 slots when the list is empty.
        this.SetCapacity(this.count);
    }

    public override string ToString()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        for (int i = 0; i < this.GetCount(); i++)
        {
            // Uses the checked indexer, and values are joined by single spaces with no trailing
            // space.
            sb.Append(this[i]);
            if (i < this.GetCount() - 1)
                sb.Append(' ');
        }
        return sb.ToString();
    }
}
