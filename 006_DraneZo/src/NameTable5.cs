/*
 * Interns strings and the objects built from them, so that equal inputs yield one shared instance.
 * Strings pass through stringPool and then scopePool to become NullableText terms. Qualified names
 * made of four terms are pooled in resultTable, which on a miss also pools a ComponentKey in
 * bindingTable. Items, sequences and argument lists have their own pools. Each pool finds entries
 * by hash chain between Lock and Unlock, and adds them through AddNew on a miss.
 */
using System.Collections.Generic;

internal sealed class NameTable5
{
    /// <summary>
    /// Both string pools use the Config2.Lookup comparers when the constructor flag is set, and
    /// their default comparers otherwise.
    /// </summary>
    private readonly StringComparerHolder stringPool;
    private readonly StringInterner2 scopePool;
    private readonly NameTable5.ResultTable resultTable;
    private readonly NameTable5.BindingTable bindingTable;
    private readonly NameTable5.ItemTable itemTable;
    private readonly NameTable5.SequenceTable sequenceTable;
    private readonly NameTable5.ArgumentTable argumentTable;

    public NameTable5(bool useCustomComparers)
    {
        stringPool = useCustomComparers ? new StringComparerHolder(Config2.Lookup.NameComparer) : new StringComparerHolder();
        scopePool = useCustomComparers ? new StringInterner2(Config2.Lookup.ScopeComparer) : new StringInterner2();
        resultTable = new NameTable5.ResultTable();
        bindingTable = new NameTable5.BindingTable();
        itemTable = new NameTable5.ItemTable();
        sequenceTable = new NameTable5.SequenceTable();
        argumentTable = new NameTable5.ArgumentTable();
    }

    /// <summary>
    /// Null passes through; any other string is replaced by its pooled instance.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public string InternName(string name)
    {
        if (name == null)
        {
            return null;
        }
        return stringPool.Intern(name).Value;
    }

    /// <summary>
    /// Strings go through stringPool first, so scopePool is always keyed by the pooled string; null
    /// maps to NullableText.Null without touching either pool.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public NullableText ResolveTerm(string name)
    {
        if (name == null)
        {
            return NullableText.Null;
        }
        name = stringPool.Intern(name).Value;
        return scopePool.GetOrAdd(name).Value;
    }

    /// <summary>
    /// Each part is interned before Combine builds the combined name, then all four are resolved to
    /// terms. The lowered and upper forms are left null, so BindingTable derives them when it
    /// builds a new key.
    /// </summary>
    public QualifiedName MakeNodeFromNames(string prefix, string localName, string namespaceUri)
    {
        prefix = InternName(prefix);
        localName = InternName(localName);
        namespaceUri = InternName(namespaceUri);
        string combined = QualifiedName.Combine(prefix, localName, namespaceUri);
        NullableText prefixTerm = ResolveTerm(prefix);
        NullableText localTerm = ResolveTerm(localName);
        NullableText namespaceTerm = ResolveTerm(namespaceUri);
        NullableText combinedTerm = ResolveTerm(combined);
        return MakeNode(prefixTerm, localTerm, namespaceTerm, combinedTerm);
    }

    public QualifiedName MakeNode(NullableText prefix, NullableText localName, NullableText namespaceUri, NullableText combined)
    {
        return resultTable.InternResult(prefix, localName, namespaceUri, combined, NullableText.Null, NullableText.Null, this);
    }

    public QualifiedName MakeNode(NullableText prefix, NullableText localName, NullableText namespaceUri, NullableText combined, NullableText lowered, NullableText upper)
    {
        return resultTable.InternResult(prefix, localName, namespaceUri, combined, lowered, upper, this);
    }

    public QualifiedName InternNode(QualifiedName node)
    {
        return resultTable.Intern(node).Value;
    }

    public LookupKey2 MakeItem(QualifiedName name, NullableText qualifier)
    {
        return itemTable.InternItem(name, qualifier);
    }

