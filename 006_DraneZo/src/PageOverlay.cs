/*
 * Builds one output page: drawing calls write operators into a content stream, and the page
 * records its annotation identifiers and, for tagged output, structure-tree nodes. Text and image
 * calls are wrapped by BeginContent/EndContent. Path calls go through PathWriter, whose
 * first-segment callback opens a tagged section that only a painting or ending call closes. Either
 * way the environment's binding template decides whether content is untagged, an artifact, or
 * marked content tied to a node resolved from the anchor element. Render writes the page
 * dictionary first, then the content stream, and finally clears the stream writer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

internal sealed class PageOverlay : ItemBase
{
    /// <summary>
    /// Page size in the output's units; WriteDictionary writes it as the rectangle from (0, 0) to
    /// (width, height).
    /// </summary>
    private readonly float width;
    private readonly float height;
    private readonly ContentStreamWriter4 contentWriter;
    private readonly PathWriter pathWriter;
    private readonly TextRenderer2 textRenderer;
    private readonly ElementRenderer3 imageDrawer;
    private SerializableStringList annotationIds;
    /// <summary>
    /// Sequence number of the next marked-content section on this page. It is appended to the
    /// section's opening text and given to the node by RegisterItem. It only advances when a
    /// MarkedContent section closes.
    /// </summary>
    private int markedContentId;
    /// <summary>
    /// Nodes in registration order. Each non-null target comes from exactly one RegisterItem call,
    /// made before its id is written, so items[n] holds the node for marked-content id n.
    /// </summary>
    private List<Node3> items;
    private Node3 currentNode;
    /// <summary>
    /// Which kind of tagged section is open in the content stream, so the matching End call knows
    /// whether to close one and whether to advance markedContentId.
    /// </summary>
    private OverlayState state;
    /// <summary>
    /// Set once the dash pattern has been written for the current path, and cleared when that path
    /// is painted or ended.
    /// </summary>
    private bool dashApplied;
    /// <summary>
    /// Page key from the structure tree. -1 means none has been assigned yet; EnsureStructId
    /// assigns one lazily.
    /// </summary>
    private int structId;

    /// <summary>
    /// Element-to-node cache shared by GetNode, ResolveCurrentTarget and FindAncestorNode. Only
    /// non-null created nodes are stored, so an element with no node of its own is looked up again
    /// on each call.
    /// </summary>
    private readonly Dictionary<Element6, Node3> nodeCache = new Dictionary<Element6, Node3>();
    /// <summary>
    /// One CompositeNodeWriter per container element. An element tagged ActionKey030 replaces the
    /// entry, which starts a fresh composite for the siblings that follow it.
    /// </summary>
    private readonly Dictionary<Element6, CompositeNodeWriter> compositeWriters = new Dictionary<Element6, CompositeNodeWriter>();
    /// <summary>
    /// Group node per container, created under that container's composite writer. It is removed
    /// whenever the composite is replaced, so a new group is built under the new writer.
    /// </summary>
    private readonly Dictionary<Element6, Node3> groupNodes = new Dictionary<Element6, Node3>();

    internal enum OverlayState
    {
        None,
        Artifact,
        MarkedContent
    }

    /// <summary>
    /// Registers itself with the environment as the current page before building its writers.
    /// PathWriter gets OnPathBegin and ApplyDashOnce as callbacks, so path output can open tagged
    /// sections and emit the dash pattern.
    /// </summary>
    public PageOverlay(RenderContext4 context, float width, float height) : base(context)
    {
        context.GetEnvironment().SetCurrentPage(this);
        this.width = width;
        this.height = height;
        contentWriter = new ContentStreamWriter4(layoutHost);
        pathWriter = new PathWriter(contentWriter, new System.Action(OnPathBegin), new System.Action(ApplyDashOnce));
        textRenderer = new TextRenderer2(layoutHost, contentWriter);
        imageDrawer = new ElementRenderer3(layoutHost, layoutHost.GetDocumentWriter(), contentWriter);
        markedContentId = 0;
        items = new List<Node3>();
        structId = -1;
    }

    public void Reset()
    {
    }

    /// <summary>
    /// BeginContent and EndContent bracket the text, so in tagged output it lands inside the
    /// section chosen by the current binding template.
    /// </summary>
    internal void AddText(string text, PointF position, IList<TextNode> glyphs)
    {
        BeginContent();
        textRenderer.DrawText(text, position, glyphs);
        EndContent();
    }

    /// <summary>
    /// PathWriter calls this for path output, and the flag limits the dash pattern to one write per
    /// path. SetFillRule, SetStrokeRule, SetLineJoin and EndPathNoPaint clear the flag, so the next
    /// path writes it again.
    /// </summary>
    private void ApplyDashOnce()
    {
        if (dashApplied)
        {
            return;
        }
        ApplyDash();
        dashApplied = true;
    }

    private void ResetDash()
    {
        dashApplied = false;
    }

    private void ApplyDash()
    {
        // The pattern comes from Weights() and the phase from Opacity(); nothing is written when
        // the pattern is null or empty.
        float[] pattern = layoutHost.GetEnvironment().Weights();
        if (pattern != null && pattern.Length != 0)
        {
            WriteDashPattern(pattern, layoutHost.GetEnvironment().Opacity());
        }
    }

    private void WriteDashPattern(float[] pattern, float phase)
    {
        contentWriter.WriteFloatArray(pattern);
        contentWriter.WriteText(StringDecoder2.GetString(1580706615));
        // A negative phase is raised by whole pattern lengths until it is no longer negative. For
        // pattern [3, 2] (total 5) and phase -7: ceil(7 / 5) = 2, so the phase becomes -7 + 10 =
        // 3.
        if (phase < 0f)
        {
            float total = pattern.Sum();
            phase = (float)(phase + Math.Ceiling((double)(Math.Abs(phase) / total)) * total);
        }
        contentWriter.WriteText(ContentWriter8.FormatNumber(phase));
        contentWriter.WriteText(StringDecoder2.GetString(1580246498));
    }

    internal void SetFillRule(FillRule3 rule)
    {
        // The default rule selects the first of two operator strings and any other value selects
        // the second. Closing the tagged section and clearing the dash flag then end this path.
        contentWriter.WriteTextLine(rule == default(FillRule3) ? StringDecoder2.GetString(1580247668) : StringDecoder2.GetString(1580247677));
        EndPathContent();
        ResetDash();
    }

    internal void EndPathNoPaint()
    {
        // Ends the path without painting it, and still closes any open tagged section and clears
        // the dash flag like the painting calls.
        contentWriter.WriteTextLine(StringDecoder2.GetString(1580247566));
        EndPathContent();
        ResetDash();
    }

    internal void SetStrokeRule(FillRule3 rule)
    {
        contentWriter.WriteTextLine(rule == default(FillRule3) ? StringDecoder2.GetString(1580247576) : StringDecoder2.GetString(1580247553));
        EndPathContent();
        ResetDash();
    }

    internal void MoveTo(PointF point)
    {
        pathWriter.WriteMoveTo(point);
    }

    internal void LineTo(PointF point)
    {
        pathWriter.WriteLineTo(point);
    }

    internal void AppendRectangle(RectangleF rectangle)
    {
        pathWriter.WriteRectangle(rectangle);
    }

    /// <summary>
    /// Packs the three points of a cubic segment into one array in the order given.
    /// </summary>
    internal void CurveTo(PointF first, PointF second, PointF third)
    {
        PointF[] array = new PointF[3];
        array[0] = first;
        array[1] = second;
        array[2] = third;
        pathWriter.WritePoints(array);
    }

    internal void ClosePath()
    {
        pathWriter.EndPath();
    }

    internal void SetLineJoin(FillRule3 rule)
    {
        // Writes two lines, the first chosen by whether the rule is the default, then closes the
        // tagged section and clears the dash flag as the other path-ending calls do.
        contentWriter.WriteTextLine(rule == default(FillRule3) ? StringDecoder2.GetString(1580247589) : StringDecoder2.GetString(1580247570));
        contentWriter.WriteTextLine(StringDecoder2.GetString(1580711603));
        EndPathContent();
        ResetDash();
    }

    public void DrawImage(byte[] data, RectangleF bounds)
    {
        BeginContent();
        // Bracketed like AddText, so the image is tagged the same way as text.
        imageDrawer.DrawImage(data, bounds, true);
        EndContent();
    }

    /// <summary>
    /// The identifier is recorded for the page's annotation list whether or not the output is
    /// tagged. In tagged output, an annotation with a source element is attached under the nearest
    /// ancestor node, or the tree root when there is none. It is placed through a new entry object
    /// whose structure-tree key is stored both on the annotation and in the parent map.
    /// </summary>
    internal void AddAnnotation(DrawableElement3 annotation)
    {
        GetAnnotationIds().Add(annotation.GetIdentifier());
        if (!GetLayoutHost().GetHost().IsTagged() || annotation == null)
        {
            return;
        }
        Element6 source = annotation.GetSource();
        if (source == null)
        {
            return;
        }
        Node3 parentNode = FindAncestorNode(source);
        if (parentNode == null)
        {
            parentNode = layoutHost.GetFactory().GetStructureTree().GetRoot();
        }
        PdfDictionaryWriter entry = new PdfDictionaryWriter(layoutHost, parentNode, this);
        int key = GetLayoutHost().GetFactory().GetStructureTree().NextObjectKey();
        annotation.SetOrder(key);
        GetLayoutHost().GetFactory().GetStructureTree().SetParentEntry(key, entry);
        entry.AddNode(annotation, this);
    }

    internal void AddContentItem(ShapeElement4 item)
    {
        // Only records the identifier in the annotation list; no structure node is created.
        GetAnnotationIds().Add(item.GetIdentifier());
    }

    public override void Render(StreamTableWriter writer)
    {
        // The dictionary is written before the content stream, and Reset runs afterwards, so a
        // second Render would find the writer cleared.
        WriteDictionary(writer);
        contentWriter.Render(writer);
        contentWriter.Reset();
    }

    /// <summary>
    /// Runs when PathWriter starts a path. While a section is already open, later segments of the
    /// same path stay inside it. The section is closed only by EndPathContent, reached through the
    /// painting or ending calls.
    /// </summary>
    private void OnPathBegin()
    {
        if (!GetLayoutHost().GetHost().IsTagged() || state != OverlayState.None)
        {
            return;
        }
        switch (ElementState.ElementStateExtensions.GetTemplate(GetLayoutHost().GetEnvironment()))
        {
            case BindingTemplate.None:
                currentNode = null;
                state = OverlayState.None;
                return;
            case BindingTemplate.Artifact:
                BeginMarkedContent();
                contentWriter.WriteText(StringDecoder2.GetString(1580247615));
                currentNode = null;
                state = OverlayState.Artifact;
                return;
            case BindingTemplate.Link:
                currentNode = ResolveLinkTarget();
                break;
            case BindingTemplate.Element:
            default:
                currentNode = ResolveCurrentTarget();
                break;
        }
        if (currentNode != null)
        {
            BeginMarkedContent();
            // The opening text joins the node's name with the current markedContentId. The same id
            // was passed to the node by RegisterItem while the target was resolved.
            contentWriter.WriteText(currentNode.GetName() + StringDecoder2.GetString(1580247754) + markedContentId + StringDecoder2.GetString(1580247770));
            state = OverlayState.MarkedContent;
        }
        else
        {
            state = OverlayState.None;
        }
    }

    /// <summary>
    /// Every case resets state to None. Only a MarkedContent section advances markedContentId and
    /// drops currentNode; an artifact section closes without using an id.
    /// </summary>
    private void EndPathContent()
    {
        if (!GetLayoutHost().GetHost().IsTagged())
        {
            return;
        }
        switch (state)
        {
            case OverlayState.Artifact:
                contentWriter.WriteText(StringDecoder2.GetString(1580247784));
                EndMarkedContent();
                break;
            case OverlayState.MarkedContent:
                contentWriter.WriteText(StringDecoder2.GetString(1580247784));
                EndMarkedContent();
                markedContentId++;
                currentNode = null;
                break;
        }
        state = OverlayState.None;
    }

    private void WriteDictionary(StreamTableWriter writer)
    {
        writer.WriteNode(this);
        writer.WriteBeginEntry();
        // Entries in order: the page's type value, the section identifier, and the content stream
        // identifier. In tagged output with an assigned key, the struct id follows, then the
        // bounding rectangle.
        writer.WriteNameValue(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580247805));
        writer.WriteNameValue(StringDecoder2.GetString(1580292350), layoutHost.GetReportSection().GetIdentifier());
        writer.WriteNameValue(StringDecoder2.GetString(1580247793), contentWriter.GetIdentifier());
        if (GetLayoutHost().GetHost().IsTagged() && HasStructId())
        {
            writer.WriteNameInteger(StringDecoder2.GetString(1580247681), structId);
        }
        writer.WriteNameRectangle(StringDecoder2.GetString(1580248296), new RectangleF(0f, 0f, width, height));
        // An extra name entry is added only when the host is not enabled.
        if (!layoutHost.IsEnabled())
        {
            writer.WriteNameValue(StringDecoder2.GetString(1580247724), StringDecoder2.GetString(1580247715));
        }
        // annotationIds stays null until the first identifier is added, so the annotation array is
        // written only when at least one was recorded.
        if (annotationIds != null)
        {
            writer.WriteNameValue(StringDecoder2.GetString(1580250477), StringDecoder2.GetString(1580290198));
            writer.WriteRaw(StringDecoder2.GetString(1580250465));
            annotationIds.WriteItems(writer);
        }
        writer.WriteEndArray();
        writer.WriteEnd();
    }

    /// <summary>
    /// The signature is always registered with the page and the metadata. In tagged output with an
    /// element whose node is a MarkupNode2, the element's label fills whichever of the node label
    /// and signer name is empty. The signature then joins the structure tree under a new parent key
    /// stored through SetRotation.
    /// </summary>
    internal SignatureAnnotation AddShape(RectangleF bounds, IFormatter3 formatter, Element6 element)
    {
        SignatureAnnotation signature = new SignatureAnnotation(layoutHost, bounds, formatter);
        GetAnnotationIds().Add(signature.GetIdentifier());
        layoutHost.GetMetadata().AddSignature(signature);
        if (!GetLayoutHost().GetHost().IsTagged() || element == null)
        {
            return signature;
        }
        MarkupNode2 markupNode = GetNode(element) as MarkupNode2;
        if (markupNode == null)
        {
            return signature;
        }
        string text = GetLabel(element);
        if (string.IsNullOrEmpty(markupNode.GetLabel2()))
        {
            markupNode.SetLabel(text);
        }
        if (string.IsNullOrEmpty(signature.GetSignerName()))
        {
            signature.SetSignerName(text);
        }
        int key = GetLayoutHost().GetFactory().GetStructureTree().NextObjectKey();
        signature.SetRotation(key);
        GetLayoutHost().GetFactory().GetStructureTree().SetParentEntry(key, markupNode);
        markupNode.AddNode(signature, this);
        return signature;
    }

    internal float GetWidth()
    {
        return width;
    }

    internal float GetHeight()
    {
        return height;
    }

    /// <summary>
    /// Lazily creates the list so that a page without annotations keeps it null.
    /// </summary>
    private SerializableStringList GetAnnotationIds()
    {
        if (annotationIds == null)
        {
            annotationIds = new SerializableStringList();
        }
        return annotationIds;
    }

    /// <summary>
    /// Same choice as OnPathBegin, but without its guard on an open section, so each text or image
    /// call starts its own section. For the None template no section is opened. For Artifact an
    /// artifact section is opened without a node. For Link and Element (and any other value) the
    /// target node is resolved, and the section is untagged when no node is found.
    /// </summary>
    private void BeginContent()
    {
        if (!GetLayoutHost().GetHost().IsTagged())
        {
            return;
        }
        switch (ElementState.ElementStateExtensions.GetTemplate(GetLayoutHost().GetEnvironment()))
        {
            case BindingTemplate.None:
                state = OverlayState.None;
                currentNode = null;
                return;
            case BindingTemplate.Artifact:
                BeginMarkedContent();
                contentWriter.WriteText(StringDecoder2.GetString(1580247615));
                state = OverlayState.Artifact;
                currentNode = null;
                return;
            case BindingTemplate.Link:
                currentNode = ResolveLinkTarget();
                break;
            case BindingTemplate.Element:
            default:
                currentNode = ResolveCurrentTarget();
                break;
        }
        if (currentNode != null)
        {
            BeginMarkedContent();
            contentWriter.WriteText(currentNode.GetName() + StringDecoder2.GetString(1580247754) + markedContentId + StringDecoder2.GetString(1580247770));
            state = OverlayState.MarkedContent;
        }
        else
        {
            state = OverlayState.None;
        }
    }

    /// <summary>
    /// Mirrors EndPathContent: closes the open section and advances the id only for marked content.
    /// </summary>
    private void EndContent()
    {
        if (!GetLayoutHost().GetHost().IsTagged())
        {
            return;
        }
        switch (state)
        {
            case OverlayState.Artifact:
                contentWriter.WriteText(StringDecoder2.GetString(1580247784));
                EndMarkedContent();
                break;
            case OverlayState.MarkedContent:
                contentWriter.WriteText(StringDecoder2.GetString(1580247784));
                EndMarkedContent();
                markedContentId++;
                currentNode = null;
                break;
        }
        state = OverlayState.None;
    }

    /// <summary>
    /// Prefers a serializer child of the nearest link ancestor and registers it. It falls back to
    /// ResolveCurrentTarget when there is no anchor element or no link ancestor.
    /// </summary>
    private Node3 ResolveLinkTarget()
    {
        Element6 element = ElementState.ElementStateExtensions.ReadAnchorElement(GetLayoutHost().GetEnvironment());
        if (element == null)
        {
            return ResolveCurrentTarget();
        }
        Node3 linkNode = FindLinkAncestor(element);
        if (linkNode != null)
        {
            SvgSerializer serializer = GetOrCreateSerializer(linkNode);
            RegisterItem(serializer);
            return serializer;
        }
        return ResolveCurrentTarget();
    }

    /// <summary>
    /// The walk starts at the element itself, not its parent, and returns the node of the first
    /// element tagged ActionKey028.
    /// </summary>
    private Node3 FindLinkAncestor(Element6 element)
    {
        Element6 current = element;
        while (current != null)
        {
            if (Config2.ActionKeys.ActionKey028.Equals(Accessors.GetContextValue(current).Tag))
            {
                return GetNode(current);
            }
            current = current.ParentElement;
        }
        return null;
    }

    /// <summary>
    /// Reuses the first non-null child whose name matches; otherwise constructs a new
    /// IfStatementSerializer with the parent.
    /// </summary>
    private Node3 GetOrCreateGroupNode(Node3 parent)
    {
        foreach (Node3 item in parent.GetChildren())
        {
            if (item == null)
            {
                continue;
            }
            if (item.GetName() == StringDecoder2.GetString(1580250487))
            {
                return item;
            }
        }
        return new IfStatementSerializer(layoutHost, parent, this);
    }

    /// <summary>
    /// Returns the first SvgSerializer child, or a new one built with the parent when none exists.
    /// </summary>
    private SvgSerializer GetOrCreateSerializer(Node3 parent)
    {
        foreach (Node3 item in parent.GetChildren())
        {
            if (item is SvgSerializer result)
            {
                return result;
            }
        }
        return new SvgSerializer(layoutHost, parent, this);
    }

    internal void BeginMarkedContent()
    {
        contentWriter.WriteTextLine(StringDecoder2.GetString(1580250378));
    }

    internal void EndMarkedContent()
    {
        contentWriter.WriteTextLine(StringDecoder2.GetString(1580250397));
    }

    /// <summary>
    /// Resolves and registers the node for the anchor element. A cached node is reused. Otherwise a
    /// node is created under the resolved parent and cached. If creation gives nothing, the result
    /// is null when the parent's name matches the checked string; in every other case the parent
    /// itself is registered and returned. No anchor element gives null with nothing registered.
    /// </summary>
    internal Node3 ResolveCurrentTarget()
    {
        Element6 element = ElementState.ElementStateExtensions.ReadAnchorElement(GetLayoutHost().GetEnvironment());
        if (element == null)
        {
            return null;
        }
        if (nodeCache.TryGetValue(element, out var node) && node != null)
        {
            RegisterItem(node);
            return node;
        }
        Node3 parentNode = ResolveParentNode(element);
        node = ControlFactory.Create(element, layoutHost, parentNode, this);
        if (node == null)
        {
            if (parentNode != null && parentNode.GetName() == StringDecoder2.GetString(1580250388))
            {
                return null;
            }
        }
        if (node == null)
        {
            if (parentNode != null)
            {
                RegisterItem(parentNode);
            }
            return parentNode;
        }
        nodeCache[element] = node;
        RegisterItem(node);
        return node;
    }

    /// <summary>
    /// Assigns the page key on first use, appends the node to items, and gives it the current
    /// markedContentId.
    /// </summary>
    private void RegisterItem(Node3 node)
    {
        EnsureStructId();
        items.Add(node);
        node.AddIndex(markedContentId);
    }

    /// <summary>
    /// Picks the parent for an element's new node. A child tagged ActionKey030 or ActionKey031
    /// inside a ActionKey029 container goes under the container's composite writer, which needs the
    /// container's node to be a StyledElement. An ActionKey030 child starts a new composite and is
    /// its direct child. An ActionKey031 child goes under the group of the existing composite. An
    /// element whose parent is tagged ActionKey031 uses the group of the container above that
    /// parent. Anything else uses FindAncestorNode.
    /// </summary>
    private Node3 ResolveParentNode(Element6 element)
    {
        if (element == null)
        {
            return layoutHost.GetFactory().GetStructureTree().GetRoot();
        }
        NullableText tag = Accessors.GetContextValue(element).Tag;
        if (IsListChildKey(tag))
        {
            Element6 container = element.ParentElement;
            if (container != null && IsContainer(container))
            {
                Node3 containerNode = GetNode(container);
                StyledElement styled = containerNode as StyledElement;
                if (styled == null)
                {
                    return containerNode;
                }
                if (Config2.ActionKeys.ActionKey030.Equals(tag))
                {
                    CompositeNodeWriter composite = new CompositeNodeWriter(layoutHost, styled, this);
                    compositeWriters[container] = composite;
                    groupNodes.Remove(container);
                    return composite;
                }
                if (!compositeWriters.TryGetValue(container, out var writer) || writer == null)
                {
                    writer = new CompositeNodeWriter(layoutHost, styled, this);
                    compositeWriters[container] = writer;
                }
                if (!groupNodes.TryGetValue(container, out var group) || group == null)
                {
                    group = GetOrCreateGroupNode(writer);
                    groupNodes[container] = group;
                }
                return group;
            }
        }
        Element6 owner = element.ParentElement;
        if (owner != null && Config2.ActionKeys.ActionKey031.Equals(Accessors.GetContextValue(owner).Tag))
        {
            Element6 outer = owner.ParentElement;
            if (outer != null && IsContainer(outer))
            {
                if (!compositeWriters.TryGetValue(outer, out var outerWriter) || outerWriter == null)
                {
                    StyledElement outerStyled = GetNode(outer) as StyledElement;
                    if (outerStyled != null)
                    {
                        outerWriter = new CompositeNodeWriter(layoutHost, outerStyled, this);
                        compositeWriters[outer] = outerWriter;
                    }
                }
                if (outerWriter != null)
                {
                    if (!groupNodes.TryGetValue(outer, out var outerGroup) || outerGroup == null)
                    {
                        outerGroup = GetOrCreateGroupNode(outerWriter);
                        groupNodes[outer] = outerGroup;
                    }
                    return outerGroup;
                }
            }
        }
        return FindAncestorNode(element);
    }

    /// <summary>
    /// A null element maps to the tree root. A cached node is returned as is. Otherwise a node is
    /// created under the nearest ancestor node and cached; if nothing is created, that ancestor is
    /// returned uncached.
    /// </summary>
    private Node3 GetNode(Element6 element)
    {
        if (element == null)
        {
            return layoutHost.GetFactory().GetStructureTree().GetRoot();
        }
        if (nodeCache.TryGetValue(element, out var node))
        {
            return node;
        }
        Node3 parentNode = FindAncestorNode(element);
        node = ControlFactory.Create(element, layoutHost, parentNode, this);
        if (node != null)
        {
            nodeCache[element] = node;
            return node;
        }
        return parentNode;
    }

    private static bool IsListChildKey(NullableText tag)
    {
        if (!(Config2.ActionKeys.ActionKey030.Equals(tag) || Config2.ActionKeys.ActionKey031.Equals(tag)))
        {
            return false;
        }
        return true;
    }

    private static bool IsContainer(Element6 element)
    {
        if (element != null)
        {
            return Accessors.GetContextValue(element).Tag.Equals(Config2.ActionKeys.ActionKey029);
        }
        return false;
    }

    /// <summary>
    /// Tries NameKey, then CatalogKey101, then TitleKey, and returns the first non-empty value.
    /// When none has a value the result is null, which leaves both labels in AddShape unchanged.
    /// </summary>
    private static string GetLabel(Element6 element)
    {
        if (element == null)
        {
            return null;
        }
        string text;
        if (Accessors.HasAttributeNode(element, Config2.CatalogKeys.NameKey))
        {
            text = Accessors.GetAttribute(element, Config2.CatalogKeys.NameKey);
            if (!string.IsNullOrEmpty(text))
            {
                return text;
            }
        }
        if (Accessors.HasAttributeNode(element, Config2.CatalogKeys.CatalogKey101))
        {
            text = Accessors.GetAttribute(element, Config2.CatalogKeys.CatalogKey101);
            if (!string.IsNullOrEmpty(text))
            {
                return text;
            }
        }
        if (Accessors.HasAttributeNode(element, Config2.CatalogKeys.TitleKey))
        {
            text = Accessors.GetAttribute(element, Config2.CatalogKeys.TitleKey);
            if (!string.IsNullOrEmpty(text))
            {
                return text;
            }
        }
        return null;
    }

    /// <summary>
    /// Walks from the parent upwards. An ActionKey031 element inside a container yields the
    /// container's group. A cached node is returned. Otherwise a node is created for the ancestor,
    /// with its own parent found by recursion, and cached. When no ancestor produces a node, the
    /// tree root is returned.
    /// </summary>
    private Node3 FindAncestorNode(Element6 element)
    {
        if (element == null)
        {
            return null;
        }
        for (Element6 current = element.ParentElement; current != null; current = current.ParentElement)
        {
            NullableText tag = Accessors.GetContextValue(current).Tag;
            if (Config2.ActionKeys.ActionKey031.Equals(tag))
            {
                Element6 container = current.ParentElement;
                if (container != null && IsContainer(container))
                {
                    if (!compositeWriters.TryGetValue(container, out var writer) || writer == null)
                    {
                        StyledElement styled = GetNode(container) as StyledElement;
                        if (styled != null)
                        {
                            writer = new CompositeNodeWriter(layoutHost, styled, this);
                            compositeWriters[container] = writer;
                        }
                    }
                    if (writer != null)
                    {
                        if (!groupNodes.TryGetValue(container, out var group) || group == null)
                        {
                            group = GetOrCreateGroupNode(writer);
                            groupNodes[container] = group;
                        }
                        return group;
                    }
                }
            }
            if (nodeCache.TryGetValue(current, out var cached) && cached != null)
            {
                return cached;
            }
            Node3 parentNode = FindAncestorNode(current);
            Node3 created = ControlFactory.Create(current, layoutHost, parentNode, this);
            if (created != null)
            {
                nodeCache[current] = created;
                return created;
            }
        }
        return layoutHost.GetFactory().GetStructureTree().GetRoot();
    }

    internal int GetStructId()
    {
        return structId;
    }

    internal bool HasStructId()
    {
        return structId >= 0;
    }

    /// <summary>
    /// Requests a page key from the structure tree only once, so repeated registrations on one page
    /// share the same key.
    /// </summary>
    internal int EnsureStructId()
    {
        if (structId < 0)
        {
            structId = GetLayoutHost().GetFactory().GetStructureTree().NextPageKey();
        }
        return structId;
    }

    /// <summary>
    /// Replaces an entry only for a non-null node at an index within the current list; anything
    /// else is ignored.
    /// </summary>
    internal void SetItemAt(int index, Node3 node)
    {
        if (node != null && index >= 0 && index < items.Count)
        {
            items[index] = node;
        }
    }

    internal List<Node3> GetItems()
    {
        return items;
    }

    internal ContentStreamWriter4 GetContentWriter()
    {
        return contentWriter;
    }

    internal ElementRenderer3 GetImageDrawer()
    {
        return imageDrawer;
    }
}
