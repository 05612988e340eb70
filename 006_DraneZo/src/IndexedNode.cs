/// <summary>
/// Holds an index, a kind, an optional layout state and four optional bounds links, each filled in
/// through its setter. CreateContainer builds a ChildContainer for a target from the index and
/// kind. It copies in a snapshot of the layout state and a shape made from each link that was set,
/// and it leaves unset parts out.
/// </summary>
internal sealed class IndexedNode {
    private LayoutState layoutState;
    private Bounds tertiaryLink;
    private Bounds primaryLink;
    private Bounds secondaryLink;
    private int kind;
    private Bounds quaternaryLink;
    private int index;
    public IndexedNode(int index, int kind) {
        this.index = index;
        this.kind = kind;
    }
    public void SetPrimaryLink(Bounds link) {
        primaryLink = link;
    }
    public void SetSecondaryLink(Bounds link) {
        secondaryLink = link;
    }
    public void SetLayoutState(LayoutState state) {
        layoutState = state;
    }
    public void SetTertiaryLink(Bounds link) {
        tertiaryLink = link;
    }
    public void SetQuaternaryLink(Bounds link) {
        quaternaryLink = link;
    }
    public int GetKind() {
        return kind;
    }
    public int GetIndex() {
        return index;
    }
    /// <summary>
    /// Each call makes fresh snapshots and shapes, so the containers it builds do not share those
    /// objects through this node.
    /// </summary>
    public ChildContainer CreateContainer(TargetHolder3 target) {
        ChildContainer container = new ChildContainer(target, kind, index);
        if (layoutState != null) {
            container.SetLayoutState(layoutState.CreateSnapshot());
        }
        if (secondaryLink != null) {
            container.SetSecondaryLink(secondaryLink.CreateShape());
        }
        if (primaryLink != null) {
            container.SetPrimaryLink(primaryLink.CreateShape());
        }
        if (quaternaryLink != null) {
            container.SetQuaternaryLink(quaternaryLink.CreateShape());
        }
        if (tertiaryLink != null) {
            container.SetTertiaryLink(tertiaryLink.CreateShape());
        }
        return container;
    }
}
