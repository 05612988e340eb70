/*
 * A last-in, first-out collection of T0 kept in a growable array whose live elements sit in
 * items[0..size-1], with the top at items[size-1]. Push, Pop, Clear and a shrinking TrimExcess
 * increase a version counter. The struct enumerator records that counter and throws from MoveNext
 * once it differs, so changing the stack during enumeration fails. Enumeration, both CopyTo
 * overloads and ToArray give elements top first, which reverses the storage order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

internal sealed class SimpleStack<T0> : IEnumerable<T0>, IEnumerable, ICollection
{
    /// <summary>
    /// Walks the owner's array from the top index down. In index, -2 means not started and -1 means
    /// finished or disposed; any value from 0 up is the slot holding currentItem.
    /// </summary>
    public struct StackEnumerator : IEnumerator<T0>, IDisposable, IEnumerator
    {
        internal StackEnumerator(SimpleStack<T0> stack)
        {
            this.owner = stack;
            // The version is recorded here and compared on every MoveNext and on Reset.
            this.expectedVersion = this.owner.version;
            this.index = -2;
            this.currentItem = default(T0);
        }

        public void Dispose()
        {
            this.index = -1;
        }

        public bool MoveNext()
        {
            // The version check comes first, so a changed stack throws even for an enumerator that
            // has already finished.
            if (this.expectedVersion != this.owner.version)
            {
                throw new InvalidOperationException(StringTable.xlq(-319887227));
            }
            if (this.index == -2)
            {
                // On the first call the walk starts at the top: with size 3, index becomes 2 and
                // items[2] becomes current. With an empty stack, index becomes -1, which also
                // marks the enumerator finished, so later calls return false.
                this.index = this.owner.size - 1;
                bool flag = this.index >= 0;
                if (flag)
                {
                    this.currentItem = this.owner.items[this.index];
                }
                return flag;
            }
            if (this.index == -1)
            {
                return false;
            }
            // Steps down one slot; going from 0 to -1 ends the walk, resets currentItem to default
            // and makes further calls return false.
            bool flag2 = (this.index = this.index - 1) >= 0;
            if (flag2)
            {
                this.currentItem = this.owner.items[this.index];
                return flag2;
            }
            this.currentItem = default(T0);
            return flag2;
        }

        public T0 Current
        {
            get
            {
                // Current is only valid between a successful MoveNext and the end of the walk or
                // Dispose.
                if (this.index == -2)
                {
                    throw new InvalidOperationException();
                }
                if (this.index == -1)
                {
                    throw new InvalidOperationException();
                }
                return this.currentItem;
            }
        }

        Object IEnumerator.Current
        {
            get
            {
                if (this.index == -2)
                {
                    throw new InvalidOperationException();
                }
                if (this.index == -1)
                {
                    throw new InvalidOperationException();
                }
                return this.currentItem;
            }
        }

        void IEnumerator.Reset()
        {
            if (this.expectedVersion != this.owner.version)
            {
                throw new InvalidOperationException();
            }
            // Reset returns to the not-started state but keeps the recorded version, so it still
            // throws if the stack changed after the enumerator was created.
            this.index = -2;
            this.currentItem = default(T0);
        }

        private SimpleStack<T0> owner;
        private int index;
        private int expectedVersion;
        private T0 currentItem;
    }

    public SimpleStack()
    {
        this.items = la<T0>.aagg;
        this.size = 0;
        this.version = 0;
    }
    public SimpleStack(int capacity)
    {
        if (capacity<0)
        {
            throw new ArgumentOutOfRangeException();
        }
        this.items=new T0[capacity];
        this.size=0;
        this.version=0;
    }
    /// <summary>
    /// An ICollection is copied in one block in its own order, so its first element lands at the
    /// bottom and its last on top; other sequences are pushed in enumeration order, which gives the
    /// same layout. For the input {1,2,3}, Peek returns 3.
    /// </summary>
    public SimpleStack(IEnumerable<T0> collection)
    {
        if (collection == null)
        {
            throw new ArgumentNullException();
        }
        ICollection<T0> collection2 = collection as ICollection<T0>;
        if (collection2 != null)
        {
            int count = collection2.Count;
            // The array is sized exactly to count, so the next Push grows it.
            this.items=new T0[count];
            collection2.CopyTo(this.items, 0);
            this.size=count;
            return;
        }
        this.size=0;
        this.items=new T0[4];
        foreach (T0 current in collection)
        {
            this.Push(current);
        }
    }
    public int Count
    {
        get
        {
            return this.size;
        }
    }
    bool ICollection.IsSynchronized
    {
        get
        {
            return false;
        }
    }
    Object ICollection.SyncRoot
    {
        get
        {
            if (this.syncRoot == null)
            {
                // CompareExchange stores the new object only if syncRoot is still null, so racing
                // callers all get the same lock object.
                Interlocked.CompareExchange(ref this.syncRoot, new Object(), null);
            }
            return this.syncRoot;
        }
    }
    public void Clear()
    {
        // Only the used slots are reset, so the array drops its references to the items; the
        // capacity is kept.
        Array.Clear(this.items, 0, this.size);
        this.size=0;
        this.version++;
    }
    public bool Contains(T0 item)
    {
        int num=this.size;
        EqualityComparer<T0> @default = EqualityComparer<T0>.Default;
        // Scans from the top down. A null item matches only null slots, and non-null slots are
        // compared with the default equality comparer.
        while (num-->0)
        {
            if (item == null)
            {
                if (this.items[num] == null)
                {
                    return true;
                }
            }
            else
            {
                if (this.items[num] != null)
                {
                    if (@default.Equals(this.items[num], item))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    public void CopyTo(T0[] array, int arrayIndex)
    {
        if (array == null)
        {
            throw new ArgumentNullException(StringTable.xlq(-319887203));
        }
        // An arrayIndex equal to array.Length is accepted, which only succeeds when the stack is
        // empty.
        if (arrayIndex < 0 || arrayIndex > array.Length)
        {
            throw new ArgumentOutOfRangeException(StringTable.xlq(-319887198), StringTable.xlq(-319887177));
        }
        if (array.Length - arrayIndex < this.size)
        {
            throw new ArgumentException(StringTable.xlq(-319887259));
        }
        // Copies bottom to top and then reverses that range, so array[arrayIndex] receives the top
        // element, matching enumeration order.
        Array.Copy(this.items, 0, array, arrayIndex, this.size);
        Array.Reverse(array, arrayIndex, this.size);
    }
    void ICollection.CopyTo(Array array, int arrayIndex)
    {
        if (array == null)
        {
            throw new ArgumentNullException();
        }
        if (array.Rank != 1)
        {
            throw new ArgumentException();
        }
        if (array.GetLowerBound(0) != 0)
        {
            throw new ArgumentException();
        }
        if (arrayIndex < 0 || arrayIndex > array.Length)
        {
            throw new ArgumentOutOfRangeException();
        }
        if (array.Length - arrayIndex < this.size)
        {
            throw new ArgumentException();
        }
        try
        {
            Array.Copy(this.items, 0, array, arrayIndex, this.size);
            Array.Reverse(array, arrayIndex, this.size);
        }
        catch (ArrayTypeMismatchException)
        {
            // An ArrayTypeMismatchException, raised when the target's element type cannot hold T0,
            // surfaces as ArgumentException.
            throw new ArgumentException();
        }
    }
    public StackEnumerator GetStackEnumerator()
    {
        return new StackEnumerator(this);
    }
    IEnumerator<T0> IEnumerable<T0>.GetEnumerator()
    {
        return new StackEnumerator(this);
    }
    IEnumerator IEnumerable.GetEnumerator()
    {
        return new StackEnumerator(this);
    }
    public void TrimExcess()
    {
        // Shrinks only when less than 90% of the capacity is used. With capacity 10 the threshold
        // is 9, so size 8 shrinks to an array of exactly 8 while size 9 is left alone; only a real
        // shrink changes version.
        int num=(int)((double)this.items.Length * 0.9);
        if (this.size < num)
        {
            T0[] array = new T0[this.size];
            Array.Copy(this.items, 0, array, 0, this.size);
            this.items = array;
            this.version++;
        }
    }
    public T0 Peek()
    {
        if (this.size == 0)
        {
            throw new InvalidOperationException();
        }
        return this.items[this.size - 1];
    }
    public T0 Pop()
    {
        if (this.size == 0)
        {
            throw new InvalidOperationException();
        }
        this.version++;
        T0[] array = this.items;
        int num = this.size - 1;
        int num2 = num;
        this.size = num;
        T0 result = array[num2];
        // The vacated slot is set to default so the array no longer references the popped item.
        this.items[this.size] = default(T0);
        return result;
    }
    public void Push(T0 item)
    {
        // When full, capacity doubles, or becomes 4 from a zero-length array; pushes at capacities
        // 0, 4 and 8 grow it to 4, 8 and 16.
        if (this.size == this.items.Length)
        {
            T0[] array = new T0[(this.items.Length == 0) ? 4 : (2 * this.items.Length)];
            Array.Copy(this.items, 0, array, 0, this.size);
            this.items = array;
        }
        this.items[this.size++] = item;
        this.version++;
    }
    public T0[] ToArray()
    {
        // Fills the result top first: with items [a,b,c] and size 3, array[0] is c and array[2] is
        // a.
        T0[] array=new T0[this.size];
        for (int i=0; i<this.size; i++)
        {
            array[i]=this.items[this.size-i-1];
        }
        return array;
    }

    /// <summary>
    /// Slots at index size and above always hold default values.
    /// </summary>
    private T0[] items;
    private int size;
    private int version;
    /// <summary>
    /// Created on first access to ICollection.SyncRoot.
    /// </summary>
    private Object syncRoot;
}
