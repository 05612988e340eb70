/*
 * Builds a BoundsMeasurer tree of drawable nodes from an element tree, pairing each visited
 * element with a Canvas style context. VisitNode derives a child canvas from the current one, or
 * from page settings at the root, and steps back through GetParent afterwards, so m_mode works as
 * a stack. Container elements become SvgElementNode entries registered in m_parentCollections, and
 * later nodes go into the entry registered for their parent element, or into the tree root if
 * there is none. Leaf elements are wrapped through the shared WrapperHelper and appended. The
 * cancellation token is held only for the length of BuildRoot or BuildFromList.
 */
using System;
using System.Collections.Generic;
using System.Threading;

internal sealed partial class CssStyleRealizerEasyVisitor : NodeVisitor3
{
    private readonly ResourceScope3 m_context;

    private readonly IGraphicsContext m_propertyMap;

    private BoundsMeasurer m_outputTree;

    /// <summary>
    /// Current style context. It is replaced on entry to each element and restored through
    /// GetParent on exit.
    /// </summary>
    private Canvas m_mode;

    /// <summary>
    /// Together with m_defaultFontSize this caches one computed value for the visitor's lifetime.
    /// The Build methods do not reset it.
    /// </summary>
    private bool m_defaultFontSizeInitialized;

    private double m_defaultFontSize;

    private CancellationToken m_cancelationToken = CancellationToken.None;

    /// <summary>
    /// Maps an owner element to the node collection its children are added to. It is cleared at the
    /// start of every Build method.
    /// </summary>
    private readonly Dictionary<Element6, ItemCollection16> m_parentCollections = new Dictionary<Element6, ItemCollection16>();

    public CssStyleRealizerEasyVisitor(ResourceScope3 context, IGraphicsContext propertyMap)
    {
        m_context = context;
        m_propertyMap = propertyMap;
    }

    /// <summary>
    /// Static, so one wrapper helper is shared by all instances of this visitor.
    /// </summary>
    private static readonly WrapperHelper Collector = new ();

    public BoundsMeasurer BuildRoot(Document7 root, CancellationToken cancelationToken)
    {
        try
        {
            m_cancelationToken = cancelationToken;

            m_outputTree = new BoundsMeasurer(m_propertyMap, root.OwnerDocument);
            m_parentCollections.Clear();
            // A null canvas makes VisitNode take the root canvas's bounds from the page settings.
            m_mode = null;
            VisitNode(root);
            return m_outputTree;
        }
        finally
        {
            // Resetting the token here stops later calls such as BuildSingle from seeing a token
            // that is already cancelled.
            m_cancelationToken = CancellationToken.None;
        }
    }

    /// <summary>
    /// Expects at least one node, because the owner document is read from nodes[0]. Each iteration
    /// replaces m_mode with the provider's canvas, so no context carries over between list items.
    /// </summary>
    public BoundsMeasurer BuildFromList(IList<SvgElement> nodes, Func<SvgElement, Canvas> styleProvider, bool createParent,
        CancellationToken cancelationToken)
    {
        try
        {
            m_cancelationToken = cancelationToken;

            m_outputTree = new BoundsMeasurer(m_propertyMap, nodes[0].OwnerDocument);
            m_parentCollections.Clear();
            for (int i = 0; i < nodes.Count; i++)
            {
                var current = nodes[i];
                m_mode = styleProvider(current);
                if (createParent)
                {
                    // Calling base.VisitNode skips the canvas push and the StateChanged and
                    // display checks, so the provider's canvas is used as-is for this element.
                    base.VisitNode(current);
                }
                else
                {
                    VisitNode(current);
                }
            }

            return m_outputTree;
        }
        finally
        {
            m_cancelationToken = CancellationToken.None;
        }
    }

    /// <summary>
    /// Runs without a cancellation token. It returns the first top-level node that was built, or
    /// null if nothing was appended, for example when every element was skipped.
    /// </summary>
    public FilterNode BuildSingle(SvgElement nodeToRealize, Canvas parent)
    {
        m_outputTree = new BoundsMeasurer(m_propertyMap, nodeToRealize.OwnerDocument);
        m_parentCollections.Clear();
        m_mode = CreateCanvas(nodeToRealize, parent);
        base.VisitNode(nodeToRealize);

        if (m_outputTree.ChildCount() != 0)
        {
            return m_outputTree[0];
        }

        return null;
    }

