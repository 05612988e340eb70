internal sealed partial class ResourcePath : System.IEquatable<ResourcePath>, System.IComparable<ResourcePath>, System.IComparable, System.ICloneable {
    /// <summary>
    /// The character that splits the path. The public constructors reject NUL, letters and digits,
    /// and the empty instance uses '/'.
    /// </summary>
    private readonly char separator;
    private string cachedPath;
    /// <summary>
    /// The folder parts before the name. Null when the path is a single file name, and for the
    /// empty instance.
    /// </summary>
    private readonly NonEmptyList<string> segments;
    /// <summary>
    /// The last part of a file path. Null for folder paths.
    /// </summary>
    private readonly string name;
    private string cachedString;

    private ResourcePath() {
        separator = '/';
    }

    private ResourcePath(char separator, NonEmptyList<string> segments, string name) {
        this.separator = separator;
        this.segments = segments;
        this.name = name;
    }

    internal ResourcePath(string path, bool isFolder) : this(path, isFolder, '/') {
    }

    /// <summary>
    /// Parses a delimited string. Leading and trailing separators are trimmed, then the rest is
    /// split with empty parts kept, so a//b yields a, an empty part, and b. '/docs/img/logo.png/'
    /// gives docs, img and logo.png. As a folder, all three become segments. As a file, logo.png is
    /// the name and docs, img are the segments.
    /// </summary>
    internal ResourcePath(string path, bool isFolder, char separator) {
        if (string.IsNullOrWhiteSpace(path)) {
            throw new System.ArgumentException(StringTable.Lookup(2080347888), StringTable.Lookup(2080344370));
        }
        if (!ColorNames.IsValid(path)) {
            throw new System.ArgumentException(string.Format(StringTable.Lookup(2080344377), (object)path), StringTable.Lookup(2080344419));
        }
        // Letters and digits can occur inside parts, and NUL is excluded, so none of them may act
        // as the separator.
        if (separator == 0 || char.IsLetterOrDigit(separator)) {
            throw new System.ArgumentOutOfRangeException(StringTable.Lookup(2080344430), (object)separator, string.Format(StringTable.Lookup(2080344437), (object)separator, (object)(int)separator));
        }
        string[] parts = path.Trim(separator).Split(separator, System.StringSplitOptions.None);
        if (isFolder) {
            segments = new NonEmptyList<string>((System.Collections.Generic.IEnumerable<string>)parts);
        } else if (parts.Length == 1) {
            name = parts[0];
        } else {
            name = parts[parts.Length - 1];
            segments = new NonEmptyList<string>(parts[0]);
            // Adds the middle parts in order. The loop stops before the last part because that
            // part is already the name.
            for (int i = 1; i < parts.Length - 1; i++) {
                segments.Append(parts[i]);
            }
        }
        this.separator = separator;
    }

    internal ResourcePath(string[] parts, bool isFolder) : this(parts, isFolder, '/') {
    }

    /// <summary>
    /// Builds from parts that are already split. A part containing the separator is rejected, and
    /// the message reports the part, its index, the separator and its position. Null parts pass
    /// that check and are then dropped by NonEmptyList, which throws if every part is null.
    /// </summary>
    internal ResourcePath(string[] parts, bool isFolder, char separator) {
        if (ListHelper.IsNullOrEmpty<string>(parts)) {
            throw new System.ArgumentException(StringTable.Lookup(2080344503), StringTable.Lookup(2080344551));
        }
        if (separator == 0 || char.IsLetterOrDigit(separator)) {
            throw new System.ArgumentOutOfRangeException(StringTable.Lookup(2080344562), (object)separator, string.Format(StringTable.Lookup(2080344437), (object)separator, (object)(int)separator));
        }
        for (int i = 0; i < parts.Length; i++) {
            string part = parts[i];
            int position = part == null ? -1 : part.IndexOf(separator);
            if (position >= 0) {
                throw new System.ArgumentException(string.Format(StringTable.Lookup(2080344569), new object[] {
                    part,
                    i,
                    separator,
                    position
                }), StringTable.Lookup(2080344160));
            }
        }
        NonEmptyList<string> list = new NonEmptyList<string>((System.Collections.Generic.IEnumerable<string>)parts);
        if (!isFolder) {
            // A single part such as {readme.txt} becomes just the name. With {a, b, c}, the
            // removed last item c becomes the name and a, b remain as segments.
            if (list.Count == 1) {
                name = list.GetFirst();
                list = null;
                segments = null;
            } else {
                name = list.RemoveItemAt(list.Count - 1);
                segments = list;
            }
        } else {
            name = null;
            segments = list;
        }
        this.separator = separator;
    }

    /// <summary>
    /// Built by the private constructor: separator '/', no segments and no name.
    /// </summary>
    public static readonly ResourcePath Empty = new ResourcePath();

    public bool Equals(ResourcePath other) {
        return AreEqual(this, other);
    }

    public override bool Equals(object other) {
        return AreEqual(this, other as ResourcePath);
    }

    public int CompareTo(ResourcePath other) {
        return Compare(this, other);
    }

    public static bool operator ==(ResourcePath left, ResourcePath right) {
        return AreEqual(left, right);
    }

    public static bool operator !=(ResourcePath left, ResourcePath right) {
        return !AreEqual(left, right);
    }

    /// <summary>
    /// These test for exactly 1 and -1 rather than any positive or negative value. They therefore
    /// rely on Compare returning only -1, 0 or 1.
    /// </summary>
    public static bool operator >(ResourcePath left, ResourcePath right) {
        return Compare(left, right) == 1;
    }

    public static bool operator <(ResourcePath left, ResourcePath right) {
        return Compare(left, right) == -1;
    }

    public override string ToString() {
        return BuildString();
    }

    /// <summary>
    /// The hash is case-insensitive and ignores order. Each segment and the name are upper-cased
    /// invariantly and XOR-ed together, so the files a/B and b/A hash alike. Equal parts cancel, so
    /// the folder x/x hashes to 0. A name-only path hashes as its upper-cased name.
    /// </summary>
    public override int GetHashCode() {
        if (this.IsEmpty()) {
            return 0;
        }
        if (segments == null) {
            return name.ToUpperInvariant().GetHashCode();
        }
        int hash = 0;
        foreach (string segment in segments) {
            hash ^= segment.ToUpperInvariant().GetHashCode();
        }
        if (name != null) {
            hash ^= name.ToUpperInvariant().GetHashCode();
        }
        return hash;
    }
}

