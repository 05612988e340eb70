internal sealed partial class GrowableList<T0> : System.Collections.Generic.IReadOnlyList<T0>, System.Collections.Generic.IEnumerable<T0>, System.Collections.IEnumerable, System.Collections.Generic.IReadOnlyCollection<T0> {
    /// <summary>
    /// Backing array; it is null while capacity is zero, and only the first count slots hold items.
    /// </summary>
    private T0[] items;

    private int count;

    public GrowableList(int capacity) {
        if (capacity < 0) {
            GrowableList<T0>.ThrowNegativeCapacity();
        }
        // A capacity of 0 allocates nothing; the first Add then creates a 4-slot array.
        this.items = capacity > 0 ? new T0[capacity] : null;
        this.count = 0;
    }

    internal GrowableList(T0[] source) {
        // The given array is used as is, not copied, so the caller and the list share it and the
        // list starts full.
        this.items = source;
        this.count = source.Length;
    }
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static void ThrowNegativeCapacity() {
        {
            ArgumentThrowHelper.ThrowArgument(StringDecoder2.GetString(1579554486), StringDecoder2.GetString(1579553111));
        }
    }
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal int GetCapacity() {
        {
            if (this.items != null) {
                return this.items.Length;
            }
        }
        return 0;
    }

    internal void SetCapacity(int capacity) {
        // Shrinking below count would drop items, so that case is rejected and the list is left as
        // it was.
        if (capacity < this.count) {
            ArgumentThrowHelper.ThrowOutOfRange(StringDecoder2.GetString(1580704460), capacity, null);
            return;
        }
        int current = this.items != null ? this.items.Length : 0;
        if (capacity == current) {
            return;
        }
        if (capacity > 0) {
            T0[] resized = new T0[capacity];
            if (this.count > 0) {
                System.Array.Copy(this.items, 0, resized, 0, this.count);
            }
            this.items = resized;
            return;
        }
        // Reached only for capacity 0, which the first check allows only when count is 0.
        this.items = null;
    }
    public int Count {
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get {
            {
                return this.count;
            }
        }
    }

    [System.Diagnostics.Conditional("DEBUG")]
    private void ValidateState() {
    }

    [System.Diagnostics.Conditional("DEBUG")]
    private void ValidateIndex() {
    }

    public void AddSegment(ArraySlice<T0> segment) {
        int length = segment.Length();
        if (length == 0) {
            return;
        }
        int start = this.count;
        int newCount = start + length;
        if (this.GetCapacity() < newCount) {
            // Grows to exactly what is needed, with a minimum of 4, rather than doubling: 3 items
            // in 3 slots plus a 5-item segment give 8 slots.
            System.Array.Resize(ref this.items, System.Math.Max(newCount, 4));
        }
        segment.CopyTo(new BufferSegment<T0>(this.items, start, length));
        this.count = newCount;
    }

    public void AddRange<TSource>(GrowableList<TSource> other) where TSource : class, T0 {
        {
            // TSource is a reference type derived from T0, so the other list's array can be read
            // as a T0 array without copying.
            T0[] source = other.items;
            ArraySlice<T0> slice = new ArraySlice<T0>(source, 0, other.count);
            this.AddSegment(slice);
        }
    }

    public void Add(T0 item) {
        int capacity = this.GetCapacity();
        if (this.count == capacity) {
            // Capacity doubles with a floor of 4, running 0, 4, 8, 16 as items are added;
            // Array.Resize creates the array when items is null.
            System.Array.Resize(ref this.items, System.Math.Max(capacity * 2, 4));
        }
        this.items[this.count] = item;
        this.count++;
    }

    public void Clear() {
        if (this.count > 0) {
            // Only used slots are cleared, so their references can be collected; the capacity
            // stays the same.
            System.Array.Clear(this.items, 0, this.count);
            this.count = 0;
        }
    }

    public void Sort(System.Collections.Generic.IComparer<T0> comparer) {
        if (this.count > 1) {
            // Sorts only the first count items, leaving unused slots out.
            System.Array.Sort(this.items, 0, this.count, comparer);
        }
    }
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void Append(T0 item) {
        this.Add(item);
    }
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public T0 Pop() {
        {
            int lastIndex = this.count - 1;
            T0 item = this[lastIndex];
            this.RemoveAt(lastIndex);
            return item;
        }
    }
    public void TakeBuffer(out T0[] buffer, out int length) {
        // Hands out the live backing array, not a copy. It may be null or longer than length, and
        // a later growth replaces it, after which the caller's buffer no longer tracks the list.
        buffer = this.items;
        length = this.count;
    }

    public void TrimExcess(int threshold) {
        // Shrinks to count only when the unused slots exceed threshold: 16 slots, 5 items and a
        // threshold of 10 leave 11 unused, so capacity drops to 5.
        if (this.GetCapacity() - this.count > threshold) {
            this.SetCapacity(this.count);
        }
    }
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public BufferSegment<T0> AsArraySegment() {
        {
            // Like AsSegment, this is a view over the live array, valid until the next growth
            // replaces it.
            T0[] source = this.items;
            int offset = 0;
            int length = this.count;
            BufferSegment<T0> segment = new BufferSegment<T0>(source, offset, length);
            return segment;
        }
    }
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public ArraySlice<T0> AsSegment() {
        {
            T0[] source = this.items;
            int offset = 0;
            int length = this.count;
            ArraySlice<T0> slice = new ArraySlice<T0>(source, offset, length);
            return slice;
        }
    }

    public T0[] ToArray() {
        if (this.count == 0) {
            // An empty list returns the shared empty array rather than allocating.
            return System.Array.Empty<T0>();
        }
        T0[] result = new T0[this.count];
        System.Array.Copy(this.items, 0, result, 0, this.count);
        return result;
    }

    public GrowableList<T0>.ItemEnumerator GetItemEnumerator() {
        {
            // The enumerator captures the array and count now, so items added later are not seen,
            // and nothing checks for changes during enumeration.
            T0[] source = this.items;
            int length = this.count;
            GrowableList<T0>.ItemEnumerator enumerator = new GrowableList<T0>.ItemEnumerator(source, length);
            return enumerator;
        }
    }

    System.Collections.Generic.IEnumerator<T0> System.Collections.Generic.IEnumerable<T0>.GetEnumerator() {
        {
            System.Collections.Generic.IEnumerator<T0> enumerator = this.GetItemEnumerator();
            return enumerator;
        }
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
        {
            System.Collections.IEnumerator enumerator = this.GetItemEnumerator();
            return enumerator;
        }
    }

    internal struct ItemEnumerator : System.Collections.Generic.IEnumerator<T0>, System.Collections.IEnumerator, System.IDisposable {
        private readonly T0[] items;

        private readonly int count;

        private int index;

        private T0 current;

        internal ItemEnumerator(T0[] source, int length) {
            // Clearing the struct first sets current to default(T0) before the other fields are
            // assigned.
            this = default(GrowableList<T0>.ItemEnumerator);
            this.index = 0;
            this.items = source;
            this.count = length;
        }

        public void Dispose() {
        }

        public bool MoveNext() {
            if (this.index < this.count) {
                this.current = this.items[this.index];
                this.index++;
                return true;
            }
            return this.MoveNextRare();
        }

        private bool MoveNextRare() {
            // Moving index past count keeps later MoveNext calls returning false until Reset.
            this.index = this.count + 1;
            this.current = default(T0);
            return false;
        }

        public void Reset() {
            this.index = 0;
            this.current = default(T0);
        }

        public T0 Current {
            get {
                ref GrowableList<T0>.ItemEnumerator self = ref this;
                // Before the first MoveNext and after the end, this is default(T0).
                T0 value = self.current;
                return value;
            }
        }

        object System.Collections.IEnumerator.Current {
            get {
                return this.Current;
            }
        }
    }
}
