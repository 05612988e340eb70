/// <summary>
/// List that keeps at least one non-null element: element 0 lives in first and elements 1 to n-1 in
/// rest, so an index i above zero maps to rest[i - 1]. Every mutator rejects null items, and
/// RemoveAt refuses to take away the last element, so these members never leave the list empty.
/// Enumeration, Format and WriteTo read through this same layout, while Sort and PrependAll briefly
/// merge or reorder first and rest to reuse List operations.
/// </summary>
internal sealed class NonEmptyList<T0> : System.Collections.Generic.IEnumerable<T0>, System.Collections.IEnumerable {
    private T0 first;
    private System.Collections.Generic.List<T0> rest;

    public NonEmptyList(T0 item) {
        if ((object)item == null) {
            throw new System.ArgumentNullException(StringResolver.bsm(-1069201494));
        }
        first = item;
    }

    public NonEmptyList(System.Collections.Generic.IEnumerable<T0> items) {
        if (items == null) {
            throw new System.ArgumentNullException(StringResolver.bsm(-1069201497));
        }
        // added counts kept non-null items and seen counts all items, so the checks below give
        // different errors for an empty source and an all-null one; [null, a, null, b] yields
        // first a and rest [b].
        int added = 0;
        using (System.Collections.Generic.IEnumerator<T0> enumerator = items.GetEnumerator()) {
            int seen = 0;
            while (enumerator.MoveNext()) {
                seen++;
                T0 item = enumerator.Current;
                if ((object)item != null) {
                    if (added == 0) {
                        first = item;
                        // rest is created with the first kept item so later items can be added
                        // without a null check.
                        rest = new System.Collections.Generic.List<T0>();
                    } else {
                        rest.Add(item);
                    }
                    added++;
                }
            }
            if (seen == 0) {
                throw new System.ArgumentException(StringResolver.bsm(-1069201476), StringResolver.bsm(-1069201581));
            }
            if (added == 0) {
                throw new System.ArgumentException(StringResolver.bsm(-1069201560), StringResolver.bsm(-1069201638));
            }
        }
    }
    public T0 GetFirst() {
        return first;
    }
    public void SetFirst(T0 item) {
        if ((object)item == null) {
            throw new System.ArgumentNullException(StringResolver.bsm(-1069201641));
        }
        first = item;
    }
    public T0 GetLast() {
        if (!CollectionHelpers.IsEmpty<T0>(rest)) {
            return rest[rest.Count - 1];
        }
        return first;
    }
    public void SetLast(T0 item) {
        if ((object)item == null) {
            throw new System.ArgumentNullException(StringResolver.bsm(-1069201620));
        }
        if (CollectionHelpers.IsEmpty<T0>(rest)) {
            first = item;
            return;
        }
        rest[rest.Count - 1] = item;
    }
    public int GetCount() {
        if (CollectionHelpers.IsEmpty<T0>(rest)) {
            return 1;
        }
        return rest.Count + 1;
    }
    public void Prepend(T0 item) {
        if ((object)item == null) {
            throw new System.ArgumentNullException(StringResolver.bsm(-1069201607));
        }
        if (rest == null) {
            rest = new System.Collections.Generic.List<T0>(1);
        }
        // The old first moves to the front of rest before being replaced, shifting every other
        // element up one index.
        rest.Insert(0, first);
        first = item;
    }
    public void PrependAll(NonEmptyList<T0> other) {
        if (other == null) {
            return;
        }
        if (other.GetCount() == 1) {
            Prepend(other[0]);
            return;
        }
        if (rest == null) {
            rest = new System.Collections.Generic.List<T0>(other.GetCount());
        }
        // Example: this [x, y] and other [a, b, c] give first a and rest [b, c, y], then x goes in
        // at other.rest.Count (2), giving a, b, c, x, y.
        T0 oldFirst = first;
        first = other.first;
        rest.InsertRange(0, (System.Collections.Generic.IEnumerable<T0>)other.rest);
        rest.Insert(other.rest.Count, oldFirst);
    }
    public void Append(T0 item) {
        if ((object)item == null) {
            throw new System.ArgumentNullException(StringResolver.bsm(-1069201610));
        }
        if ((object)first == null) {
            first = item;
            return;
        }
        if (rest == null) {
            rest = new System.Collections.Generic.List<T0>(1);
        }
        rest.Add(item);
    }
    public void AppendAll(NonEmptyList<T0> other) {
        if (other == null) {
            return;
        }
        if (other.GetCount() == 1) {
            Append(other[0]);
            return;
        }
        if (rest == null) {
            rest = new System.Collections.Generic.List<T0>(other.GetCount() - 1);
        }
        // other.first goes in before other.rest so the appended items keep other's order.
        rest.Add(other.first);
        rest.AddRange((System.Collections.Generic.IEnumerable<T0>)other.rest);
    }
    public T0 this[int index] {
        get {
            if (index < 0) {
                throw new System.ArgumentOutOfRangeException(StringResolver.bsm(-1069201725), (object)index, StringResolver.bsm(-1069201704));
            }
            if (index >= GetCount()) {
                throw new System.ArgumentOutOfRangeException(StringResolver.bsm(-1069201779), (object)index, StringResolver.bsm(-1069201766));
            }
            if (index == 0) {
                return first;
            }
            return rest[index - 1];
        }
        set {
            if ((object)value == null) {
                throw new System.ArgumentNullException(StringResolver.bsm(-1069201825));
            }
            if (index < 0) {
                throw new System.ArgumentOutOfRangeException(StringResolver.bsm(-1069201836), (object)index, StringResolver.bsm(-1069201704));
            }
            // An index equal to the count appends instead of throwing, so the setter can grow the
            // list by one; larger indexes throw.
            if (index == GetCount()) {
                Append(value);
                return;
            }
            if (index > GetCount()) {
                throw new System.ArgumentOutOfRangeException(StringResolver.bsm(-1069201823), (object)index, StringResolver.bsm(-1069201766));
            }
            if (index == 0) {
                first = value;
                return;
            }
            rest[index - 1] = value;
        }
    }
    public void InsertAt(int index, T0 item) {
        if ((object)item == null) {
            throw new System.ArgumentNullException(StringResolver.bsm(-1069201794));
        }
        if (index < 0) {
            throw new System.ArgumentOutOfRangeException(StringResolver.bsm(-1069201909), (object)index, StringResolver.bsm(-1069201704));
        }
        // Any index at or past the count appends rather than throwing.
        if (index >= GetCount()) {
            Append(item);
            return;
        }
        if (index == 0) {
            Prepend(item);
            return;
        }
        // Example: inserting x at 2 into [a, b, c] calls rest.Insert(1, x) on [b, c], giving a, b,
        // x, c.
        rest.Insert(index - 1, item);
    }
    public T0 RemoveAt(int index) {
        if (index < 0) {
            throw new System.ArgumentOutOfRangeException(StringResolver.bsm(-1069201920), (object)index, StringResolver.bsm(-1069201704));
        }
        if (index >= GetCount()) {
            throw new System.ArgumentOutOfRangeException(StringResolver.bsm(-1069201891), (object)index, StringResolver.bsm(-1069201766));
        }
        // Removing the only element would leave the list empty, so this throws instead.
        if (GetCount() == 1) {
            throw new System.InvalidOperationException(StringResolver.bsm(-1069201878));
        }
        if (index == 0) {
            T0 removedFirst = first;
            // Removing index 0 promotes rest[0] to first.
            first = rest[0];
            rest.RemoveAt(0);
            return removedFirst;
        }
        T0 removed = rest[index - 1];
        rest.RemoveAt(index - 1);
        return removed;
    }
    /// <summary>
    /// Keeps the first occurrence of each value and returns how many were dropped: [a, b, a, a]
    /// removes both later a at j = 2, leaving [a, b] and returning 2. j is at least 1, so RemoveAt
    /// never hits its last-element guard.
    /// </summary>
    public int RemoveDuplicates(System.Collections.Generic.IEqualityComparer<T0> comparer) {
        if (GetCount() == 1) {
            return 0;
        }
        if (comparer == null) {
            comparer = System.Collections.Generic.EqualityComparer<T0>.Default;
        }
        int removedCount = 0;
        // GetCount is re-read on each pass because removals shrink the list; j advances only when
        // nothing was removed, since RemoveAt shifts the next item into slot j.
        for (int i = 0; i < GetCount() - 1; i++) {
            T0 current = this[i];
            int j = i + 1;
            while (j < GetCount()) {
                T0 candidate = this[j];
                if (comparer.Equals(current, candidate)) {
                    RemoveAt(j);
                    removedCount++;
                } else {
                    j++;
                }
            }
        }
        return removedCount;
    }
    public void WriteTo(NonEmptyList<T0>.ElementFormatter formatter, System.IO.TextWriter writer, string separator) {
        if (writer == null) {
            throw new System.ArgumentNullException(StringResolver.bsm(-1069188634));
        }
        if (formatter == null) {
            // Without a formatter, elements are written with ToString through a delegate created
            // once per T0 and kept in a static field.
            formatter = NonEmptyList<T0>.DefaultSelectors.CachedFormatter ?? (NonEmptyList<T0>.DefaultSelectors.CachedFormatter = new NonEmptyList<T0>.ElementFormatter(NonEmptyList<T0>.DefaultSelectors.Instance.FormatElement));
        }
        if (separator == null) {
            separator = StringResolver.bsm(-1069084250);
        }
        // Output is the first element, then separator and element for each item in rest, e.g. a,
        // separator, b.
        writer.Write(formatter.Invoke(GetFirst()));
        if (GetCount() > 1) {
            for (int i = 0; i < rest.Count; i++) {
                T0 item = rest[i];
                writer.Write(separator);
                writer.Write(formatter.Invoke(item));
            }
        }
    }
    public string Format(NonEmptyList<T0>.ElementFormatter formatter) {
        // The writer is disposed in finally before the builder goes back to the pool, and Release
        // supplies the returned text.
        System.Text.StringBuilder builder = StringBuilderPool.Acquire();
        System.IO.StringWriter writer = new System.IO.StringWriter(builder);
        try {
            WriteTo(formatter, writer, null);
        } finally {
            ((System.IDisposable)writer).Dispose();
        }
        return StringBuilderPool.Release(builder);
    }
    public void Sort(System.Collections.Generic.IComparer<T0> comparer) {
        if (GetCount() < 2) {
            return;
        }
        if (comparer == null) {
            comparer = System.Collections.Generic.Comparer<T0>.Default;
        }
        // first joins rest so one List.Sort orders every element, then the smallest is split back
        // out; List.Sort is not stable, so equal elements may change places.
        rest.Insert(0, first);
        rest.Sort(comparer);
        first = rest[0];
        rest.RemoveAt(0);
    }
    public System.Collections.Generic.IEnumerator<T0> GetEnumerator() {
        return new NonEmptyList<T0>.Enumerator(this);
    }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
        return GetEnumerator();
    }

    [System.Serializable]
    private sealed class DefaultSelectors {
        public static NonEmptyList<T0>.ElementFormatter CachedFormatter;
        public static readonly NonEmptyList<T0>.DefaultSelectors Instance = new NonEmptyList<T0>.DefaultSelectors();

        public DefaultSelectors() {
        }
        internal string FormatElement(T0 item) {
            return item.ToString();
        }
    }

    private sealed class Enumerator : System.Collections.Generic.IEnumerator<T0>, System.IDisposable, System.Collections.IEnumerator {
        private readonly NonEmptyList<T0> list;
        private T0 current;
        private int position;

        internal Enumerator(NonEmptyList<T0> list) {
            this.list = list;
            position = 0;
            current = default(T0);
        }
        public void Dispose() {
        }
        /// <summary>
        /// Each step reads through the indexer, so changes made between steps show up rather than
        /// being detected; at the end position is set to count + 1 and current to default.
        /// </summary>
        public bool MoveNext() {
            if (position < list.GetCount()) {
                current = list[position];
                position++;
                return true;
            }
            position = list.GetCount() + 1;
            current = default(T0);
            return false;
        }
        public void Reset() {
            position = 0;
            current = default(T0);
        }
        public T0 Current {
            get {
                return current;
            }
        }
        object System.Collections.IEnumerator.Current {
            get {
                return Current;
            }
        }
    }

    public delegate string ElementFormatter(T0 item);
}
