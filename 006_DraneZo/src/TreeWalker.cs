/// <summary>
/// Render works in two passes. First it reads the whole cursor and collects, for each NestedNode,
/// the node after it, unless that node's parent is this walker. It remembers the parent of the last
/// node collected. Then it renders the collected nodes through a deferred cursor, passing underline
/// flag 128 only to a node that is that remembered parent.
/// </summary>
internal sealed class TreeWalker : ContentElement {
    public override void Render(ICursor2<NodeBase6> cursor, RenderOptions6 options) {
        NodeBase6 next;
        ILayoutNode2 lastParent = null;
        RenderOptions6 childOptions = new RenderOptions6(0, options);
        global::System.Collections.Generic.List<NodeBase6> nodes = new global::System.Collections.Generic.List<NodeBase6>();
        NodeBase6 current;
        while (cursor.MoveNext()) {
            current = cursor.Next();
            if (current is NestedNode) {
                next = current.GetNext();
                if (next.GetParent() != this) {
                    nodes.Add(next);
                    lastParent = next.GetParent();
                }
            }
        }

        DeferredValue<NodeBase6> pending = new DeferredValue<NodeBase6>(new ListCursor3<NodeBase6>(nodes));
        ILayoutNode2 node;
        while ((node = pending.GetValue()) != null) {
            // The flag is reset on every iteration, so it is on only for the node that equals
            // lastParent, and only when the incoming options are underlined.
            childOptions.SetFlag(128, options.IsUnderlined() && node == lastParent);
            // The same pending cursor is handed to the node, so the node may read further
            // collected nodes before the loop asks for the next value.
            node.Render(pending, childOptions);
        }
    }

    public override void Apply(LayoutBox7 box) {
        // The box's state is set before the content applies itself to it.
        box.SetState(LayoutBox7.ActiveState);
        content.Apply(box);
    }

    protected AnnotationHandler GetHandler() {
        // Throws InvalidCastException if owner is not an AnnotationHandler.
        return (AnnotationHandler)owner;
    }

    public override AlignmentKind GetAlignment() {
        return GetDefaultAlignment();
    }

    public override AlignmentKind GetHorizontalAlignment() {
        return AlignmentKind.Default;
    }

    public override AlignmentKind GetVerticalAlignment() {
        return AlignmentKind.Default;
    }
}
