/*
 * Collects FunctionWrapper items without duplicates, keeping the order in which they were first
 * added. A HashSet of ItemKey values decides what counts as a duplicate, and a parallel list holds
 * the accepted items for Materialize. AddIfNew may first swap an item for one the resolver builds
 * from its expression.
 */
using System;
using System.Collections.Generic;

internal sealed partial class UniqueItemCollection
{
    private readonly IResolver resolver;
    private readonly List<FunctionWrapper> items = new List<FunctionWrapper>();
    /// <summary>
    /// Holds one key per list entry, since TryAdd appends to items only after keys accepts the key.
    /// </summary>
    private readonly System.Collections.Generic.HashSet<UniqueItemCollection.ItemKey> keys = new HashSet<UniqueItemCollection.ItemKey>();

    internal UniqueItemCollection(IResolver resolver)
    {
        this.resolver = resolver;
    }

    /// <summary>
    /// Items for which ConversionHelper2.IsEmptyTarget is true are replaced by the resolver's
    /// result before the duplicate check, so the stored item may differ from the argument.
    /// </summary>
    internal bool AddIfNew(FunctionWrapper item)
    {
        if (item == null)
        {
            throw new ArgumentNullException(StringTable.Get(-301768177));
        }
        return TryAdd(ResolveItem(item));
    }

    internal bool AddDirect(FunctionWrapper item)
    {
        if (item == null)
        {
            throw new ArgumentNullException(StringTable.Get(-301768188));
        }
        return TryAdd(item);
    }

    /// <summary>
    /// Stops at the first null element with ArgumentNullException, and items added before it stay.
    /// As with AddDirect, no item is resolved.
    /// </summary>
    internal void AddRange(IEnumerable<FunctionWrapper> source)
    {
        if (source == null)
        {
            throw new ArgumentNullException(StringTable.Get(-301768079));
        }
        using (IEnumerator<FunctionWrapper> enumerator = source.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                FunctionWrapper current = enumerator.Current;
                AddDirect(current);
            }
        }
    }

    internal Chain Materialize(bool flag)
    {
        return ConversionHelpers.SelectGey(items, false, flag);
    }

    internal bool Contains(FunctionWrapper item)
    {
        return keys.Contains(new UniqueItemCollection.ItemKey(item));
    }

    /// <summary>
    /// Returns false for a duplicate and leaves the list unchanged.
    /// </summary>
    private bool TryAdd(FunctionWrapper item)
    {
        bool flag = keys.Add(new UniqueItemCollection.ItemKey(item));
        if (flag)
        {
            items.Add(item);
        }
        return flag;
    }

    /// <summary>
    /// A null result from the resolver makes the ItemKey constructor throw inside TryAdd.
    /// </summary>
    private FunctionWrapper ResolveItem(FunctionWrapper item)
    {
        if (!ConversionHelper2.IsEmptyTarget(item))
        {
            return item;
        }
        return resolver.Resolve(item.GetExpression());
    }


    private partial struct ItemKey : IEquatable<ItemKey>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly FunctionWrapper item;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly int hashCode;

        /// <summary>
        /// The hash is computed once here and returned by GetHashCode, so later changes to the item
        /// don't change the stored hash.
        /// </summary>
        internal ItemKey(FunctionWrapper item)
        {
            this.item = (item ?? throw new ArgumentNullException(StringTable.Get(-301768174)));
            this.hashCode = ComputeHash(item);
        }

        /// <summary>
        /// A boxed value of another type, or null, is unequal. A matching key defers to IsEqualTo.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is UniqueItemCollection.ItemKey)
            {
                UniqueItemCollection.ItemKey other = (UniqueItemCollection.ItemKey)obj;
                return this.IsEqualTo(other);
            }
            return false;
        }

        public override int GetHashCode()
        {
            return this.hashCode;
        }
    }
}
