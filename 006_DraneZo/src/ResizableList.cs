/*
 * Keeps items in a backing array plus a count, where only the first count slots are live and later
 * slots hold default values. The array stays null while capacity is zero and is created on first
 * growth. The enumerator, views and GetInternals use the backing array and count from the moment
 * they are taken, so a later resize gives the list a new array they do not see.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed partial class ResizableList<T> : IIndexedList<T>, IItemCounter<T>, IEnumerable<T>, IEnumerable
{
    private T[] m_items;

    private int m_count;

    public ResizableList(int capacity)
    {
        if (capacity < 0)
        {
            throw new ArgumentOutOfRangeException(StringTable2.GetString2(2121184052), capacity, null);
        }
        // A capacity of zero leaves the array null rather than allocating an empty one;
        // GetCapacity reports that as 0.
        m_items = capacity > 0 ? new T[capacity] : null;
        m_count = 0;
    }

    /// <summary>
    /// Adopts the given array as storage without copying and counts every slot as live, so the list
    /// starts full.
    /// </summary>
    internal ResizableList(T[] items)
    {
        m_items = items;
        m_count = items.Length;
    }

    public int GetCapacity()
    {
        if (m_items == null)
        {
            return 0;
        }
        return m_items.Length;
    }

    public void SetCapacity(int capacity)
    {
        if (capacity < m_count)
        {
            throw new ArgumentOutOfRangeException(StringTable2.GetString2(2121184063), capacity, null);
        }
        // Equal capacity is a no-op. Zero is allowed only when the list is empty, and it drops the
        // array to null. Any other size copies the live items into a new array of exactly that
        // length.
        if (capacity == (m_items != null ? m_items.Length : 0))
        {
            return;
        }
        if (capacity > 0)
        {
            T[] items = new T[capacity];
            if (m_count > 0)
            {
                Array.Copy(m_items, 0, items, 0, m_count);
            }
            m_items = items;
            return;
        }
        m_items = null;
    }

    public int Count
    {
        get
        {
            return m_count;
        }
    }

    public void AddRange<TSource>(ResizableList<TSource> other) where TSource : T
    {
        int count = other.Count;
        if (count == 0)
        {
            return;
        }
        int start = m_count;
        int newCount = start + count;
        // Grows to the exact size needed, with a minimum of four: 3 items in 4 slots plus 2 more
        // resizes to 5, not 8.
        if (GetCapacity() < newCount)
        {
            Array.Resize(ref m_items, Math.Max(newCount, 4));
        }
        Array.Copy(other.m_items, 0, m_items, start, count);
        m_count = newCount;
    }

    public void Add(T item)
    {
        int capacity = GetCapacity();
        // When full, capacity doubles with a floor of four, so 0 becomes 4 and 4 becomes 8.
        // Array.Resize on a null array allocates a new one, which covers the first Add.
        if (m_count == capacity)
        {
            Array.Resize(ref m_items, Math.Max(capacity * 2, 4));
        }
        if (m_items != null)
        {
            m_items[m_count] = item;
        }
        m_count++;
    }

    public void Clear()
    {
        if (m_count > 0)
        {
            // Clears only the live slots, so the list holds no references to removed items;
            // capacity is kept.
            Array.Clear(m_items, 0, m_count);
            m_count = 0;
        }
    }

    public void RemoveAt(int index)
    {
        if (index < 0 || index >= m_count)
        {
            throw new ArgumentOutOfRangeException(StringTable2.GetString2(2121184042), index, null);
        }
        // With 5 items, removing index 1 clears that slot and drops the count to 4. Items 2 to 4
        // then shift down to 1 to 3 (Count - index = 3 of them), and the duplicated slot 4 is
        // cleared.
        if (m_items != null)
        {
            m_items[index] = default(T);
            m_count--;
            if (index < m_count)
            {
                Array.Copy(m_items, index + 1, m_items, index, Count - index);
                m_items[m_count] = default(T);
            }
        }
    }

    public void Append(T item)
    {
        Add(item);
    }

    public T Pop()
    {
        int index = m_count - 1;
        T item = this[index];
        RemoveAt(index);
        return item;
    }

    /// <summary>
    /// Hands out the backing array itself, which may be null or longer than count; only indexes
    /// below count are live.
    /// </summary>
    public void GetInternals(out T[] items, out int count)
    {
        items = m_items;
        count = m_count;
    }

    public ArrayView<T> AsArraySegment()
    {
        return new ArrayView<T>(m_items, 0, m_count);
    }

    public ReadOnlyArrayView<T> AsReadOnlyList()
    {
        return new ReadOnlyArrayView<T>(m_items, 0, m_count);
    }

    public T[] ToArray()
    {
        if (m_count == 0)
        {
            return new T[0];
        }
        T[] result = new T[m_count];
        Array.Copy(m_items, 0, result, 0, m_count);
        return result;
    }

    /// <summary>
    /// Returning the struct directly lets foreach avoid boxing; the interface versions below box
    /// it.
    /// </summary>
    public ItemEnumerator GetEnumerator()
    {
        return new ItemEnumerator(m_items, m_count);
    }

    IEnumerator<T> IEnumerable<T>.GetEnumerator()
    {
        return GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    internal struct ItemEnumerator : IEnumerator<T>, IDisposable, IEnumerator
    {
        private readonly T[] m_items;

        private readonly int m_count;

        private int m_index;

        private T m_current;

        /// <summary>
        /// Index 0 means before the first item and count + 1 means finished; the non-generic
        /// Current throws in both states.
        /// </summary>
        internal ItemEnumerator(T[] items, int count)
        {
            m_index = 0;
            m_items = items;
            m_count = count;
            m_current = default(T);
        }

        public void Dispose()
        {
        }

        public bool MoveNext()
        {
            if (m_index < m_count)
            {
                m_current = m_items[m_index];
                m_index++;
                return true;
            }
            return MoveToEnd();
        }

        private bool MoveToEnd()
        {
            m_index = m_count + 1;
            m_current = default(T);
            return false;
        }

        public void Reset()
        {
            m_index = 0;
            m_current = default(T);
        }

        /// <summary>
        /// This Current returns default(T) before the first MoveNext and after the end, instead of
        /// throwing.
        /// </summary>
        public T Current
        {
            get
            {
                return m_current;
            }
        }

        object IEnumerator.Current
        {
            get
            {
                if (m_index == 0 || m_index == m_count + 1)
                {
                    throw new InvalidOperationException();
                }
                return Current;
            }
        }
    }
}
