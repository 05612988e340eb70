internal abstract class KeyedTreeNode<T0> where T0 : System.IComparable
{
    protected IStreamObject metadata;
    protected KeyedTreeNode<T0> parent;
    private RangeLookup<T0> children;
    private PairAccessor<T0> range;
    private SortedPairList<T0> values;

    public abstract T0 ToMetadata(IStreamObject value);

    public abstract IStreamObject ToMetadata(T0 key);
    public abstract KeyedTreeNode<T0> Attach(IChannelState state, KeyedTreeNode<T0> node);
    public abstract string ValuesKey();
    private int entryCount = -1;

    public KeyedTreeNode(IStreamObject data)
    {
        // Only the public constructor rejects null data. The internal one, which also sets the
        // parent, does no check.
        if (data == null)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581169933));
        }

        metadata = data;
    }

    internal KeyedTreeNode(IStreamObject data, KeyedTreeNode<T0> parentNode)
    {
        parent = parentNode;
        metadata = data;
    }

    ///<summary> 
    /// Convenience function, calling the built-in CompareTo method.
    /// For readability.
    ///</summary>
    internal static int CompareKeys(T0 first, T0 second)
    {
        return first.CompareTo(second);
    }

    ///<summary> 
    /// Searches for data, corresponding to the point
    ///</summary>
    ///<param name="key"> parametrized point coordinate</param>
    public IStreamObject Lookup(T0 key)
    {
        // Values are checked before children, so a node that has values is always treated as a
        // leaf.
        if (GetValues() != null)
        {
            return GetValues().GetByKey(key);
        }

        if (GetChildren() != null)
        {
            KeyedTreeNode<T0> child = GetChildren().FindRange(key);
            // No child range covers the key, so the key is absent from this subtree.
            if (child == null)
            {
                return null;
            }

            return child.Lookup(key);
        }

        return null;
    }

    ///<summary> gets the child nodes</summary>
    public RangeLookup<T0> GetChildren()
    {
        // Built once from the metadata and cached. Later changes to that entry are not picked up
        // while the field is non-null.
        if (children == null && metadata.__na9da9eac0c02df734c1add76()
                .ContainsKey(StringDecoder2.GetString(1580231742)))
        {
            children = new RangeLookup<T0>(this,
                metadata.__na9da9eac0c02df734c1add76()[StringDecoder2.GetString(1580231742)].GetSdl());
        }

        return children;
    }

    ///<summary> gets the key range</summary>
    public PairAccessor<T0> GetRange()
    {
        if (IsEmpty())
        {
            return null;
        }

        // Built lazily and cached, the same way as the children.
        if (range == null && metadata.__na9da9eac0c02df734c1add76().ContainsKey(StringDecoder2.GetString(1581169937)))
        {
            range = new PairAccessor<T0>(this, metadata.__na9da9eac0c02df734c1add76()[StringDecoder2.GetString(1581169937)].GetSdl());
        }

        return range;
    }

    private bool IsEmpty()
    {
        // A node counts as empty when it has no metadata, or when its metadata has neither a
        // values entry nor a children entry.
        if (metadata == null || metadata.__na9da9eac0c02df734c1add76() == null)
        {
            return true;
        }

        if (metadata.__na9da9eac0c02df734c1add76().ContainsKey(StringDecoder2.GetString(1580230524)))
        {
            return false;
        }

        return !metadata.__na9da9eac0c02df734c1add76().ContainsKey(StringDecoder2.GetString(1580231742));
    }

    ///<summary> gets the dataItems.</summary>
    public SortedPairList<T0> GetValues()
    {
        if (IsEmpty())
        {
            return null;
        }

        // The cached list is only built when the entry named by ValuesKey exists. Otherwise null
        // is returned and the node is handled as an inner node or as having no data.
        if (values == null && metadata.__na9da9eac0c02df734c1add76().ContainsKey(ValuesKey()))
        {
            values = new SortedPairList<T0>(this,
                metadata.__na9da9eac0c02df734c1add76()[ValuesKey()].GetSdl());
        }

        return values;
    }

    private void ResetCount()
    {
        entryCount = -1;
    }

    ///<summary> 
    /// This function returns the total number of leaves (interval or
    /// casual data) in this node.
    ///</summary>
    public int CountEntries()
    {
        if (IsEmpty())
        {
            return 0;
        }

        // -1 marks the cached count as unknown. Any value of zero or more is reused until
        // ResetCount clears it on this node.
        if (entryCount == -1)
        {
            // For inner nodes, the count is the sum of the leaf counts in all child subtrees, not
            // the number of children.
            if (GetChildren() != null)
            {
                // child entries are nodes too.
                // recursive call need
                entryCount = 0;

                for (int index = 0; index < GetChildren().RangeCount(); index++)
                {
                    entryCount += GetChildren()[index].CountEntries();
                }
            }
            else
            {
                // entries are data. No recursive call needed
                entryCount = GetValues().GetCount();
            }
        }

        return entryCount;
    }

    ///<summary> 
    ///  This function is supposed to traverse recursively the whole subtree
    ///  (of a node) and fills a dictionary that contains the results.
    ///</summary>
    ///<param name="container">rekusively updated collection of leaves</param>
    internal void CollectInto(DefaultValueDictionary<T0, IStreamObject> container)
    {
        if (IsEmpty())
        {
            return;
        }

        // Children take priority here, and the method returns after visiting them, so values are
        // only gathered from nodes that have no children.
        if (GetChildren() != null)
        {
            for (int childIndex = 0; childIndex < GetChildren().RangeCount(); childIndex++)
            {
                GetChildren()[childIndex].CollectInto(container);
            }

            return;
        }

        if (GetValues() != null)
        {
            // Entries are added in the order their index runs.
            for (int valueIndex = 0; valueIndex < GetValues().GetCount(); valueIndex++)
            {
                container.Add(GetValues().GetKeyAt(valueIndex), GetValues().GetValueAt(valueIndex));
            }
        }
    }

    ///<summary> 
    ///  This function is supposed to traverse recursively the whole subtree
    ///  (of a node) and fills a list that contains the results.
    ///</summary>
    ///<param name="container">rekusively updated collection of leaves</param>
    internal void CollectInto(System.Collections.Generic.List<IStreamObject> container)
    {
        if (IsEmpty())
        {
            return;
        }

        if (GetChildren() != null)
        {
            for (int childIndex = 0; childIndex < GetChildren().RangeCount(); childIndex++)
            {
                GetChildren()[childIndex].CollectInto(container);
            }

            return;
        }

        if (GetValues() != null)
        {
            for (int valueIndex = 0; valueIndex < GetValues().GetCount(); valueIndex++)
            {
                container.Add(GetValues().GetValueAt(valueIndex));
            }
        }
    }

    ///<summary> calls the traverse function and retrieves the specific leaves</summary>
    public DefaultValueDictionary<T0, IStreamObject> ToDictionary()
    {
        // An empty node yields an empty dictionary, never null.
        DefaultValueDictionary<T0, IStreamObject> result = new DefaultValueDictionary<T0, IStreamObject>();
        if (!IsEmpty())
        {
            CollectInto(result);
        }

        return result;
    }

    ///<summary> calls the traverse function and retrieves the specific leaves</summary>
    public System.Collections.Generic.List<IStreamObject> ToList()
    {
        // An empty node yields an empty list, never null.
        System.Collections.Generic.List<IStreamObject> result = new System.Collections.Generic.List<IStreamObject>();
        if (!IsEmpty())
        {
            CollectInto(result);
        }

        return result;
    }

    ///<summary> 
    ///  Indexer. 
    ///</summary>
    [System.Runtime.CompilerServices.IndexerName("Entry")]
    public IStreamObject this[T0 key]
    {
        get
        {
            // An empty node returns null for any key instead of searching.
            if (IsEmpty())
            {
                return null;
            }

            return Lookup(key);
        }
    }

    ///<summary> 
    ///  Rekursively retrieves the intervall with certain index position
    ///  (specific leaf)
    ///</summary>
    ///<param name="index">
    /// position of the current interval in the containing
    /// node</param>
    public IStreamObject GetAt(int index)
    {
        if (IsEmpty())
        {
            return null;
        }

        if (GetValues() != null)
        {
            return GetValues().GetValueAt(index);
        }

        if (GetChildren() != null)
        {
            int offset = 0;
            for (int childIndex = 0; childIndex < GetChildren().RangeCount(); childIndex++)
            {
                KeyedTreeNode<T0> child = GetChildren()[childIndex];

                // Children are walked in order, and each one's entry count is added to offset, so
                // a global index becomes a local one. For child counts 3 and 4, index 5 skips the
                // first child (offset 3) and asks the second for local index 2.
                if ((offset + child.CountEntries()) > index)
                {
                    return child.GetAt(index - offset);
                }

                offset += child.CountEntries();
            }
        }

        // Reached when the node has neither values nor children, or when index is at or past the
        // total entry count.
        return null;
    }

    ///<summary> 
    /// Search method. Returns true, if this point is contained in any
    /// of the tree leaves
    ///</summary>
    ///<param name="key"> point to be searched for</param>
    public bool Contains(T0 key)
    {
        // The cached count is cleared first because the call below may change the node's entries.
        ResetCount();
        if (IsEmpty())
        {
            return false;
        }

        if (GetValues() != null)
        {
            return GetValues().Remove(key);
        }

        if (GetChildren() != null)
        {
            KeyedTreeNode<T0> child = GetChildren().FindRange(key);
            if (child != null)
            {
                return child.Contains(key);
            }
        }

        return false;
    }

    private void InitializeValues()
    {
        // Adds an empty array under ValuesKey, so IsEmpty and GetValues then see this node as a
        // leaf.
        metadata.__na9da9eac0c02df734c1add76().AddChild(ValuesKey(), new JsonArrayNode(metadata as DocumentContext));
    }

    ///<summary> Add interval method. adds the interval to the tree</summary>
    ///<param name="key">interval key</param>
    ///<param name="data">IntervalData reference</param>
    public void AddValue(T0 key, IStreamObject data)
    {
        // The cached count is cleared before the write, so the next CountEntries call recounts
        // this node.
        ResetCount();
        // A node with neither a values entry nor a children entry gets an empty values array here,
        // which turns it into a leaf so the write below has a place to go.
        if (IsEmpty())
        {
            InitializeValues();
        }

        if (GetValues() != null)
        {
            GetValues().Set(key, data);
            // The key range only ever widens. With a range of [10, 20], key 5 moves the first
            // bound to 5 and key 25 moves the second bound to 25, while key 15 leaves both
            // unchanged.
            if (GetRange() != null)
            {
                if (KeyedTreeNode<T0>.CompareKeys(key, GetRange().GetFirst()) < 0)
                {
                    GetRange().SetFirst(key);
                }

                if (KeyedTreeNode<T0>.CompareKeys(key, GetRange().GetSecond()) > 0)
                {
                    GetRange().SetSecond(key);
                }
            }
        }
        else if (GetChildren() != null)
        {
            KeyedTreeNode<T0> child = GetChildren().FindRange(key, true);
            if (child != null)
            {
                child.AddValue(key, data);
            }
        }
    }

    ///<summary> adds the leaf to the tree</summary>
    ///<param name="key">leaf key point</param>
    ///<param name="data">data reference for the stored object</param>
    public void SetValue(T0 key, IStreamObject data)
    {
        // The cached count is cleared before the write, so the next CountEntries call recounts
        // this node.
        ResetCount();
        // A node with neither a values entry nor a children entry gets an empty values array here,
        // so it becomes a leaf before the write.
        if (IsEmpty())
        {
            InitializeValues();
        }

        if (GetValues() != null)
        {
            GetValues().Add(key, data);
            if (GetRange() != null)
            {
                if (KeyedTreeNode<T0>.CompareKeys(key, GetRange().GetFirst()) < 0)
                {
                    GetRange().SetFirst(key);
                }

                if (KeyedTreeNode<T0>.CompareKeys(key, GetRange().GetSecond()) > 0)
                {
                    GetRange().SetSecond(key);
                }
            }
        }
        else if (GetChildren() != null)
        {
            KeyedTreeNode<T0> child = GetChildren().FindRange(key, true);
            if (child != null)
            {
                child.SetValue(key, data);
            }
        }
    }
}