    public OptionalValue2<ItemSet5> MakeSequence(List<LookupKey2> items)
    {
        return sequenceTable.InternSequence(items);
    }

    /// <summary>
    /// names must not be null, but its elements may be; null elements become NullableText.Null. The
    /// terms list is rented, and ToArray copies it into Items before the list goes back to
    /// XrkListPool, so Items does not share the pooled list.
    /// </summary>
    public ItemList8 MakeArgumentList(string[] names)
    {
        List<NullableText> terms = XrkListPool.Rent();
        for (int index = 0; index < names.Length; index++)
        {
            terms.Add(ResolveTerm(names[index]));
        }
        OptionalValue2<ItemList8> result = argumentTable.InternArgument(terms);
        if (result.HasValue)
        {
            result.Value.Items = terms.ToArray();
        }
        XrkListPool.Return(terms);
        return result.Value;
    }

    public StringInterner2 GetScopePool()
    {
        return scopePool;
    }

    public StringComparerHolder GetStringPool()
    {
        return stringPool;
    }

    /// <summary>
    /// Calls VerifyUnique on each of the seven pools in declaration order.
    /// </summary>
    public void ClearAll()
    {
        stringPool.VerifyUnique();
        scopePool.VerifyUnique();
        resultTable.VerifyUnique();
        bindingTable.VerifyUnique();
        itemTable.VerifyUnique();
        sequenceTable.VerifyUnique();
        argumentTable.VerifyUnique();
    }

    public int StringPoolCount()
    {
        return stringPool.GetCount();
    }

    public int ScopePoolCount()
    {
        return scopePool.GetCount();
    }

    public int ResultTableCount()
    {
        return resultTable.GetCount();
    }

    public int BindingTableCount()
    {
        return bindingTable.GetCount();
    }

    public int ItemTableCount()
    {
        return itemTable.GetCount();
    }

    public int SequenceTableCount()
    {
        return sequenceTable.GetCount();
    }

    public int ArgumentTableCount()
    {
        return argumentTable.GetCount();
    }

    /// <summary>
    /// Every table below follows the same pattern. The hash is computed before Lock, and bucket
    /// chains are matched by hash and then by full value. Unlock runs before every return, and on a
    /// miss the value returned by AddNew is handed back rather than the freshly built one.
    /// </summary>
    private sealed class SequenceTable : InternPool<ItemSet5>
    {
        private static readonly IEqualityComparer<ItemSet5> Comparer = new EquatableComparer<ItemSet5>();

        /// <summary>
        /// The OptionalValue2 flag is false for an existing sequence and true for a new one.
        /// </summary>
        public OptionalValue2<ItemSet5> InternSequence(List<LookupKey2> items)
        {
            int hash = ItemSet5.ComputeHash(items);
            Lock();
            for (InternPool<ItemSet5>.Bucket bucket = GetBucket(hash); bucket != null; bucket = bucket.Next)
            {
                if (bucket.Hash == hash && ItemSet5.SameItems(bucket.Value, items))
                {
                    Unlock();
                    return new OptionalValue2<ItemSet5>(bucket.Value, false);
                }
            }
            // items is copied, so the caller may reuse or change its list after interning.
            ItemSet5 created = ItemSet5.Create(new List<LookupKey2>(items));
            created = AddNew(created, hash);
            Unlock();
            return new OptionalValue2<ItemSet5>(created, true);
        }
    }

    private sealed class ItemTable : InternPool<LookupKey2>
    {
        private static readonly IEqualityComparer<LookupKey2> Comparer = new EquatableComparer<LookupKey2>();

        public LookupKey2 InternItem(QualifiedName name, NullableText qualifier)
        {
            int hash = LookupKey2.CombineHash(name, qualifier);
            Lock();
            for (InternPool<LookupKey2>.Bucket bucket = GetBucket(hash); bucket != null; bucket = bucket.Next)
            {
                if (bucket.Hash == hash && LookupKey2.Matches(bucket.Value, name, qualifier))
                {
                    Unlock();
                    return bucket.Value;
                }
            }
            LookupKey2 created = LookupKey2.Create(name, qualifier);
            created = AddNew(created, hash);
            Unlock();
            return created;
        }
    }

