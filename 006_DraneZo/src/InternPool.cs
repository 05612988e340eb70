/*
 * Keeps one canonical instance for each distinct value in a chained hash table guarded by one
 * monitor. Find and Intern hash the value with the supplied comparer and walk the chain at hash &
 * mask. Intern adds a missing value through AddNew, which calls Resize once the entry count
 * reaches the slot count. The bucket array, mask and count are shared state, and Intern changes
 * them only between Lock and Unlock.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq;

internal abstract class InternPool<
    T0>
    where T0:
        class,
        IEquatable<
        T0>
{
    private readonly IEqualityComparer<
        T0> comparer;
    private object syncRoot = new object();
    /// <summary>
    /// Chain heads, with mask + 1 slots; AddNew pushes each new node at the head, so every chain
    /// runs newest first.
    /// </summary>
    private Bucket[] buckets;
    private int count;
    /// <summary>
    /// Kept equal to buckets.Length - 1, so hash &amp; mask lands in range even for negative
    /// hashes: mask 15 and hash -3 give slot 13.
    /// </summary>
    private int mask;
    /// <summary>
    /// Chains to the other constructor first so the array exists before each Intern call; an item
    /// equal to an earlier one is not added again.
    /// </summary>
    protected InternPool(IList<T0>
                      items, IEqualityComparer<T0> equalityComparer, int bucketMask)
        : this(equalityComparer,
               bucketMask)
    {
        for (int itemCount = items.Count, index = 0; index < itemCount; index++)
        {
            Intern(items[index]);
        }
    }

    protected InternPool(IEqualityComparer<
                      T0> equalityComparer, int bucketMask)
    {
        mask = bucketMask;
        buckets =
             new Bucket[bucketMask + 1];
        comparer = equalityComparer;
    }

    public T0 Find(T0 value)
    {
        if (value == null)
        {
            throw new
                ArgumentNullException(
                    StringDecoder2.GetString(1580449592));
        }

        // The cached HashCode is tested before Equals, so the comparer's Equals runs only on exact
        // hash matches.
        int hash = comparer.GetHashCode(value);
        Lock();
        for (
            Bucket bucket = buckets[
                hash & mask];
            bucket != null;
            bucket =
                bucket.Next)
        {
            if (bucket.HashCode == hash &&
                comparer.Equals(
                    bucket.Value,
                    value))
            {
                Unlock();
                return bucket.Value;
            }
        }

        Unlock();
        return null;
    }

    /// <summary>
    /// The flag is true only when this call added value; on a match it is false, and the stored
    /// instance comes back, which may be a different object from value.
    /// </summary>
    public OptionalValue2<T0>
    Intern(T0 value)
    {
        if (value == null)
        {
            throw new
                ArgumentNullException(
                    StringDecoder2.GetString(1580449741));
        }

        int hash = comparer.GetHashCode(value);
        Lock();
        for (
            Bucket bucket = buckets[
                hash & mask];
            bucket != null;
            bucket =
                bucket.Next)
        {
            if (bucket.HashCode == hash &&
                comparer.Equals(
                    bucket.Value,
                    value))
            {
                Unlock();
                return new OptionalValue2<
                    T0>(bucket.Value,
                        false);
            }
        }

        // Added while the lock taken for the search is still held, so no equal value can be
        // inserted between the failed search and this insert.
        value = AddNew(value, hash);
        Unlock();
        return new OptionalValue2<T0
        >(value,
          true);
    }

    protected Bucket GetBucket(
        int hash)
    {
        return buckets[
            hash & mask];
    }

    /// <summary>
    /// Takes no lock and does no search of its own: the caller must hold the lock and have checked
    /// that the value is absent, as Intern does.
    /// </summary>
    protected T0 AddNew(T0 value,
                      int hash)
    {
        int
            previousCount =
                default;
        int index = hash & mask;
        Bucket
            bucket =
                new Bucket(value,
                        hash,
                        buckets[
                            index]);
        buckets[index] = bucket;
        previousCount = count;
        count =
            previousCount + 1;
        // previousCount == mask means the table now holds mask + 1 entries: with mask 15, the 16th
        // add resizes the table to mask 31 and 32 slots.
        if (previousCount ==
            mask)
        {
            Resize();
        }

        return bucket.Value;
    }

    private void
    Resize()
    {
        Bucket entry, next;
        int index;
        int newMask = mask *
                2 + 1;
        Bucket[]
            newBuckets;
        Bucket[] oldBuckets =
            buckets;
        newBuckets = new Bucket[
            newMask + 1];
        for (
            index = 0;
            index <
            oldBuckets.Length;
            index++)
        {
            entry =
                oldBuckets[
                    index];
            while (
                entry !=
                null)
            {
                // Re-slots each entry by its cached HashCode without calling the comparer; the
                // existing nodes are relinked, and entries that share a new slot end up in reverse
                // order.
                int
                    slot =
                        entry.HashCode &
                        newMask;
                // Next must be read before the node is pushed onto the new chain, because that
                // push overwrites it.
                next = entry.Next;
                entry.Next =
                    newBuckets[
                        slot];
                newBuckets[slot] =
                    entry;
                entry = next;
            }
        }

        buckets = newBuckets;
        mask = newMask;
    }

    [MethodImpl(
        MethodImplOptions.AggressiveInlining)
    ]

    protected void Lock()
    {
        System.Threading.Monitor.Enter(
            syncRoot);
    }

    [MethodImpl(
        MethodImplOptions.AggressiveInlining)
    ]

    protected void Unlock()
    {
        System.Threading.Monitor.Exit(
            syncRoot);
    }

    private string GetDebugText()
    {
        return
            string.Format(
                StringDecoder2.GetString(
                    1580449734),
                typeof(T0),
                count);
    }

    /// <summary>
    /// Throws ApplicationException if any two stored values are equal under T0's default equality,
    /// which GroupBy uses here in place of the pool's comparer.
    /// </summary>
    public void VerifyUnique()
    {
        List<
            T0> values =
            new List<
                T0>();
        for (
            int index = 0;
            index <
            buckets.Length;
            index++)
        {
            for (
                Bucket bucket =
                    buckets[
                        index];
                bucket != null;
                bucket =
                    bucket.Next)
            {
                values.Add(
                    bucket.Value);
            }
        }

        if (values.GroupBy
                (item => item).Where
                (group => group.Count() >
                      1)
            .ToArray().Length !=
            0)
        {
            throw new
                ApplicationException(
                );
        }
    }

    public int GetCount()
    {
        return
            count;
    }

    /// <summary>
    /// Chain node whose stored HashCode serves both the lookup pre-check and Resize.
    /// </summary>
    protected sealed class
        Bucket
    {
        public T0 Value;
        public int HashCode;
        public Bucket Next;
        internal Bucket(T0 value, int hashCode, Bucket next)
        {
            Value = value;
            HashCode = hashCode;
            Next = next;
        }

        private string GetDebugText()
        {
            return
                Value ==
                null
                    ? StringDecoder2.GetString(
                        1580709356)
                    : Value
                      .ToString();
        }
    }
}