internal abstract class KeyBase : System.IComparable
{
    private IStreamObject data;

    public abstract int CompareTo(object other);
    public KeyBase(IStreamObject value)
    {
        data = value;
    }
}

internal sealed class Binding2 : FilterSpec
{
    private CssValue scope;
    private PaintValue declaration;

    internal CssValue GetScope()
    {
        return scope;
    }

    internal void SetScope(CssValue value)
    {
        scope = value;
    }

    internal PaintValue GetDeclaration()
    {
        return declaration;
    }

    internal void SetDeclaration(PaintValue value)
    {
        declaration = value;
    }
}

/// <summary>
/// The setters are private, so the values set in the constructor cannot be changed afterwards.
/// </summary>
internal sealed class LoadOptions3
{
    private int timeout;
    private IPropertySet policy;
    private bool enabled;

    public LoadOptions3(int timeoutValue, IPropertySet policyValue, bool enabledValue)
    {
        SetTimeout(timeoutValue);
        SetPolicy(policyValue);
        SetEnabled(enabledValue);
    }

    internal int GetTimeout()
    {
        return timeout;
    }

    private void SetTimeout(int value)
    {
        timeout = value;
    }

    internal IPropertySet GetPolicy()
    {
        return policy;
    }

    private void SetPolicy(IPropertySet value)
    {
        policy = value;
    }

    internal bool IsEnabled()
    {
        return enabled;
    }

    private void SetEnabled(bool value)
    {
        enabled = value;
    }
}

internal sealed class CacheFlushJob : GuardedOperation
{
    protected override void Execute()
    {
        GetState().bcrb();
    }
}
