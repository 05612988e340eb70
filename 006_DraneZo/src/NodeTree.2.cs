/// <summary>
/// A node in a doubly linked chain of trees, joined through Next and Previous, that holds raw
/// Items, indexed Children and Leaves lists, and Column connectors. AddItem, AddConnector and
/// AppendSibling act on the last node of the chain, walking Next recursively. RebuildIndex sorts
/// Items into Children and Leaves, and Serialize writes the items and connector endpoints as text.
/// SetMember, GetMember and InvokeMember expose the fields and methods to dynamic callers by
/// numeric hash, and pass unknown hashes to the base class.
/// </summary>
internal sealed class NodeTree : LayoutBase
{
    public NodeTree Previous;

    public Collection<object> Connectors;

    public Collection<object> Leaves;

    public Collection<object> Children;

    /// <summary>
    /// Holds a mix of IndexedItem, Leaf, NodeTree and other objects; Children and Leaves are
    /// separate lists that RebuildIndex fills from it.
    /// </summary>
    public IValueContainer Items;

    public NodeTree Next;

    public Leaf Anchor;

    public NodeTree(Leaf anchor)
    {
        InitializeFields(this, anchor);
    }

    /// <summary>
    /// Every list starts as a new empty collection, so the first RebuildIndex call finds Children
    /// and Leaves empty and fills them.
    /// </summary>
    protected static void InitializeFields(NodeTree tree, Leaf anchor)
    {
        tree.Children = new Collection<object>();
        tree.Leaves = new Collection<object>();
        tree.Items = new Collection<object>();
        tree.Connectors = new Collection<object>();
        tree.Anchor = anchor;
        tree.Next = null;
        tree.Previous = null;
    }

    public Collection<object> GetChildren()
    {
        this.RebuildIndex();
        return this.Children;
    }

    public Collection<object> GetConnectors()
    {
        return this.Connectors;
    }

    public void AddItem(object item)
    {
        // Only the tail of the chain (Next null) stores the item, through a dynamic member call on
        // Items whose integer result is discarded; earlier nodes pass the item along.
        if (this.Next == null)
        {
            Interop.ToInt32(Interop.InvokeMember((object)this.Items, StringTable.Get(-1036514912), 1247875546, new object[] { item }));
            return;
        }

        this.Next.AddItem(item);
    }

    public void AddConnector(Column column)
    {
        // Parent ends up as the tail node: each level sets it to its Next, and the tail's own call
        // sets it to itself before adding the column.
        if (this.Next == null)
        {
            column.Parent = this;
            this.Connectors.Add(column);
            return;
        }

        column.Parent = this.Next;
        this.Next.AddConnector(column);
    }

    public void AppendSibling(Leaf leaf)
    {
        if (this.Next == null)
        {
            // The new tree, anchored on leaf, becomes the tail, and its Previous points back so
            // the chain can be walked in both directions.
            this.Next = new NodeTree(leaf);
            this.Next.Previous = this;
            return;
        }

        this.Next.AppendSibling(leaf);
    }

    public void CommitNext()
    {
        // Puts the Next node into this node's own Items through the same member call AddItem uses,
        // which is how Serialize later reaches it as a nested NodeTree; unlike AddItem, it does
        // not walk the chain.
        Interop.ToInt32(Interop.InvokeMember((object)this.Items, StringTable.Get(-1036514912), 1247875546, new object[] { this.Next }));
    }

    public void RebuildIndex()
    {
        // Works only while both lists are empty, so Items added after the first build are not
        // indexed until Children and Leaves are cleared.
        if (this.Leaves.Count > 0 || this.Children.Count > 0)
        {
            return;
        }

        int index = 0;
        IValueContainer items = this.Items;
        // The item count is read through a dynamic member lookup on every pass of the loop.
        while (index < (int)Interop.GetMember((object)items, StringTable.Get(-1036693111), 520590566, true))
        {
            object obj = items[index];
            int position = index;
            index = position + 1;
            int current = position;
            // Index is the position within Items, not within the target list: for Items [Leaf,
            // IndexedItem, NodeTree, Leaf], the leaves get 0 and 3, the IndexedItem gets 1, and
            // the NodeTree is skipped. An object that is an IndexedItem goes to Children even if
            // it is also a Leaf.
            if (obj is IndexedItem)
            {
                ((IndexedItem)obj).Index = current;
                this.Children.Add(obj);
            }
            else if (obj is Leaf)
            {
                ((Leaf)obj).Index = current;
                this.Leaves.Add(obj);
            }
        }
    }

