/*
 * Provides a last-in, first-out stack of references on a growable array. Items and Count are
 * internal fields that callers can read directly. Push doubles the array when it is full. Pop
 * throws on an empty stack, and Clear only resets Count. Enumeration runs from the top of the
 * stack down to the bottom, so items come out in pop order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class ObjectStack<T> : IEnumerable<T> where T : class
{
    /// <summary>
    /// Slots at Count and above can still hold old references, because neither Pop nor Clear
    /// overwrites them.
    /// </summary>
    internal T[] Items;
    /// <summary>
    /// Number of live items. The top item is at Items[Count - 1].
    /// </summary>
    internal int Count;

    public ObjectStack(int capacity = 2)
    {
        Items = new T[capacity];
        Count = 0;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public T Peek()
    {
        // With Count at 0 this indexes -1, which throws IndexOutOfRangeException.
        return Items[Count - 1];
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public T PeekAt(int depth)
    {
        // Depth 0 is the top item. For example, with Count 5 and depth 2 the index is 5 - 1 - 2 =
        // 2.
        int index = Count - 1 - depth;
        return Items[index];
    }

    internal T this[int index]
    {
        // Indexes from the bottom, so index 0 is the first item pushed. Only the array bounds are
        // checked, not Count.
        get { return Items[index]; }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool TryPeek(out T item)
    {
        if (Count > 0)
        {
            item = Items[Count - 1];
            return true;
        }
        item = default(T);
        return false;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public T Pop()
    {
        if (Count == 0)
        {
            ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579495694), null);
        }
        // Count is decremented before the read, so the returned item is the old top item and its
        // slot is left as it was.
        Count--;
        return Items[Count];
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Push(T item)
    {
        // The array grows only when every slot is used.
        if (Count == Items.Length)
        {
            EnsureCapacity(Count + 1);
        }
        T[] items = Items;
        int index = Count;
        Count = index + 1;
        items[index] = item;
    }

    private void EnsureCapacity(int min)
    {
        T[] items = Items;
        if (items.Length < min)
        {
            // Capacity doubles, for example 2 to 4 to 8. A zero-length array, such as one from a
            // constructor capacity of 0, jumps to 2.
            int newCapacity = items.Length == 0 ? 2 : items.Length * 2;
            // Covers the case where doubling alone would not reach the requested minimum.
            if (newCapacity < min)
            {
                newCapacity = min;
            }
            SetCapacity(newCapacity);
        }
    }

    private void SetCapacity(int capacity)
    {
        if (capacity != Items.Length)
        {
            if (capacity > 0)
            {
                T[] newItems = new T[capacity];
                if (Count > 0)
                {
                    // Only the live items are copied into the new array, and any stale slots
                    // beyond Count are dropped.
                    Array.Copy(Items, 0, newItems, 0, Count);
                }
                Items = newItems;
                return;
            }
            Items = Array.Empty<T>();
        }
    }

    public void Clear()
    {
        Count = 0;
    }

    public Enumerator2 CreateEnumerator()
    {
        return new Enumerator2(this);
    }

    IEnumerator<T> IEnumerable<T>.GetEnumerator()
    {
        return CreateEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return CreateEnumerator();
    }

    internal struct Enumerator2 : IEnumerator<T>
    {
        private readonly ObjectStack<T> stack;
        private int index;
        private T current;

        internal Enumerator2(ObjectStack<T> stack)
        {
            this.stack = stack;
            // Index -2 means iteration has not started and -1 means it has finished. Any value of
            // 0 or more is the position of the current item.
            index = -2;
            current = default(T);
        }

        public void Dispose()
        {
            index = -1;
        }

        public bool MoveNext()
        {
            if (index == -2)
            {
                // The first MoveNext starts at the top item. An empty stack gives -1, so it
                // returns false and later calls hit the finished check.
                index = stack.Count - 1;
                bool started = index >= 0;
                if (started)
                {
                    current = stack.Items[index];
                }
                return started;
            }
            if (index == -1)
            {
                return false;
            }
            // Steps toward the bottom of the stack. For example, with Count 2 the calls visit
            // index 1, then 0, and the third call reaches -1 and returns false.
            index = index - 1;
            bool hasNext = index >= 0;
            if (hasNext)
            {
                current = stack.Items[index];
                return hasNext;
            }
            current = default(T);
            return hasNext;
        }

        public T Current
        {
            get { return current; }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        void IEnumerator.Reset()
        {
            // Returns the enumerator to the not-started state, so the next MoveNext reads Count
            // again.
            index = -2;
            current = default(T);
        }
    }
}
