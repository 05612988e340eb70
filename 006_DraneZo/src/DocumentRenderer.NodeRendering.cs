/*
 * Builds a tree of layout items by walking an element tree. Container elements become items that
 * are registered in a map keyed by element, and leaf elements and text become factory-built items
 * appended to the container mapped for their parent. The `context` field holds the style of the
 * node being visited: `Walk` derives it from the parent's context before descending and restores
 * it afterwards. Each entry point resets `root` and the map before walking, and `Render` also runs
 * a flow layout over the result.
 */
using System;
using System.Collections.Generic;
using System.Threading;

internal sealed partial class DocumentRenderer : TreeWalker
{
    private aaan root;
    private IRenderContext context;
    private iii options;
    private IImageFactory imageFactory;
    private bool stateFlag;
    private double stateValue;
    private static readonly pwd itemFactory = new pwd();
    private CancellationToken cancellationToken;
    /// <summary>
    /// Maps an element to the container its children append into. It is cleared at the start of
    /// each render so children never attach to items from an earlier walk.
    /// </summary>
    private readonly Dictionary<AttributeContext, lhl> containers;

    /// <summary>
    /// A null or unregistered key falls back to `root`, so items whose parent has no container land
    /// at the top level.
    /// </summary>
    public lhl GetMapped(AttributeContext key) => key is not null && containers.ContainsKey(key) ? containers[key] : root;

    public void RegisterMapping(ayb item)
    {
        // `Dictionary.Add` throws when the key is already present, so each key may be registered
        // at most once per walk.
        containers.Add(item.amex(), item);
    }

    public aaan Render(SlotNode slot, CancellationToken token)
    {
        try
        {
            // The token is kept in a field so the recursive `Walk` can check it. The `finally`
            // block resets it to `None` even when cancellation throws, so a later walk that never
            // sets a token is not cancelled by a stale one.
            cancellationToken = token;
            containers.Clear();
            // With `context` null, `Walk` derives the first element's style from the options' font
            // source.
            context = null;
            root = new aaan(imageFactory, slot.OwnerDocument);
            Walk(slot);
            FlowLayouter layouter = new FlowLayouter(options.clcf());
            // The laid-out tree is returned, not `root` itself.
            aaan layout = layouter.Layout(imageFactory, root, kbo.kbp.cuwa(options.clcf().aimh()));
            return layout;
        }
        finally
        {
            cancellationToken = CancellationToken.None;
        }
    }

    public aaan RenderNode(ElementNode3 node, bnl source, CancellationToken token) => RenderNode(node, source, false, token);

    private aaan RenderNode(ElementNode3 node, bnl source, bool walkDirectly, CancellationToken token) => RenderNodes(new List<ElementNode3> { node }, item => CreateStyle(item, source), walkDirectly, token);

    public aaan RenderNodeWithContext(ElementNode3 node, IRenderContext parentContext, bool walkDirectly, CancellationToken token) => RenderNodes(new List<ElementNode3> { node }, item => CreateStyle(item, parentContext), walkDirectly, token);

    /// <summary>
    /// The given style is used unchanged for the node, because this path always walks directly.
    /// </summary>
    public aaan RenderNodeWithStyle(ElementNode3 node, rgr style, CancellationToken token) => RenderNodes(new List<ElementNode3> { node }, _ => style, true, token);

    /// <summary>
    /// Sets no token, so it runs with whatever token is in the field, which is `None` after any
    /// earlier render has finished. `base.Walk` bypasses the override's skip and style checks for
    /// `node`. The result is `root`'s first item, or null when `dccu()` reports 0.
    /// </summary>
    public ChildCopy ResolveFirstNode(ElementNode3 node, IRenderContext parentContext)
    {
        containers.Clear();
        root = new aaan(imageFactory, node.OwnerDocument);
        context = CreateStyle(node, parentContext);
        base.Walk(node);
        return root.dccu() is not 0 ? root[0] : null;
    }

    public aaan RenderNodes(List<ElementNode3> nodes, bnl source, CancellationToken token) => RenderNodes(nodes, item => CreateStyle(item, source), false, token);

    /// <summary>
    /// Tries `cuvw`, then `cuvs`, and uses `cuvu` unconditionally if both are null.
    /// </summary>
    internal static bnl ResolveStyleSource(kbo fonts) => fonts.cuvw() is not null ? bnl.apjz(fonts.cuvw()) : fonts.cuvs() is not null ? bnl.apjz(fonts.cuvs()) : bnl.apjz(fonts.cuvu());