    public Collection<object> GetLeaves()
    {
        this.RebuildIndex();
        return this.Leaves;
    }

    public string Serialize()
    {
        string text = string.Empty;
        // The output is an opening marker, each item's own text in Items order, two more markers,
        // one record per connector, and a closing marker; objects of any other type in Items are
        // left out.
        text = Interop.Concat(text, StringTable.Get(-1037674731));
        int index = 0;
        IValueContainer items = this.Items;
        while (index < (int)Interop.GetMember((object)items, StringTable.Get(-1036693111), 520590566, true))
        {
            object obj = items[index];
            index++;
            if (obj is IndexedItem)
            {
                text = Interop.Concat(text, ((IndexedItem)obj).Serialize());
            }
            else if (obj is Leaf)
            {
                text = Interop.Concat(text, ((Leaf)obj).Serialize());
            }
            else if (obj is NodeTree)
            {
                // Nested trees placed by CommitNext serialize recursively and write their own
                // items and connectors inside this text.
                text = Interop.Concat(text, ((NodeTree)obj).Serialize());
            }
        }

        text = Interop.Concat(text, StringTable.Get(-1037674555));
        text = Interop.Concat(text, StringTable.Get(-1037674535));
        int num = 0;
        Collection<object> connectors = this.Connectors;
        while (num < connectors.Count)
        {
            // Every connector must be a Column; any other type throws InvalidCastException here.
            Column column = (Column)connectors[num];
            num++;
            double x = 0.0;
            double y = 0.0;
            // The endpoint follows the sign of the direction: DirectionX -1 and DirectionY 0.5
            // give x = MinX and y = MaxY, and a zero direction counts as positive.
            if (column.DirectionY >= 0.0)
            {
                y = (double)column.MaxY;
            }
            else
            {
                y = (double)column.MinY;
            }

            if (column.DirectionX >= 0.0)
            {
                x = (double)column.MaxX;
            }
            else
            {
                x = (double)column.MinX;
            }

            // Each record holds x, y, Label, DirectionX and DirectionY, with the same table string
            // between them.
            text = Interop.Concat(text, Interop.Concat(Interop.Concat(Interop.Concat(Interop.Concat(Interop.Concat(Interop.Concat(Interop.Concat(Interop.Concat(Interop.Concat(Interop.Concat(StringTable.Get(-1037674516), Interop.ToText(x)), StringTable.Get(-1036564008)), Interop.ToText(y)), StringTable.Get(-1036564008)), column.Label), StringTable.Get(-1036564008)), Interop.ToText(column.DirectionX)), StringTable.Get(-1036564008)), Interop.ToText(column.DirectionY)), StringTable.Get(-1037674499)));
        }

        text = Interop.Concat(text, StringTable.Get(-1037674610));
        return text;
    }

    public void AddDefaultMarker()
    {
        Collection<object> children = this.Children;
        object obj;

        // The shared Sentinel is created on first use, and every tree appends that same instance
        // afterwards.
        if (Sentinel.Instance == null)
        {
            Sentinel sentinel;
            sentinel = new Sentinel();
            Sentinel.Instance = sentinel;
            obj = Sentinel.Instance;
        }
        else
        {
            obj = Sentinel.Instance;
        }

        // Children becomes non-empty here, so later RebuildIndex calls return without reading
        // Items.
        children.Append(obj);
    }

    public override object SetMember(string name, int hash, object value, bool option)
    {
        // Each known hash writes one field and returns the given value; list fields are converted
        // from an IValueContainer, while Items keeps the container as it is. Setting Next or
        // Previous here does not update the other node's back link, unlike AppendSibling.
        switch (hash)
        {
            case 891632584:
                this.Anchor = (Leaf)value;
                break;
            case 408789822:
                this.Next = (NodeTree)value;
                break;
            case 571636042:
                this.Previous = (NodeTree)value;
                break;
            case 1029114670:
                this.Leaves = Collection<object>.FromContainer<object>((IValueContainer)value);
                break;
            case 2060351139:
                this.Children = Collection<object>.FromContainer<object>((IValueContainer)value);
                break;
            case 2123518136:
                this.Connectors = Collection<object>.FromContainer<object>((IValueContainer)value);
                break;
            case 63190583:
                this.Items = (IValueContainer)value;
                break;

            default:
                return base.SetMember(name, hash, value, option);
        }

        return value;
    }