    public override void VisitNode(SvgElement element)
    {
        m_cancelationToken.ThrowIfCancellationRequested();

        // Elements flagged StateChanged are skipped entirely. No canvas is created for them and
        // their children are not visited.
        if (Node4.NodeAccess.GetUserData(element).HasFlag(Node4.NodeMutationEvents.StateChanged))
        {
            return;
        }

        if (m_mode == null)
        {
            m_mode = CreateCanvas(element, ResolveSourceNamespace(m_context.GetContext().GetPageSettings()));
        }
        else
        {
            m_mode = CreateCanvas(element, m_mode);
        }

        // With display none the canvas is popped before any base visit, so neither the element nor
        // its subtree produces nodes.
        if (m_mode.GetSurface().GetDisplay() == (CssValue3)ValueCatalog.Palette.None)
        {
            m_mode = m_mode.GetParent();
            return;
        }

        base.VisitNode(element);

        // Popping here gives the next sibling the same parent canvas this element started with.
        m_mode = m_mode.GetParent();
    }

    /// <summary>
    /// Picks the first page box that is present, in this order: background, then header, then
    /// paper.
    /// </summary>
    internal static TrimmedBounds ResolveSourceNamespace(PageSettings3 settings)
    {
        if (settings.GetBackground() != null)
        {
            return TrimmedBounds.FromPageBox(settings.GetBackground());
        }

        if (settings.GetHeader() != null)
        {
            return TrimmedBounds.FromPageBox(settings.GetHeader());
        }

        return TrimmedBounds.FromPageBox(settings.GetPaper());
    }

    private double GetDefaultFontSize()
    {
        if (m_defaultFontSizeInitialized)
        {
            return m_defaultFontSize;
        }

        m_defaultFontSize = ComputeDefaultFontSize(m_context);
        m_defaultFontSizeInitialized = true;
        return m_defaultFontSize;
    }

    private ImageElement4 CreateCanvas(SvgElement element, Canvas parent)
    {
        return InitializeCanvas(new ImageElement4(parent, element));
    }

    private ImageElement4 CreateCanvas(SvgElement element, TrimmedBounds bounds)
    {
        return InitializeCanvas(new ImageElement4(m_propertyMap, bounds, element));
    }

    /// <summary>
    /// Every new canvas gets the context's clip region and the cached default font size as its
    /// scale.
    /// </summary>
    private ImageElement4 InitializeCanvas(ImageElement4 canvas)
    {
        canvas.SetClipRegion(m_context.GetContext());
        canvas.SetScale(GetDefaultFontSize());
        return canvas;
    }

    /// <summary>
    /// A null parent or an unregistered parent falls back to the tree root. Nodes whose ancestors
    /// created no container therefore attach at the top level.
    /// </summary>
    private ItemCollection16 FindParentCollection(Element6 parent)
    {
        if (parent == null || !m_parentCollections.ContainsKey(parent))
        {
            return m_outputTree;
        }

        return m_parentCollections[parent];
    }

    private void RegisterNode(SvgElementNode node)
    {
        // Dictionary.Add throws on a duplicate key, so registering the same owner element twice
        // fails.
        m_parentCollections.Add(node.GetOwnerElement(), node);
    }

    private SvgElementNode CreateNode(SvgElement element)
    {
        Element6 parent;
        // Node type 11 is a document fragment in DOM numbering. Here it is treated as a shadow
        // root, so the node attaches under its host's collection.
        if (element.ParentNode.NodeType == 11)
        {
            parent = ((ShadowRootElement)element.ParentNode).Host;
        }
        else
        {
            parent = element.ParentElement;
        }

        ItemCollection16 collection = FindParentCollection(parent);

        SvgElementNode node;
        if (element is SvgTextPath)
        {
            node = new NodeWithParent(element, m_mode);
        }
        else if (element is ClipElement)
        {
            node = new TextPathElement(element, m_mode);
        }
        else
        {
            node = new SvgElementNode(element, m_mode);
        }

        // The node is added to its parent's collection and then registered, which lets descendants
        // visited afterwards find it as their parent collection.
        collection.Add(node);
        RegisterNode(node);
        return node;
    }

    private void AppendToParentElement<T>(HandleWrapper2<T> wrapper) where T : Node4
    {
        Append<Element6>(wrapper, wrapper.GetTarget().ParentElement);
    }

    private void Append<T>(FilterNode node, T parent) where T : Element6
    {
        // The flags come from the current canvas's element, not from the node being appended.
        Node4.NodeMutationEvents flags = Node4.NodeAccess.GetUserData(m_mode.GetElement());

        FilterNode item;
        // A hidden element with ReadOnlyChanged or TargetChanged set is replaced by a
        // BlankDrawable, so the wrapped node never enters the tree.
        if (m_mode.GetSurface().GetVisibility() == (CssValue3)ValueCatalog.Palette.Hidden
            && (flags.HasFlag(Node4.NodeMutationEvents.ReadOnlyChanged) || flags.HasFlag(Node4.NodeMutationEvents.TargetChanged)))
        {
            item = new BlankDrawable();
        }
        else
        {
            item = node;
        }

        FindParentCollection(parent).Add(item);
    }

