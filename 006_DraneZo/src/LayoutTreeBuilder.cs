internal sealed partial class LayoutTreeBuilder : NodeVisitor8
{
    /// <summary>
    /// Per-item result of AddItem: box is the root of that item's own cloned ancestor chain,
    /// visible records whether the node was in markedNodes, group whether it is a GraphicsPath2,
    /// and link whether it is a GraphicsPath2 with a clip path.
    /// </summary>
    internal sealed class ItemRecord
    {
        private StyledElement3 box;

        private bool visible;

        private bool link;

        private bool group;

        public ItemRecord(StyledElement3 box, bool visible, bool link, bool group)
        {
            this.box = box;
            this.visible = visible;
            this.link = link;
            this.group = group;
        }

        public StyledElement3 GetBox()
        {
            return box;
        }

        public void SetBox(StyledElement3 value)
        {
            box = value;
        }

        public bool IsVisible()
        {
            return visible;
        }

        public bool IsGroup()
        {
            return group;
        }

        public void SetGroup(bool value)
        {
            group = value;
        }

        public bool HasLink()
        {
            return link;
        }

        public void SetLink(bool value)
        {
            link = value;
        }
    }

    /// <summary>
    /// Second visitor that rebuilds the page as one tree, keeping only nodes absent from
    /// markedNodes. The stack top is the container that receives the next kept node, and the page
    /// created in EnterEos sits at the bottom.
    /// </summary>
    public sealed class ContainerBuilder : NodeVisitor8
    {
        private System.Collections.Generic.Dictionary<Node5, bool> markedNodes;

        private SizedItem page;

        private System.Collections.Generic.Stack<CompositeNode4> stack = new System.Collections.Generic.Stack<CompositeNode4>();

        public ContainerBuilder(System.Collections.Generic.Dictionary<Node5, bool> markedNodes)
        {
            this.markedNodes = markedNodes;
        }

        public SizedItem GetPage()
        {
            return page;
        }

        private void AddNode(Node5 node)
        {
            // Marked nodes are skipped; kept nodes are attached as the same instance, not copied.
            if (!markedNodes.ContainsKey(node))
            {
                stack.Peek().AddChild(node);
            }
        }

        public override void EnterEos(SizedItem item)
        {
            page = new SizedItem(item.GetWidth(), item.GetHeight());
            stack.Push(page);
        }

        public override void LeaveRwd(StyledElement3 element)
        {
            stack.Pop();
        }

        public override void VisitZkg(TextBlock2 item)
        {
            AddNode(item);
        }

        public override void EnterAajf(GraphicsPath2 path)
        {
            // The copy is pushed even when the path is marked, so nodes visited inside it still
            // have a container; they land in a copy that is never attached and are dropped with
            // it.
            GraphicsPath2 copy = new GraphicsPath2();
            if (!markedNodes.ContainsKey(path))
            {
                copy.SetMatrix(path.GetTree());
                copy.SetNode(path.GetNode());
                copy.SetStrokePaint(path.GetStrokePaint());
                copy.SetFillRule(path.GetFillRule());
                stack.Peek().AddChild(copy);
            }
            stack.Push(copy);
        }

        public override void LeaveAajf(GraphicsPath2 path)
        {
            stack.Pop();
        }

        public override void EnterDwp(ClosedPath path)
        {
            ClosedPath copy = new ClosedPath();
            if (!markedNodes.ContainsKey(path))
            {
                copy.SetClosed(path.IsClosed());
                stack.Peek().AddChild(copy);
            }
            stack.Push(copy);
        }

        public override void LeaveDwp(ClosedPath path)
        {
            stack.Pop();
        }

        public override void VisitUby(PointPath item)
        {
            AddNode(item);
        }

        public override void VisitWzo(PathShape3 item)
        {
            AddNode(item);
        }

        public override void VisitHk(EditableImage item)
        {
            AddNode(item);
        }

        public override void VisitPty(LabeledPoint item)
        {
            AddNode(item);
        }

        public override void VisitVqw(PositionedLabel item)
        {
            AddNode(item);
        }

        public override void VisitMzu(TextBlock item)
        {
            AddNode(item);
        }

        public override void VisitWfc(TextLabel item)
        {
            AddNode(item);
        }

        public override void VisitXhb(MultiLineLabel item)
        {
            AddNode(item);
        }

        public override void VisitVem(VisitorAcceptor2 item)
        {
            AddNode(item);
        }

        public override void VisitYt(LabelShape2 item)
        {
            AddNode(item);
        }

        public override bool ShouldVisitUrh(ElementNode6 item)
        {
            AddNode(item);
            return true;
        }
    }

    private SizedItem page;

    private System.Collections.Generic.Dictionary<Node5, bool> markedNodes;

    /// <summary>
    /// One record per visited leaf or path, in visit order, filled by AddItem.
    /// </summary>
    private System.Collections.Generic.List<LayoutTreeBuilder.ItemRecord> items = new System.Collections.Generic.List<LayoutTreeBuilder.ItemRecord>();

    private System.Drawing.RectangleF bounds = System.Drawing.RectangleF.Empty;

    /// <summary>
    /// The page sits at the bottom, then a clone of each StyledElement3 currently being visited,
    /// with the innermost on top.
    /// </summary>
    private System.Collections.Generic.Stack<CompositeNode4> stack = new System.Collections.Generic.Stack<CompositeNode4>();

    public LayoutTreeBuilder(System.Collections.Generic.Dictionary<Node5, bool> markedNodes)
    {
        this.markedNodes = markedNodes;
    }

    /// <summary>
    /// Returns true when every size has the same rounded width and height as the next one; null or
    /// fewer than two sizes count as uniform. For 100x50, 100x50, 100x60 the pair at index 1
    /// differs, the loop breaks and false is returned. The true exit is reached only when i arrives
    /// at the last index with every pair equal.
    /// </summary>
    private bool AreSameSize(System.Collections.Generic.List<SizedItem> sizes)
    {
        if (sizes == null || sizes.Count < 2)
        {
            return true;
        }
        for (int i = 0; i < sizes.Count; i++)
        {
            if (i + 1 >= sizes.Count)
            {
                return true;
            }
            if (sizes[i].GetRoundedWidth() != sizes[i + 1].GetRoundedWidth() || sizes[i].GetRoundedHeight() != sizes[i + 1].GetRoundedHeight())
            {
                break;
            }
        }
        return false;
    }

    /// <summary>
    /// Builds a new key over rectangle that keeps the original target: a destination name for Named
    /// jumps, a page number for PageNum, and the jump kind itself for any other kind.
    /// </summary>
    internal static ElementKey AdjustBounds(ElementKey key, System.Drawing.RectangleF rectangle)
    {
        if (key.GetJump() == PageJumpKind.Named)
        {
            return new ElementKey(rectangle, key.GetDestinationName());
        }
        if (key.GetJump() != PageJumpKind.PageNum)
        {
            return new ElementKey(rectangle, key.GetJump());
        }
        return new ElementKey(rectangle, key.GetPageNumber());
    }

    /// <summary>
    /// Deep-copies the StyledElement3 levels through CloneElement; any other child is added as the
    /// same instance, so leaf content is shared between source and result.
    /// </summary>
    private StyledElement3 CloneTree(StyledElement3 source)
    {
        StyledElement3 result = CloneElement(source);
        StyledElement3 target = result;
        for (int i = 0; i < source.GetChildCount(); i++)
        {
            if (source[i] is StyledElement3)
            {
                target.AddChild(CloneTree(source[i] as StyledElement3));
            }
            else
            {
                target.AddChild(source[i]);
            }
        }
        return result;
    }

    public override void EnterEos(SizedItem item)
    {
        page = new SizedItem(item.GetWidth(), item.GetHeight());
        stack.Push(page);
    }

    /// <summary>
    /// Wraps element in a container clipped to a horizontal band of the page. With a page 600 wide
    /// and bounds at Y 100 with height 200, the clip rectangle is 0,100,600,200. The container goes
    /// straight onto page and bypasses the stack.
    /// </summary>
    private void AddClippedElement(StyledElement3 element)
    {
        ClosedPath clipRectangle = new ClosedPath();
        clipRectangle.AddRectangle(new System.Drawing.RectangleF(0f, bounds.Y, page.GetWidth(), bounds.Height));
        StyledElement3 container = new StyledElement3();
        GraphicsPath2 clip = new GraphicsPath2();
        clip.AddChild(clipRectangle);
        container.SetNode(clip);
        container.AddChild(element);
        page.AddChild(container);
    }

    public override void LeaveEos(SizedItem item)
    {
        stack.Pop();
    }

    /// <summary>
    /// The clone is attached to the current container before it is pushed, so the page tree mirrors
    /// the nesting of the visited elements.
    /// </summary>
    public override void EnterRwd(StyledElement3 element)
    {
        StyledElement3 copy = CloneElement(element);
        stack.Peek().AddChild(copy);
        stack.Push(copy);
    }

    public override void LeaveRwd(StyledElement3 element)
    {
        stack.Pop();
    }

    internal static System.Drawing.RectangleF MeasureBounds(Node5 node)
    {
        BoundsCalculator2 calculator = new BoundsCalculator2();
        return calculator.MeasureBounds(node);
    }

    /// <summary>
    /// Builds a fresh chain of clones of the stacked elements under a new empty root, which is
    /// returned through root, and gives back the innermost clone. ToArray lists the top first, so
    /// starting at Length - 2 skips the page and walks from outermost to innermost. For a stack of
    /// page, B, C it yields root, B', C' and returns C'. With only the page stacked, the empty root
    /// itself is returned.
    /// </summary>
    private StyledElement3 CreateAncestorChain(ref StyledElement3 root)
    {
        StyledElement3 current = new StyledElement3();
        root = current;
        if (stack.Count > 1)
        {
            CompositeNode4[] array = stack.ToArray();
            for (int num = array.Length - 2; num >= 0; num--)
            {
                // The cast requires every entry above the page to be a StyledElement3, as the ones
                // pushed by EnterRwd are.
                StyledElement3 copy = CloneElement((StyledElement3)array[num]);
                current.AddChild(copy);
                current = copy;
            }
        }
        return current;
    }

    /// <summary>
    /// Follows parents recursively to the topmost node and casts it, so that root must be a
    /// StyledElement3.
    /// </summary>
    private StyledElement3 FindRoot(Node5 node)
    {
        if (node.GetParent() != null)
        {
            return FindRoot(node.GetParent());
        }
        return (StyledElement3)node;
    }

    /// <summary>
    /// Gives each item its own isolated tree: a cloned copy of the current ancestor chain with the
    /// original node attached at the bottom, recorded in items together with its flags.
    /// </summary>
    private void AddItem(Node5 node)
    {
        StyledElement3 root = null;
        CreateAncestorChain(ref root).AddChild(node);
        items.Add(new LayoutTreeBuilder.ItemRecord(root, markedNodes.ContainsKey(node), node is GraphicsPath2 && ((GraphicsPath2)node).GetClipPath() != null, node is GraphicsPath2));
    }

    public override void VisitZkg(TextBlock2 item)
    {
        AddItem(item);
    }

    /// <summary>
    /// Paths are recorded on leave, so a path's record follows the records of items visited inside
    /// it.
    /// </summary>
    public override void LeaveAajf(GraphicsPath2 item)
    {
        AddItem(item);
    }

    public override void VisitHk(EditableImage item)
    {
        AddItem(item);
    }

    public override void VisitPty(LabeledPoint item)
    {
        AddItem(item);
    }

    public override void VisitVqw(PositionedLabel item)
    {
        AddItem(item);
    }

    public override void VisitMzu(TextBlock item)
    {
        AddItem(item);
    }

    public override void VisitWfc(TextLabel item)
    {
        AddItem(item);
    }

    public override void VisitXhb(MultiLineLabel item)
    {
        AddItem(item);
    }

    public override void VisitVem(VisitorAcceptor2 item)
    {
        AddItem(item);
    }

    public override void VisitYt(LabelShape2 item)
    {
        AddItem(item);
    }

    public override bool ShouldVisitUrh(ElementNode6 item)
    {
        AddItem(item);
        return true;
    }
}
