/// <summary>
/// Gathers incoming text into a lazily created ChildBuilder and tracks an anchor: the first builder
/// or kind-10 child added since the last other child. The pending builder is flushed on the next
/// AddChild or on Close. It is attached to this node when this node is kind 3, or otherwise to the
/// nearest kind-3 ancestor or the root, and is then added as a child. A child of any other kind
/// relinks the range from the anchor to that child through the tree context and detaches the
/// anchored nodes. Suppressed nodes skip the anchor tracking.
/// </summary>
internal abstract class StyleBase : TreeNodeBase
{
    private ChildBuilder pendingBuilder;
    protected Node10 anchor;
    internal ChildBuilder Cache;

    internal ChildBuilder GetPendingBuilder()
    {
        return pendingBuilder;
    }

    internal override void ProcessText(char[] buffer, int start, int length, ParseContext context, IViewportInfo viewport)
    {
        if (pendingBuilder == null)
        {
            pendingBuilder = new ChildBuilder(this);
            pendingBuilder.SetViewport(viewport);
            if (!IsSuppressed())
            {
                pendingBuilder.ReadIdentity(context);
            }
        }
        // Text after the first call is passed on with a null context and viewport; the identity is
        // read only once, when the builder is created.
        pendingBuilder.ProcessText(buffer, start, length, null, null);
    }

    internal override void Detach()
    {
        base.Detach();
        // Kind 44 detaches its anchored nodes even when suppressed.
        if (!IsSuppressed() || GetNodeKind() == 44)
        {
            DetachAnchoredNodes();
        }
    }

    protected static void Relink(StyleBase style, Node10 node)
    {
        style.GetOwner().GetTreeContext().RelinkRange(style, style.anchor, node);
    }

    private void FlushPendingBuilder()
    {
        if (pendingBuilder != null)
        {
            ChildBuilder builder = pendingBuilder;
            // The field is cleared before AddChild(builder) is called, because AddChild flushes
            // first and would otherwise handle this builder again.
            pendingBuilder = null;
            if (GetNodeKind() == 3)
            {
                builder.AttachTo((ComputedStyleBox) this);
                Cache = builder;
            }
            else if (GetNodeKind() != 44 && GetNodeKind() != 80 && GetNodeKind() != 7)
            {
                Node10 node = Parent;
                int kind = node.GetNodeKind();
                // Climbs to the nearest ancestor of kind 3, 44, 80, 7 or 53. Only kinds 3 and 53
                // attach the builder; the others leave it unattached.
                while (kind != 3 && kind != 44 && kind != 80 && kind != 7 && kind != 53)
                {
                    node = node.GetParent();
                    kind = node.GetNodeKind();
                }
                if (kind == 3)
                {
                    builder.AttachTo((ComputedStyleBox) node);
                    ((StyleBase) node).Cache = builder;
                }
                else if (kind == 53)
                {
                    builder.AttachToRoot();
                }
            }
            AddChild(builder);
        }
    }

    private void DetachAnchoredNodes()
    {
        if (anchor != null)
        {
            // Kind-10 nodes register their identity before they are detached. The anchor is
            // cleared whether or not it was set.
            Node10.NodeEnumerator nodes = GetCursorFrom(anchor);
            while (nodes.HasNext())
            {
                Node10 node = nodes.Next();
                if (node.GetNodeKind() == 10)
                {
                    node.RegisterIdentity();
                }
                node.Detach();
            }
        }
        anchor = null;
    }

    internal override void AddChild(Node10 node)
    {
        // Flushing first places the pending builder before the new node in the child order.
        FlushPendingBuilder();
        if (!IsSuppressed())
        {
            if (node is ChildBuilder || node.GetNodeKind() == 10)
            {
                if (anchor == null)
                {
                    anchor = node;
                }
            }
            else
            {
                Relink(this, node);
                DetachAnchoredNodes();
            }
        }
        base.AddChild(node);
    }

    public override void RemoveChild(Node10 node)
    {
        base.RemoveChild(node);
        if (node == anchor)
        {
            // When the anchor is removed, the anchor moves to the node's Siblings[1], or becomes
            // null if the node has no sibling array.
            anchor = node.Siblings != null ? node.Siblings[1] : null;
        }
    }

    public override void Close()
    {
        // Relinking with null passes the end of the range as null once the last builder is
        // flushed.
        FlushPendingBuilder();
        if (!IsSuppressed() || GetNodeKind() == 44)
        {
            Relink(this, null);
        }
    }

    public override CharCursor CreateCharCursor()
    {
        return new ChainedCharReader(this);
    }
}