    public override void Walk(ElementNode3 node)
    {
        // Checked once per element, so a cancelled walk stops between elements.
        cancellationToken.ThrowIfCancellationRequested();
        // Elements flagged `cwwv` are skipped together with their subtree, and `context` is left
        // untouched.
        if (SourceItem.klo.cwxq(node).dwbu(SourceItem.klk.cwwv))
        {
            return;
        }

        // The first element of a walk takes its style from the options' font source; every nested
        // element derives from its parent's context.
        IRenderContext parentContext = context;
        context = context is null ? CreateStyle(node, ResolveStyleSource(options.clcf().aimh())) : CreateStyle(node, context);
        // When the computed property equals `elet`, the element and its subtree produce nothing,
        // and the parent's instance is put back without cloning.
        if (context.__nc397cc29a98e56dc8088b716().__n9f4f314b95bba0a8bc00c036() == (CssValue)Defaults2.rbu.elet)
        {
            context = parentContext;
            return;
        }

        base.Walk(node);
        // Siblings start from a copy of the parent's context. For the outermost element
        // `parentContext` is null, so `context` ends the walk as null.
        context = parentContext?.Clone();
    }

    /// <summary>
    /// `nodes` must be non-empty, since `nodes[0]` supplies the document for `root`. With
    /// `walkDirectly`, each listed node is walked via `base.Walk`, so the override's cancellation
    /// check, skip flag and style derivation do not apply to it, and the factory's context is used
    /// as-is.
    /// </summary>
    private aaan RenderNodes(List<ElementNode3> nodes, Func<ElementNode3, IRenderContext> contextFactory, bool walkDirectly, CancellationToken token)
    {
        try
        {
            cancellationToken = token;
            root = new aaan(imageFactory, nodes[0].OwnerDocument);
            containers.Clear();
            foreach (ElementNode3 node in nodes)
            {
                context = contextFactory(node);
                if (walkDirectly)
                {
                    base.Walk(node);
                }
                else
                {
                    Walk(node);
                }
            }

            return root;
        }
        finally
        {
            cancellationToken = CancellationToken.None;
        }
    }

    private ayb AddItem(ElementNode3 node)
    {
        ayb item;
        // When the parent has node type 11, it is cast to `wsh` and its `Host` is the lookup key,
        // so the child attaches to the host's container. Otherwise the parent element is the key.
        lhl container = GetMapped(node.ParentNode.NodeType is 11 ? ((wsh)node.ParentNode).Host : node.ParentElement);
        // `TrackNode` must yield `hyu`, because `EnterTrack` casts the result to that type.
        ayb created = node switch
        {
            TrackNode => new hyu(node, context),
            SourceNode => new TextPositioner(node, context),
            _ => new ayb(node, context)
        };
        // The item is added to its parent's container, then registered so that its own descendants
        // find it.
        container.dccr(item = created);
        RegisterMapping(item);
        return item;
    }

    private void AppendText<T>(hcf<T> item) where T : SourceItem => AppendChild(item, item.cexu().ParentElement);

    private void AppendChild<T>(ChildCopy child, T parent) where T : AttributeContext
    {
        SourceItem.klk flags = SourceItem.klo.cwxq(context.__ne28047e1f2ef7ae165844f7c());
        // When the property equals `elis` and the context element is flagged `cwwt` or `cwwr`, a
        // new `lbo` is appended in place of `child`, and `child` itself is dropped.
        ChildCopy target = context.__nc397cc29a98e56dc8088b716().__n40550869c799cd39b6604078() == (CssValue)Defaults2.rbu.elis && (flags.dwbu(SourceItem.klk.cwwt) || flags.dwbu(SourceItem.klk.cwwr)) ? new lbo() : child;
        GetMapped(parent).dccr(target);
    }

    private void AppendChild<T>(hcf<T> item) where T : ElementNode3
    {
        // The element first gets a registered container, then its built item is appended into
        // whatever container is mapped for that element, falling back to `root`.
        AddItem(item.cexu());
        AppendChild(item, item.cexu());
    }

    private rgr CreateStyle(ElementNode3 node, IRenderContext parentContext) => ApplyDefaults(new rgr(parentContext, node));

    private rgr CreateStyle(ElementNode3 node, bnl source) => ApplyDefaults(new rgr(imageFactory, source, node));

    /// <summary>
    /// Applied to every style created here, whether it derives from a parent context or from a font
    /// source.
    /// </summary>
    private rgr ApplyDefaults(rgr style)
    {
        style.enft(options.clcf());
        style.enfr(arzt());
        return style;
    }

