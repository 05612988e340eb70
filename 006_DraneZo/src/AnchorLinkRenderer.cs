/*
 * Draws document content onto a host drawing context while collecting anchor positions and links,
 * so that links inside the document and an outline can be resolved once every page has been drawn.
 * While measuring, elements with an id or a certain attribute record a named destination (page
 * name plus transformed position) under the current document key, and anchor elements either get
 * an external action at once or are queued as pending links. Flush resolves the queued links
 * against the recorded anchors and page numbers, writes outline entries from the loaded content
 * tree, and closes the host. The nested GraphicsState2 copies each style change to the drawing
 * surface's style writer and counts outstanding context saves so PopAllStates can undo them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;

[System.Runtime.InteropServices.ComVisible(true)]
[ComVisibleAttribute(CompatibilityLevel.Level3)]
internal sealed class AnchorLinkRenderer : ContentRenderer<AnchorLinkRenderer.GraphicsState2, DocumentSource>
{
    #region Private Fields

    /// <summary>
    /// Drawing target for every operation. Flush closes it and sets it to null, so a second Flush
    /// skips the resolving block.
    /// </summary>
    private RenderHost host;
    /// <summary>
    /// Root of the loaded content, set by LoadDocument and walked by FinalizeContextState. When it
    /// is null, no outline is written.
    /// </summary>
    private Config contentRoot;
    /// <summary>
    /// Base URI that outline link URLs are resolved against in ProcessLinksInTree.
    /// </summary>
    private string documentBaseUri;
    /// <summary>
    /// Key under which anchors and the starting page are recorded. When it is null or empty,
    /// MeasureText records neither.
    /// </summary>
    private string currentDocumentKey;
    private IObjectFactory2 objectFactory;
    private IFontFactory2 fontFactory;
    private ResourceSet resources;
    private ElementMapper elementMapper;
    /// <summary>
    /// Links inside the document whose target may not be drawn yet. PostParts gives them their
    /// actions during Flush.
    /// </summary>
    private readonly List<PendingLink> pendingLinks = new List<PendingLink>();
    /// <summary>
    /// For each document key, maps an anchor pattern to its destination. Only the first
    /// registration of a pattern is kept.
    /// </summary>
    private readonly Dictionary<string, Dictionary<IPattern, NamedDestination>> anchorLocations = new Dictionary<string, Dictionary<IPattern, NamedDestination>>();
    /// <summary>
    /// Page index recorded when a document key is first measured. Lookups subtract one before
    /// indexing page names and sizes, so the value is treated as one-based.
    /// </summary>
    private readonly Dictionary<string, int> pageNumbers = new Dictionary<string, int>();

    #endregion

    #region Constructors

    /// <summary>
    /// All three constructors only pass the source and the output target (stream provider, file
    /// name or stream) to the base class.
    /// </summary>
    public AnchorLinkRenderer(DocumentSource source, IStreamProvider2 streamProvider) : base(source, streamProvider)
    {
    }

    public AnchorLinkRenderer(DocumentSource source, string fileName) : base(source, fileName)
    {
    }

    public AnchorLinkRenderer(DocumentSource source, Stream stream) : base(source, stream)
    {
    }

    #endregion

    #region Rendering

    /// <summary>
    /// Undoes any counted saves, then saves the context once more; ClosePath restores that save.
    /// The painting flag stays set while base.BeginPath runs, so SetTransform calls made there only
    /// store the matrix and write nothing. The finally block clears the flag even if the base
    /// throws.
    /// </summary>
    public override void BeginPath()
    {
        PopAllStates();
        host.GetDrawingContext().Save();

        try
        {
            PeekState().SetIsPainting(true);
            base.BeginPath();
        }
        finally
        {
            PeekState().SetIsPainting(false);
        }
    }

    /// <summary>
    /// Counted saves are undone before the single Restore, which keeps the Save made in BeginPath
    /// paired with this Restore.
    /// </summary>
    public override void ClosePath()
    {
        PopAllStates();
        host.GetDrawingContext().Restore();
        base.ClosePath();
    }

    public override void AddRectangle(RectangleF rectangle)
    {
        host.GetDrawingContext().AddRectangle(rectangle);
    }

    /// <summary>
    /// The fresh top state needs its owner because GraphicsState2 calls back into the renderer
    /// through PopAllStates, PushState and objectFactory. A null owner would throw on the first
    /// such call.
    /// </summary>
    protected override void ResetState()
    {
        base.ResetState();
        PeekState().SetOwner(this);
    }

    /// <summary>
    /// Records the starting page and any anchors first. When the tracing level is zero and the
    /// mapper produces an element, that element is appended to the output and the method returns
    /// early, so anchor processing is skipped for it. In that case the result is true only for an
    /// ImageElement2. In every other case the result is true.
    /// </summary>
    public override bool MeasureText(Element2 element, RectangleF bounds)
    {
        // The first measurement for a key wins, so later pages of the same document keep the page
        // where it began.
        if (!String.IsNullOrEmpty(currentDocumentKey) && !pageNumbers.ContainsKey(currentDocumentKey))
        {
            pageNumbers[currentDocumentKey] = GetPageIndex();
        }

        var linkElement = element as LinkElement;
        if (linkElement != null)
        {
            // The element counts as an anchor if either its Id or that attribute is non-empty.
            // When both are set, each one is registered as its own destination.
            if (!String.IsNullOrEmpty(linkElement.Id) || !String.IsNullOrEmpty(linkElement.GetAttribute(StringTable.GetString(391521014))))
            {
                if (!String.IsNullOrEmpty(currentDocumentKey))
                {
                    Dictionary<IPattern, NamedDestination> viewBoxAnchors;
                    // The inner map for this document key is created on first use.
                    if (!anchorLocations.TryGetValue(currentDocumentKey, out viewBoxAnchors))
                    {
                        viewBoxAnchors = new Dictionary<IPattern, NamedDestination>();
                        anchorLocations[currentDocumentKey] = viewBoxAnchors;
                    }
                    if (!String.IsNullOrEmpty(linkElement.Id))
                    {
                        // The pattern key joins a fixed prefix string with the id and is resolved
                        // against the element's base URI. PostParts and ProcessLinksInTree later
                        // look up link patterns in this map.
                        AddAnchor(new IPattern(StringTable.GetString(391518218) + linkElement.Id, linkElement.BaseURI), bounds, viewBoxAnchors);
                    }
                    if (!String.IsNullOrEmpty(linkElement.GetAttribute(StringTable.GetString(391521014))))
                    {
                        AddAnchor(new IPattern(StringTable.GetString(391518218) + linkElement.GetAttribute(StringTable.GetString(391521014)), linkElement.BaseURI), bounds, viewBoxAnchors);
                    }
                }
            }
        }

        // With tracing off, the element mapper gets the first chance at the element.
        if (GetContext().GetTracingLevel() == 0)
        {
            ElementBase4 mapped = elementMapper.Map(element, bounds, PeekState());
            if (mapped != null)
            {
                host.GetOutput().Append(mapped);
                return mapped is ImageElement2;
            }
        }

        // Only elements whose local name is the anchor tag become clickable links.
        if (ElementUtil.GetQualifiedName(element).LocalName.Equals(ElementNames.Tags.Anchor))
        {
            ProcessLink(element, bounds);
        }
        return true;
    }

    /// <summary>
    /// Duplicate patterns are ignored, so the first element with a given id decides the
    /// destination. The stored point is the Location of the transformed bounds, together with the
    /// current page name.
    /// </summary>
    private void AddAnchor(IPattern uri, RectangleF bounds, Dictionary<IPattern, NamedDestination> viewBoxAnchors)
    {
        if (!viewBoxAnchors.TryGetValue(uri, out _))
        {
            viewBoxAnchors[uri] = new NamedDestination(host.GetDrawingContext().GetPageName(), IncludeTransforms(bounds).Location);
        }
    }

    /// <summary>
    /// The plain href attribute is used first. Otherwise the animated href value of an
    /// AnchorElement is used. If there is neither, the node gets no link.
    /// </summary>
    private void ProcessLink(Element2 node, RectangleF location)
    {
        String link;
        if (ElementUtil.HasAttribute(node, ElementNames.Attributes.Href))
        {
            link = ElementUtil.GetAttribute(node, ElementNames.Attributes.Href);
        }
        else
        {
            var anchor = node as AnchorElement;
            if (anchor == null)
            {
                return;
            }

            link = anchor.Href.AnimVal;

            if (link == null)
            {
                return;
            }
        }

        try
        {
            IPattern currentUri = new IPattern(link, node.BaseURI);
            IPattern rootUri = new IPattern(node.BaseURI);

            // The clickable area is the element's bounds after the current transform.
            Painter painter = host.GetDrawingContext().CreateLink(IncludeTransforms(location), null);

            // An absolute well-formed URI, or a target path that differs from the element's own
            // document while that document's protocol is not a certain value, becomes an external
            // link at once. A link that is only a fragment keeps the same path, so it is queued.
            if (Uri.IsWellFormedUriString(link, UriKind.Absolute) || (currentUri.Pathname != rootUri.Pathname && rootUri.Protocol != StringTable.GetString(391177374)))
            {
                painter.SetAction(new ExternalLink(link));
            }
            else
            {
                // The painter's action is left unset until PostParts finds the target.
                pendingLinks.Add(new PendingLink(painter, currentUri, currentUri.Hash));
            }
        }
        catch (DetailedException)
        {
        }
    }

    /// <summary>
    /// Sets the page size, then BeginPath undoes earlier saves and saves the context. The matrix
    /// (1,0,0,-1,0,h) maps y to h - y. With h = 800, y 0 becomes 800 and y 800 becomes 0.
    /// ApplyTransform writes it to the style writer and composes it with the stored transform
    /// before fitting the content to the view box.
    /// </summary>
    public override void SetViewBox(SizeF viewBox)
    {
        base.SetViewBox(viewBox);
        host.SetPageSize(viewBox);

        BeginPath();
        PeekState().ApplyTransform(new Matrix(1, 0, 0, -1, 0, viewBox.Height));

        ResizeHelper.Fit<GraphicsState2, DocumentSource>(objectFactory, this, viewBox);
    }

    public override void FillWithMode(FillMode fillMode)
    {
        host.GetDrawingContext().Fill(fillMode);
    }

    public override void StrokePath()
    {
        host.GetDrawingContext().Stroke();
    }

    public override void CurveTo(PointF currentPoint, PointF point2, PointF endPoint)
    {
        host.GetDrawingContext().CurveTo(currentPoint, point2, endPoint);
    }

    /// <summary>
    /// Wrapping the image in BeginPath and ClosePath puts a save and restore around it, so the
    /// image's drawing state does not carry over to later drawing.
    /// </summary>
    public override void DrawImageData(Byte[] blob, ImageFormat2 imageFormat, RectangleF location)
    {
        BeginPath();
        host.GetDrawingContext().DrawImage(blob, location);
        ClosePath();
    }

    /// <summary>
    /// Loads the content root and base URI before the base saves state. FinalizeContextState needs
    /// these later, during Flush.
    /// </summary>
    public override void SaveState()
    {
        if (RendererAccessor.IsInitialized(this))
        {
            LoadDocument();
        }
        base.SaveState();
    }

    /// <summary>
    /// Pending links are resolved before the outline is written, and both run only once rendering
    /// is initialized and the host is still open. The finally block closes and clears the host even
    /// if resolving throws. The three collections are cleared in every case, so the next document
    /// starts empty.
    /// </summary>
    public override void Flush()
    {
        if (RendererAccessor.IsInitialized(this) && host != null)
        {
            try
            {
                PostParts();
                FinalizeContextState();
            }
            finally
            {
                host.Close();
                host = null;
            }
        }
        anchorLocations.Clear();
        pendingLinks.Clear();
        pageNumbers.Clear();
        base.Flush();
    }

    public override void Clip(Element2 node)
    {
    }

    /// <summary>
    /// Undoes saves and restores the context before the host starts a new page, so state from the
    /// previous page is not left saved.
    /// </summary>
    public override void BeginRendering()
    {
        ClosePath();
        host.StartPage();
        base.BeginRendering();
    }

    public override void SetFillMode(FillMode fillMode)
    {
        host.GetDrawingContext().SetFillMode(fillMode);
    }

    /// <summary>
    /// The text size comes from the core of the current state.
    /// </summary>
    public override void DrawText(string text, PointF point)
    {
        host.GetDrawingContext().DrawText(text, point, PeekState().GetCore().GetSize());
    }

    public override void LineTo(PointF point)
    {
        host.GetDrawingContext().LineTo(point);
    }

    public override void MoveTo(PointF point)
    {
        host.GetDrawingContext().MoveTo(point);
    }

    public override void CloseFigure()
    {
        host.GetDrawingContext().CloseFigure();
    }

    public override void ClipWithMode(FillMode fillMode)
    {
        host.GetDrawingContext().Clip(fillMode);
    }

    public override void DrawTextOutline(string text, PointF point)
    {
    }

    protected override string GetResourceName()
    {
        return StringTable.GetString(391152621);
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Each Save is paired with one increment of the depth, so PopAllStates knows how many Restores
    /// to issue. WriteTransparency is the caller that uses this.
    /// </summary>
    internal void PushState()
    {
        host.GetDrawingContext().Save();
        GraphicsState2 state = PeekState();
        state.SetSaveDepth(state.GetSaveDepth() + 1);
    }

    /// <summary>
    /// Restores once per counted save. A depth of 2 gives two Restores and ends at 0. The uncounted
    /// save made in BeginPath is left for ClosePath.
    /// </summary>
    internal void PopAllStates()
    {
        while (PeekState().GetSaveDepth() > 0)
        {
            GraphicsState2 state = PeekState();
            state.SetSaveDepth(state.GetSaveDepth() - 1);
            host.GetDrawingContext().Restore();
        }
    }

    /// <summary>
    /// A null or identity transform returns the rectangle unchanged.
    /// </summary>
    private RectangleF IncludeTransforms(RectangleF bbox)
    {
        if (PeekState().GetTransform() != null && !PeekState().GetTransform().IsIdentity)
        {
            return IncludeTransforms(PeekState().GetTransform(), bbox);
        }

        return bbox;
    }

    /// <summary>
    /// Maps the top-left and bottom-right corners and rebuilds the rectangle from them. Under the
    /// y-flip with height 800, top 100 and bottom 150 map to 700 and 650, so FromLTRB gives
    /// Location y 700 and height -50.
    /// </summary>
    private static RectangleF IncludeTransforms(Matrix transform, RectangleF bbox)
    {
        PointF[] pts = new PointF[2];
        pts[0] = new PointF(bbox.Left, bbox.Top);
        pts[1] = new PointF(bbox.Right, bbox.Bottom);
        transform.TransformPoints(pts);
        RectangleF rc = RectangleF.FromLTRB(pts[0].X, pts[0].Y, pts[1].X, pts[1].Y);
        return rc;
    }

    /// <summary>
    /// Null or empty text gives null, which ProcessLinksInTree treats as having no description.
    /// Line breaks become spaces, then the ends are trimmed. "A\r\nB" becomes "A  B" with two
    /// spaces, because runs inside the text are not collapsed.
    /// </summary>
    private static string PrepareAnchorText(string content)
    {
        if (String.IsNullOrEmpty(content))
        {
            return null;
        }

        return content.Replace('\n', ' ').Replace('\r', ' ').Trim();
    }

    /// <summary>
    /// Looks only at direct children and compares tag names without regard to case. Returns the
    /// first match, or null if none matches.
    /// </summary>
    private static Element2 FindChildByName(Element2 node, string childName)
    {
        foreach (Element2 child in node.Children)
        {
            if (String.Equals(child.TagName, childName, StringComparison.OrdinalIgnoreCase))
            {
                return child;
            }
        }
        return null;
    }

    /// <summary>
    /// Walks the tree depth first. The nesting level rises only at nodes that pass the filter: a
    /// matching node under the root's matching child gets level 2, while non-matching nodes in
    /// between add nothing. An entry is written only when both the URL and the description are
    /// non-empty, and each node writes at most one entry.
    /// </summary>
    private void ProcessLinksInTree(Element2 rootNode, int nestingLevel, Func<Element2, bool> nodeFilter, Func<Element2, string> getLinkUrl, Func<Element2, string> getDescription)
    {
        if (rootNode == null)
        {
            return;
        }

        if (nodeFilter(rootNode))
        {
            nestingLevel++;
            string linkUrl = getLinkUrl(rootNode);
            string linkDescription = PrepareAnchorText(getDescription(rootNode));

            if (!String.IsNullOrEmpty(linkUrl) && !String.IsNullOrEmpty(linkDescription))
            {
                // Resolved against the base URI read by LoadDocument, so it can be compared with
                // the patterns of pending links.
                IPattern newLink = new IPattern(linkUrl, documentBaseUri);
                bool processed = false;
                foreach (PendingLink it in pendingLinks)
                {
                    if (newLink.Equals(it.GetUrl()))
                    {
                        // A link with no fragment points to the top of its document's first page,
                        // at x 0 and y equal to that page's height.
                        if (String.IsNullOrEmpty(newLink.Hash))
                        {
                            foreach (KeyValuePair<string, Dictionary<IPattern, NamedDestination>> viewBoxEntry in anchorLocations)
                            {
                                IPattern viewBoxUri = new IPattern(String.Empty, viewBoxEntry.Key);
                                if (it.GetUrl().Pathname == viewBoxUri.Pathname && pageNumbers.TryGetValue(viewBoxEntry.Key, out int pageNumber))
                                {
                                    // The recorded page number is one-based, so page 1 reads index
                                    // 0 of the page names and sizes.
                                    host.GetOutlineWriter().AddEntry(linkDescription, nestingLevel, new TextPosition(host.GetPages().GetPageNames()[pageNumber - 1], new PointF(0f, host.GetPages().GetPageSizes()[pageNumber - 1].Height)));
                                    processed = true;
                                    break;
                                }
                            }
                        }
                        else if (string.Equals(newLink.Hash, it.GetHash()))
                        {
                            foreach (KeyValuePair<string, Dictionary<IPattern, NamedDestination>> viewBoxEntry in anchorLocations)
                            {
                                IPattern viewBoxUri = new IPattern(String.Empty, viewBoxEntry.Key);
                                if (it.GetUrl().Pathname == viewBoxUri.Pathname && viewBoxEntry.Value.TryGetValue(it.GetUrl(), out NamedDestination p))
                                {
                                    host.GetOutlineWriter().AddEntry(linkDescription, nestingLevel, new TextPosition(p.GetName(), p.GetLocation()));
                                    processed = true;
                                    break;
                                }
                            }
                        }
                    }

                    // Once an entry is written, no further pending links are checked for this
                    // node.
                    if (processed)
                    {
                        break;
                    }
                }

                // Fallback for outline targets that no rendered link pointed to. It first tries
                // the full Href as a document key for a page-level destination, then an anchor
                // stored under this pattern in any document with the same path.
                if (!processed)
                {
                    if (pageNumbers.TryGetValue(newLink.Href, out int pageNumber))
                    {
                        host.GetOutlineWriter().AddEntry(linkDescription, nestingLevel, new TextPosition(host.GetPages().GetPageNames()[pageNumber - 1], new PointF(0f, host.GetPages().GetPageSizes()[pageNumber - 1].Height)));
                    }
                    else if (anchorLocations.Any(entry => IPattern.FileNameHelper.SamePath(newLink, new IPattern(string.Empty, entry.Key), true)))
                    {
                        foreach (KeyValuePair<string, Dictionary<IPattern, NamedDestination>> viewBoxEntry in anchorLocations)
                        {
                            if (IPattern.FileNameHelper.SamePath(newLink, new IPattern(string.Empty, viewBoxEntry.Key), true) && viewBoxEntry.Value.TryGetValue(newLink, out NamedDestination p))
                            {
                                host.GetOutlineWriter().AddEntry(linkDescription, nestingLevel, new TextPosition(p.GetName(), p.GetLocation()));
                                break;
                            }
                        }
                    }
                }
            }
        }

        // Children are visited whether or not this node matched or produced an entry.
        foreach (Element2 node in rootNode.Children)
        {
            ProcessLinksInTree(node, nestingLevel, nodeFilter, getLinkUrl, getDescription);
        }
    }

    /// <summary>
    /// If the source has no such document or its content is empty, the fields keep their earlier
    /// values.
    /// </summary>
    private void LoadDocument()
    {
        SvgDocument2 document = RendererAccessor.GetSource(this).GetObject(StringTable.GetString(391177386)) as SvgDocument2;
        if (document == null || document.Content.FirstChild == null)
        {
            return;
        }

        documentBaseUri = document.GetAttribute(StringTable.GetString(391172168));
        contentRoot = document.Content.FirstChild;
    }

    /// <summary>
    /// Chooses one of two outline layouts. If the root's local name matches a certain value, nodes
    /// with a certain tag are used, with the URL taken from an attribute of one named child and the
    /// description from another child's text. Otherwise group elements are used, and a single named
    /// child supplies both its Href and its text.
    /// </summary>
    private void FinalizeContextState()
    {
        if (contentRoot == null)
        {
            return;
        }

        if (string.Equals(contentRoot.LocalName, StringTable.GetString(391559172), StringComparison.OrdinalIgnoreCase))
        {
            ProcessLinksInTree(contentRoot as Element2, 0, n => string.Equals(n.TagName, StringTable.GetString(391177710), StringComparison.OrdinalIgnoreCase), n =>
                {
                    Element2 linkNode = FindChildByName(n, StringTable.GetString(391533466));
                    if (linkNode == null)
                    {
                        return null;
                    }

                    return linkNode.GetAttribute(StringTable.GetString(391540768));
                }, n =>
                {
                    Element2 linkNode = FindChildByName(n, StringTable.GetString(391177721));
                    if (linkNode == null)
                    {
                        return null;
                    }

                    return linkNode.TextContent;
                });
            return;
        }

        ProcessLinksInTree(contentRoot as Element2, 0, n => n is GroupElement, n =>
        {
            Element2 linkNode = FindChildByName(n, StringTable.GetString(391390164));
            if (linkNode == null)
            {
                return null;
            }

            // The named child is cast directly, so a child of another type raises
            // InvalidCastException.
            return ((HrefElement)linkNode).Href;
        }, n =>
        {
            Element2 linkNode = FindChildByName(n, StringTable.GetString(391390164));
            if (linkNode == null)
            {
                return null;
            }

            return linkNode.TextContent;
        });
    }

    /// <summary>
    /// Runs during Flush, after every page has recorded its anchors and page numbers.
    /// </summary>
    private void PostParts()
    {
        // Checks every document whose path equals the link's path. A link with no fragment jumps
        // to the top of that document's first page; any other link jumps to the anchor stored
        // under its pattern. The loop does not stop at a match, so SetAction can be called more
        // than once for one link. A link with no match keeps no action.
        void ResolveLink(PendingLink link)
        {
            foreach (KeyValuePair<string, Dictionary<IPattern, NamedDestination>> viewBoxEntry in anchorLocations)
            {
                IPattern viewBoxUri = new IPattern(viewBoxEntry.Key);
                if (link.GetUrl().Pathname == viewBoxUri.Pathname)
                {
                    if (String.IsNullOrEmpty(link.GetHash()) && pageNumbers.TryGetValue(viewBoxEntry.Key, out int pageNumber))
                    {
                        link.GetPainter().SetAction(new GoToDestination(new TextPosition(host.GetPages().GetPageNames()[pageNumber - 1], new PointF(0f, host.GetPages().GetPageSizes()[pageNumber - 1].Height))));
                    }
                    else if (viewBoxEntry.Value.TryGetValue(link.GetUrl(), out NamedDestination p))
                    {
                        link.GetPainter().SetAction(new GoToDestination(new TextPosition(p.GetName(), p.GetLocation())));
                    }
                }
            }
        }

        foreach (PendingLink pendingLink in pendingLinks)
        {
            ResolveLink(pendingLink);
        }
    }

    #endregion

    #region Nested type: GraphicsState2

    /// <summary>
    /// Graphics state whose setters both store a value and write it to the drawing surface's style
    /// writer. Its owner and drawing surface must be set before any setter that writes is called.
    /// The save depth counts the context saves that the owner must undo.
    /// </summary>
    [ComVisibleAttribute(CompatibilityLevel.Level3)]
    public sealed class GraphicsState2 : StrokeStyle
    {
        private int renderMode;
        private AnchorLinkRenderer owner;
        private int saveDepth;
        private bool isPainting;
        private DrawingContext drawingSurface;
        private float lineWidth;
        private float fillOpacity = 1f;
        private Color fillColor = Color.Black;
        private Paint fillPaint = Paint.None();
        private float strokeOpacity = 1f;
        private Color strokeColor = Color.Black;
        private Paint strokePaint = Paint.None();

        public GraphicsState2()
        {
        }

        internal AnchorLinkRenderer GetOwner()
        {
            return owner;
        }

        internal void SetOwner(AnchorLinkRenderer value)
        {
            owner = value;
        }

        internal int GetSaveDepth()
        {
            return saveDepth;
        }

        internal void SetSaveDepth(int value)
        {
            saveDepth = value;
        }

        internal bool GetIsPainting()
        {
            return isPainting;
        }

        internal void SetIsPainting(bool value)
        {
            isPainting = value;
        }

        internal DrawingContext GetDrawingSurface()
        {
            return drawingSurface;
        }

        internal void SetDrawingSurface(DrawingContext value)
        {
            drawingSurface = value;
        }

        public override BrushPaint GetStartCap()
        {
            return base.GetStartCap();
        }

        /// <summary>
        /// Undoes counted saves before setting the brush. SetEndCap does the same but passes true
        /// instead of false.
        /// </summary>
        public override void SetStartCap(BrushPaint value)
        {
            GetOwner().PopAllStates();
            GetDrawingSurface().GetBrushWriter().SetBrush(value, false);
            base.SetStartCap(value);
        }

        public override LineCap GetLineCap()
        {
            return base.GetLineCap();
        }

        /// <summary>
        /// Maps the cap to a number: Square gives 2, Round gives 1, and any other cap, such as
        /// Flat, gives 0.
        /// </summary>
        public override void SetLineCap(LineCap value)
        {
            base.SetLineCap(value);
            int svgLineCap = 0;
            if (value == LineCap.Square)
            {
                svgLineCap = 2;
            }
            else if (value == LineCap.Round)
            {
                svgLineCap = 1;
            }

            GetDrawingSurface().GetStyleWriter().WriteProperty(StringTable.GetString(391177224), IntFormat.ToString(svgLineCap));
        }

        public override LineJoin GetLineJoin()
        {
            return base.GetLineJoin();
        }

        /// <summary>
        /// Bevel gives 2, Round gives 1, and any other join, such as Miter, gives 0.
        /// </summary>
        public override void SetLineJoin(LineJoin value)
        {
            base.SetLineJoin(value);
            int svgLineJoin = 0;
            if (value == LineJoin.Bevel)
            {
                svgLineJoin = 2;
            }
            else if (value == LineJoin.Round)
            {
                svgLineJoin = 1;
            }

            GetDrawingSurface().GetStyleWriter().WriteProperty(StringTable.GetString(391177220), IntFormat.ToString(svgLineJoin));
        }

        public override float GetMiterLimit()
        {
            return base.GetMiterLimit();
        }

        public override void SetMiterLimit(float value)
        {
            base.SetMiterLimit(value);
            GetDrawingSurface().GetStyleWriter().WriteProperty(StringTable.GetString(391177232), ContentWriter.FormatFloat(value));
        }

        public override float GetDashOffset()
        {
            return base.GetDashOffset();
        }

        public override void SetDashOffset(float value)
        {
            base.SetDashOffset(value);
            GetDrawingSurface().GetStyleWriter().WriteProperty(StringTable.GetString(391177260), ContentWriter.FormatFloat(value));
        }

        public override BrushPaint GetEndCap()
        {
            return base.GetEndCap();
        }

        public override void SetEndCap(BrushPaint value)
        {
            GetOwner().PopAllStates();
            GetDrawingSurface().GetBrushWriter().SetBrush(value, true);
            base.SetEndCap(value);
        }

        public override Matrix GetTransform()
        {
            return base.GetTransform();
        }

        /// <summary>
        /// While painting, only the matrix is stored. Otherwise, an existing non-identity,
        /// invertible transform is inverted in place and written out to cancel it. Then the y-flip
        /// combined with the new value is written and stored. Multiply prepends, so points go
        /// through the value first and then the flip: with height 800 and an identity value,
        /// (10,20) becomes (10,780).
        /// </summary>
        public override void SetTransform(Matrix value)
        {
            if (GetIsPainting())
            {
                base.SetTransform(value);
                return;
            }

            float[] cm;
            if (base.GetTransform() != null && !base.GetTransform().IsIdentity && base.GetTransform().IsInvertible)
            {
                base.GetTransform().Invert();
                cm = base.GetTransform().Elements;
                GetDrawingSurface().GetStyleWriter().WriteMatrix(GetOwner().objectFactory.CreateMatrixFromValues(cm[0], cm[1], cm[2], cm[3], cm[4], cm[5]), StringTable.GetString(391531850));
            }
            Matrix m = new Matrix(1, 0, 0, -1, 0, GetDrawingSurface().GetHeight());
            m.Multiply(value);
            cm = m.Elements;
            GetDrawingSurface().GetStyleWriter().WriteMatrix(GetOwner().objectFactory.CreateMatrixFromValues(cm[0], cm[1], cm[2], cm[3], cm[4], cm[5]), StringTable.GetString(391531850));
            base.SetTransform(m);
        }

        internal bool HasOpacity()
        {
            if (strokeOpacity < 1)
            {
                return true;
            }

            return fillOpacity < 1;
        }

        internal float GetLineWidth()
        {
            return lineWidth;
        }

        internal void SetLineWidth(float value)
        {
            lineWidth = value;
        }

        /// <summary>
        /// Writes the matrix, then prepends it to the stored transform, the default order for
        /// Multiply. When no transform exists, a clone is stored so later in-place multiplication
        /// leaves the caller's matrix unchanged.
        /// </summary>
        public override void ApplyTransform(Matrix value)
        {
            float[] cm = value.Elements;
            GetDrawingSurface().GetStyleWriter().WriteMatrix(GetOwner().objectFactory.CreateMatrixFromValues(cm[0], cm[1], cm[2], cm[3], cm[4], cm[5]), StringTable.GetString(391531850));
            if (base.GetTransform() != null)
            {
                base.GetTransform().Multiply(value);
                return;
            }

            base.SetTransform(value.Clone());
        }

        /// <summary>
        /// MemberwiseClone would share the Matrix instance, so the clone gets its own copy of the
        /// transform.
        /// </summary>
        public override StrokeStyle CloneStyle()
        {
            GraphicsState2 clone = (GraphicsState2)MemberwiseClone();
            if (GetTransform() != null)
            {
                clone.SetTransform(GetTransform().Clone());
            }

            SetSaveDepth(0);

            return clone;
        }

        /// <summary>
        /// The transparency is written after a counted save, so the next PopAllStates undoes it.
        /// </summary>
        private void WriteTransparency(Transparency transparency)
        {
            GetOwner().PushState();
            GetDrawingSurface().GetStyleWriter().WriteProperty(StringTable.GetString(391177272), transparency.GetKey());
        }

        /// <summary>
        /// Returns early when the same solid color is already set on that side; Paint.Solid() is
        /// compared by reference. An alpha below 255 sets that side's opacity, for example A 128
        /// gives 128/255, about 0.502. Both alphas are written because one transparency carries
        /// fill and stroke together. An opaque color resets only its own side to 1, and only if
        /// some opacity was below 1.
        /// </summary>
        internal void SetColor(Color color, bool isStroke)
        {
            if (isStroke)
            {
                if (ReferenceEquals(strokePaint, Paint.Solid()) && color == strokeColor)
                {
                    return;
                }
                strokePaint = Paint.Solid();
                strokeColor = color;
            }
            else
            {
                if (ReferenceEquals(fillPaint, Paint.Solid()) && color == fillColor)
                {
                    return;
                }

                fillPaint = Paint.Solid();
                fillColor = color;
            }

            if (color.A < 255)
            {
                Transparency transparency = GetDrawingSurface().GetDocument().GetResources().CreateTransparency();
                float opacityValue = color.A / 255f;
                if (isStroke)
                {
                    strokeOpacity = opacityValue;
                }
                else
                {
                    fillOpacity = opacityValue;
                }

                transparency.SetFillAlpha(fillOpacity);
                transparency.SetStrokeAlpha(strokeOpacity);
                WriteTransparency(transparency);
            }
            else if (HasOpacity())
            {
                Transparency transparency = GetDrawingSurface().GetDocument().GetResources().CreateTransparency();
                if (isStroke)
                {
                    strokeOpacity = 1f;
                }
                else
                {
                    fillOpacity = 1f;
                }

                transparency.SetFillAlpha(fillOpacity);
                transparency.SetStrokeAlpha(strokeOpacity);
                WriteTransparency(transparency);
            }

            GetDrawingSurface().GetStyleWriter().WriteProperty(StringTable.GetString(391512572), ContentWriter.FormatColor(GetOwner().objectFactory.MakeColor(color)), isStroke ? StringTable.GetString(391177283) : StringTable.GetString(391177290));
        }

        internal void SetFontFamily(Font2 font)
        {
            GetDrawingSurface().GetStyleWriter().WriteProperty(StringTable.GetString(391177304), font.GetKey(), ContentWriter.FormatFloat(GetCompoundOffset()));
        }

        internal void WriteFontStyle()
        {
            GetDrawingSurface().GetStyleWriter().WriteProperty(StringTable.GetString(391177326), ContentWriter.FormatFloat(GetOpacity()));
        }

        /// <summary>
        /// Writes only on a change. The mode starts at 0, so a first call with 0 writes nothing.
        /// </summary>
        internal void SetRenderMode(int value)
        {
            if (value == renderMode)
            {
                return;
            }

            renderMode = value;
            GetDrawingSurface().GetStyleWriter().WriteProperty(StringTable.GetString(391177339), IntFormat.ToString(value));
        }

        /// <summary>
        /// Compares the value with the stored line width and stores it there, writing only when it
        /// differs. The width starts at 0, so a first call with 0 writes nothing.
        /// </summary>
        internal void SetOpacityValue(float value)
        {
            if (value == GetLineWidth())
            {
                return;
            }

            SetLineWidth(value);
            GetDrawingSurface().GetStyleWriter().WriteProperty(StringTable.GetString(391177332), ContentWriter.FormatFloat(value));
        }

        /// <summary>
        /// Paints are compared by reference, so only a different Paint instance is written.
        /// </summary>
        internal void SetPaint(Paint paint, bool isStroke)
        {
            if (isStroke)
            {
                if (ReferenceEquals(paint, strokePaint))
                {
                    return;
                }

                strokePaint = paint;
            }
            else
            {
                if (ReferenceEquals(paint, fillPaint))
                {
                    return;
                }

                fillPaint = paint;
            }

            GetDrawingSurface().GetStyleWriter().WriteProperty(StringTable.GetString(391177198), paint.GetName(), isStroke ? StringTable.GetString(391177345) : StringTable.GetString(391543550));
        }
    }

    #endregion

    #region Nested type: NamedDestination

    /// <summary>
    /// Fixed page name and point that an anchor or a resolved link jumps to.
    /// </summary>
    private sealed class NamedDestination
    {
        private readonly PointF location;
        private readonly string name;

        internal NamedDestination(string name, PointF location)
        {
            this.name = name;
            this.location = location;
        }

        internal string GetName()
        {
            return name;
        }

        internal PointF GetLocation()
        {
            return location;
        }
    }

    #endregion

    #region Nested type: PendingLink

    /// <summary>
    /// A link painter waiting for its action, together with its target pattern and fragment. The
    /// painter is created in ProcessLink and given its action in PostParts.
    /// </summary>
    private sealed class PendingLink
    {
        private readonly string hash;
        private readonly Painter painter;
        private readonly IPattern targetUri;

        internal PendingLink(Painter painter, IPattern targetUri, string hash)
        {
            this.painter = painter;
            this.hash = hash;
            this.targetUri = targetUri;
        }

        internal Painter GetPainter()
        {
            return painter;
        }

        internal IPattern GetUrl()
        {
            return targetUri;
        }

        internal string GetHash()
        {
            return hash;
        }
    }

    #endregion
}