    private sealed class BindingTable : InternPool<ComponentKey>
    {
        private static readonly IEqualityComparer<ComponentKey> Comparer = new EquatableComparer<ComponentKey>();

        /// <summary>
        /// Equality here ignores lowered and upper; they matter only when a new key is built.
        /// </summary>
        public ComponentKey InternBinding(NullableText prefix, NullableText localName, NullableText namespaceUri, NullableText combined, NullableText lowered, NullableText upper, NameTable5 table)
        {
            int hash = ComponentKey.ComputeHash(prefix, localName, namespaceUri, combined);
            Lock();
            for (InternPool<ComponentKey>.Bucket bucket = GetBucket(hash); bucket != null; bucket = bucket.Next)
            {
                if (bucket.Hash == hash && ComponentKey.AreComponentsEqual(bucket.Value, prefix, localName, namespaceUri, combined))
                {
                    Unlock();
                    return bucket.Value;
                }
            }
            if (NullableText.IsNull(lowered))
            {
                // Missing lowered and upper forms are derived from prefix and interned in the
                // shared scopePool.
                lowered = prefix.InternLowered(table.scopePool);
            }
            if (NullableText.IsNull(upper))
            {
                upper = prefix.InternUpper(table.scopePool);
            }
            ComponentKey created = new ComponentKey(prefix, localName, namespaceUri, combined, lowered, upper);
            created = AddNew(created, hash);
            Unlock();
            return created;
        }
    }

    private sealed class ArgumentTable : InternPool<ItemList8>
    {
        private static readonly IEqualityComparer<ItemList8> Comparer = new EquatableComparer<ItemList8>();

        public OptionalValue2<ItemList8> InternArgument(IList<NullableText> terms)
        {
            int hash = ItemList8.ComputeHash(terms);
            Lock();
            for (InternPool<ItemList8>.Bucket bucket = GetBucket(hash); bucket != null; bucket = bucket.Next)
            {
                if (bucket.Hash == hash && ItemList8.SequenceEquals(bucket.Value, terms))
                {
                    Unlock();
                    return new OptionalValue2<ItemList8>(bucket.Value, false);
                }
            }
            // Wrap receives the caller's terms list; MakeArgumentList copies that list into Items
            // afterwards.
            ItemList8 created = ItemList8.Wrap(terms);
            created = AddNew(created, hash);
            Unlock();
            return new OptionalValue2<ItemList8>(created, true);
        }
    }

    private sealed class ResultTable : InternPool<QualifiedName>
    {
        private static readonly IEqualityComparer<QualifiedName> Comparer = new EquatableComparer<QualifiedName>();

        public QualifiedName InternResult(NullableText prefix, NullableText localName, NullableText namespaceUri, NullableText combined, NullableText lowered, NullableText upper, NameTable5 table)
        {
            int hash = QualifiedName.ComputeHash(prefix, localName, namespaceUri, combined);
            Lock();
            for (InternPool<QualifiedName>.Bucket bucket = GetBucket(hash); bucket != null; bucket = bucket.Next)
            {
                if (bucket.Hash == hash && QualifiedName.Matches(bucket.Value, prefix, localName, namespaceUri, combined))
                {
                    Unlock();
                    return bucket.Value;
                }
            }
            // A miss pools the matching ComponentKey in bindingTable while this table is still
            // locked, so the binding pool is entered nested inside the result pool, not the other
            // way round.
            QualifiedName created = QualifiedName.Create(table.bindingTable.InternBinding(prefix, localName, namespaceUri, combined, lowered, upper, table));
            created = AddNew(created, hash);
            Unlock();
            return created;
        }
    }
}