    protected override bool EnterTime(TimeNode node)
    {
        AddItem(node);
        return true;
    }

    protected override bool EnterSlot(SlotNode node)
    {
        AddItem(node);
        return true;
    }

    protected override bool __n86aa30297abff4de5b55788b(EmphasisNode node)
    {
        AddItem(node);
        return true;
    }

    protected override bool EnterScope(ScopeNode node)
    {
        AddItem(node);
        // The resolved target goes through `Walk`, so it gets its own context and cancellation
        // check. Returning false differs from most handlers.
        ElementNode3 target = ScopeNode.lfr.dbry(node);
        if (target is not null)
        {
            Walk(target);
        }

        return false;
    }

    protected override bool EnterInclude(IncludeNode node)
    {
        AddItem(node);
        return true;
    }

    /// <summary>
    /// The `as` cast yields null for any item that is not `hyu`. The target is found from the
    /// href's animated value. After that walk, if the track holds at least one item, its first item
    /// (cast to `ayb`, possibly null) goes to `cjbt`, and then `cjbs()`'s result goes to `dccs`.
    /// </summary>
    protected override bool EnterTrack(TrackNode node)
    {
        hyu track = AddItem(node) as hyu;
        ElementNode3 target = fmc.bxbl(node, node.Href.AnimVal);
        if (target is not null)
        {
            Walk(target);
        }

        if (track is not null && track.dccu() > 0)
        {
            track.cjbt(track[0] as ayb);
            track.dccs(track.cjbs());
        }

        return true;
    }

    protected override bool EnterComment(CommentNode node)
    {
        AddItem(node);
        return true;
    }

    protected override bool EnterNamespace(NamespaceNode node)
    {
        AddItem(node);
        return true;
    }

    protected override bool __n5efde0a068c316fc47ca8f09(SourceNode node)
    {
        // Text nodes are emitted only while the context is visible, so this must precede the walk
        // of the source's children.
        context.SetVisible(true);
        AddItem(node);
        return true;
    }

    protected override bool EnterVideo(VideoNode node)
    {
        AddItem(node);
        return true;
    }

    protected override bool EnterScriptBlock(ScriptBlockNode node)
    {
        AddItem(node);
        return true;
    }

    /// <summary>
    /// Leaf elements are not registered as containers. Their items come from the shared factory and
    /// are appended under their own element's mapping, or `root` when it has none.
    /// </summary>
    protected override bool EnterCdata(SvgCircleElement node)
    {
        AppendChild(itemFactory.__n5ad8dde3275563c8f650b35e(node, context));
        return true;
    }

    protected override bool EnterForm(FormNode node)
    {
        AppendChild(itemFactory.__n5ad8dde3275563c8f650b35e(node, context));
        return true;
    }

    protected override bool EnterCode(SvgLineElement node)
    {
        AppendChild(itemFactory.__n5ad8dde3275563c8f650b35e(node, context));
        return true;
    }

    protected override bool EnterArea(AreaNode node)
    {
        AppendChild(itemFactory.__n5ad8dde3275563c8f650b35e(node, context));
        return true;
    }

    protected override bool EnterProgress(ProgressNode node)
    {
        AppendChild(itemFactory.__n5ad8dde3275563c8f650b35e(node, context));
        return true;
    }

    protected override bool __n0dec1c4d5ddeac2e9c255b88(SpanNode node)
    {
        AppendChild(itemFactory.__n5ad8dde3275563c8f650b35e(node, context));
        return true;
    }

    protected override bool __nfa086c93aec4615ed3bbee52(MeterNode node)
    {
        AppendChild(itemFactory.__n5ad8dde3275563c8f650b35e(node, context));
        return true;
    }

    protected override bool EnterDetails(DetailsNode node)
    {
        AppendChild(itemFactory.__n5ad8dde3275563c8f650b35e(node, context));
        return true;
    }

    protected override bool EnterStrong(StrongNode node)
    {
        AppendChild(itemFactory.__n5ad8dde3275563c8f650b35e(node, context));
        return true;
    }

    public override void Walk(TextNode3 text)
    {
        // An invisible context drops the text entirely. Visible text is appended to its parent
        // element's container.
        if (!context.IsVisible())
        {
            return;
        }

        AppendText(itemFactory.__n5ad8dde3275563c8f650b35e(text, context));
    }
}

/// <summary>
/// An immutable pairing of a font name with a size.
/// </summary>
internal struct FontDescriptor
{
    public readonly string Name;

    public readonly float Size;

    public FontDescriptor(string name, float size)
    {
        Name = name;
        Size = size;
    }
}