    public override object GetMember(string name, int hash, bool option1, bool option2, bool option3)
    {
        // Hashes are narrowed by range before exact matching. A field hash returns the field, and
        // a method hash returns a DynamicMember bound to this tree with the same hash, which
        // InvokeMember dispatches when it is called.
        if (hash <= 918963578)
        {
            if (hash <= 480335491)
            {
                if (hash <= 337445660)
                {
                    if (hash == 63190583)
                    {
                        return this.Items;
                    }

                    if (hash == 337445660)
                    {
                        return new DynamicMember(this, StringTable.Get(-1037674634), 337445660);
                    }
                }
                else
                {
                    if (hash == 338548581)
                    {
                        return new DynamicMember(this, StringTable.Get(-1037674569), 338548581);
                    }

                    if (hash == 408789822)
                    {
                        return this.Next;
                    }

                    if (hash == 480335491)
                    {
                        // Unlike hash 2060351139, which returns Children as stored, this one goes
                        // through GetChildren and so rebuilds the index first; Leaves has the same
                        // pair, raw hash 1029114670 and rebuilding hash 1350859534.
                        return this.GetChildren();
                    }
                }
            }
            else
            {
                if (hash == 598619297)
                {
                    return new DynamicMember(this, StringTable.Get(-1037674970), 598619297);
                }

                if (hash == 891632584)
                {
                    return this.Anchor;
                }

                if (hash == 918963578)
                {
                    return new DynamicMember(this, StringTable.Get(-1037675002), 918963578);
                }

                if (hash == 571636042)
                {
                    return this.Previous;
                }

                if (hash == 858178776)
                {
                    return this.GetConnectors();
                }
            }
        }
        else
        {
            if (hash == 1029114670)
            {
                return this.Leaves;
            }

            if (hash == 1223912842)
            {
                return new DynamicMember(this, StringTable.Get(-1037674937), 1223912842);
            }

            if (hash == 1350859534)
            {
                return this.GetLeaves();
            }

            if (hash == 1537251059)
            {
                return new DynamicMember(this, StringTable.Get(-1037674895), 1537251059);
            }

            if (hash == 1577396826)
            {
                return new DynamicMember(this, StringTable.Get(-1037674953), 1577396826);
            }

            if (hash == 1843321499)
            {
                return new DynamicMember(this, StringTable.Get(-1037674987), 1843321499);
            }

            if (hash == 1911659351)
            {
                return new DynamicMember(this, StringTable.Get(-1037674917), 1911659351);
            }

            if (hash == 2028229477)
            {
                return new DynamicMember(this, StringTable.Get(-1037674589), 2028229477);
            }

            if (hash == 2060351139)
            {
                return this.Children;
            }

            if (hash == 2123518136)
            {
                return this.Connectors;
            }
        }

        return base.GetMember(name, hash, option1, option2, option3);
    }

    public override object InvokeMember(string name, int hash, object[] args)
    {
        // Methods with no result return null; methods that take an argument read args[0] with a
        // cast, so a missing or wrongly typed argument throws.
        if (hash <= 1223912842)
        {
            if (hash <= 338548581)
            {
                if (hash == 337445660)
                {
                    return this.Serialize();
                }

                if (hash == 338548581)
                {
                    return this.GetLeaves();
                }
            }
            else
            {
                if (hash == 918963578)
                {
                    this.AddConnector((Column)args[0]);
                    return null;
                }

                if (hash == 598619297)
                {
                    return this.GetConnectors();
                }

                if (hash == 1223912842)
                {
                    this.RebuildIndex();
                    return null;
                }
            }
        }
        else
        {
            if (hash == 1537251059)
            {
                this.AppendSibling((Leaf)args[0]);
                return null;
            }

            if (hash == 1577396826)
            {
                return this.GetChildren();
            }

            if (hash == 1843321499)
            {
                this.AddItem(args[0]);
                return null;
            }

            if (hash == 1911659351)
            {
                this.CommitNext();
                return null;
            }

            if (hash == 2028229477)
            {
                this.AddDefaultMarker();
                return null;
            }
        }

        return base.InvokeMember(name, hash, args);
    }

    /// <summary>
    /// Adds this class's ten member names before the base class adds its own.
    /// </summary>
    public override void ListMemberNames(Collection<string> names)
    {
        names.Add(StringTable.Get(-1037674805));
        names.Add(StringTable.Get(-1037674788));
        names.Add(StringTable.Get(-1036955798));
        names.Add(StringTable.Get(-1037674769));
        names.Add(StringTable.Get(-1037674753));
        names.Add(StringTable.Get(-1036956453));
        names.Add(StringTable.Get(-1036861977));
        names.Add(StringTable.Get(-1037674869));
        names.Add(StringTable.Get(-1037674856));
        names.Add(StringTable.Get(-1037674840));
        base.ListMemberNames(names);
    }
}
