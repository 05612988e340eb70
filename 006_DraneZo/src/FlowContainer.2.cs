/// <summary>
/// Lays out a flow container's children and keeps the content writers given for its start and end
/// edges. ArrangeItems drains an item source, unwraps wrappers, and keeps the nodes owned by other
/// objects or that are proxy nodes. It builds each kept node in a child environment between
/// BeginArrange and EndArrange, then applies margins with the writers that Render stored. A
/// ChildElement layout cache is created on demand as an extra child, used for one arrange pass and
/// then dropped, or dropped by ResetLayout. Margins come from the parent, which GetContainer casts
/// to Owner2.
/// </summary>
internal sealed class FlowContainer : Container2, IStyleRenderer
{
    /// <summary>
    /// Null between arrange passes: EnsureLayoutCache creates it, and both ArrangeItems and
    /// ResetLayout clear it.
    /// </summary>
    internal ChildElement LayoutCache;
    private Context3 context;
    private Provider provider;
    private bool startApplyEmpty;
    private bool endApplyEmpty;
    private bool startResetEmpty;
    private bool endResetEmpty;
    /// <summary>
    /// Set by Render for the start and end edges and passed to ApplyMargins at the end of
    /// ArrangeItems; each stays null until Render is called for that edge.
    /// </summary>
    private ContentWriter2 startWriter;
    private ContentWriter2 endWriter;

    /// <summary>
    /// Casting Parent throws InvalidCastException if it is a non-null object that is not an Owner2;
    /// a null Parent yields null.
    /// </summary>
    public Owner2 GetContainer()
    {
        return (Owner2)Parent;
    }

    public override void ResetState()
    {
    }

    private LineBreaker CreateLineBreaker()
    {
        return new LineBreaker(0, Resolve(new Item2((IStyleNode)this)), true);
    }

    /// <summary>
    /// Starts at 9, is replaced by the parent's end index when the parent is an IRange, and is then
    /// combined with the provider's own level if a provider is set.
    /// </summary>
    internal override int ComputeLevel()
    {
        int level = 9;
        if (Parent is IRange)
        {
            level = ((IRange)Parent).GetEndIndex();
        }
        Container2 source = provider;
        if (source != null)
        {
            level = MathHelper.Combine(level, source.ComputeLevel());
        }
        return level;
    }