    private void Append<T>(HandleWrapper2<T> wrapper) where T : SvgElement
    {
        // The container node is created first. The wrapper then goes into whatever collection is
        // registered for the target, falling back to the root.
        CreateNode(wrapper.GetTarget());
        Append<T>(wrapper, wrapper.GetTarget());
    }

    protected override bool VisitRange(SvgPatternElement2 element)
    {
        CreateNode(element);
        return true;
    }

    protected override bool VisitDocument(Document7 element)
    {
        CreateNode(element);
        return true;
    }

    protected override bool VisitComment(Comment2 element)
    {
        CreateNode(element);
        return true;
    }

    /// <summary>
    /// Visits the element's animated root explicitly, if it has one, and returns false where the
    /// other visits here return true.
    /// </summary>
    protected override bool VisitProcessingInstruction(SVGUseElement element)
    {
        CreateNode(element);

        var root = SVGUseElement.AnimatedRootAccess.GetAnimatedRoot(element);
        if (root != null)
        {
            VisitNode(root);
        }

        return false;
    }

    protected override bool VisitDocumentType(DocumentType2 element)
    {
        CreateNode(element);
        return true;
    }

    protected override bool VisitAnchor(SvgTextPath element)
    {
        var node = CreateNode(element) as NodeWithParent;

        // The referenced target is visited in place, so its nodes are built under the current
        // canvas.
        var target = FragmentResolver.Resolve(element, element.Href.AnimVal);
        if (target != null)
        {
            VisitNode(target);
        }

        if (node != null && node.ChildCount() > 0)
        {
            // After the target's visit, the first child becomes this node's parent and is then
            // removed from its child list.
            node.SetParent(node[0] as SvgElementNode);
            node.Remove(node.Parent());
        }

        return true;
    }

    protected override bool CanEnterHer(SvgAnchorElement element)
    {
        CreateNode(element);
        return true;
    }

    protected override bool CanEnterDsa(ClipPathElement element)
    {
        CreateNode(element);
        return true;
    }

    protected override bool VisitClip(ClipElement element)
    {
        // Marks the current canvas ready. Text nodes are only appended under a ready canvas, so
        // this is what lets text inside this element through.
        m_mode.SetReady(true);
        CreateNode(element);
        return true;
    }

    protected override bool VisitSlot(SymbolElement element)
    {
        CreateNode(element);
        return true;
    }

    protected override bool VisitTable(SvgMarkerElement element)
    {
        CreateNode(element);
        return true;
    }

    protected override bool CanEnterNhq(SvgCircleElement element)
    {
        // The leaf visits below differ only in which WrapperHelper method wraps the element with
        // the current canvas.
        Append(Collector.WrapFirstNode(element, m_mode));
        return true;
    }

    protected override bool VisitEllipse(SvgEllipseElement element)
    {
        Append(Collector.WrapLinkNode(element, m_mode));
        return true;
    }

    protected override bool VisitStyleSheet(SVGLineElement element)
    {
        Append(Collector.WrapShapeNode(element, m_mode));
        return true;
    }

    protected override bool VisitImage(SvgPathElement element)
    {
        Append(Collector.WrapTextNode(element, m_mode));
        return true;
    }

    protected override bool VisitPolygon(SvgPolygonElement element)
    {
        Append(Collector.WrapGlyphNode(element, m_mode));
        return true;
    }

    protected override bool VisitInput(SvgForeignObjectElement element)
    {
        Append(Collector.WrapClipNode(element, m_mode));
        return true;
    }

    protected override bool VisitButton(PolylineElement element)
    {
        Append(Collector.WrapPathNode(element, m_mode));
        return true;
    }

    protected override bool VisitOption(SvgRectElement element)
    {
        Append(Collector.WrapColorNode(element, m_mode));
        return true;
    }

    protected override bool VisitLabel(ImageElement3 element)
    {
        Append(Collector.WrapImageNode(element, m_mode));
        return true;
    }

    public override void VisitNode(TextNode5 text)
    {
        // Text is dropped unless the current canvas was marked ready. This overload neither pushes
        // a canvas nor checks cancellation.
        if (!m_mode.GetReady())
        {
            return;
        }

        // Text goes into the collection registered for its parent element, not into a node of its
        // own.
        AppendToParentElement(Collector.WrapGradientNode(text, m_mode));
    }
}