internal sealed class NullMarker {
    public NullMarker() {
    }
}

internal static partial class RsaKeyStore {
    private static LazyScope keyScope;
    private static bool initialized;
    /// <summary>
    /// 65537 is the usual RSA public exponent and is paired with the modulus below.
    /// </summary>
    private static readonly BigNumber exponent = BigNumber.FromUInt64(65537ul);
    /// <summary>
    /// Static initialisers run in textual order, so LoadModulus runs once during type
    /// initialisation, after exponent has been set.
    /// </summary>
    private static readonly byte[] modulus = LoadModulus();
    private static readonly object syncRoot = new object();
}

/// <summary>
/// Holds at least one non-null item. The first item lives in first and any others in rest, which
/// may be null or empty when there is only one item, so Count is 1 + rest.Count.
/// </summary>
internal sealed class NonEmptyList<T> : ListBase<T>, System.Collections.Generic.IReadOnlyList<T>, System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable, System.Collections.Generic.IReadOnlyCollection<T> {
    private T first;
    private System.Collections.Generic.List<T> rest;

    public NonEmptyList(T item) {
        if ((object)item == null) {
            throw new System.ArgumentNullException(StringTable.Lookup(2080167021));
        }
        first = item;
    }

    /// <summary>
    /// Nulls in the input are skipped, so {null, a, null, b} gives first a and rest {b}. An empty
    /// sequence and an all-null sequence each throw ArgumentException, each with its own message.
    /// </summary>
    public NonEmptyList(System.Collections.Generic.IEnumerable<T> items) {
        if (items == null) {
            throw new System.ArgumentNullException(StringTable.Lookup(2080167032));
        }
        int added = 0;
        using (System.Collections.Generic.IEnumerator<T> enumerator = items.GetEnumerator()) {
            int seen = 0;
            while (enumerator.MoveNext()) {
                seen++;
                T item = enumerator.Current;
                if ((object)item != null) {
                    if (added == 0) {
                        first = item;
                        // rest is created at the first non-null item, so later items can be added
                        // to it.
                        rest = new System.Collections.Generic.List<T>();
                    } else {
                        rest.Add(item);
                    }
                    added++;
                }
            }
            if (seen == 0) {
                throw new System.ArgumentException(StringTable.Lookup(2080167047), StringTable.Lookup(2080167076));
            }
            if (added == 0) {
                throw new System.ArgumentException(StringTable.Lookup(2080167091), StringTable.Lookup(2080167133));
            }
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public T GetFirst() {
        return first;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetFirst(T item) {
        if ((object)item == null) {
            throw new System.ArgumentNullException(StringTable.Lookup(2080167144));
        }
        first = item;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public T GetLast() {
        // With no further items, the first item is also the last.
        if (!ListHelper.IsNullOrEmpty<T>(rest)) {
            return rest[rest.Count - 1];
        }
        return first;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetLast(T item) {
        if ((object)item == null) {
            throw new System.ArgumentNullException(StringTable.Lookup(2080167159));
        }
        // With a single item, replacing the last item replaces first.
        if (ListHelper.IsNullOrEmpty<T>(rest)) {
            first = item;
            return;
        }
        rest[rest.Count - 1] = item;
    }

    public int Count {
        get {
            // A null rest and an empty rest both mean a single item.
            if (rest == null || rest.Count == 0) {
                return 1;
            }
            return rest.Count + 1;
        }
    }

    public void Prepend(T item) {
        if ((object)item == null) {
            throw new System.ArgumentNullException(StringTable.Lookup(2080167682));
        }
        if (rest == null) {
            rest = new System.Collections.Generic.List<T>(1);
        }
        // The old first moves to the front of rest, so the order is kept.
        rest.Insert(0, first);
        first = item;
    }

    /// <summary>
    /// Puts all of other before this list's items. For this {x, y} and other {a, b, c}, first
    /// becomes a, and rest {y} becomes {b, c, y} after the range insert. Then x goes in at index 2,
    /// giving a, b, c, x, y. A null list is ignored, and a one-item list goes through Prepend. Past
    /// that check other.rest is non-null because other has more than one item.
    /// </summary>
    public void PrependList(NonEmptyList<T> other) {
        if (other == null) {
            return;
        }
        if (other.Count == 1) {
            Prepend(other[0]);
            return;
        }
        T previousFirst = first;
        first = other.first;
        if (rest == null) {
            rest = new System.Collections.Generic.List<T>(other.Count - 1);
        }
        rest.InsertRange(0, (System.Collections.Generic.IEnumerable<T>)other.rest);
        rest.Insert(other.rest.Count, previousFirst);
    }

    public void Append(T item) {
        if ((object)item == null) {
            throw new System.ArgumentNullException(StringTable.Lookup(2080167689));
        }
        if ((object)first == null) {
            first = item;
            return;
        }
        if (rest == null) {
            rest = new System.Collections.Generic.List<T>(1);
        }
        rest.Add(item);
    }

    /// <summary>
    /// Adds other's first item and then its rest after this list's items, so {x} plus {a, b} gives
    /// x, a, b. The other list is not changed.
    /// </summary>
    public void AppendList(NonEmptyList<T> other) {
        if (other == null) {
            return;
        }
        if (other.Count == 1) {
            Append(other[0]);
            return;
        }
        if (rest == null) {
            rest = new System.Collections.Generic.List<T>(other.Count - 1);
        }
        rest.Add(other.first);
        rest.AddRange((System.Collections.Generic.IEnumerable<T>)other.rest);
    }

    public T this[int index] {
        get {
            if (index < 0) {
                throw new System.ArgumentOutOfRangeException(StringTable.Lookup(2080167700), (object)index, StringTable.Lookup(2080166524));
            }
            // Index 0 returns first without checking Count, because first always exists.
            if (index == 0) {
                return first;
            }
            if (index >= Count) {
                throw new System.ArgumentOutOfRangeException(StringTable.Lookup(2080167715), (object)index, StringTable.Lookup(2080167288));
            }
            return rest[index - 1];
        }
        set {
            if ((object)value == null) {
                throw new System.ArgumentNullException(StringTable.Lookup(2080167726));
            }
            if (index < 0) {
                throw new System.ArgumentOutOfRangeException(StringTable.Lookup(2080167733), (object)index, StringTable.Lookup(2080166524));
            }
            if (index == 0) {
                first = value;
                return;
            }
            // Setting at index Count appends, so this[3] = v grows a three-item list to four. Any
            // larger index throws.
            if (index == Count) {
                Append(value);
                return;
            }
            if (index > Count) {
                throw new System.ArgumentOutOfRangeException(StringTable.Lookup(2080167744), (object)index, StringTable.Lookup(2080167288));
            }
            rest[index - 1] = value;
        }
    }

    public void InsertAt(int index, T item) {
        if ((object)item == null) {
            throw new System.ArgumentNullException(StringTable.Lookup(2080167759));
        }
        if (index < 0) {
            throw new System.ArgumentOutOfRangeException(StringTable.Lookup(2080167770), (object)index, StringTable.Lookup(2080166524));
        }
        if (index == 0) {
            Prepend(item);
            return;
        }
        // Any index at or past Count appends instead of throwing. An index i from 1 to Count - 1
        // maps to rest position i - 1.
        if (index >= Count) {
            Append(item);
            return;
        }
        rest.Insert(index - 1, item);
    }

    public T RemoveItemAt(int index) {
        if (index < 0) {
            throw new System.ArgumentOutOfRangeException(StringTable.Lookup(2080167777), (object)index, StringTable.Lookup(2080166524));
        }
        int count = Count;
        if (index >= count) {
            throw new System.ArgumentOutOfRangeException(StringTable.Lookup(2080167788), (object)index, string.Format(StringTable.Lookup(2080167403), (object)index, (object)count));
        }
        // The only remaining item can never be removed, which keeps the list non-empty.
        if (count == 1) {
            throw new System.InvalidOperationException(StringTable.Lookup(2080167803));
        }
        // Removing the first item promotes rest[0] into first.
        if (index == 0) {
            T removedFirst = first;
            first = rest[0];
            rest.RemoveAt(0);
            return removedFirst;
        }
        T removed = rest[index - 1];
        rest.RemoveAt(index - 1);
        return removed;
    }

    /// <summary>
    /// Keeps the first occurrence of each value and returns how many items were removed. j is not
    /// advanced after a removal because the later items shift down, and Count is read again on each
    /// test. For example, a, b, a, a becomes a, b and returns 2. A null comparer falls back to the
    /// default equality.
    /// </summary>
    public int RemoveDuplicates(System.Collections.Generic.IEqualityComparer<T> comparer) {
        if (Count == 1) {
            return 0;
        }
        if (comparer == null) {
            comparer = System.Collections.Generic.EqualityComparer<T>.Default;
        }
        int removedCount = 0;
        for (int i = 0; i < Count - 1; i++) {
            T current = this[i];
            int j = i + 1;
            while (j < Count) {
                T candidate = this[j];
                if (comparer.Equals(current, candidate)) {
                    RemoveItemAt(j);
                    removedCount++;
                } else {
                    j++;
                }
            }
        }
        return removedCount;
    }

    /// <summary>
    /// Writes the items in order with the separator between them, never before the first item or
    /// after the last. A null formatter falls back to each item's ToString, and a null separator
    /// falls back to a string-table default.
    /// </summary>
    public void WriteTo(NonEmptyList<T>.ItemFormatter formatter, System.IO.TextWriter writer, string separator) {
        if (writer == null) {
            throw new System.ArgumentNullException(StringTable.Lookup(2080167879));
        }
        if (formatter == null) {
            formatter = item => item.ToString();
        }
        if (separator == null) {
            separator = StringTable.Lookup(2080127471);
        }
        writer.Write(formatter.Invoke(GetFirst()));
        if (Count > 1) {
            for (int i = 0; i < rest.Count; i++) {
                T item = rest[i];
                writer.Write(separator);
                writer.Write(formatter.Invoke(item));
            }
        }
    }

    public string Join(NonEmptyList<T>.ItemFormatter formatter) {
        // Runs WriteTo with the default separator into a builder from StringBuilderFactory. The
        // writer is disposed before ToStringAndRelease takes the builder's text.
        System.Text.StringBuilder builder = StringBuilderFactory.Acquire();
        System.IO.StringWriter writer = new System.IO.StringWriter(builder);
        try {
            WriteTo(formatter, writer, null);
        } finally {
            ((System.IDisposable)writer).Dispose();
        }
        return StringBuilderFactory.ToStringAndRelease(builder);
    }

    /// <summary>
    /// first is merged into rest so List&lt;T&gt;.Sort can order every item, and the smallest item
    /// then moves back into first. That sort is not stable, so equal items may change order.
    /// </summary>
    public void Sort(System.Collections.Generic.IComparer<T> comparer) {
        if (Count < 2) {
            return;
        }
        if (comparer == null) {
            comparer = System.Collections.Generic.Comparer<T>.Default;
        }
        rest.Insert(0, first);
        rest.Sort(comparer);
        first = rest[0];
        rest.RemoveAt(0);
    }

    public System.Collections.Generic.IEnumerator<T> GetEnumerator() {
        return new NonEmptyList<T>.ListEnumerator(this);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
        return GetEnumerator();
    }

    /// <summary>
    /// Reads through the indexer on each step, so changes made to the list during enumeration are
    /// seen rather than detected.
    /// </summary>
    private sealed class ListEnumerator : System.Collections.Generic.IEnumerator<T>, System.Collections.IEnumerator, System.IDisposable {
        private readonly NonEmptyList<T> list;
        private T current;
        private int position;

        internal ListEnumerator(NonEmptyList<T> list) {
            this.list = list;
            position = 0;
            current = default(T);
        }

        public void Dispose() {
        }

        public bool MoveNext() {
            if (position < list.Count) {
                current = list[position];
                position++;
                return true;
            }
            // Moving past the end sets position beyond Count, so later MoveNext calls keep
            // returning false and Current reads the default value.
            position = list.Count + 1;
            current = default(T);
            return false;
        }

        public void Reset() {
            position = 0;
            current = default(T);
        }

        public T Current {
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

    /// <summary>
    /// Turns one item into its text for WriteTo and Join.
    /// </summary>
    public delegate string ItemFormatter(T item);
}
