/*
 * A layout node that builds its children lazily, either from a child cursor taken from its owner
 * tree node or from a queue installed by Wrap. It hands those children out one at a time through a
 * queue that can be rebuilt. HasChild pulls only as many source items as a requested index needs,
 * and resolves Marker2 items through the plan on the way. Resolve gives nodes increasing indices,
 * and IsCurrentPosition and Detach use the last index to decide when the cached state can be
 * dropped. Invalidate resets the queue, flags, indices and marker handlers so that layout can run
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal abstract class CachedNodeSource : ContentNodeBase
{
    /// <summary>
    /// Parent set by Attach. GetPlan and Detach walk upward from it, so it must be set before
    /// either is used.
    /// </summary>
    protected ILayoutNode2 Current;
    protected List<ILayoutNode2> Nodes;
    protected IQueue<Node10> Source;
    /// <summary>
    /// Loaded from the owner's GetPending in the constructor and again in Invalidate. Detach clears
    /// it, after which ApplyFlags does nothing.
    /// </summary>
    private Dictionary<string, MarkerClassHandler> markerHandlers;
    private bool dirty;
    /// <summary>
    /// The child that ResolveNext keeps returning until that child reports dirty.
    /// </summary>
    internal ILayoutNode2 Pending;
    protected IQueue<ILayoutNode2> Queue;
    private LinkProperties context;
    private IQueue<ILayoutNode2> activeQueue;
    /// <summary>
    /// Index given by the latest Resolve. -1 means none yet, so the first resolved node gets 0.
    /// </summary>
    private int lastIndex = -1;
    /// <summary>
    /// Smallest index seen by UpdateMin. It starts at int.MaxValue so that the first valid node
    /// always lowers it.
    /// </summary>
    private int minIndex = int.MaxValue;

    public CachedNodeSource()
    {
    }

    public CachedNodeSource(TreeNodeBase owner) : base(owner)
    {
        // An owner is required because the marker handlers and the child cursor come from it.
        if (owner == null)
            throw new InvalidOperationException(StringDecoder2.GetString(1579547820));

        markerHandlers = owner.GetPending();
        Source = owner.GetChildCursor();
        Queue = new ListCursor2(this);
    }

    internal IQueue<ILayoutNode2> GetActiveQueue()
    {
        return activeQueue;
    }
    internal void SetActiveQueue(IQueue<ILayoutNode2> queue)
    {
        activeQueue = queue;
    }
    internal LinkProperties GetContext()
    {
        return context;
    }
    internal void SetContext(LinkProperties properties)
    {
        context = properties;
    }

    /// <summary>
    /// Stores the link result for the box. It then wires up an internal destination through a
    /// NameWatcher or, if there is none, records a non-empty external destination as a named flag
    /// property.
    /// </summary>
    internal static void ApplyNode(LayoutBox7 box, LinkProperties properties, DocumentPageHandler handler)
    {
        CacheWriter.Store(box, properties.GetResult());
        if (properties.HasInternalDestination())
        {
            string destination = properties.GetInternalDestination();
            NameWatcher watcher = new NameWatcher(destination, box);
            // The watcher is first offered whatever the handler already has for this name. Only if
            // it still has no items is it registered with the handler for later notification, and
            // a LayoutItem box also keeps it as its target.
            watcher.Notify(destination, handler.FindFirst(destination));
            if (!watcher.HasItems())
            {
                handler.AttachHandler(destination, watcher);
                if (box is LayoutItem)
                    ((LayoutItem)box).SetTarget(watcher);
            }
        }
        else if (properties.HasExternalDestination())
        {
            string text = Formatter.Normalize(properties.GetExternalDestination());
            bool isUnicode = properties.GetShowDestination() == 190;
            if (text.Length > 0)
                box.SetProperty(TypeRegistry5.Slot2, new TypeRegistry5.NamedFlag(text, isUnicode));
        }
    }

    #region Methods

    public override void Attach(ILayoutNode2 parent)
    {
        Current = parent;
    }

    public override ILayoutNode2 GetParent()
    {
        return Current;
    }

    public override void Prepare()
    {
    }

    /// <summary>
    /// Keeps returning the cached pending child while it is not dirty. Otherwise it advances the
    /// queue and prepares the next child, or returns null once the queue is exhausted.
    /// </summary>
    internal ILayoutNode2 ResolveNext()
    {
        if (Pending != null && !Pending.IsDirty())
        {
            return Pending;
        }
        else if (Queue.MoveNext())
        {
            Pending = Queue.Next();
            Pending.Prepare();
            return Pending;
        }
        return null;
    }

    /// <summary>
    /// Rebuilds the queue from the start and advances it until it reaches node, leaving Pending
    /// equal to node. The node must be one of the queue's items, because the loop stops only on a
    /// match.
    /// </summary>
    protected void SeekTo(ILayoutNode2 node)
    {
        Pending = node;
        Queue = new ListCursor2(this);
        do
        {
            Pending = Queue.Next();
        } while (Pending != node);
    }

    internal bool HasPendingNodes()
    {
        return Queue.MoveNext();
    }
    protected ILayoutNode2 ReadNext()
    {
        return Queue.Next();
    }

    protected ILayoutNode2 PeekNode()
    {
        return Queue.Previous();
    }

    public override bool IsDirty()
    {
        return dirty;
    }

    public override void SetDirty(bool flag)
    {
        dirty = flag;
    }

    public override void Arrange(ICursor2<NodeBase6> cursor, RenderOptions6 options)
    {
    }
    public override List<IGraphicsState2> Collect(RenderOptions6 options, int depth)
    {
        // Produces nothing and only marks this node dirty, so a parent's ResolveNext holding it as
        // Pending moves on, and IsCurrentPosition can now succeed.
        SetDirty(true);
        return null;
    }
    public override List<IGraphicsState2> ProcessItems(List<IGraphicsState2> items, int depth)
    {
        return null;
    }

    public override LayoutBox7 Merge(LayoutBox7 box)
    {
        return null;
    }

    public override void Apply(LayoutBox7 box)
    {
    }
    /// <summary>
    /// Pulls items from Source while fewer than count entries are collected. Marker2 items are
    /// replaced by the plan's resolved symbol, null results and non-Node10 items are dropped, and
    /// the owner node appends each kept item to the list. Returns null when there is no source.
    /// </summary>
    protected List<ILayoutNode2> ReadNodes(int count)
    {
        if (Source == null) return null;
        // Math.Max guards the capacity, because HasChild passes a count of zero or less once
        // enough children are cached.
        List<ILayoutNode2> result = new List<ILayoutNode2>(Math.Max(count, 0));
        while (Source.MoveNext() && result.Count < count)
        {
            object item = Source.Next();
            if (item is Node10)
            {
                Node10 node = (Node10)item;
                if (node is Marker2 marker)
                    node = GetPlan().ResolveSymbol(marker);

                if (node != null)
                    GetPlan().GetOwnerNode().AppendTo(node, result);
            }
        }
        return result;
    }

    public override DocumentPageHandler GetPlan()
    {
        return Current.GetPlan();
    }

    public virtual LabelBinding2 GetSettings()
    {
        return GetPlan().GetSettings();
    }

    public LayoutNode9 GetRenderer()
    {
        return GetPlan().GetSettings().GetLayout();
    }

    protected virtual void OnBoxWrapped()
    {
    }

    internal CachedNodeSource Wrap(ILayoutNode2 node)
    {
        if (node is LayoutBox8)
            OnBoxWrapped();

        activeQueue = new CursorSequence(this, node);

        return this;
    }

    /// <summary>
    /// With a queue installed by Wrap, children are drawn from it until the index exists, and the
    /// method returns false when the queue runs dry. Otherwise just enough items are read from
    /// Source: for index 4 with 2 cached children, ReadNodes(3) is called.
    /// </summary>
    public override bool HasChild(int index)
    {
        if (activeQueue != null)
        {
            while (activeQueue.MoveNext())
            {
                ILayoutNode2 node = activeQueue.Next();
                this.AddChild(node);
                if (index < Nodes.Count)
                    return true;
            }
            return false;
        }

        // GetChildren runs before the read, so Nodes already exists when Nodes.Count is checked
        // below.
        List<ILayoutNode2> nodes = ReadNodes(index + 1 - GetChildren().Count);
        AddChildren(nodes);
        return index < Nodes.Count;
    }

    public override List<ILayoutNode2> GetChildren()
    {
        if (Nodes == null)
            Nodes = new List<ILayoutNode2>(10);

        return Nodes;
    }
    public override void AddChild(ILayoutNode2 node)
    {
        if (node == null)
            return;

        // The node is attached before it is stored, so its parent becomes this source. Null nodes
        // are ignored.
        node.Attach(this);
        if (Nodes == null)
            Nodes = new List<ILayoutNode2>(10);

        Nodes.Add(node);
    }

    public override void AddChildren(List<ILayoutNode2> nodes)
    {
        if (nodes == null || nodes.Count == 0)
            return;

        foreach (ILayoutNode2 node in nodes)
            this.AddChild(node);
    }

    /// <summary>
    /// Gives a node without an index the next number in sequence (0, then 1, and so on). A node
    /// that already has a non-negative index is rejected.
    /// </summary>
    public override NodeBase6 Resolve(NodeBase6 node)
    {
        if (node.GetIndex() >= 0)
            throw new InvalidOperationException(StringDecoder2.GetString(1579548488));
        lastIndex = lastIndex + 1;
        node.SetIndex(lastIndex);
        return node;
    }

    private static void ValidateNode(NodeBase6 node)
    {
        if (node == null || node.GetIndex() < 0)
            throw new ArgumentException(StringDecoder2.GetString(1579548519));
    }
    /// <summary>
    /// Returns true when the node's index equals or lowers the smallest index seen. For example,
    /// after 3, a node with 5 returns false, while nodes with 3 or 1 return true.
    /// </summary>
    public bool UpdateMin(NodeBase6 node)
    {
        ValidateNode(node);
        if (node.GetIndex() == minIndex)
            return true;

        if (node.GetIndex() < minIndex)
        {
            minIndex = node.GetIndex();
            return true;
        }
        return false;
    }
    public bool IsCurrentPosition(NodeBase6 node)
    {
        ValidateNode(node);
        // True only for the most recently resolved node, and only once this source is dirty.
        return (node.GetIndex() == lastIndex) && IsDirty();
    }

    protected void WriteFontMap(MetadataCollection metadata)
    {
        Dictionary<EndpointAddress, string> labels = this.Owner.GetLabels();
        metadata.AddProperties(labels);
    }
    protected void WriteMetadata(MetadataCollection metadata)
    {
        if (this.Owner.HasEntries())
        {
            metadata.AddItems(this.Owner.GetEntries());
        }
    }
    protected void WriteAll(MetadataCollection metadata)
    {
        WriteFontMap(metadata);
        WriteMetadata(metadata);
    }
    internal void ApplyFlags(bool spaces, bool afterLines, bool count)
    {
        if (this.markerHandlers != null)
        {
            this.GetRenderer().MergeProperties(this.markerHandlers, spaces, afterLines, count);
        }
    }
    /// <summary>
    /// Registers the owner's name with the plan. ReleaseState removes it again.
    /// </summary>
    internal virtual void SyncState()
    {
        if (this.Owner != null)
        {
            this.GetPlan().RegisterName(this.Owner.GetName());
        }
    }

    protected void ReleaseState()
    {
        if (this.Owner != null)
        {
            this.GetPlan().RemoveName(this.Owner.GetName());
        }
    }

    internal void Detach(NodeBase6 node)
    {
        // Acts only on this source's own child that is also its current position. It releases the
        // owner's name and drops the children, the queue and the marker handlers, and Queue stays
        // null until Invalidate rebuilds it.
        if (node != null && node.GetParent() == this && IsCurrentPosition(node))
        {
            ReleaseState();

            Nodes = null;
            Pending = null;
            Queue = null;
            markerHandlers = null;
            ILayoutNode2 ancestor = Current;
            // Climbs to the nearest PathSearchContext or DocumentPageHandler. Under a
            // PathSearchContext, the owner's first child and Source are also cleared, so no
            // further items can be read.
            while (!(ancestor is PathSearchContext) && !(ancestor is DocumentPageHandler))
            {
                ancestor = ancestor.GetParent();
            }

            if (ancestor is PathSearchContext)
            {
                this.Owner.ClearFirstChild();

                Source = null;
            }
        }
    }

    public override string ToString()
    {
        string res = base.ToString();
        string suffix = string.Empty;
        if (this.Owner != null)
            suffix = StringDecoder2.GetString(1579548456) + this.Owner.ToString() + StringDecoder2.GetString(1580711058);

        return res + suffix;
    }

    #endregion Methods

    #region Overrides

    /// <summary>
    /// Clears dirty and Pending, rebuilds the queue from the start, invalidates every cached child,
    /// reloads the marker handlers from the owner, and restarts index numbering at -1.
    /// </summary>
    public override void Invalidate()
    {
        dirty = false;
        Pending = null;
        Queue = new ListCursor2(this);
        foreach (ILayoutNode2 child in GetChildren())
            child.Invalidate();

        if (this.Owner != null)
            markerHandlers = this.Owner.GetPending();
        lastIndex = -1;
    }

    #endregion Overrides
}
