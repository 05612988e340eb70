/// <summary>
/// A content group that owns a layer stack, lazily created cache, annotation and resource nodes,
/// and start and end offsets. Emptiness and remaining height are derived from those children,
/// rendering is handed to the layer stack, and snapshots get a fresh layer stack bound to the copy.
/// </summary>
internal sealed class ContainerNode7 : ContentGroup2
{
    /// <summary>
    /// Argument order matters here: d becomes the end offset and e the start offset.
    /// </summary>
    public ContainerNode7(int a, string b, Margins8 c, int d, int e) : base(a, b, c)
    {
        endOffset = d;
        startOffset = e;
        layers = new LayerStack(this);
    }
    public NoOpVisitor3 GetOrCreateCache()
    {
        if (cache == null) cache = new NoOpVisitor3();
        return cache;
    }
    public int GetEndOffset()
    {
        return endOffset;
    }
    public int GetStartOffset()
    {
        return startOffset;
    }
    public LayerStack GetChildren5()
    {
        return layers;
    }
    /// <summary>
    /// Returns not empty if a layer is still open or resources have children. Otherwise, existing
    /// annotations decide, and absent children count as empty.
    /// </summary>
    public bool IsEmpty()
    {
        if (layers != null && !layers.AreAllClosed()) return false;
        if (resources != null && !resources.HasNoChildren()) return false;
        if (annotations != null) return annotations.HasNoChildren();
        return true;
    }
    public CompositeLengthNode GetOrCreateAnnotations()
    {
        if (annotations == null) annotations = new CompositeLengthNode();
        return annotations;
    }
    public SumTerm GetOrCreateResources()
    {
        if (resources == null) resources = new SumTerm();
        return resources;
    }
    /// <summary>
    /// Subtracts every scope's capacity except the last from the height. Capacities 10, 20 and 30
    /// with height 100 give 100 - 30 = 70; with no scopes the loop is skipped and the full height
    /// is returned.
    /// </summary>
    public int ComputeRemaining()
    {
        int used = 0;
        System.Collections.Generic.List<PartitionSet> scopes = GetChildren5().GetScopes();
        for (int last = scopes.Count - 1, i = 0; i < last; i++)
        {
            used += scopes[i].GetCapacity();
        }

        return GetHeight() - used;
    }
    public override void OnRender(ILayoutSource a)
    {
        if (GetChildren5() != null)
            GetChildren5().OnRender(a);
    }
    public override object Snapshot()
    {
        ContainerNode7 copy = (ContainerNode7)base.Snapshot();
        // Gives the copy its own layer stack, owned by the copy rather than by this node.
        copy.layers = new LayerStack(copy);
        return copy;
    }
    private CompositeLengthNode annotations;
    private LayerStack layers;
    private SumTerm resources;
    private int startOffset;
    private int endOffset;
    private NoOpVisitor3 cache;
}
