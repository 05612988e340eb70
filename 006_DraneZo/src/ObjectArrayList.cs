/*
 * Provides an array-backed list of objects that also works as a stack whose top is the last
 * element. Size counts the slots in use, and Items holds them with spare capacity after Size.
 * Mutating calls increment ModCount and ask EnsureSize for room before growing. Removals shift
 * later items left and null out the freed slot, so nothing past Size keeps a reference. The nested
 * enumerator reads Items and Size directly, so it sees changes made during iteration.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal partial class ObjectArrayList
{
    /// <summary>
    /// Number of live elements. Slots from Size up to Items.Length are always null or unused.
    /// </summary>
    protected internal int Size;
    protected internal int Reserved;
    [NonSerialized]
    protected internal int ModCount = 0;
    protected internal object[] Items = new object[0];

    public ObjectArrayList()
    {
    }

    protected ObjectArrayList(int capacity, int reserved)
    {
        if (capacity < 0)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581220810) + capacity.ToString());
        }
        Items = new object[capacity];
        Reserved = reserved;
    }

    public virtual object Append(object item)
    {
        AddItem(item);
        return item;
    }

    /// <summary>
    /// Peek runs before RemoveAt, so an empty list throws from Peek and nothing is removed.
    /// </summary>
    public virtual object Pop()
    {
        int count = GetCount();
        object top = Peek();
        RemoveAt(count - 1);
        return top;
    }

    public virtual object Peek()
    {
        int count = GetCount();
        if (count == 0)
        {
            throw new IndexOutOfRangeException(StringDecoder2.GetString(1581220845));
        }
        return ElementAt(count - 1);
    }

    public virtual bool IsEmpty()
    {
        return GetCount() == 0;
    }

    /// <summary>
    /// Gives a position counted from the top, where 1 means the top. For example, with [a, b, c], c
    /// gives 3-2=1 and a gives 3-0=3. An absent item gives -1.
    /// </summary>
    public virtual int StackDepthOf(object item)
    {
        int index = LastIndexOf(item);
        if (index >= 0)
        {
            return GetCount() - index;
        }
        return -1;
    }

    public virtual void CopyItemsTo(object[] target)
    {
        // Copies only the live elements; the target array must hold at least Size slots.
        Array.Copy(Items, 0, target, 0, Size);
    }

    public virtual void EnsureCapacity(int capacity)
    {
        ModCount++;
        EnsureSize(capacity);
    }

    public virtual int GetCount()
    {
        return Size;
    }

    /// <summary>
    /// Growing leaves the new slots as the array holds them. Shrinking nulls the dropped slots:
    /// with Size 5 and count 2, slots 2 to 4 are cleared before Size becomes 2.
    /// </summary>
    public virtual void SetCount(int count)
    {
        ModCount++;
        if (count > Size)
        {
            EnsureSize(count);
        }
        else
        {
            for (int i = count; i < Size; i++)
            {
                Items[i] = null;
            }
        }
        Size = count;
    }

    public virtual int GetCapacity()
    {
        return Items.Length;
    }

    public virtual IEnumerator<object> GetEnumerator()
    {
        return new ArrayEnumerator<object>(this);
    }

    public virtual bool Contains(object item)
    {
        return IndexOf(item, 0) >= 0;
    }

    public virtual int IndexOf(object item)
    {
        return IndexOf(item, 0);
    }

    public virtual int IndexOf(object item, int start)
    {
        // A null item is matched by reference to a null slot; any other item is compared by its
        // own Equals against each slot. A start at or beyond Size returns -1.
        if (item == null)
        {
            for (int i = start; i < Size; i++)
            {
                if (Items[i] == null)
                {
                    return i;
                }
            }
        }
        else
        {
            for (int i = start; i < Size; i++)
            {
                if (item.Equals(Items[i]))
                {
                    return i;
                }
            }
        }
        return -1;
    }

    public virtual int LastIndexOf(object item)
    {
        // On an empty list the start is -1, so the loop body never runs and -1 is returned without
        // an exception.
        return LastIndexOf(item, Size - 1);
    }

    public virtual int LastIndexOf(object item, int start)
    {
        // The backwards search holds a lock on the list; no other method here takes that lock.
        lock (this)
        {
            if (start >= Size)
            {
                throw new IndexOutOfRangeException(start.ToString() + StringDecoder2.GetString(1581220859) + Size.ToString());
            }
            if (item == null)
            {
                for (int i = start; i >= 0; i--)
                {
                    if (Items[i] == null)
                    {
                        return i;
                    }
                }
            }
            else
            {
                for (int i = start; i >= 0; i--)
                {
                    if (item.Equals(Items[i]))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }
    }

    public virtual object ElementAt(int index)
    {
        // Only the upper bound is checked; a negative index reaches the array access and fails
        // there.
        if (index >= Size)
        {
            throw new IndexOutOfRangeException(index.ToString() + StringDecoder2.GetString(1581220859) + Size.ToString());
        }
        return Items[index];
    }

    public virtual object First()
    {
        if (Size == 0)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1581220748));
        }
        return Items[0];
    }

    public virtual object Last()
    {
        if (Size == 0)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1581220748));
        }
        return Items[Size - 1];
    }

    public virtual void SetAt(object item, int index)
    {
        if (index >= Size)
        {
            throw new IndexOutOfRangeException(index.ToString() + StringDecoder2.GetString(1581220859) + Size.ToString());
        }
        Items[index] = item;
    }

    public virtual void RemoveAt(int index)
    {
        ModCount++;
        if (index >= Size)
        {
            throw new IndexOutOfRangeException(index.ToString() + StringDecoder2.GetString(1581220859) + Size.ToString());
        }
        if (index < 0)
        {
            throw new IndexOutOfRangeException(index.ToString());
        }
        // Shifts later items left by one. For example, with Size 5 and index 1, three items move
        // from slots 2 to 4 into slots 1 to 3, then slot 4 is nulled.
        int moved = Size - index - 1;
        if (moved > 0)
        {
            Array.Copy(Items, index + 1, Items, index, moved);
        }
        Size--;
        Items[Size] = null;
    }

    public virtual void InsertAt(object item, int index)
    {
        ModCount++;
        // An index equal to Size is allowed and appends at the end.
        if (index > Size)
        {
            throw new IndexOutOfRangeException(index.ToString() + StringDecoder2.GetString(1580380371) + Size.ToString());
        }
        EnsureSize(Size + 1);
        // Shifts the tail right by one after room is ensured. This must happen before the slot is
        // written, or the old element at that index would be overwritten.
        Array.Copy(Items, index, Items, index + 1, Size - index);
        Items[index] = item;
        Size++;
    }

    public virtual void AddItem(object item)
    {
        ModCount++;
        EnsureSize(Size + 1);
        Items[Size++] = item;
    }

    public virtual bool RemoveItem(object item)
    {
        ModCount++;
        int index = IndexOf(item);
        if (index >= 0)
        {
            RemoveAt(index);
            return true;
        }
        return false;
    }

    public virtual void Clear()
    {
        ModCount++;
        for (int i = 0; i < Size; i++)
        {
            Items[i] = null;
        }
        Size = 0;
    }

    public virtual object GetItem(int index)
    {
        if (index >= Size)
        {
            throw new IndexOutOfRangeException(index.ToString());
        }
        return Items[index];
    }

    /// <summary>
    /// Returns the element that was displaced; the list length does not change.
    /// </summary>
    public virtual object Replace(int index, object item)
    {
        if (index >= Size)
        {
            throw new IndexOutOfRangeException(index.ToString());
        }
        object previous = Items[index];
        Items[index] = item;
        return previous;
    }

    /// <summary>
    /// Behaves like AddItem and always returns true.
    /// </summary>
    public virtual bool AddItemChecked(object item)
    {
        ModCount++;
        EnsureSize(Size + 1);
        Items[Size++] = item;
        return true;
    }

    public virtual bool Remove(object item)
    {
        return RemoveItem(item);
    }

    public virtual void Insert(int index, object item)
    {
        InsertAt(item, index);
    }

    /// <summary>
    /// Like RemoveAt, but it returns the removed element and has no separate check for negative
    /// indexes.
    /// </summary>
    public virtual object TakeAt(int index)
    {
        ModCount++;
        if (index >= Size)
        {
            throw new IndexOutOfRangeException(index.ToString());
        }
        object removed = Items[index];
        int moved = Size - index - 1;
        if (moved > 0)
        {
            Array.Copy(Items, index + 1, Items, index, moved);
        }
        Size--;
        Items[Size] = null;
        return removed;
    }

    public virtual void ResetList()
    {
        Clear();
    }

    public virtual bool InsertRange(int index, ICollection<object> items)
    {
        ModCount++;
        if (index < 0 || index > Size)
        {
            throw new IndexOutOfRangeException(index.ToString());
        }
        // The incoming items are copied into an array before anything shifts. For example, with
        // Size 3, index 1 and two items, slots 1 and 2 move to 3 and 4, the new items fill 1 and
        // 2, and Size becomes 5.
        object[] added = new object[items.Count];
        items.CopyTo(added, 0);
        int count = added.Length;
        EnsureSize(Size + count);
        int moved = Size - index;
        if (moved > 0)
        {
            Array.Copy(Items, index, Items, index + count, moved);
        }
        Array.Copy(added, 0, Items, index, count);
        Size += count;
        // Returns false only when the collection was empty.
        return count != 0;
    }

    /// <summary>
    /// Equality and hashing stay with object, so two lists are equal only when they are the same
    /// instance.
    /// </summary>
    public override bool Equals(object obj)
    {
        return base.Equals(obj);
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    public override string ToString()
    {
        return base.ToString();
    }

    /// <summary>
    /// Removes the half-open range from..to. For example, with Size 6, from 1 and to 3, slots 3 to
    /// 5 move to 1 to 3, newSize is 4, and slots 5 and 4 are nulled.
    /// </summary>
    protected internal virtual void RemoveRange(int from, int to)
    {
        ModCount++;
        int moved = Size - to;
        Array.Copy(Items, to, Items, from, moved);
        int newSize = Size - (to - from);
        while (Size != newSize)
        {
            Size--;
            Items[Size] = null;
        }
    }

    internal static class ArrayHelpers
    {
        /// <summary>
        /// Copies all of source, so length must be at least source.Length.
        /// </summary>
        internal static T[] Resize<T>(T[] source, int length)
        {
            T[] result = new T[length];
            Array.Copy(source, result, source.Length);
            return result;
        }

        /// <summary>
        /// Copies the half-open range from..to into a new array of length to - from.
        /// </summary>
        internal static T[] CopyRange<T>(T[] source, int from, int to)
        {
            int length = to - from;
            T[] result = new T[length];
            Array.Copy(source, from, result, 0, length);
            return result;
        }

        internal static void Fill<T>(T[] array, T value)
        {
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = value;
            }
        }

        internal static void Fill<T>(T[] array, int from, int to, T value)
        {
            for (int i = from; i < to; i++)
            {
                array[i] = value;
            }
        }
    }

    private sealed class ArrayEnumerator<T> : IEnumerator<T>, IEnumerator, IDisposable
    {
        private readonly ObjectArrayList list;
        /// <summary>
        /// Position is one past the index of the current element, so 0 means before the first
        /// element.
        /// </summary>
        internal int Position;

        public ArrayEnumerator(ObjectArrayList list)
        {
            this.list = list;
            Position = 0;
        }

        public void Dispose()
        {
        }

        public bool MoveNext()
        {
            // The post-increment advances Position even when the check fails, so after the last
            // element Position ends at Size + 1 and Current throws.
            return Position++ < list.Size;
        }

        public void Reset()
        {
            Position = 0;
        }

        public T Current
        {
            get
            {
                // Valid only when Position is between 1 and Size; it returns Items[Position - 1].
                if (Position > 0 && Position <= list.Size)
                {
                    return (T)list.Items[Position - 1];
                }
                throw new IndexOutOfRangeException(StringDecoder2.GetString(1581220643));
            }
        }

        object IEnumerator.Current
        {
            get
            {
                return Current;
            }
        }
    }
}
