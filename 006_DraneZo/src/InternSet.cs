/// <summary>
/// A lock-guarded intern table that keeps one instance for each equal value, using singly linked
/// chains in an array of mask + 1 buckets indexed by hash &amp; mask. GetOrAdd returns the stored
/// equal instance, or inserts the item and reports through jsd whether it was added. TryGetExisting
/// looks up an item without inserting it. AddEntry doubles the table once the count passes mask.
/// </summary>
internal abstract class InternSet<T> where T : class, System.IEquatable<T>
{
    private readonly System.Collections.Generic.IEqualityComparer<T> comparer;
    private InternSet<T>.Node[] buckets;
    private int count;
    private int mask;
    private readonly object syncRoot = new object();

    /// <summary>
    /// Each item goes through GetOrAdd, so duplicates in the list collapse into the first instance
    /// seen.
    /// </summary>
    protected InternSet(System.Collections.Generic.IList<T> items, System.Collections.Generic.IEqualityComparer<T> comparer, int mask) : this(comparer, mask)
    {
        for (int total = items.Count, i = 0; i < total; i++) {
            GetOrAdd(items[i]);
        }
    }

    protected InternSet(System.Collections.Generic.IEqualityComparer<T> comparer, int mask)
    {
        this.mask = mask;
        // mask + 1 buckets: a mask of 7 gives 8 buckets, and index = hash & 7.
        buckets = new InternSet<T>.Node[mask + 1];
        this.comparer = comparer;
    }

    public T TryGetExisting(T item)
    {
        if (item == null) {
            throw new System.ArgumentNullException(ResourceStrings.gsqx(644133067));
        }

        // The hash comes from item.GetHashCode and not from the comparer, so the comparer's Equals
        // must agree with T's own hashing or equal items land in different buckets.
        int hash = item.GetHashCode();
        EnterLock();
        // The stored Hash is compared first, and the comparer only runs for nodes whose hash
        // matches.
        for (InternSet<T>.Node node = buckets[hash & mask]; node != null; node = node.Next) {
            if (node.Hash == hash && comparer.Equals(node.Value, item)) {
                ExitLock();
                return node.Value;
            }
        }

        ExitLock();
        // Returns null when no equal item is stored.
        return default(T);
    }

    public jsd<T> GetOrAdd(T item)
    {
        if (item == null) {
            throw new System.ArgumentNullException(ResourceStrings.gsqx(644133118));
        }

        int hash = item.GetHashCode();
        EnterLock();
        for (InternSet<T>.Node node = buckets[hash & mask]; node != null; node = node.Next) {
            if (node.Hash == hash && comparer.Equals(node.Value, item)) {
                ExitLock();
                return new jsd<T>(node.Value, false);
            }
        }

        // Inserts the caller's own instance, which becomes the canonical one for later lookups.
        item = AddEntry(item, hash);
        ExitLock();
        return new jsd<T>(item, true);
    }

    /// <summary>
    /// Reads the bucket array without taking the lock.
    /// </summary>
    protected InternSet<T>.Node GetBucket(int hash)
    {
        return buckets[hash & mask];
    }

    /// <summary>
    /// Callers must hold the lock. The new node is prepended to its chain.
    /// </summary>
    protected T AddEntry(T item, int hash)
    {
        int index = hash & mask;
        InternSet<T>.Node entry = new InternSet<T>.Node(item, hash, buckets[index]);
        buckets[index] = entry;
        int previousCount = count;
        count = previousCount + 1;
        // Growth happens when the count reaches mask + 1. With mask 7, the eighth insert has
        // previousCount 7 and triggers Grow, which produces mask 15 and 16 buckets.
        if (previousCount == mask)
        {
            Grow();
        }
        return entry.Value;
    }

    private void Grow()
    {
        // The new mask is 2 * mask + 1, so each old index i splits into i and i + old bucket
        // count.
        int newMask = mask * 2 + 1;
        InternSet<T>.Node[] oldBuckets = buckets;
        InternSet<T>.Node[] newBuckets = new InternSet<T>.Node[newMask + 1];
        for (int index = 0; index < oldBuckets.Length; index++)
        {
            InternSet<T>.Node node = oldBuckets[index];
            while (node != null)
            {
                // Nodes are relinked rather than copied, and the cached Hash avoids calling
                // GetHashCode again. The order within a chain may be reversed.
                int target = node.Hash & newMask;
                InternSet<T>.Node next = node.Next;
                node.Next = newBuckets[target];
                newBuckets[target] = node;
                node = next;
            }
        }
        buckets = newBuckets;
        mask = newMask;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    protected void EnterLock()
    {
        System.Threading.Monitor.Enter(syncRoot);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    protected void ExitLock()
    {
        System.Threading.Monitor.Exit(syncRoot);
    }

    private string GetDebugText()
    {
        string text = ResourceStrings.gsqx(644133105);
        System.Type type = typeof(T);
        return string.Format(text, type, count);
    }

    /// <summary>
    /// Collects every stored value and groups them with T's default equality, which can differ from
    /// the comparer. It throws ApplicationException if any value appears more than once. It does
    /// not take the lock.
    /// </summary>
    public void EnsureUnique()
    {
        System.Collections.Generic.List<T> list = new System.Collections.Generic.List<T>();
        for (int i = 0; i < buckets.Length; i++)
        {
            InternSet<T>.Node node = buckets[i];
            while (node != null)
            {
                list.Add(node.Value);
                node = node.Next;
            }
        }

        if (System.Linq.Enumerable.ToArray<System.Linq.IGrouping<T, T>>(
            System.Linq.Enumerable.Where<System.Linq.IGrouping<T, T>>(
                System.Linq.Enumerable.GroupBy<T, T>(list,
                    (T item) => item),
                (System.Linq.IGrouping<T, T> group) => System.Linq.Enumerable.Count<T>(group) > 1)).Length != 0)
        {
            throw new System.ApplicationException();
        }
    }

    /// <summary>
    /// Read without the lock.
    /// </summary>
    public int GetCount()
    {
        return count;
    }

    /// <summary>
    /// One chain entry, which caches its item's hash so lookups and growth never have to recompute
    /// it.
    /// </summary>
    protected sealed class Node
    {
        public T Value;
        public int Hash;
        public InternSet<T>.Node Next;

        internal Node(T value, int hash, InternSet<T>.Node next)
        {
            Value = value;
            Hash = hash;
            Next = next;
        }

        private string GetDebugText()
        {
            if (Value == null) {
                return ResourceStrings.gsqx(643870397);
            }

            return Value.ToString();
        }
    }
}
