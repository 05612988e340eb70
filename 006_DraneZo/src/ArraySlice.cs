/// <summary>
/// Read-only view of the elements from offset to offset+count of an array. Indexing, search,
/// sub-slicing, copying and enumeration all go through that range. Slices made by Slice hold the
/// same backing array reference, so they share its elements rather than owning a copy. ToArray is
/// the only member that produces separate storage.
/// </summary>
internal struct ArraySlice<T0> {
    public ArraySlice(T0[] array, int offset, int count) {
        this.offset = offset;
        this.count = count;
        // A null array is allowed only for an empty slice. A non-null array is kept with offset
        // and count exactly as given.
        if (array != null) {
            this.array = array;
            return;
        }
        if (offset != 0 || count != 0) {
            throw new System.ArgumentException(StringDecoder2.GetString(1579456021));
        }
        // Swapping null for an empty array lets every other member use this.array without a null
        // check.
        this.array = new T0[0];
    }

    internal T0 this[int index] {
        get {
            // The uint cast turns a negative index into a huge value, so one comparison rejects
            // both index < 0 and index >= count. For example, -1 becomes 4294967295.
            if ((uint)index >= (uint)this.count) {
                throw new System.ArgumentOutOfRangeException(StringDecoder2.GetString(1579456200));
            }
            // Indices are relative to the slice: index 2 in a slice with offset 5 reads array[7].
            return this.array[index + this.offset];
        }
    }

    internal int Length() {
        return this.count;
    }

    public int IndexOf(T0 item) {
        int found = System.Array.IndexOf<T0>(this.array, item, this.offset, this.count);
        // Array.IndexOf searches only offset to offset+count-1 and returns an absolute array
        // position. Subtracting offset makes the result slice-relative: a match at 7 with offset 5
        // returns 2.
        return found < 0 ? -1 : found - this.offset;
    }

    public ArraySlice<T0> Slice(int start) {
        // start is relative to this slice and the new count is what remains. A slice with offset 5
        // and count 10 gives offset 8 and count 7 for Slice(3).
        return new ArraySlice<T0>(this.array, this.offset + start, this.count - start);
    }

    public ArraySlice<T0> Slice(int start, int length) {
        // Unlike the one-argument overload, the caller chooses the length instead of taking the
        // remainder.
        return new ArraySlice<T0>(this.array, this.offset + start, length);
    }

    public T0[] ToArray() {
        T0[] result = new T0[this.count];
        for (int i = 0; i < this.count; i++) {
            result[i] = this.array[this.offset + i];
        }
        return result;
    }

    public void CopyTo(BufferSegment<T0> target) {
        if (!this.TryCopyTo(target)) {
            throw new System.ArgumentException(StringDecoder2.GetString(1579456221));
        }
    }

    private bool TryCopyTo(BufferSegment<T0> target) {
        int num = this.count;
        int num2 = target.GetCount();
        // An empty slice succeeds for any target, even one with no room.
        if (num == 0) {
            return true;
        }
        // Fails when the slice has more elements than the target. Target elements past Length()
        // are left unchanged.
        if ((uint)num > (uint)num2) {
            return false;
        }
        for (int i = 0; i < this.Length(); i++) {
            target[i] = this[i];
        }
        return true;
    }

    public override string ToString() {
        // For char slices the result is the covered characters as text. Any other element type
        // gets a formatted line built from the type and the full backing array length, not the
        // slice count.
        if (typeof(T0) == typeof(char)) {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            for (int i = 0; i < this.count; i++) {
                stringBuilder.Append(this.array[this.offset + i]);
            }
            return stringBuilder.ToString();
        }
        return string.Format(StringDecoder2.GetString(1579456225), typeof(T0), this.array.Length);
    }

    public ArraySlice<T0>.Enumerator2 GetEnumerator() {
        return new ArraySlice<T0>.Enumerator2(this);
    }

    private readonly T0[] array;

    private readonly int offset;

    private readonly int count;

    internal struct Enumerator2 {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        internal Enumerator2(ArraySlice<T0> slice) {
            this.slice = slice;
            // Starting at -1 makes the first MoveNext land on element 0, so GetCurrent must not be
            // called before MoveNext.
            this.index = -1;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public bool MoveNext() {
            int next = this.index + 1;
            // At the end the index stays on the last element, so further MoveNext calls keep
            // returning false.
            if (next >= this.slice.Length()) {
                return false;
            }
            this.index = next;
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public T0 GetCurrent() {
            ArraySlice<T0> current = this.slice;
            // Goes through the range-checked indexer, so a call made before the first MoveNext
            // (index -1) throws ArgumentOutOfRangeException.
            return current[this.index];
        }

        private readonly ArraySlice<T0> slice;

        private int index;
    }
}