    /// <summary>
    /// Merges added into items around the edge nodes. An empty list simply takes added, and flow
    /// values other than the two handled kinds leave items unchanged.
    /// </summary>
    private void InsertContent(System.Collections.Generic.List<IResourceSet> items, System.Collections.Generic.List<IResourceSet> added, int flow)
    {
        if (items.Count == 0)
        {
            CollectionHelper.AddRange<IResourceSet>(items, added);
            return;
        }
        FlowKind kind = (FlowKind)flow;
        switch (kind)
        {
            case FlowKind.FO_FLOW_SOURCE_LIST:
                {
                    // A trailing edge element is replaced: added goes before it, the old one is
                    // removed, then a line breaker and a new end node are appended. Example [A, E]
                    // plus [x]: [A, x, E], then [A, x], then [A, x, LB, E'].
                    if (items[items.Count - 1] is Element3)
                    {
                        items.InsertRange(items.Count - 1, added);
                        items.RemoveAt(items.Count - 1);
                        items.Add((IResourceSet)CreateLineBreaker());
                        items.Add((IResourceSet)CreateNode(provider.GetNodeKind(Position2.End), Position2.End));
                    }
                    else if (items[items.Count - 1] is Spacer)
                    {
                        // With a trailing spacer, the same replacement happens one slot earlier so
                        // the spacer stays last: [A, E, S] plus [x] becomes [A, x, LB, E', S].
                        if (items.Count > 1 && items[items.Count - 2] is Element3)
                        {
                            items.InsertRange(items.Count - 2, added);
                            items.RemoveAt(items.Count - 2);
                            items.Insert(items.Count - 1, (IResourceSet)CreateLineBreaker());
                            items.Insert(items.Count - 1, (IResourceSet)CreateNode(provider.GetNodeKind(Position2.End), Position2.End));
                        }
                        else
                        {
                            items.InsertRange(items.Count - 1, added);
                        }
                    }
                    else
                    {
                        CollectionHelper.AddRange<IResourceSet>(items, added);
                    }
                    break;
                }
            case FlowKind.PR_LINE_HEIGHT_SHIFT_ADJUSTMENT:
                {
                    // A leading edge element is replaced by a new start node, followed by a line
                    // breaker and then added: [E, A] plus [x] becomes [S', LB, x, A].
                    if (items[0] is Element3)
                    {
                        items.RemoveAt(0);
                        items.Insert(0, (IResourceSet)CreateNode(provider.GetNodeKind(Position2.Start), Position2.Start));
                        items.InsertRange(1, added);
                        items.Insert(1, (IResourceSet)CreateLineBreaker());
                    }
                    else
                    {
                        items.InsertRange(0, added);
                    }
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    protected Element3 CreateNode(NodeKind kind, Position2 position)
    {
        return new Element3(GetSourceItem(), kind, position, true, false, this);
    }

    public override void ArrangeItems(IRepository2<Item2> source, Environment2 environment)
    {
        // The cache must exist before the pass because ApplyMargins writes into it at the end.
        EnsureLayoutCache(null);
        if (environment.GetIndent() > 0)
        {
            SetIndent(0d, ContentWriter2.FromSize(environment.GetIndent()));
        }
        Item2 item, node;
        Environment2 childEnvironment;
        Item2 first, last;
        IStyleNode lastOwner = null;
        childEnvironment = new Environment2(0, environment);
        childEnvironment.SetWidth(environment.GetWidth());
        // Max height is copied only when it is positive; otherwise the child environment keeps its
        // own value.
        if (environment.GetMaxHeight() > 0)
        {
            childEnvironment.SetMaxHeight(environment.GetMaxHeight());
        }
        System.Collections.Generic.List<Item2> nodes = new System.Collections.Generic.List<Item2>();
        first = null;
        last = null;
        while (source.HasItems())
        {
            item = source.Fetch();
            // first and last track only items with a non-negative index. Either stays null if
            // there are none, and both feed the edge markers and CompleteAt.
            if (item.GetIndex() >= 0)
            {
                if (first == null)
                {
                    first = item;
                }
                last = item;
            }
            node = item;
            if (item is Wrapper)
            {
                node = item.Unwrap();
            }
            if (node != null)
            {
                // Nodes owned by this container are skipped unless they are proxies; lastOwner
                // ends up as the owner of the last node kept.
                if (!ReferenceEquals(node.GetOwner(), this) || node is Container2.ProxyNode)
                {
                    nodes.Add(node);
                    lastOwner = node.GetOwner();
                }
            }
        }
        BeginArrange();
        MarkEdges(true, GetStartPosition(first), GetEndPosition(last));
        NodeWalker2<Item2> walker = new NodeWalker2<Item2>(new ListIterator<Item2>(nodes));
        IStyleNode child;
        while ((child = walker.Next()) != null)
        {
            // Flag 128 is set only for the child that owns the last kept node, and only when the
            // incoming environment is on its last line. It is cleared for every other child
            // because the same child environment is reused.
            childEnvironment.SetFlag(128, environment.IsLastLine() && ReferenceEquals(child, lastOwner));
            childEnvironment.SetAlignment(environment.GetAlignment());
            child.Build(walker, childEnvironment);
        }
        MarkEdges(false, GetStartPosition(first), GetEndPosition(last));
        AttributeSetter.ApplyMargins(LayoutCache, environment.GetWidth(), startWriter, endWriter);
        EndArrange();
        // Dropping the cache forces the next pass to create and attach a new one.
        LayoutCache = null;
        CompleteAt(last);
    }

    /// <summary>
    /// The target argument is ignored. A new cache takes as its level the child count before it is
    /// added, so with three children it gets level 3 and becomes the fourth child.
    /// </summary>
    public override AttachTarget EnsureLayoutCache(AttachTarget target)
    {
        if (LayoutCache == null)
        {
            LayoutCache = new ChildElement();
            LayoutCache.SetLevel(base.Count());
            LayoutRegistry.Attach(LayoutCache);
            AddChild(LayoutCache);
        }
        return LayoutCache;
    }

    public override void ApplyLayoutCache(AttachTarget target)
    {
        if (LayoutCache == null)
        {
            return;
        }
        // Does nothing without a cache; otherwise target must be a ChildElement or the cast
        // throws.
        LayoutCache.MergeFrom((ChildElement)target);
    }

    public override int GetSpacing(int index, Options options)
    {
        return 0;
    }

    public override void Visit(Visitor visitor)
    {
    }

    public override Margin GetStartMargin()
    {
        return GetContainer().GetStartMargin();
    }

    public override Margin GetEndMargin()
    {
        return GetContainer().GetEndMargin();
    }

    public override Margin GetInnerMargin()
    {
        return GetContainer().GetInnerMargin();
    }

    public void Render(Position2 position, ContentWriter2 writer)
    {
        // Any position that is not the Start instance by reference is treated as the end edge.
        if (ReferenceEquals(Position2.Start, position))
        {
            startWriter = writer;
            return;
        }
        endWriter = writer;
    }

    public void Apply(Position2 position, ContentWriter2 writer)
    {
        // Only a null writer is recorded, as an empty flag for that edge; a non-null writer is
        // ignored.
        if (writer == null)
        {
            if (ReferenceEquals(Position2.Start, position))
            {
                startApplyEmpty = true;
                return;
            }
            endApplyEmpty = true;
        }
    }

    public void Reset(Position2 position, ContentWriter2 writer)
    {
        // Follows the same rule as Apply, but records into the separate reset flags.
        if (writer == null)
        {
            if (ReferenceEquals(Position2.Start, position))
            {
                startResetEmpty = true;
                return;
            }
            endResetEmpty = true;
        }
    }

    public override void ResetLayout()
    {
        base.ResetLayout();
        // Clears the cache reference after the base reset, so the next EnsureLayoutCache builds a
        // new one.
        LayoutCache = null;
    }
}
