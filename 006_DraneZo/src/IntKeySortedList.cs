/*
 * Maps int keys to objects using two parallel arrays sorted by key, with indexOfCurrentContent
 * counting the used slots. Lookups binary-search the used range and treat a negative result as the
 * complement of the insertion point. Insert and RemoveAt shift the tail to keep keys in order, and
 * capacity doubles on demand. Index-based accessors address the sorted position, not the key.
 */
using System;

[System.Diagnostics.DebuggerStepThrough()]
internal sealed class IntKeySortedList
{
    /// <summary>
    /// Keys in ascending order with no duplicates; slot i pairs with dataValue[i].
    /// </summary>
    int[] dataPosition;
    object[] dataValue;
    /// <summary>
    /// Number of used slots, which is also the next free index.
    /// </summary>
    int indexOfCurrentContent;
    public IntKeySortedList()
    {
        this.dataPosition = new int[16];
        this.dataValue = new object[16];
    }
    /// <summary>
    /// A capacity of 0 is allowed; the first insert then grows the arrays to 16.
    /// </summary>
    public IntKeySortedList(int capacity)
    {
        if (capacity < 0)
        {
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580483725));
        }

        this.dataPosition = new int[capacity];
        this.dataValue = new object[capacity];
    }
    /// <summary>
    /// Throws on a key that is already present; otherwise inserts where the search points. Example:
    /// with keys 3 and 7, Add(5) gets ~index 1, so 7 shifts right.
    /// </summary>
    public void Add(int position, object value)
    {
        int index = ArrayUtil2.BinarySearch(this.dataPosition, 0, this.indexOfCurrentContent, position);
        if (index >= 0)
        {
            throw new ArgumentException(StringDecoder2.GetString(1580483718));
        }

        this.Insert(~index, position, value);
    }
    public int GetCapacity()
    {
        return this.dataPosition.Length;
    }
    /// <summary>
    /// Throws if the value is smaller than the count, and 0 resets to 16 slots rather than empty
    /// arrays. Only the used range is copied.
    /// </summary>
    public void SetCapacity(int value)
    {
        if (value != this.dataPosition.Length)
        {
            if (value < this.indexOfCurrentContent)
            {
                throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580483734));
            }

            if (value > 0)
            {
                int[] newPosition = new int[value];
                object[] newValue = new object[value];
                if (this.indexOfCurrentContent > 0)
                {
                    Array.Copy(this.dataPosition, 0, newPosition, 0, this.indexOfCurrentContent);
                    Array.Copy(this.dataValue, 0, newValue, 0, this.indexOfCurrentContent);
                }

                this.dataPosition = newPosition;
                this.dataValue = newValue;
            }
            else
            {
                this.dataPosition = new int[16];
                this.dataValue = new object[16];
            }
        }
    }
    public int Count()
    {
        return this.indexOfCurrentContent;
    }
    public void Clear()
    {
        this.indexOfCurrentContent = 0;
        this.dataPosition = new int[16];
        this.dataValue = new object[16];
    }
    /// <summary>
    /// Returns an empty list with the same capacity; no entries are copied.
    /// </summary>
    public IntKeySortedList Clone()
    {
        return new IntKeySortedList(this.dataPosition.Length);
    }
    public bool ContainsKey(int position)
    {
        return this.IndexOfKey(position) >= 0;
    }
    public bool HasKey(int position)
    {
        return this.IndexOfKey(position) >= 0;
    }
    public bool ContainsValue(object value)
    {
        return this.IndexOfValue(value) >= 0;
    }
    /// <summary>
    /// Doubles the capacity, or uses 16 when the arrays are empty, but never less than min. For
    /// example, 16 full slots grow to 32.
    /// </summary>
    private void EnsureCapacity(int min)
    {
        int len = dataPosition.Length == 0 ? 16 : dataPosition.Length * 2;
        if (len < min)
        {
            len = min;
        }

        this.SetCapacity(len);
    }
    public object GetValueAt(int position)
    {
        if (position < 0 || position >= this.indexOfCurrentContent)
        {
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580483755));
        }

        return this.dataValue[position];
    }
    public int GetKeyAt(int position)
    {
        if (position < 0 || position >= this.indexOfCurrentContent)
        {
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580483772));
        }

        return this.dataPosition[position];
    }
    [System.Runtime.CompilerServices.IndexerName("Item")]
    public object this[int position]
    {
        // Returns null for a missing key, so a stored null looks the same as a missing key.
        get
        {
            int i = this.IndexOfKey(position);
            if (i < 0)
            {
                return null; 
            }

            return this.dataValue[i];
        }

        // Unlike Add, an existing key has its value overwritten instead of throwing.
        set
        {
            int i = ArrayUtil2.BinarySearch(this.dataPosition, 0, this.indexOfCurrentContent, position);
            if (i >= 0)
            {
                this.dataValue[i] = value;
                return;
            }

            this.Insert(~i, position, value);
        }
    }
    public int IndexOfKey(int position)
    {
        int i = ArrayUtil2.BinarySearch(this.dataPosition, 0, this.indexOfCurrentContent, position);
        if (i < 0)
        {
            return -1;
        }

        return i;
    }
    /// <summary>
    /// Array.IndexOf compares with Equals over the used slots only; the result is a sorted
    /// position.
    /// </summary>
    public int IndexOfValue(object value)
    {
        return Array.IndexOf(this.dataValue, value, 0, this.indexOfCurrentContent);
    }
    /// <summary>
    /// Grows first when full, so the shift below has a free slot at the end.
    /// </summary>
    private void Insert(int index, int seat, object value)
    {
        if (indexOfCurrentContent == dataPosition.Length)
        {
            EnsureCapacity(indexOfCurrentContent + 1);
        }

        if (index < indexOfCurrentContent)
        {
            ShiftRight(index);
        }

        dataPosition[index] = seat;
        dataValue[index] = value;
        indexOfCurrentContent++;
    }
    /// <summary>
    /// Copies from the end downward, so no entry is overwritten before it moves.
    /// </summary>
    private void ShiftRight(int index)
    {
        for (int i = this.indexOfCurrentContent; i > index; --i)
        {
            dataPosition[i] = dataPosition[i - 1];
            dataValue[i] = dataValue[i - 1];
        }
    }
    private void ShiftLeft(int r)
    {
        for (int i = r; i < this.indexOfCurrentContent; i++)
        {
            dataPosition[i] = dataPosition[i + 1];
            dataValue[i] = dataValue[i + 1];
        }
    }
    /// <summary>
    /// The count drops before shifting, so ShiftLeft reads at most the old last slot. The vacated
    /// slot is then cleared to release its reference.
    /// </summary>
    public void RemoveAt(int index)
    {
        if (index < 0 || index >= this.indexOfCurrentContent)
        {
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580483761));
        }

        this.indexOfCurrentContent--;
        if (index < this.indexOfCurrentContent)
        {
            this.ShiftLeft(index);
        }

        this.dataPosition[this.indexOfCurrentContent] = 0;
        this.dataValue[this.indexOfCurrentContent] = null;
    }
    /// <summary>
    /// A missing key is ignored.
    /// </summary>
    public void Remove(int position)
    {
        int i = this.IndexOfKey(position);
        if (i >= 0)
        {
            this.RemoveAt(i);
        }
    }
    public void SetValueAt(int position, object value)
    {
        if (position < 0 || position >= this.indexOfCurrentContent)
        {
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580484426));
        }

        this.dataValue[position] = value;
    }
    /// <summary>
    /// On an empty list this leaves 16 slots, because SetCapacity treats 0 as a reset.
    /// </summary>
    public void TrimToSize()
    {
        this.SetCapacity(this.indexOfCurrentContent);
    }
}
