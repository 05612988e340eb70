internal partial class ObjectList2 {
    /// <summary>
    /// Incremented by every method that adds, removes, resizes or clears, but not by SetItem or
    /// ReplaceAt; a successful Remove raises it twice, once itself and once in RemoveAt.
    /// </summary>
    [System.NonSerialized]
    protected internal int ModCount;
    /// <summary>
    /// Number of slots in use; removal methods null each slot at or beyond Count so freed entries
    /// hold no references.
    /// </summary>
    protected internal int Count;
    protected internal int GrowthStep;
    /// <summary>
    /// The default constructor starts with an empty array, so the first Add must grow it.
    /// </summary>
    protected internal object[] Items = new object[0];
    public ObjectList2() {
    }
    /// <summary>
    /// Rejects a negative capacity before allocating; zero is allowed and gives an empty array.
    /// </summary>
    protected ObjectList2(int capacity, int growthStep) {
        if (capacity < 0) {
            throw new System.ArgumentException(StringTable2.GetString2(2121782528) + capacity.ToString());
        }
        Items = new object[capacity];
        GrowthStep = growthStep;
    }
    public virtual object AppendReturning(object item) {
        Add(item);
        return item;
    }
    /// <summary>
    /// Peek runs before RemoveAt, so an empty list throws from Peek and nothing is removed.
    /// </summary>
    public virtual object Pop() {
        int count = GetCount();
        object top = Peek();
        RemoveAt(count - 1);
        return top;
    }
    public virtual object Peek() {
        int count = GetCount();
        if (count == 0) {
            throw new System.IndexOutOfRangeException(StringTable2.GetString2(2121782649));
        }
        return GetItem(count - 1);
    }
    public virtual bool IsEmpty() {
        return GetCount() == 0;
    }
    /// <summary>
    /// Counts from the end to the last match: with five items and the last match at index 3 the
    /// result is 2, and a match in the final slot gives 1; an empty list gives -1 because
    /// LastIndexOf starts at -1 and finds nothing.
    /// </summary>
    public virtual int DistanceFromEnd(object item) {
        int index = LastIndexOf(item);
        if (index >= 0) {
            return GetCount() - index;
        }
        return -1;
    }
    /// <summary>
    /// Copies only the Count used slots; target must hold at least Count elements or Array.Copy
    /// throws.
    /// </summary>
    public virtual void CopyTo(object[] target) {
        System.Array.Copy(Items, 0, target, 0, Count);
    }
    public virtual void EnsureCapacity(int capacity) {
        ModCount++;
        Grow(capacity);
    }
    public virtual int GetCount() {
        return Count;
    }
    /// <summary>
    /// Shrinking nulls the dropped slots before Count falls; growing calls Grow first so the array
    /// can hold the new count.
    /// </summary>
    public virtual void SetCount(int count) {
        ModCount++;
        if (count > Count) {
            Grow(count);
        } else {
            for (int index = count; index < Count; index++) {
                Items[index] = null;
            }
        }
        Count = count;
    }
    public virtual int GetCapacity() {
        return Items.Length;
    }
    public virtual System.Collections.Generic.IEnumerator<object> GetEnumerator() {
        return new ObjectList2.ObjectListEnumerator<object>(this);
    }
    public virtual bool Contains(object item) {
        return IndexOf(item, 0) >= 0;
    }
    public virtual int IndexOf(object item) {
        return IndexOf(item, 0);
    }
    /// <summary>
    /// A null item matches only null slots; otherwise the search item's own Equals is called
    /// against each slot from startIndex up to Count.
    /// </summary>
    public virtual int IndexOf(object item, int startIndex) {
        if (item == null) {
            for (int index = startIndex; index < Count; index++) {
                if (Items[index] == null) {
                    return index;
                }
            }
        } else {
            for (int index = startIndex; index < Count; index++) {
                if (item.Equals(Items[index])) {
                    return index;
                }
            }
        }
        return -1;
    }
    public virtual int LastIndexOf(object item) {
        return LastIndexOf(item, Count - 1);
    }
    /// <summary>
    /// The only method here that takes a lock on the list; it scans backwards from startIndex down
    /// to index 0 and throws when startIndex is at or past Count.
    /// </summary>
    public virtual int LastIndexOf(object item, int startIndex) {
        lock (this) {
            if (startIndex >= Count) {
                throw new System.IndexOutOfRangeException(startIndex.ToString() + StringTable2.GetString2(2121782639) + Count.ToString());
            }
            if (item == null) {
                for (int index = startIndex; index >= 0; index--) {
                    if (Items[index] == null) {
                        return index;
                    }
                }
            } else {
                for (int index = startIndex; index >= 0; index--) {
                    if (item.Equals(Items[index])) {
                        return index;
                    }
                }
            }
            return -1;
        }
    }
    /// <summary>
    /// Only the upper bound is checked; a negative index reaches the array and fails with the
    /// array's own IndexOutOfRangeException.
    /// </summary>
    public virtual object GetItem(int index) {
        if (index >= Count) {
            throw new System.IndexOutOfRangeException(index.ToString() + StringTable2.GetString2(2121782639) + Count.ToString());
        }
        return Items[index];
    }
    public virtual object First() {
        if (Count == 0) {
            throw new System.InvalidOperationException(StringTable2.GetString2(2121782618));
        }
        return Items[0];
    }
    public virtual object Last() {
        if (Count == 0) {
            throw new System.InvalidOperationException(StringTable2.GetString2(2121782618));
        }
        return Items[Count - 1];
    }
    public virtual void SetItem(object item, int index) {
        if (index >= Count) {
            throw new System.IndexOutOfRangeException(index.ToString() + StringTable2.GetString2(2121782639) + Count.ToString());
        }
        Items[index] = item;
    }
    /// <summary>
    /// ModCount rises before validation, so even a rejected call changes it. Removing index 1 from
    /// five items moves the three items at 2 to 4 down one place, Count becomes 4 and slot 4 is
    /// nulled.
    /// </summary>
    public virtual void RemoveAt(int index) {
        ModCount++;
        if (index >= Count) {
            throw new System.IndexOutOfRangeException(index.ToString() + StringTable2.GetString2(2121782639) + Count.ToString());
        }
        if (index < 0) {
            throw new System.IndexOutOfRangeException(index.ToString());
        }
        int moved = Count - index - 1;
        if (moved > 0) {
            System.Array.Copy(Items, index + 1, Items, index, moved);
        }
        Count--;
        Items[Count] = null;
    }
    /// <summary>
    /// index equal to Count appends. Grow runs before the shift so the move into index + 1 has
    /// room; inserting at 1 among three items moves items 1 and 2 up to 2 and 3.
    /// </summary>
    public virtual void Insert(object item, int index) {
        ModCount++;
        if (index > Count) {
            throw new System.IndexOutOfRangeException(index.ToString() + StringTable2.GetString2(2121981520) + Count.ToString());
        }
        Grow(Count + 1);
        System.Array.Copy(Items, index, Items, index + 1, Count - index);
        Items[index] = item;
        Count++;
    }
    public virtual void Add(object item) {
        ModCount++;
        Grow(Count + 1);
        Items[Count++] = item;
    }
    /// <summary>
    /// Removes only the first match found by IndexOf and reports whether anything was removed.
    /// </summary>
    public virtual bool Remove(object item) {
        ModCount++;
        int index = IndexOf(item);
        if (index >= 0) {
            RemoveAt(index);
            return true;
        }
        return false;
    }
    public virtual void ClearItems() {
        ModCount++;
        for (int index = 0; index < Count; index++) {
            Items[index] = null;
        }
        Count = 0;
    }
    /// <summary>
    /// Same upper-bound check as GetItem, but the exception message carries only the index.
    /// </summary>
    public virtual object ItemAt(int index) {
        if (index >= Count) {
            throw new System.IndexOutOfRangeException(index.ToString());
        }
        return Items[index];
    }
    public virtual object ReplaceAt(int index, object item) {
        if (index >= Count) {
            throw new System.IndexOutOfRangeException(index.ToString());
        }
        object previous = Items[index];
        Items[index] = item;
        return previous;
    }
    public virtual bool AddChecked(object item) {
        ModCount++;
        Grow(Count + 1);
        Items[Count++] = item;
        return true;
    }
    public virtual bool TryRemove(object item) {
        return Remove(item);
    }
    public virtual void InsertAt(int index, object item) {
        Insert(item, index);
    }
    /// <summary>
    /// Works like RemoveAt but returns the removed element and checks only the upper bound.
    /// </summary>
    public virtual object TakeAt(int index) {
        ModCount++;
        if (index >= Count) {
            throw new System.IndexOutOfRangeException(index.ToString());
        }
        object removed = Items[index];
        int moved = Count - index - 1;
        if (moved > 0) {
            System.Array.Copy(Items, index + 1, Items, index, moved);
        }
        Count--;
        Items[Count] = null;
        return removed;
    }
    public virtual void Clear() {
        ClearItems();
    }
    /// <summary>
    /// The collection is copied to a separate array before Items is shifted, so its contents are
    /// read before the list changes. Inserting two items at index 1 into three grows to five, moves
    /// items 1 and 2 to 3 and 4, writes the new pair at 1 and 2, and returns true; an empty
    /// collection returns false.
    /// </summary>
    public virtual bool InsertRange(int index, System.Collections.Generic.ICollection<object> collection) {
        ModCount++;
        if (index < 0 || index > Count) {
            throw new System.IndexOutOfRangeException(index.ToString());
        }
        object[] added = new object[collection.Count];
        collection.CopyTo(added, 0);
        int addedCount = added.Length;
        Grow(Count + addedCount);
        int moved = Count - index;
        if (moved > 0) {
            System.Array.Copy(Items, index, Items, index + addedCount, moved);
        }
        System.Array.Copy(added, 0, Items, index, addedCount);
        Count += addedCount;
        return addedCount != 0;
    }
    /// <summary>
    /// Equality, hash code and text all come from object, so two lists are equal only when they are
    /// the same instance.
    /// </summary>
    public override bool Equals(object other) {
        return base.Equals(other);
    }
    public override int GetHashCode() {
        return base.GetHashCode();
    }
    public override string ToString() {
        return base.ToString();
    }
    /// <summary>
    /// fromIndex is inclusive and toIndex exclusive. With six items, removing 1 to 3 moves items 3
    /// to 5 down to 1 to 3, then nulls slots 5 and 4 until Count reaches 4.
    /// </summary>
    protected internal virtual void RemoveRange(int fromIndex, int toIndex) {
        ModCount++;
        int moved = Count - toIndex;
        System.Array.Copy(Items, toIndex, Items, fromIndex, moved);
        int newCount = Count - (toIndex - fromIndex);
        while (Count != newCount) {
            Count--;
            Items[Count] = null;
        }
    }
    internal static class ArrayHelpers {
        /// <summary>
        /// length must be at least source.Length, because all of source is copied into the new
        /// array.
        /// </summary>
        internal static T[] Resize<T>(T[] source, int length) {
            T[] result = new T[length];
            System.Array.Copy(source, result, source.Length);
            return result;
        }
        /// <summary>
        /// to is exclusive, so the result holds to minus from elements starting at from.
        /// </summary>
        internal static T[] CopyRange<T>(T[] source, int from, int to) {
            int length = to - from;
            T[] result = new T[length];
            System.Array.Copy(source, from, result, 0, length);
            return result;
        }
        internal static void Fill<T>(T[] target, T value) {
            for (int index = 0; index < target.Length; index++) {
                target[index] = value;
            }
        }
        /// <summary>
        /// Fills the slots from from up to, but not including, to.
        /// </summary>
        internal static void Fill<T>(T[] target, int from, int to, T value) {
            for (int index = from; index < to; index++) {
                target[index] = value;
            }
        }
    }
    /// <summary>
    /// Reads the list's live Items and Count and never checks ModCount. MoveNext increments
    /// position and compares the old value, so Current reads slot position - 1: with two items
    /// MoveNext returns true, true, then false, and Current then throws because position 3 exceeds
    /// Count. Before the first MoveNext, position 0 makes Current read slot -1 and the array
    /// throws.
    /// </summary>
    private sealed class ObjectListEnumerator<T0> : System.Collections.Generic.IEnumerator<T0>, System.IDisposable, System.Collections.IEnumerator {
        private readonly ObjectList2 list;
        internal int position;
        public ObjectListEnumerator(ObjectList2 list) {
            this.list = list;
            position = 0;
        }
        public void Dispose() {
        }
        public bool MoveNext() {
            int current = position;
            position = current + 1;
            return current < list.Count;
        }
        public void Reset() {
            position = 0;
        }
        public T0 Current {
            get {
                if (position <= list.Count) {
                    return (T0)list.Items[position - 1];
                }
                throw new System.IndexOutOfRangeException(StringTable2.GetString2(2121782567));
            }
        }
        object System.Collections.IEnumerator.Current {
            get {
                return Current;
            }
        }
    }
}
