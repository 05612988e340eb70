/*
 * Turns drawing calls from the render session into page content through a page writer, and records
 * where named elements land so that internal links and an outline can point at them. Path
 * commands, text and images go straight to the active page. Contains registers id and name anchors
 * per document and creates link annotations, holding same-document links as pending. When a saved
 * session is disposed, pending links are resolved against the recorded anchors and page numbers,
 * the outline is built from the definitions loaded at Reset, and the writer is finished. The
 * nested RenderState frame turns style changes into content-writer lines and counts open
 * marked-content groups through a save depth.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

internal sealed class DocumentRenderer3 : RenderSession<ListSession.FrameState, RenderSettings5> {
    private PageWriter2 pageWriter;
    private Node4 outlineRoot;
    private string outlineBaseUri;
    private string documentKey;
    private IGraphicsContext graphics;
    private IBuilderFactory builderFactory;
    private ResourceProvider3 resourceProvider;
    private ElementRendererFactory rendererFactory;
    /// <summary>
    /// Link annotations whose target lies inside the rendered content. Their destination is set
    /// only in ResolveLinks, after every anchor has been seen.
    /// </summary>
    private readonly List<PendingLink> pendingLinks = new List<PendingLink>();
    /// <summary>
    /// For each document key, maps a "#id" or "#name" URL, resolved against the element's base URI,
    /// to the page and point where that element was placed.
    /// </summary>
    private readonly Dictionary<string, Dictionary<Url, AnchorTarget>> anchorsByDocument = new Dictionary<string, Dictionary<Url, AnchorTarget>>();
    /// <summary>
    /// Holds the value of GetDepth recorded the first time Contains runs for a document key. It is
    /// read back as a 1-based page number, using index minus one into the canvas page lists.
    /// </summary>
    private readonly Dictionary<string, int> pageIndexByDocument = new Dictionary<string, int>();
    public DocumentRenderer3(RenderSettings5 settings, ContentSource2 source) : base(settings, source) {
    }

    public DocumentRenderer3(RenderSettings5 settings, string source) : base(settings, source) {
    }

    public DocumentRenderer3(RenderSettings5 settings, Stream source) : base(settings, source) {
    }

    /// <summary>
    /// Every frame the base session creates is a RenderState, and the casts throughout this class
    /// rely on that.
    /// </summary>
    protected override ListSession.FrameState CreateFrame() {
        return new RenderState();
    }

    /// <summary>
    /// RestoreState first closes every group still open from SaveState, so the new group is not
    /// nested inside them. The frame is suspended around base.BeginPage so that any Content
    /// assignment made there is stored as is, without writing matrix lines. The finally block
    /// clears the flag even if the base call throws.
    /// </summary>
    public override void BeginPage() {
        RestoreState();
        pageWriter.GetActivePage().BeginMarkedContent();
        try {
            ((RenderState)PeekFrame()).SetSuspended(true);
            base.BeginPage();
        } finally {
            ((RenderState)PeekFrame()).SetSuspended(false);
        }
    }

    /// <summary>
    /// Closes leftover SaveState groups before ending the group that BeginPage opened, which keeps
    /// begin and end markers paired.
    /// </summary>
    public override void EndPage() {
        RestoreState();
        pageWriter.GetActivePage().EndMarkedContent();
        base.EndPage();
    }

    public override void AddRectangle(RectangleF bounds) {
        pageWriter.GetActivePage().AppendRectangle(bounds);
    }

    /// <summary>
    /// The fresh top frame gets this renderer as its owner, which its setters need for
    /// RestoreState, SaveState and the graphics factory.
    /// </summary>
    public override void ResetFrames() {
        base.ResetFrames();
        ((RenderState)PeekFrame()).SetOwner(this);
    }

    /// <summary>
    /// Called for each element with its layout bounds. The result tells the caller whether to go on
    /// with the element, and it is false only when a direct-mode renderer was created that is not a
    /// MetafileExporter.
    /// </summary>
    public override bool Contains(Element6 element, RectangleF bounds) {
        // The first element seen for a document fixes that document's page number, and later
        // elements do not overwrite it.
        if (!string.IsNullOrEmpty(documentKey) && !pageIndexByDocument.ContainsKey(documentKey)) {
            pageIndexByDocument[documentKey] = GetDepth();
        }

        DomElement domElement = element as DomElement;
        // Elements with an id or a name attribute become anchor targets, and both are registered
        // when both are present. For example, id "intro" gives the key "#intro" resolved against
        // the element's base URI. Without a document key nothing is recorded.
        if (domElement != null && (!string.IsNullOrEmpty(domElement.Id) || !string.IsNullOrEmpty(domElement.GetAttribute("name")))) {
            if (!string.IsNullOrEmpty(documentKey)) {
                if (!anchorsByDocument.TryGetValue(documentKey, out Dictionary<Url, AnchorTarget> anchors)) {
                    anchors = new Dictionary<Url, AnchorTarget>();
                    anchorsByDocument[documentKey] = anchors;
                }

                if (!string.IsNullOrEmpty(domElement.Id)) {
                    RegisterAnchor(new Url("#" + domElement.Id, domElement.BaseURI), bounds, anchors);
                }

                if (!string.IsNullOrEmpty(domElement.GetAttribute("name"))) {
                    RegisterAnchor(new Url("#" + domElement.GetAttribute("name"), domElement.BaseURI), bounds, anchors);
                }
            }
        }

        // In direct mode, a renderer created for the element is queued as a page annotation and
        // ends the method, so such an element never gets a link annotation here.
        if (GetConfig().GetState() == RenderMode.Direct) {
            DrawableElement3 renderer = rendererFactory.CreateRenderer(element, bounds, PeekFrame());
            if (renderer != null) {
                pageWriter.GetAnnotations().Add(renderer);
                return renderer is MetafileExporter;
            }
        }

        // Only elements whose context key is ActionKey036 are treated as hyperlinks.
        if (Accessors.GetContextValue(element).Key.Equals(Config2.ActionKeys.ActionKey036)) {
            AddLink(element, bounds);
        }

        return true;
    }

    /// <summary>
    /// The first registration of a URL wins, so a later element with the same id or name does not
    /// move the anchor. The stored point is the top-left of the bounds after the current transform.
    /// </summary>
    private void RegisterAnchor(Url url, RectangleF bounds, Dictionary<Url, AnchorTarget> anchors) {
        if (!anchors.TryGetValue(url, out AnchorTarget existing)) {
            anchors[url] = new AnchorTarget(pageWriter.GetActivePage().GetIdentifier(), this.TransformRect(bounds).Location);
        }
    }

    /// <summary>
    /// Reads the link target from the Href attribute, or else from an SVG anchor's animated href.
    /// With neither present, no annotation is made.
    /// </summary>
    private void AddLink(Element6 element, RectangleF bounds) {
        string href;
        if (Accessors.HasAttributeNode(element, Config2.CatalogKeys.Href)) {
            href = Accessors.GetAttribute(element, Config2.CatalogKeys.Href);
        } else {
            SvgAnchorElement anchor = element as SvgAnchorElement;
            if (anchor == null) {
                return;
            }

            href = anchor.Href.AnimVal;
            if (href == null) {
                return;
            }
        }

        try {
            Url target = new Url(href, element.BaseURI);
            Url current = new Url(element.BaseURI);
            // The annotation rectangle is in transformed coordinates, which matches the anchor
            // points recorded in RegisterAnchor.
            SignatureAnnotation annotation = pageWriter.GetActivePage().AddShape(this.TransformRect(bounds), null, element);
            // An absolute, well-formed href is written as an external link at once, and so is a
            // relative one whose path differs from the current document's path. A bare fragment
            // such as "#sec2" keeps the same path, so it waits in pendingLinks for ResolveLinks.
            if (Uri.IsWellFormedUriString(href, UriKind.Absolute) || (target.Pathname != current.Pathname && current.Protocol != "javascript:")) {
                annotation.SetContentObject(new LinkElementWriter(href));
            } else {
                pendingLinks.Add(new PendingLink(annotation, target, target.Hash));
            }
        } catch (MessageCarryingException) {
        }
    }

    /// <summary>
    /// The order matters: the writer starts a page of this size before BeginPage opens its
    /// marked-content group on it. The matrix (1, 0, 0, -1, 0, height) maps y to height minus y, so
    /// with a height of 800 the point (10, 0) lands at (10, 800). Layout then runs with that flip
    /// in place.
    /// </summary>
    public override void SetPageSize(SizeF size) {
        base.SetPageSize(size);
        pageWriter.BeginPage(size);
        BeginPage();
        PeekFrame().ApplyTransform(((IGraphicsFactory)graphics).SetMatrix(1f, 0f, 0f, -1f, 0f, size.Height));
        Layouter.Layout(graphics, this, size);
    }

    public override void SetStroke(FillRule3 rule) {
        pageWriter.GetActivePage().SetLineJoin(rule);
    }

    public override void CloseFigure() {
        pageWriter.GetActivePage().ClosePath();
    }

    public override void CurveTo(PointF control1, PointF control2, PointF end) {
        pageWriter.GetActivePage().CurveTo(control1, control2, end);
    }

    /// <summary>
    /// The image is wrapped in its own marked-content group, and any SaveState groups open before
    /// it are closed by the BeginPage call.
    /// </summary>
    public override void DrawBitmap(byte[] data, ImageFormat3 format, RectangleF bounds) {
        BeginPage();
        pageWriter.GetActivePage().DrawImage(data, bounds);
        EndPage();
    }

    /// <summary>
    /// Outline definitions are loaded only for a saved session, and before the base reset runs.
    /// </summary>
    public override void Reset() {
        if (RenderSession<ListSession.FrameState, RenderSettings5>.SessionAccessor.IsSaved(this)) {
            LoadDefinitions();
        }

        base.Reset();
    }

    /// <summary>
    /// Link resolution and outline building must run before Finish and before the maps below are
    /// cleared, because both read the anchors, pending links and page numbers. Setting pageWriter
    /// to null makes a second call skip this block, while the maps are cleared on every call.
    /// </summary>
    public override void Dispose7() {
        if (RenderSession<ListSession.FrameState, RenderSettings5>.SessionAccessor.IsSaved(this) && pageWriter != null) {
            ResolveLinks();
            BuildOutline();
            pageWriter.Finish();
            pageWriter = null;
        }

        anchorsByDocument.Clear();
        pendingLinks.Clear();
        pageIndexByDocument.Clear();
        base.Dispose7();
    }

    public override void DrawElement(Element6 element) {
    }

    /// <summary>
    /// The page's marked-content group is ended before the writer closes the page.
    /// </summary>
    public override void Flush() {
        EndPage();
        pageWriter.EndPage();
        base.Flush();
    }

    public override void SetFill(FillRule3 rule) {
        pageWriter.GetActivePage().SetStrokeRule(rule);
    }

    /// <summary>
    /// Text is drawn with the fonts held in the top frame's options.
    /// </summary>
    public override void DrawText(string text, PointF origin) {
        pageWriter.GetActivePage().AddText(text, origin, PeekFrame().Options.GetFonts());
    }

    public override void LineTo(PointF point) {
        pageWriter.GetActivePage().LineTo(point);
    }

    public override void MoveTo(PointF point) {
        pageWriter.GetActivePage().MoveTo(point);
    }

    public override void ClosePath() {
        pageWriter.GetActivePage().EndPathNoPaint();
    }

    public override void SetClip2(FillRule3 rule) {
        pageWriter.GetActivePage().SetFillRule(rule);
    }

    public override void DrawTextOutline(string text, PointF origin) {
    }

    public override string GetSourceName() {
        return "drawing";
    }

    /// <summary>
    /// Opens a marked-content group and counts it on the top frame so that RestoreState can close
    /// it later. Each call needs one matching close.
    /// </summary>
    internal void SaveState() {
        pageWriter.GetActivePage().BeginMarkedContent();
        RenderState state = (RenderState)PeekFrame();
        int depth = state.GetSaveDepth();
        state.SetSaveDepth(depth + 1);
    }

    /// <summary>
    /// Closes every group counted by SaveState on the top frame, with one EndMarkedContent per
    /// level. A depth of 2 gives two closes and leaves the depth at 0.
    /// </summary>
    internal void RestoreState() {
        while (((RenderState)PeekFrame()).GetSaveDepth() > 0) {
            RenderState state = (RenderState)PeekFrame();
            int depth = state.GetSaveDepth();
            state.SetSaveDepth(depth - 1);
            pageWriter.GetActivePage().EndMarkedContent();
        }
    }

    /// <summary>
    /// With no transform, or one that is still open, the bounds come back untouched. Otherwise the
    /// current transform maps them.
    /// </summary>
    private RectangleF TransformRect(RectangleF bounds) {
        if (PeekFrame().Content == null || PeekFrame().Content.IsOpen()) {
            return bounds;
        }

        return TransformRect(PeekFrame().Content, bounds);
    }

    /// <summary>
    /// Only the top-left and bottom-right corners are mapped, in place by AddPoints, and the result
    /// is the rectangle spanning the two mapped points.
    /// </summary>
    private static RectangleF TransformRect(IPathBuilder4 transform, RectangleF bounds) {
        PointF[] corners = new PointF[2] {
            new PointF(bounds.Left, bounds.Top),
            new PointF(bounds.Right, bounds.Bottom)
        };
        transform.AddPoints(corners);
        return RectangleF.FromLTRB(corners[0].X, corners[0].Y, corners[1].X, corners[1].Y);
    }

    /// <summary>
    /// Turns line breaks into spaces and trims both ends, and null or empty input gives null. For
    /// example, "  Intro\r\nPart " becomes "Intro  Part", keeping the inner double space.
    /// </summary>
    private static string NormalizeText(string text) {
        if (string.IsNullOrEmpty(text)) {
            return null;
        }

        return text.Replace('\n', ' ').Replace('\r', ' ').Trim();
    }

    /// <summary>
    /// Returns the first direct child whose tag matches regardless of case, or null. Grandchildren
    /// are not searched.
    /// </summary>
    private static Element6 FindChild(Element6 parent, string tagName) {
        foreach (Element6 child in parent.Children) {
            if (string.Equals(child.TagName, tagName, StringComparison.OrdinalIgnoreCase)) {
                return child;
            }
        }

        return null;
    }

    /// <summary>
    /// Walks the tree depth first. The level rises only at elements that pass the filter and is
    /// handed down to the children, so a matching item directly under the root gets level 1 and a
    /// matching item inside it gets level 2. Entries are added only when both href and title are
    /// non-empty.
    /// </summary>
    private void CollectOutline(Element6 element, int level, Func<Element6, bool> filter, Func<Element6, string> hrefSelector, Func<Element6, string> textSelector) {
        if (element == null) {
            return;
        }

        if (filter(element)) {
            level++;
            string href = hrefSelector(element);
            string title = NormalizeText(textSelector(element));
            if (!string.IsNullOrEmpty(href) && !string.IsNullOrEmpty(title)) {
                // The href is resolved against the id taken from the definitions part.
                Url target = new Url(href, outlineBaseUri);
                bool added = false;
                // A pending link with the same address decides the destination first. Without a
                // hash, it is the top of the page recorded for the document with the same path.
                // With a matching hash, it is the anchor registered under that address.
                foreach (PendingLink link in pendingLinks) {
                    if (target.Equals(link.GetAddress())) {
                        if (string.IsNullOrEmpty(target.Hash)) {
                            foreach (KeyValuePair<string, Dictionary<Url, AnchorTarget>> entry in anchorsByDocument) {
                                Url document = new Url(string.Empty, entry.Key);
                                if (link.GetAddress().Pathname == document.Pathname && pageIndexByDocument.TryGetValue(entry.Key, out int pageIndex)) {
                                    // Page numbers are 1-based, so page 3 reads the entry at index
                                    // 2. The point has x 0 and y equal to that page's height.
                                    pageWriter.GetImages().Add(title, level, new PointLabel(pageWriter.GetCanvas().GetPageIds()[pageIndex - 1], new PointF(0f, pageWriter.GetCanvas().GetPageSizes()[pageIndex - 1].Height)));
                                    added = true;
                                    break;
                                }
                            }
                        } else if (string.Equals(target.Hash, link.GetHash())) {
                            foreach (KeyValuePair<string, Dictionary<Url, AnchorTarget>> entry in anchorsByDocument) {
                                Url document = new Url(string.Empty, entry.Key);
                                if (link.GetAddress().Pathname == document.Pathname && entry.Value.TryGetValue(link.GetAddress(), out AnchorTarget anchor)) {
                                    pageWriter.GetImages().Add(title, level, new PointLabel(anchor.GetKey(), anchor.GetPosition()));
                                    added = true;
                                    break;
                                }
                            }
                        }

                        if (added) {
                            break;
                        }
                    }
                }

                // With no pending-link match, the target's full href is tried as a document key
                // for a page number. Failing that, any document whose URL is equivalent to the
                // target is searched for an anchor at that address. If nothing matches, the item
                // is left out of the outline, but its children are still visited.
                if (!added) {
                    if (pageIndexByDocument.TryGetValue(target.Href, out int pageIndex)) {
                        pageWriter.GetImages().Add(title, level, new PointLabel(pageWriter.GetCanvas().GetPageIds()[pageIndex - 1], new PointF(0f, pageWriter.GetCanvas().GetPageSizes()[pageIndex - 1].Height)));
                    } else if (anchorsByDocument.Any((KeyValuePair<string, Dictionary<Url, AnchorTarget>> entry) => Url.UrlExtensions.AreEquivalent(target, new Url(string.Empty, entry.Key), true))) {
                        foreach (KeyValuePair<string, Dictionary<Url, AnchorTarget>> entry in anchorsByDocument) {
                            if (Url.UrlExtensions.AreEquivalent(target, new Url(string.Empty, entry.Key), true) && entry.Value.TryGetValue(target, out AnchorTarget anchor)) {
                                pageWriter.GetImages().Add(title, level, new PointLabel(anchor.GetKey(), anchor.GetPosition()));
                                break;
                            }
                        }
                    }
                }
            }
        }

        foreach (Element6 child in element.Children) {
            CollectOutline(child, level, filter, hrefSelector, textSelector);
        }
    }

    /// <summary>
    /// Takes the first child of the "defs" part as the outline root and the part's id as the base
    /// URI. If there is no such part or it has no children, both keep their previous values.
    /// </summary>
    private void LoadDefinitions() {
        ContentPanel definitions = RenderSession<ListSession.FrameState, RenderSettings5>.SessionAccessor.GetPart(this).QuerySelector2("defs") as ContentPanel;
        if (definitions != null && definitions.Content.FirstChild != null) {
            outlineBaseUri = definitions.GetAttribute("id");
            outlineRoot = definitions.Content.FirstChild;
        }
    }

    /// <summary>
    /// Two layouts are read. Under a "linearGradient" root, each "stop" element is an entry whose
    /// href is the "xlink.title" attribute of its "offset" child and whose title is the text of its
    /// "href" child. Otherwise, each ListItemElement is an entry whose "href" child, cast to
    /// AnchorElement, gives both the href and the title text. Without a loaded root, nothing is
    /// added.
    /// </summary>
    private void BuildOutline() {
        if (outlineRoot == null) {
            return;
        }

        if (string.Equals(outlineRoot.LocalName, "linearGradient", StringComparison.OrdinalIgnoreCase)) {
            CollectOutline(outlineRoot as Element6, 0, (Element6 element) => string.Equals(element.TagName, "stop", StringComparison.OrdinalIgnoreCase), delegate(Element6 element) {
                Element6 child = FindChild(element, "offset");
                return child == null ? null : child.GetAttribute("xlink.title");
            }, (Element6 element) => FindChild(element, "href")?.TextContent);
            return;
        }

        CollectOutline(outlineRoot as Element6, 0, (Element6 element) => (object)element is ListItemElement, delegate(Element6 element) {
            Element6 child = FindChild(element, "href");
            return child == null ? null : ((AnchorElement)child).Href;
        }, (Element6 element) => FindChild(element, "href")?.TextContent);
    }

    /// <summary>
    /// Gives each pending link a destination from every document whose path matches the link's
    /// path. A link without a hash goes to the top of that document's recorded page, and one with a
    /// hash goes to its registered anchor. The loops do not stop at a match, so a later matching
    /// document replaces an earlier one's destination. A link with no match is left without a
    /// destination.
    /// </summary>
    private void ResolveLinks() {
        foreach (PendingLink link in pendingLinks) {
            foreach (KeyValuePair<string, Dictionary<Url, AnchorTarget>> entry in anchorsByDocument) {
                Url document = new Url(entry.Key);
                if (link.GetAddress().Pathname == document.Pathname) {
                    if (string.IsNullOrEmpty(link.GetHash()) && pageIndexByDocument.TryGetValue(entry.Key, out var pageIndex)) {
                        link.GetTarget().SetContentObject(new ForwardingWriter2(new PointLabel(pageWriter.GetCanvas().GetPageIds()[pageIndex - 1], new PointF(0f, pageWriter.GetCanvas().GetPageSizes()[pageIndex - 1].Height))));
                    } else if (entry.Value.TryGetValue(link.GetAddress(), out var anchor)) {
                        link.GetTarget().SetContentObject(new ForwardingWriter2(new PointLabel(anchor.GetKey(), anchor.GetPosition())));
                    }
                }
            }
        }
    }
    #region Auxiliary_Class
    /// <summary>
    /// A link annotation waiting for its destination, together with its resolved address and its
    /// fragment.
    /// </summary>
    private sealed class PendingLink {
        private readonly string hash;
        private readonly SignatureAnnotation target;
        private readonly Url address;
        internal PendingLink(SignatureAnnotation target, Url address, string hash) {
            this.target = target;
            this.hash = hash;
            this.address = address;
        }

        internal SignatureAnnotation GetTarget() {
            return target;
        }

        internal Url GetAddress() {
            return address;
        }

        internal string GetHash() {
            return hash;
        }
    }
    /// <summary>
    /// The per-frame graphics state. The overridden property setters write the new value to the
    /// painter's content writer as they store it. SetColor, SetLayerIndex, SetFontSize and SetPaint
    /// write only when the value changes. Setters that write need a painter, and those that call
    /// back need the owner.
    /// </summary>
    internal sealed class RenderState : ListSession.FrameState {
        private int layerIndex;
        private DocumentRenderer3 owner;
        /// <summary>
        /// Number of marked-content groups opened by SaveState on this frame that are not yet
        /// closed.
        /// </summary>
        private int saveDepth;
        /// <summary>
        /// While true, Content assignments are stored without emitting matrices. BeginPage sets it
        /// around base.BeginPage.
        /// </summary>
        private bool suspended;
        private PageOverlay painter;
        private float fontSize;
        /// <summary>
        /// Opacities start at 1 and colors at black, and they change only through SetColor.
        /// </summary>
        private float fillOpacity = 1f;
        private Color fillColor = Color.Black;
        private Edition fillPaint = Edition.GetBasic();
        private float strokeOpacity = 1f;
        private Color strokeColor = Color.Black;
        private Edition strokePaint = Edition.GetBasic();
        public RenderState() {
        }

        internal DocumentRenderer3 GetOwner() {
            return owner;
        }

        internal void SetOwner(DocumentRenderer3 renderer) {
            owner = renderer;
        }

        internal int GetSaveDepth() {
            return saveDepth;
        }

        internal void SetSaveDepth(int depth) {
            saveDepth = depth;
        }

        internal bool IsSuspended() {
            return suspended;
        }

        internal void SetSuspended(bool value) {
            suspended = value;
        }

        internal PageOverlay GetPainter() {
            return painter;
        }

        internal void SetPainter(PageOverlay overlay) {
            painter = overlay;
        }

        public override IPaint StartPoint {
            get {
                return base.StartPoint;
            }
            set {
                // Closes open SaveState groups, such as one holding an opacity mask, before
                // applying the new paint and storing it.
                GetOwner().RestoreState();
                GetPainter().GetImageDrawer().Apply(value, false);
                base.StartPoint = value;
            }
        }

        public override Alignment5 Background {
            get {
                return base.Background;
            }
            // Square maps to 2, Round to 1 and any other value to 0, and the result is written as
            // stroke-linecap.
            set {
                base.Background = value;
                int cap = 0;
                if (value == Alignment5.Square) {
                    cap = 2;
                } else if (value == Alignment5.Round) {
                    cap = 1;
                }

                GetPainter().GetContentWriter().WriteTextLine("stroke-linecap", ValueConverter6.ToInvariantText(cap));
            }
        }

        public override BorderStyle4 Border {
            get {
                return base.Border;
            }
            // Round maps to 1, Bevel to 2 and anything else to 0, and the result is written as
            // stroke-linejoin.
            set {
                base.Border = value;
                int join = 0;
                if (value == BorderStyle4.Round) {
                    join = 1;
                } else if (value == BorderStyle4.Bevel) {
                    join = 2;
                }

                GetPainter().GetContentWriter().WriteTextLine("stroke-linejoin", ValueConverter6.ToInvariantText(join));
            }
        }

        public override float Width {
            get {
                return base.Width;
            }
            set {
                base.Width = value;
                GetPainter().GetContentWriter().WriteTextLine("stroke-width", ContentWriter8.FormatNumber(value));
            }
        }

        public override float Height {
            get {
                return base.Height;
            }
            // The new value is written under "font-size".
            set {
                base.Height = value;
                GetPainter().GetContentWriter().WriteTextLine("font-size", ContentWriter8.FormatNumber(value));
            }
        }

        public override IPaint EndPoint {
            get {
                return base.EndPoint;
            }
            set {
                GetOwner().RestoreState();
                GetPainter().GetImageDrawer().Apply(value, true);
                base.EndPoint = value;
            }
        }

        public override IPathBuilder4 Content {
            get {
                return base.Content;
            }
            // When not suspended, and the stored transform is closed and invertible, the old
            // transform is inverted and written so that its effect is undone. A fresh y-flip for
            // the painter height then has the new value appended, is written, and becomes the
            // stored transform.
            set {
                if (IsSuspended()) {
                    base.Content = value;
                    return;
                }

                if (base.Content != null && !base.Content.IsOpen() && base.Content.IsInvertible()) {
                    base.Content.Invert();
                    float[] array = base.Content.GetDashes();
                    // GetDashes yields the six transform entries, which are passed to SetMatrix in
                    // the same order.
                    GetPainter().GetContentWriter().WriteResource(((IGraphicsFactory)GetOwner().graphics).SetMatrix(array[0], array[1], array[2], array[3], array[4], array[5]), "matrix");
                    IPathBuilder4 matrix = ((IGraphicsFactory)GetOwner().graphics).SetMatrix(1f, 0f, 0f, -1f, 0f, GetPainter().GetHeight());
                    matrix.AppendPath(value);
                    array = matrix.GetDashes();
                    GetPainter().GetContentWriter().WriteResource(((IGraphicsFactory)GetOwner().graphics).SetMatrix(array[0], array[1], array[2], array[3], array[4], array[5]), "matrix");
                    base.Content = matrix;
                }
            }
        }

        /// <summary>
        /// True while either the stroke opacity or the fill opacity is below 1.
        /// </summary>
        internal bool IsTranslucent() {
            return strokeOpacity < 1f || fillOpacity < 1f;
        }

        internal float GetFontSize() {
            return fontSize;
        }

        internal void StoreFontSize(float size) {
            fontSize = size;
        }

        /// <summary>
        /// Writes the transform, then composes it onto the stored transform, or stores a clone of
        /// it when none exists yet.
        /// </summary>
        public override void ApplyTransform(IPathBuilder4 transform) {
            float[] array = transform.GetDashes();
            GetPainter().GetContentWriter().WriteResource(((IGraphicsFactory)GetOwner().graphics).SetMatrix(array[0], array[1], array[2], array[3], array[4], array[5]), "matrix");
            if (base.Content != null) {
                base.Content.AppendPath(transform);
            } else {
                base.Content = transform.Clone();
            }
        }

        /// <summary>
        /// MemberwiseClone alone would share the transform reference, so the copy gets a clone of
        /// it. The save depth is reset on this frame, not on the copy, so the copy carries the
        /// open-group count and this frame starts again at 0.
        /// </summary>
        public override ElementState DeepCopy() {
            RenderState copy = (RenderState)MemberwiseClone();
            if (Content != null) {
                copy.Content = Content.Clone();
            }

            SetSaveDepth(0);
            return copy;
        }

        /// <summary>
        /// SaveState opens a group for the mask, which stays in effect until RestoreState closes
        /// it, for example when StartPoint, EndPoint or a new page is set.
        /// </summary>
        private void ApplyMask(ScaledPaint mask) {
            GetOwner().SaveState();
            GetPainter().GetContentWriter().WriteTextLine("mask", mask.GetLabel());
        }

        /// <summary>
        /// Skips when that side already uses the Pro paint with the same color. An alpha below 255
        /// sets that side's opacity, so A = 128 gives 128/255, about 0.502. It then writes a mask
        /// with the fill opacity as the Y scale and the stroke opacity as the X scale. An opaque
        /// color while still translucent resets that side to 1 and writes the mask again. So a
        /// half-transparent fill followed by an opaque stroke yields a mask with Y 0.502 and X 1.
        /// </summary>
        internal void SetColor(Color color, bool stroke) {
            if (stroke) {
                if ((object)strokePaint == Edition.GetPro() && color == strokeColor) {
                    return;
                }

                strokePaint = Edition.GetPro();
                strokeColor = color;
            } else {
                if ((object)fillPaint == Edition.GetPro() && color == fillColor) {
                    return;
                }

                fillPaint = Edition.GetPro();
                fillColor = color;
            }

            if (color.A < byte.MaxValue) {
                ScaledPaint mask = GetPainter().GetLayoutHost().GetPaintFactory().CreateScaledPaint();
                float opacity = (float)(int)color.A / 255f;
                if (stroke) {
                    strokeOpacity = opacity;
                } else {
                    fillOpacity = opacity;
                }

                mask.SetScaleY(fillOpacity);
                mask.SetScaleX(strokeOpacity);
                ApplyMask(mask);
            } else if (IsTranslucent()) {
                ScaledPaint mask = GetPainter().GetLayoutHost().GetPaintFactory().CreateScaledPaint();
                if (stroke) {
                    strokeOpacity = 1f;
                } else {
                    fillOpacity = 1f;
                }

                mask.SetScaleY(fillOpacity);
                mask.SetScaleX(strokeOpacity);
                ApplyMask(mask);
            }

            // A color line is written on every call that passes the first check.
            GetPainter().GetContentWriter().WriteTextLine("color", ContentWriter8.FormatColor(color), stroke ? "stroke-opacity" : "fill-opacity");
        }

        internal void SetFontFamily(GlyphLayoutBase font) {
            // Writes the font label together with the frame's current Rotation value.
            GetPainter().GetContentWriter().WriteTextLine("font", font.GetLabel(), ContentWriter8.FormatNumber(Rotation));
        }

        internal void SetOpacity() {
            // Writes the frame's Spacing value under "stroke-dash-offset".
            GetPainter().GetContentWriter().WriteTextLine("stroke-dash-offset", ContentWriter8.FormatNumber(Spacing));
        }

        /// <summary>
        /// Writes only on a change. A new state starts at 0, so SetLayerIndex(0) writes nothing.
        /// </summary>
        internal void SetLayerIndex(int index) {
            if (index != layerIndex) {
                layerIndex = index;
                GetPainter().GetContentWriter().WriteTextLine("fill-rule", ValueConverter6.ToInvariantText(index));
            }
        }

        /// <summary>
        /// The stored size starts at 0, and the new size is written under "opacity" only when it
        /// differs from the stored one.
        /// </summary>
        internal void SetFontSize(float size) {
            if (!(size == GetFontSize())) {
                StoreFontSize(size);
                GetPainter().GetContentWriter().WriteTextLine("opacity", ContentWriter8.FormatNumber(size));
            }
        }

        /// <summary>
        /// Compares paints by reference, so an equal but distinct instance is still stored and
        /// written.
        /// </summary>
        internal void SetPaint(Edition paint, bool stroke) {
            if (stroke) {
                if ((object)paint == strokePaint) {
                    return;
                }

                strokePaint = paint;
            } else {
                if ((object)paint == fillPaint) {
                    return;
                }

                fillPaint = paint;
            }

            GetPainter().GetContentWriter().WriteTextLine("paint", paint.GetDisplayName(), stroke ? "stroke-miterlimit" : "miter-limit");
        }
    }

    /// <summary>
    /// The destination recorded for an anchor: the identifier of the page it was placed on and its
    /// transformed top-left point.
    /// </summary>
    private sealed class AnchorTarget {
        private readonly PointF position;
        private readonly string key;
        internal AnchorTarget(string key, PointF position) {
            this.key = key;
            this.position = position;
        }

        internal string GetKey() {
            return key;
        }

        internal PointF GetPosition() {
            return position;
        }
    }
    #endregion
}
