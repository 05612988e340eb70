/*
 * Resolves array types: when the requested type is an array, it gathers element values into a
 * private growable list through CollectionFactory.aeif and then copies them into a new array of
 * the exact element type. The nested ObjectList is a minimal IList that supports Add, Clear,
 * indexing, copying and enumeration; its search, insert and remove members throw
 * NotSupportedException. Its enumerator is a hand-written state machine that walks the list's
 * backing buffer up to Count and cannot be reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class ArrayConverter : ITypeResolver2
{
    bool ITypeResolver2.TryResolve(IStyleSource source, System.Type type,
        System.Func<IStyleSource, System.Type, object> factory, out object result)
    {
        if (!type.IsArray)
        {
            // Non-array types are declined, but the out parameter must still be assigned; here it
            // gets a boxed false rather than null, so callers should test the return value before
            // reading result.
            result = false;
            return false;
        }

        System.Type elementType = type.GetElementType();
        ObjectList items = new ObjectList();
        bool flag = true;
        // The list is filled through the IList interface, so the filler can only use Add, Clear,
        // indexing and enumeration; the other IList members throw.
        CollectionFactory.aeif(elementType, source, factory, items, flag);
        // The length is the number of items actually added, not the buffer capacity; for example,
        // 3 items in a 10-slot buffer give a 3-element array.
        System.Array array = System.Array.CreateInstance(elementType, items.Count);
        // Only Count entries are copied, and Array.Copy throws InvalidCastException if a collected
        // value cannot be stored in the element type.
        items.CopyTo(array, 0);
        result = array;
        bool resolved = true;
        return resolved;
    }

    private sealed class ObjectList : System.Collections.IList,
        System.Collections.ICollection,
        System.Collections.IEnumerable
    {
        /// <summary>
        /// Backing buffer whose length is the capacity; only the first count slots hold added
        /// values.
        /// </summary>
        private object[] items;

        private int count;

        public ObjectList()
        {
            // Clear doubles as initialization, so a new list starts with a 10-slot buffer and a
            // count of zero.
            Clear();
        }

        public int Add(object value)
        {
            // Capacity doubles when the buffer is full: the 11th Add grows 10 slots to 20, and the
            // 21st grows them to 40.
            if (Count == items.Length)
            {
                System.Array.Resize(ref items, items.Length * 2);
            }

            items[Count] = value;
            int position = Count;
            SetCount(position + 1);
            // Returns the index at which the value was stored, as IList.Add requires.
            return position;
        }

        public void Clear()
        {
            // Clear allocates a fresh buffer instead of nulling slots, so references held by the
            // old buffer go with it.
            items = new object[10];
            SetCount(0);
        }

        bool System.Collections.IList.Contains(object value)
        {
            throw new System.NotSupportedException();
        }

        int System.Collections.IList.IndexOf(object value)
        {
            throw new System.NotSupportedException();
        }

        void System.Collections.IList.Insert(int index,
            object value)
        {
            throw new System.NotSupportedException();
        }

        void System.Collections.IList.Remove(object value)
        {
            throw new System.NotSupportedException();
        }

        void System.Collections.IList.RemoveAt(int index)
        {
            throw new System.NotSupportedException();
        }

        public bool IsFixedSize
        {
            get { return false; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// The indexer is bounded by the buffer length, not by Count: indices between Count and the
        /// capacity read or write unused slots, and only indices past the buffer throw
        /// IndexOutOfRangeException.
        /// </summary>
        public object this[int index]
        {
            get
            {
                ObjectList self = this;
                object result = self.items[index];
                return result;
            }
            set
            {
                ObjectList self = this;
                self.items[index] = value;
            }
        }

        public void CopyTo(System.Array array, int index)
        {
            // Copies only the first Count elements; the target must have room for Count elements
            // starting at index.
            System.Array.Copy(items, 0, array, index, Count);
        }

        public int Count
        {
            get
            {
                ObjectList self = this;
                int result = self.count;
                return result;
            }
        }

        private void SetCount(int value)
        {
            count = value;
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// Returns the current buffer, which Add replaces on growth and Clear replaces outright, so
        /// the object returned differs across those calls.
        /// </summary>
        public object SyncRoot
        {
            get
            {
                ObjectList self = this;
                object result = self.items;
                return result;
            }
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            // State 0 means the enumerator has not started; each call creates an independent
            // enumerator over the same list.
            ObjectListEnumerator enumerator = new ObjectListEnumerator(0);
            ObjectListEnumerator target = enumerator;
            ObjectList self = this;
            target.Owner = self;

            return enumerator;
        }

        internal sealed class ObjectListEnumerator : System.Collections.Generic.IEnumerator<
            object>,
            System.Collections.IEnumerator, System.IDisposable
        {
            /// <summary>
            /// Holds 0 before the first MoveNext, 1 after an item has been yielded, -1 while
            /// advancing or once finished, and -2 after Dispose.
            /// </summary>
            private int state;

            private object current;

            public ObjectList Owner;

            private int position;

            [System.Diagnostics.DebuggerHidden]
            public ObjectListEnumerator(int initialState)
            {
                state = initialState;
            }

            [System.Diagnostics.DebuggerHidden]
            void System.IDisposable.Dispose()
            {
                state = -2;
            }

            bool System.Collections.IEnumerator.MoveNext()
            {
                // State 0 starts at position 0 and state 1 advances one past the last yielded
                // item; a finished or disposed enumerator returns false without touching position.
                if (state == 0)
                {
                    state = -1;
                    position = 0;
                }
                else if (state == 1)
                {
                    state = -1;
                    int next = position + 1;
                    position = next;
                }
                else
                {
                    return false;
                }

                // Count is read on every step, so items added during enumeration are still
                // visited; an empty list ends on the first call and leaves the state at -1.
                if (position >= Owner.Count)
                {
                    return false;
                }

                current = Owner.items[position];
                // The state returns to 1 only after a successful read, so once the end is reached
                // it stays at -1 and later calls keep returning false.
                state = 1;
                return true;
            }

            object System.Collections
                .Generic.IEnumerator<object>.Current
            {
                [System.Diagnostics.DebuggerHidden]
                get
                {
                    ObjectListEnumerator self = this;
                    object result = self.current;
                    return result;
                }
            }

            [System.Diagnostics.DebuggerHidden]
            void System.Collections.IEnumerator.Reset()
            {
                // To restart an enumeration, call GetEnumerator again.
                throw new System.NotSupportedException();
            }

            object System.Collections.IEnumerator.Current
            {
                [System.Diagnostics.DebuggerHidden]
                get
                {
                    ObjectListEnumerator self = this;
                    object result = self.current;
                    return result;
                }
            }
        }
    }
}
