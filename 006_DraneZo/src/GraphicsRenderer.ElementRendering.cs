/*
 * Turns layout records into a tree of shape groups, one PageBlock per page, with layout
 * coordinates arriving in thousandths and divided by 1000 on the way in. containerStack is the
 * shared spine: PushContainer hangs each new group under the current top, or under
 * blocks[pageIndex] when the stack is empty, and drawing calls add their shapes to CurrentGroup().
 * Element begin and end calls keep elementStack, visibilityStack and containerStack in step and
 * must be paired. Link rectangles gathered while a page renders become link shapes when that page
 * ends. FinishDocument then places overlays, inserts keyed layers and moves each page's content
 * under a clip group.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;

internal partial class GraphicsRenderer : RendererBase
{
    /// <summary>
    /// Compared with a CSS value's PrimitiveType in RenderImage and passed back as the unit when
    /// reading that value's number, selecting the percentage branch for width and height.
    /// </summary>
    private const int CssPercentage = 2;

    /// <summary>
    /// Host dictionary key whose entry, when present, seeds cachedImageData in the constructor.
    /// </summary>
    private static readonly string ImageCacheKey;
    /// <summary>
    /// Returned by Name(); both strings are resolved once by the static constructor.
    /// </summary>
    private static readonly string RendererName;

    private double zoom;
    private List<Page2> pages;
    private int pageIndex;
    private bool isFirstPass;
    private bool isVisible;
    private bool hasRendered;
    /// <summary>
    /// Path being assembled by BeginPath and AddPathSegment; created lazily, then handed to the
    /// current group and cleared by __n97c4bd4c5d887781c29885b1.
    /// </summary>
    private ITextLine currentPath;
    /// <summary>
    /// End point of the last move or segment; AddPathSegment starts its next segment here.
    /// </summary>
    private PointF lastPoint;
    /// <summary>
    /// One PageBlock per page in rendering order; PushContainer attaches root-level groups to
    /// blocks[pageIndex].
    /// </summary>
    private List<PageBlock> blocks;
    private bool isEmptyBlocks;
    private Stream outputStream;
    /// <summary>
    /// Nesting of groups being filled; its top is CurrentGroup(), where new shapes go. It is
    /// cleared at the start of every page.
    /// </summary>
    private Stack<object> containerStack;
    private Stack<ElementNode> elementStack;
    /// <summary>
    /// Parallel to elementStack: for each node, true when the same node was already on top, in
    /// which case BeginElement pushed no container and PopElementState must not pop one.
    /// </summary>
    private Stack<bool> visibilityStack;
    /// <summary>
    /// Set once, from the first page that supplies page info, in units divided by 1000.
    /// </summary>
    private RectangleF boundsRect;
    /// <summary>
    /// Link targets with their page rectangles gathered by RenderBorderBox during one page, turned
    /// into link shapes and cleared when that page ends.
    /// </summary>
    private List<pdq> linkEntries;
    /// <summary>
    /// Receives each new link target in RenderBorderBox, which keeps whatever target it returns.
    /// </summary>
    private qef linkResolver;
    /// <summary>
    /// Set when any page produced link entries; makes FinishDocument run a vfa visitor over every
    /// block.
    /// </summary>
    private bool isSorted;
    private GroupContainer firstGroup;
    /// <summary>
    /// Groups shared by every page whose header and footer lookup yields the same key; filled
    /// through PushLayerForKey and inserted before page content in FinishDocument.
    /// </summary>
    private Dictionary<ivy, IShapeGroup> layerByKey;
    /// <summary>
    /// Builds the per-side arc runs used for rounded box outlines and rounded border strokes.
    /// </summary>
    private vsh arcBuilder;
    /// <summary>
    /// Pens per side, indexed 0 top, 1 right, 2 bottom, 3 left as the inset code reads them; filled
    /// only while a clip path is active, then drawn and reset by __n64ea5112a008aaeeda54016e.
    /// </summary>
    private qhb[][] borderPens;
    /// <summary>
    /// Images created with fitToBounds, handed to the esk pass in FinishDocument.
    /// </summary>
    private Dictionary<owj, bool> trackedObjects;

    public GraphicsRenderer(ReportHost host, List<PageBlock> pageBlocks) : base(host)
    {
        zoom = 1d;
        pages = new List<Page2>();
        isFirstPass = true;
        isVisible = true;
        lastPoint = PointF.Empty;
        blocks = new List<PageBlock>();
        isEmptyBlocks = true;
        containerStack = new Stack<object>();
        elementStack = new Stack<ElementNode>();
        visibilityStack = new Stack<bool>();
        boundsRect = RectangleF.Empty;
        linkEntries = new List<pdq>();
        linkResolver = new qef();
        layerByKey = new Dictionary<ivy, IShapeGroup>();
        arcBuilder = new vsh();
        borderPens = new qhb[4][];
        trackedObjects = new Dictionary<owj, bool>();
        // Supplied page blocks replace the empty list, so new pages are appended after them;
        // pageIndex still starts at 0 unless SetPageIndex moves it.
        if (pageBlocks != null)
        {
            blocks = pageBlocks;
            isEmptyBlocks = false;
        }
        // Registers this renderer with the host before its dictionary is read.
        host.bocv(this);
        // Reuses image data already stored under ImageCacheKey, if any.
        if (host.bocy().ContainsKey(ImageCacheKey))
        {
            cachedImageData = host.bocy()[ImageCacheKey];
        }
    }

    /// <summary>
    /// Resolves the two shared strings once for the type.
    /// </summary>
    static GraphicsRenderer()
    {
        ImageCacheKey = StringTable.xlq(-320222570);
        RendererName = StringTable.xlq(-320222540);
    }

    /// <summary>
    /// Composes the matrices of the given containers into one transform. Stack enumeration runs
    /// from top to bottom, so appending in that order applies the innermost group's transform first
    /// and each enclosing one after it; groups without a matrix are skipped. The translation parts
    /// are multiplied by 1000 to return them to layout units, the inverse of ToMatrix.
    /// </summary>
    protected override MatrixData __n12f5c6b0472008cfee3fc01b(Stack<object> containers)
    {
        TransformMatrix matrix = new TransformMatrix();
        foreach (GroupContainer group in containers)
        {
            if (group.__na27215ed361d5c3148a3238c() != null)
            {
                matrix.docy(group.__na27215ed361d5c3148a3238c(), MatrixOrder.Append);
            }
        }
        return new MatrixData((double)matrix.dodl(), (double)matrix.dodn(), (double)matrix.dodp(), (double)matrix.dodr(), (double)(matrix.dodt() * 1000f), (double)(matrix.dodv() * 1000f));
    }

    /// <summary>
    /// Shorthand for a non-inline element.
    /// </summary>
    protected RenderResult BeginElement(ElementNode node)
    {
        return BeginElement(node, false);
    }

    /// <summary>
    /// Every call pushes one entry on elementStack and visibilityStack and must be balanced by
    /// PopElementState, even when node is null or not an HtmlElement. A container is pushed only
    /// for an HtmlElement that is not already on top of elementStack. Example: beginning the same
    /// element twice pushes one container and two entries; the inner PopElementState sees true and
    /// pops no container, the outer one sees false and pops it.
    /// </summary>
    protected RenderResult BeginElement(ElementNode node, bool isInline)
    {
        HtmlElement element = node as HtmlElement;
        // True means the node repeats the current top, so this level owns no container.
        visibilityStack.Push(elementStack.Count != 0 && (object)elementStack.Peek() == (object)node);
        elementStack.Push(node);
        if (element != null && !visibilityStack.Peek())
        {
            Renderable renderable = CreateRenderable(element, isInline);
            PushContainer(renderable);
            return renderable.__nc12e5a4206aac78fa50151e2();
        }
        // Null when no container was pushed.
        return null;
    }

    /// <summary>
    /// Chooses the container type from the tag name first and then from computed style values, in a
    /// fixed order: two tag names give a cgw with a fixed argument; for any tag but a third one,
    /// the first style property selects htv or cgw built from a second property, then a further
    /// property selects hwu, and a fourth property differing from a fixed value selects fuw.
    /// Elements matching none fall back to sjz, or hwu when isInline.
    /// </summary>
    private Renderable CreateRenderable(HtmlElement element, bool isInline)
    {
        ComputedStyle style = element.bvab();
        if (element.TagName == StringTable.xlq(-320083199) || element.TagName == StringTable.xlq(-320086058))
        {
            return new cgw(StringTable.xlq(-319896977), element);
        }
        // The excluded tag skips every style check and goes straight to the fallback.
        if (element.TagName != StringTable.xlq(-320222648))
        {
            string value = style.__naadd6a9f7c1f7c88ca36decb(StringTable.xlq(-319904409)).CSSText;
            if (value == StringTable.xlq(-320188673))
            {
                return new htv(style.__naadd6a9f7c1f7c88ca36decb(StringTable.xlq(-319904023)).CSSText, element);
            }
            if (value == StringTable.xlq(-319894309) || value == StringTable.xlq(-319895224))
            {
                return new cgw(style.__naadd6a9f7c1f7c88ca36decb(StringTable.xlq(-319904023)).CSSText, element);
            }
            value = style.__naadd6a9f7c1f7c88ca36decb(StringTable.xlq(-319905014)).CSSText;
            if (value == StringTable.xlq(-319893666) || (value == StringTable.xlq(-319895142) || value == StringTable.xlq(-320191751)))
            {
                return new hwu(element, false);
            }
            if (style.__naadd6a9f7c1f7c88ca36decb(StringTable.xlq(-319839979)).CSSText != StringTable.xlq(-319894124))
            {
                return new fuw(element);
            }
        }
        if (!isInline)
        {
            return new sjz(element);
        }
        return new hwu(element, false);
    }

    /// <summary>
    /// Undoes one BeginElement: both stacks are popped, and the container only when BeginElement
    /// pushed one, that is for an HtmlElement whose flag is false.
    /// </summary>
    protected void PopElementState()
    {
        HtmlElement element = elementStack.Pop() as HtmlElement;
        bool isRepeated = visibilityStack.Pop();
        if (element != null && !isRepeated)
        {
            PopContainer();
        }
    }

    /// <summary>
    /// Runs the base drawing inside an spb group made for the node's mask element, so everything
    /// base.aozk adds lands in that group.
    /// </summary>
    protected override void __na177d60cc751aa8c28554aa2(IRecordNode node, IRecordNode target, float x, float y, float width, float height)
    {
        PushContainer(new spb(GetMaskElement(node)));
        base.aozk(node, target, x, y, width, height);
        PopContainer();
    }

    /// <summary>
    /// Casts the top of the stack; Stack.Peek throws on an empty stack, and the cast throws when
    /// the top is not a GroupContainer.
    /// </summary>
    internal GroupContainer CurrentGroup()
    {
        return (GroupContainer)containerStack.Peek();
    }

    /// <summary>
    /// Gives the group an identity matrix when it has none, so later ApplyMatrix, matrix
    /// composition and TransformToPage calls can compose into it. The group becomes a child of the
    /// current group, or of the page block at pageIndex when the stack is empty, and then becomes
    /// the new top.
    /// </summary>
    private void PushContainer(GroupContainer container)
    {
        if (container.__na27215ed361d5c3148a3238c() == null)
        {
            container.arot(new TransformMatrix());
        }
        if (containerStack.Count > 0)
        {
            CurrentGroup().dszp(container);
        }
        else
        {
            blocks[pageIndex].dszp(container);
        }
        containerStack.Push(container);
    }

    /// <summary>
    /// Pushes without attaching, for a group whose place in the tree is set elsewhere; it gets no
    /// default matrix.
    /// </summary>
    protected void PushLayer(GroupContainer container)
    {
        containerStack.Push(container);
    }

    /// <summary>
    /// Pops whatever is on top; callers keep pushes and pops balanced.
    /// </summary>
    protected void PopContainer()
    {
        containerStack.Pop();
    }

    /// <summary>
    /// Returns the node's fefv value as a string, or an empty string when the node lacks it;
    /// RenderImageBlock treats a non-empty result as the cue to begin the mask element.
    /// </summary>
    protected string GetClipId(IRecordNode node)
    {
        if (node.auhs(vte.fefv))
        {
            return (string)node.auhr(vte.fefv);
        }
        return string.Empty;
    }

    /// <summary>
    /// Null when the node has no fehp value; BeginElement then pushes stack entries but no
    /// container.
    /// </summary>
    protected HtmlElement GetMaskElement(IRecordNode node)
    {
        if (node.auhs(vte.fehp))
        {
            return (HtmlElement)node.auhr(vte.fehp);
        }
        return null;
    }

    /// <summary>
    /// Prefers the fehl value and falls back to GetClipId, so the result is empty only when neither
    /// is present.
    /// </summary>
    protected string GetFilterId(IRecordNode node)
    {
        if (node.auhs(vte.fehl))
        {
            return (string)node.auhr(vte.fehl);
        }
        return GetClipId(node);
    }

    /// <summary>
    /// Computes the block's rectangle, begins its mask element, maps the rectangle to page space
    /// and records a possible link for it around the base rendering. The rectangle starts as the
    /// block size in units, then is shifted by the current layout position, the block's own offsets
    /// and auhh, which, unlike the other offsets, is used without dividing by 1000.
    /// </summary>
    protected override void RenderBlock(IParagraphSource block)
    {
        RectangleF bounds = new RectangleF(0f, 0f, block.augm() / 1000f, block.__n64570f1e5c4e488991e0166c() / 1000f);
        TransformMatrix matrix = new TransformMatrix();
        matrix.docx(agiz / 1000f, agiy.buru() / 1000f);
        matrix.docx(block.bbrp() / 1000f, block.bbrs() / 1000f);
        matrix.docx(0f, (float)block.auhh());
        RectangleF rect = matrix.docv(bounds);
        BeginElement(GetMaskElement(block));
        // Mapped after BeginElement, so any group pushed for the element is part of the chain
        // TransformToPage walks.
        rect = TransformToPage(rect);
        try
        {
            base.RenderBlock(block);
            RenderBorderBox(block, rect);
        }
        finally
        {
            // Runs even when base rendering throws, keeping the element stacks balanced.
            PopElementState();
        }
    }

    public override ReportHost Host()
    {
        return agix;
    }

    public override string Name()
    {
        return RendererName;
    }

    public override void __ne4182f749309ae2f79003893(Stream stream)
    {
        // Kept before the base class receives the stream.
        outputStream = stream;
        base.__ne4182f749309ae2f79003893(stream);
    }

    /// <summary>
    /// Post-processes every page block after all pages are rendered, in order: a hyz walker per
    /// block rebuilds the block and collects overlay groups with their 1-based page numbers; blocks
    /// marked with vhn receive overlays; an optional esk pass and the vfa link pass run; and
    /// finally each page's content moves under a clip group with its keyed layer inserted first.
    /// </summary>
    public override void FinishDocument()
    {
        List<int> overlayPages = new List<int>();
        List<IShapeGroup> overlays = new List<IShapeGroup>();
        for (int index = 0; index < blocks.Count; index++)
        {
            // Walker page numbers are 1-based, hence index + 1.
            hyz walker = new hyz(agix.bodd().ActiveDocument, index + 1);
            blocks[index].__n29c3e435d437ab91ce207319(walker);
            blocks[index].dszs();
            // Called twice with opposite flag pairs: once targeting the block itself and once a
            // fresh overlay group.
            walker.bvmi().__n0c6486804e474e735c848c0b(blocks[index], false, true);
            IShapeGroup overlay = new IShapeGroup();
            walker.bvmi().__n0c6486804e474e735c848c0b(overlay, true, false);
            // Only non-empty overlays are kept, so overlayPages and overlays stay index-aligned
            // and ascending by page.
            if (overlay.dszu() > 0)
            {
                overlayPages.Add(index + 1);
                overlays.Add(overlay);
            }
        }
        // The monitor's start and stop events bracket the overlay placement pass when it is
        // enabled.
        vlr monitor = Host().boct().apih().__nc39ac3192daa44cbb7dcb2df<vlr>();
        if (monitor.__n981025dd0ff3851f011b7d82())
        {
            monitor.__n290ac9ecb2182e1c9d74421f().ekdj().__n3b3ec43f7f8ce609e30d40d6(string.Empty).__na7b0517cc4a2cbbdd9c95112(new svn(StringTable.xlq(-320222624), hti.Op, pje.Start));
        }
        // Optional pass: when agix.bocj() is true, the blocks go to esk.bcnn together with
        // trackedObjects and agix.bocc.
        if (agix.bocj())
        {
            esk sorter = new esk(trackedObjects);
            sorter.bcnn(blocks, agix.bocc);
        }
        // Page number read from the most recent vhn marker; 0 before any marker, so the first
        // marked block gets no overlays.
        int lastPageNumber = 0;
        for (int blockIndex = 0; blockIndex < blocks.Count; blockIndex++)
        {
            PageBlock block = blocks[blockIndex];
            if (block.dszu() != 0)
            {
                // A vhn as the first item marks a block that receives overlays.
                vhn marker = block[0] as vhn;
                if (marker != null)
                {
                    // Finds the last overlay whose page is at or before lastPageNumber, then adds
                    // every overlay up to it. Example: overlayPages [1, 3, 5] with lastPageNumber
                    // 3 stops at index 1, so overlays 0 and 1 are added; with lastPageNumber 0 no
                    // entry qualifies, the index ends at -1 and none are added.
                    int overlayIndex = overlayPages.Count - 1;
                    for (; overlayIndex >= 0; overlayIndex--)
                    {
                        if (overlayPages[overlayIndex] <= lastPageNumber)
                        {
                            break;
                        }
                    }
                    for (int j = 0; j < overlayIndex + 1; j++)
                    {
                        blocks[blockIndex].dszp(overlays[j]);
                    }
                    // The marker's fbya value governs the next marked block, not this one.
                    lastPageNumber = marker.fbya();
                }
                // Removes every vhn item, walking backwards so a removal never shifts an item not
                // yet checked.
                for (int itemIndex = block.dszu() - 1; itemIndex >= 0; itemIndex--)
                {
                    if (block[itemIndex] is vhn)
                    {
                        block.dszq(block[itemIndex]);
                    }
                }
            }
        }
        if (monitor.__n981025dd0ff3851f011b7d82())
        {
            monitor.__n290ac9ecb2182e1c9d74421f().ekdj().__n3b3ec43f7f8ce609e30d40d6(string.Empty).__na7b0517cc4a2cbbdd9c95112(new svn(StringTable.xlq(-320222624), hti.Op, pje.Stop));
        }
        IShapeGroup layer = null;
        // Runs only when some page produced link entries.
        if (isSorted)
        {
            vfa visitor = new vfa();
            foreach (PageBlock block in blocks)
            {
                block.__n29c3e435d437ab91ce207319(visitor);
            }
        }
        // 1-based, matching PushLayerForKey, which uses blocks.Count while the page is drawn, so
        // both compute the same key for a page.
        int pageNumber = 0;
        foreach (PageBlock page in blocks)
        {
            awm headerFooter = agix.bocc;
            pageNumber++;
            ivy key = headerFooter.ahfa(pageNumber, pageNumber == 1, false, false).eixn();
            IShapeGroup clip = new IShapeGroup();
            // The clip rectangle starts at the key's cavh and spans the rest of the page width at
            // full height; cavh 20 on a page 600 wide gives x 20 and width 580.
            clip.arou(ITextLine.angg(new RectangleF(key.cavh, 0f, page.elnt() - key.cavh, page.elnu())));
            for (int itemIndex = 0; itemIndex < page.dszu(); itemIndex++)
            {
                clip.dszp(page[itemIndex]);
            }
            // A layer registered for this key goes in at index 0, ahead of the page's own items.
            if (layerByKey.TryGetValue(key, out layer))
            {
                // Only on the last page of a multi-page document is the shared layer wrapped in a
                // group whose elxq bounds are the measured extent of this page's content; earlier
                // pages receive the layer directly.
                if (pageNumber == blocks.Count && blocks.Count > 1)
                {
                    lod measurer = new lod();
                    RectangleF layerBounds = measurer.dash(clip);
                    GroupContainer wrapper = new GroupContainer();
                    wrapper.elxq(layerBounds);
                    wrapper.dszp(layer);
                    layer = wrapper;
                }
                clip.dszo(0, layer);
            }
            // The page is reset with dszs and then given clip, which now holds the page's items.
            page.dszs();
            page.dszp(clip);
            // Passes the page, its key, its 1-based number and the total page count to cnl.aqiu.
            cnl.aqiu(agix.bodd().ActiveDocument as anv, page, key, pageNumber, blocks.Count);
        }
        hasRendered = true;
        if (pageIndex == 0)
        {
            new sgl(StringTable.xlq(-320222594));
        }
    }

    /// <summary>
    /// Sets which block PushContainer attaches root groups to; the page start handler advances it
    /// after each page.
    /// </summary>
    public void SetPageIndex(int index)
    {
        pageIndex = index;
    }

    /// <summary>
    /// Starts a page: adds a PageBlock sized from the page box in units, clears containerStack so
    /// nothing carries over from the previous page, and pushes a root group that PushContainer
    /// attaches to blocks[pageIndex]. After the base class draws the page, its link entries are
    /// sorted and turned into link shapes grouped under the block, and pageIndex moves on.
    /// </summary>
    public override void __n086d9f08990da8c457ac20b5(Page2 page)
    {
        // Only the first page that has page info sets boundsRect.
        if (boundsRect.IsEmpty)
        {
            hmy pageInfo = page.adda();
            if (pageInfo != null)
            {
                RectangleF box = pageInfo.eoye().ctwl();
                boundsRect = new RectangleF(box.X / 1000f, box.Y / 1000f, box.Width / 1000f, box.Height / 1000f);
            }
        }
        RectangleF pageBox = page.adcn();
        float pageWidth = pageBox.Width / 1000f;
        pageBox = page.adcn();
        SizeF size = new SizeF(pageWidth, pageBox.Height / 1000f);
        PageBlock block = new PageBlock(size.Width, size.Height);
        blocks.Add(block);
        GroupContainer root = new GroupContainer();
        if (blocks.Count == 1)
        {
            firstGroup = root;
        }
        containerStack.Clear();
        PushContainer(root);
        base.__n086d9f08990da8c457ac20b5(page);
        GroupContainer links = new GroupContainer();
        // Sorting puts containing rectangles before the rectangles inside them; see
        // RectangleComparer.
        if (linkEntries.Count > 0)
        {
            isSorted = true;
            linkEntries.Sort(new RectangleComparer());
            foreach (pdq entry in linkEntries)
            {
                // Only entries whose target is an okx become shapes; others are dropped when the
                // list is cleared.
                okx target = entry.dujn() as okx;
                if (target != null)
                {
                    // Each link becomes a closed rectangle path carrying a bnf built from the
                    // rectangle and the target's dqks value.
                    ITextLine shape = new ITextLine(new qhb(cnw.aqql));
                    shape.ange(new bnf(entry.dujo(), target.dqks()));
                    crm figure = new crm();
                    figure.arph(entry.dujo());
                    figure.arpa(true);
                    shape.dszp(figure);
                    links.dszp(shape);
                }
            }
            // Cleared per page so links never reach a later page.
            linkEntries.Clear();
            // The links group is added only when it holds at least one shape.
            if (links.dszu() > 0)
            {
                block.dszp(links);
            }
        }
        // Advanced after the page so the next root group goes to the next block.
        pageIndex++;
    }

    /// <summary>
    /// Begins an anonymous attached group; EndGroup pops it, and the two must pair.
    /// </summary>
    protected override void __n5e6024c9977b7bed1ba6eadf()
    {
        PushContainer(new GroupContainer());
    }

    protected override void EndGroup()
    {
        PopContainer();
    }

    /// <summary>
    /// Converts the System.Drawing matrix with dwl.axyz and composes it into the current group's
    /// matrix, which PushContainer guarantees exists for groups pushed through it.
    /// </summary>
    protected override void ApplyMatrix(Matrix matrix)
    {
        CurrentGroup().__na27215ed361d5c3148a3238c().docy(dwl.axyz(matrix));
    }

    /// <summary>
    /// Inverse of the composition method above: the six elements become a Matrix, with the two
    /// translation elements divided by 1000 to turn layout units into drawing units. Example:
    /// elements 1, 0, 0, 1, 5000, 2000 give a translation of (5, 2). A null argument throws
    /// NullReferenceException explicitly.
    /// </summary>
    public static Matrix ToMatrix(MatrixData data)
    {
        if (data == null)
        {
            throw new NullReferenceException(StringTable.xlq(-320222690));
        }
        double[] elements = data.dfgh();
        return new Matrix((float)elements[0], (float)elements[1], (float)elements[2], (float)elements[3], (float)elements[4] / 1000f, (float)elements[5] / 1000f);
    }

    /// <summary>
    /// Pairs with the next method: this begins the node's mask element and the next pops that
    /// state.
    /// </summary>
    protected override void __ne404c46a5d2763c33ec31f9e(jrs node)
    {
        BeginElement(GetMaskElement(node));
    }

    protected override void __n35d28b4f19db0ef7a540eef6(jrs node)
    {
        PopElementState();
    }

    /// <summary>
    /// Opens a group, clips it to the rectangle in units when requested and non-empty, composes the
    /// matrix into it and then begins the node's mask element. The matching end method pops two
    /// levels: the group and the element state.
    /// </summary>
    protected override void __n79bf303564a7d26e64ed0492(MatrixData matrix, RectangleF clip, bool useClip, IRecordNode node)
    {
        __n5e6024c9977b7bed1ba6eadf();
        if (useClip && !clip.IsEmpty)
        {
            AddRectanglePath(clip.X / 1000f, clip.Y / 1000f, clip.Width / 1000f, clip.Height / 1000f);
        }
        // ToMatrix scales the translation back from layout units before conversion.
        TransformMatrix transform = dwl.axyz(ToMatrix(matrix));
        CurrentGroup().__na27215ed361d5c3148a3238c().docy(transform);
        BeginElement(GetMaskElement(node));
    }

    protected override void __nebf4840f7952778ade6daa50()
    {
        EndGroup();
        PopElementState();
    }

    /// <summary>
    /// Pushes a new attached group and returns the live stack itself; bniz undoes it with a single
    /// pop.
    /// </summary>
    protected override Stack<object> __nf60028657a49cce9f241a376()
    {
        GroupContainer group = new GroupContainer();
        PushContainer(group);
        return containerStack;
    }

    protected override void bniz(Stack<object> containers)
    {
        PopContainer();
    }

    /// <summary>
    /// primary selects elxn, otherwise elxp, on the current group; the box drawing code reads elxm
    /// for its fill and elxo for its stroke.
    /// </summary>
    protected override void __n50500f5dc80cae5e55c28985(Color color, bool primary)
    {
        if (primary)
        {
            CurrentGroup().elxn(color);
            return;
        }
        CurrentGroup().elxp(color);
    }

    /// <summary>
    /// Hands the accumulated path to the current group through arou, the call AddRectanglePath also
    /// uses, then drops it so the next BeginPath starts a new path. Throws when no path has been
    /// started.
    /// </summary>
    protected override void __n97c4bd4c5d887781c29885b1()
    {
        if (currentPath == null)
        {
            throw new InvalidOperationException(StringTable.xlq(-320222672));
        }
        CurrentGroup().arou(currentPath);
        currentPath = null;
    }

    /// <summary>
    /// Flags the last figure with arpa(true), as done for every closed rectangle in this code, but
    /// only when the path has a figure and that figure has content; an empty figure is left alone.
    /// currentPath must be non-null here.
    /// </summary>
    protected override void CloseSubpath()
    {
        if (currentPath.dszu() != 0 && ((crm)currentPath[currentPath.dszu() - 1]).dszu() != 0)
        {
            ((crm)currentPath[currentPath.dszu() - 1]).arpa(true);
        }
    }

    /// <summary>
    /// Moves the pen without drawing. A new figure is added only when the last one already has
    /// content, so repeated moves reuse one empty figure; on a path with no figures none is made
    /// here and AddPathSegment creates the first.
    /// </summary>
    protected override void BeginPath(float x, float y)
    {
        if (currentPath == null)
        {
            currentPath = new ITextLine();
            TrackObject(currentPath);
        }
        lastPoint = new PointF(x, y);
        if (currentPath.dszu() != 0)
        {
            if (((crm)currentPath[currentPath.dszu() - 1]).dszu() != 0)
            {
                crm figure = new crm();
                currentPath.dszp(figure);
            }
        }
    }

    /// <summary>
    /// Draws from lastPoint to (x, y) in one of three cases: an empty path gets its first figure
    /// and segment; an empty last figure gets a new segment; otherwise the point is appended to the
    /// last segment's bwer() list, so a run of segments becomes one polyline. Example: BeginPath(0,
    /// 0), AddPathSegment(10, 0), AddPathSegment(10, 5) gives one figure with one icv from (0, 0)
    /// to (10, 0), whose list then receives (10, 5).
    /// </summary>
    protected override void AddPathSegment(float x, float y)
    {
        if (currentPath == null)
        {
            currentPath = new ITextLine();
            TrackObject(currentPath);
        }
        PointF start = lastPoint;
        lastPoint = new PointF(x, y);
        icv segment;
        if (currentPath.dszu() == 0)
        {
            currentPath.dszp(new crm());
            segment = new icv(start, lastPoint);
            ((crm)currentPath[currentPath.dszu() - 1]).dszp(segment);
            return;
        }
        crm figure = (crm)currentPath[currentPath.dszu() - 1];
        if (figure.dszu() == 0)
        {
            icv firstSegment = new icv(start, lastPoint);
            figure.dszp(firstSegment);
            return;
        }
        (figure[figure.dszu() - 1] as icv).bwer().Add(lastPoint);
    }

    /// <summary>
    /// Builds a separate closed rectangle path and sets it on the current group through arou;
    /// coordinates are used as given.
    /// </summary>
    protected override void AddRectanglePath(float x, float y, float width, float height)
    {
        crm figure = new crm();
        ITextLine path = new ITextLine();
        figure.arph(new RectangleF(x, y, width, height));
        figure.arpa(true);
        path.dszp(figure);
        CurrentGroup().arou(path);
    }

    /// <summary>
    /// Routes the drawing that follows into the layer for the current page's key, creating it on
    /// first use. The layer is pushed without being attached, so content lands only in the shared
    /// layer, which FinishDocument inserts into each page with that key. blocks.Count is the
    /// 1-based number of the page being drawn, because the block is added before drawing.
    /// </summary>
    protected override void PushLayerForKey()
    {
        IShapeGroup layer;
        int count = blocks.Count;
        ivy key = agix.bocc.ahfa(count, count == 1, false, false).eixn();
        if (!layerByKey.TryGetValue(key, out layer))
        {
            GroupContainer group = new GroupContainer();
            layer = group;
            layerByKey[key] = group;
        }
        containerStack.Push(layer);
    }

    /// <summary>
    /// Pops the layer pushed by PushLayerForKey.
    /// </summary>
    protected override void PopLayerEntry()
    {
        containerStack.Pop();
    }

    /// <summary>
    /// Fills with the current group's elxm color when it is set, otherwise with no fill.
    /// </summary>
    protected override void __n71a9c76f1cd97b7563301d2e(float x, float y, float width, float height, eao topBorder, eao bottomBorder, eao leftBorder, eao rightBorder)
    {
        if (CurrentGroup() != null)
        {
            jdz fill = CurrentGroup().elxm() != Color.Empty ? new ifv(tys.euca(CurrentGroup().elxm())) : null;
            __n71a9c76f1cd97b7563301d2e(x, y, width, height, topBorder, bottomBorder, leftBorder, rightBorder, fill);
        }
    }

    /// <summary>
    /// When all four borders carry aysq data, draws one closed outline made of four arc runs,
    /// stroked with elxo when set and filled with the given fill using Winding mode; otherwise
    /// draws a plain closed rectangle with the same stroke and fill using Alternate mode.
    /// </summary>
    protected override void __n71a9c76f1cd97b7563301d2e(float x, float y, float width, float height, eao topBorder, eao bottomBorder, eao leftBorder, eao rightBorder, jdz fill)
    {
        if (CurrentGroup() != null)
        {
            if (topBorder != null && topBorder.aysq != null && bottomBorder != null && bottomBorder.aysq != null && leftBorder != null && leftBorder.aysq != null && rightBorder != null && rightBorder.aysq != null)
            {
                ITextLine shape = new ITextLine();
                if (CurrentGroup().elxo() != Color.Empty)
                {
                    shape.anfv(new qhb(tys.euca(CurrentGroup().elxo())));
                }
                if (fill != null)
                {
                    shape.anfx(fill);
                }
                RectangleF rect = new RectangleF(x, y, width, height);
                crm figure = new crm();
                // Each side's run joins its neighbours at shared corner indices, so the four close
                // into one loop: top 0 to 1, right 1 to 3, bottom 3 to 2, left 2 to 0. Corners are
                // recomputed from each side's own aysq against the same rectangle.
                blk corners = topBorder.aysq.akok(rect);
                crm segments = arcBuilder.fecv(rect, corners.akoi(0), corners.akoi(1));
                for (int index = 0; index < segments.dszu(); index++)
                {
                    figure.dszp(segments[index]);
                }
                corners = rightBorder.aysq.akok(rect);
                segments = arcBuilder.fecw(rect, corners.akoi(1), corners.akoi(3));
                for (int index = 0; index < segments.dszu(); index++)
                {
                    figure.dszp(segments[index]);
                }
                corners = bottomBorder.aysq.akok(rect);
                segments = arcBuilder.fecx(rect, corners.akoi(3), corners.akoi(2));
                for (int index = 0; index < segments.dszu(); index++)
                {
                    figure.dszp(segments[index]);
                }
                corners = leftBorder.aysq.akok(rect);
                segments = arcBuilder.fecy(rect, corners.akoi(2), corners.akoi(0));
                for (int index = 0; index < segments.dszu(); index++)
                {
                    figure.dszp(segments[index]);
                }
                figure.arpa(true);
                shape.dszp(figure);
                shape.angb(FillMode.Winding);
                CurrentGroup().dszp(shape);
                return;
            }
            ITextLine box = new ITextLine();
            TrackObject(box);
            if (CurrentGroup().elxo() != Color.Empty)
            {
                box.anfv(new qhb(tys.euca(CurrentGroup().elxo())));
            }
            if (fill != null)
            {
                box.anfx(fill);
            }
            crm boxFigure = new crm();
            boxFigure.arph(new RectangleF(x, y, width, height));
            boxFigure.arpa(true);
            box.dszp(boxFigure);
            box.angb(FillMode.Alternate);
            CurrentGroup().dszp(box);
        }
    }

    protected void ApplyDashPattern(double[][] pattern, int[] indices)
    {
    }

    /// <summary>
    /// Picks the first of the four borders, in argument order, that has aysq data as
    /// activeClipPath; when none has it, activeClipPath keeps its previous value.
    /// </summary>
    protected override void __n086d9f08990da8c457ac20b5(eao first, eao second, eao third, eao fourth)
    {
        if (first != null && first.aysq != null)
        {
            activeClipPath = first.aysq;
            return;
        }
        if (second != null && second.aysq != null)
        {
            activeClipPath = second.aysq;
            return;
        }
        if (third != null && third.aysq != null)
        {
            activeClipPath = third.aysq;
            return;
        }
        if (fourth != null && fourth.aysq != null)
        {
            activeClipPath = fourth.aysq;
        }
    }

    /// <summary>
    /// Builds a closed polygon from the points and attaches it to the shape with anfy; the rounded
    /// border code gives each side such a polygon.
    /// </summary>
    private static void SetClipPolygon(ITextLine shape, PointF[] points)
    {
        ITextLine clip = new ITextLine();
        crm figure = new crm();
        figure.arpf(points);
        figure.arpa(true);
        clip.dszp(figure);
        shape.anfy(clip);
    }

    /// <summary>
    /// Draws the border sides saved while a clip path was active. Each side with a pen pulls the
    /// inner bounds in and pushes the outer bounds out by half that pen's width; a top pen 4 wide
    /// moves bounds.Y down by 2 and outer.Y up by 2. Each side's arc run is then stroked with its
    /// first pen and given a polygon reaching the outer corners. Pens and clip path are reset
    /// afterwards, so they apply to one box only.
    /// </summary>
    protected override void __n64ea5112a008aaeeda54016e(RectangleF bounds)
    {
        RectangleF outer = bounds;
        if (activeClipPath != null)
        {
            if (borderPens[0] != null)
            {
                float half = borderPens[0][0].eakb() / 2f;
                bounds.Y += half;
                bounds.Height = bounds.Height - half;
                outer.Y -= half;
                outer.Height = outer.Height + half;
            }
            if (borderPens[1] != null)
            {
                float half = borderPens[1][0].eakb() / 2f;
                bounds.Width = bounds.Width - half;
                outer.Width = outer.Width + half;
            }
            if (borderPens[2] != null)
            {
                float half = borderPens[2][0].eakb() / 2f;
                bounds.Height = bounds.Height - half;
                outer.Height = outer.Height + half;
            }
            if (borderPens[3] != null)
            {
                float half = borderPens[3][0].eakb() / 2f;
                bounds.X += half;
                bounds.Width = bounds.Width - half;
                outer.X -= half;
                outer.Width = outer.Width + half;
            }
            // Points half the height in from each end on the middle line, where the side polygons
            // meet; bounds (0, 0, 100, 20) give (10, 10) and (90, 10).
            PointF leftCenter = new PointF(bounds.X + bounds.Height / 2f, bounds.Y + bounds.Height / 2f);
            PointF rightCenter = new PointF(bounds.Right - bounds.Height / 2f, bounds.Y + bounds.Height / 2f);
            blk corners = activeClipPath.akok(bounds);
            if (borderPens[0] != null)
            {
                ITextLine top = new ITextLine(borderPens[0][0]);
                top.dszp(arcBuilder.fecv(bounds, corners.akoi(0), corners.akoi(1)));
                // Top and bottom get four-point polygons between the two centre points and the
                // outer corners; left and right get triangles from one centre point.
                SetClipPolygon(top, new PointF[] { leftCenter, new PointF(outer.Left, outer.Top), new PointF(outer.Right, outer.Top), rightCenter });
                CurrentGroup().dszp(top);
            }
            if (borderPens[1] != null)
            {
                ITextLine right = new ITextLine(borderPens[1][0]);
                right.dszp(arcBuilder.fecw(bounds, corners.akoi(1), corners.akoi(3)));
                SetClipPolygon(right, new PointF[] { rightCenter, new PointF(outer.Right, outer.Top), new PointF(outer.Right, outer.Bottom) });
                CurrentGroup().dszp(right);
            }
            if (borderPens[2] != null)
            {
                ITextLine bottom = new ITextLine(borderPens[2][0]);
                bottom.dszp(arcBuilder.fecx(bounds, corners.akoi(3), corners.akoi(2)));
                SetClipPolygon(bottom, new PointF[] { rightCenter, new PointF(outer.Right, outer.Bottom), new PointF(outer.Left, outer.Bottom), leftCenter });
                CurrentGroup().dszp(bottom);
            }
            if (borderPens[3] != null)
            {
                ITextLine left = new ITextLine(borderPens[3][0]);
                left.dszp(arcBuilder.fecy(bounds, corners.akoi(2), corners.akoi(0)));
                SetClipPolygon(left, new PointF[] { leftCenter, new PointF(outer.Left, outer.Bottom), new PointF(outer.Left, outer.Top) });
                CurrentGroup().dszp(left);
            }
            borderPens = new qhb[4][];
            activeClipPath = null;
        }
    }

    /// <summary>
    /// Builds the pens for one border side; while a clip path is active they are kept in
    /// borderPens[side], side being 0 to 3, for the rounded drawing above, and CreateBorderPens
    /// draws nothing itself for styles that return pens. Styles returning an empty array are never
    /// stored.
    /// </summary>
    protected override void __nb1034708c3f3cd23ccfbf1da(float left, float top, float right, float bottom, bool horizontal, bool lighten, int style, Color color, int side)
    {
        qhb[] pens = CreateBorderPens(RectangleF.FromLTRB(left, top, right, bottom), horizontal, lighten, style, color);
        if (activeClipPath != null && pens.Length > 0)
        {
            borderPens[side] = pens;
        }
    }

    /// <summary>
    /// Round caps map to round dash caps; every other cap gives flat.
    /// </summary>
    internal static DashCap ToDashCap(LineCap cap)
    {
        if (cap != LineCap.Round)
        {
            return DashCap.Flat;
        }
        return DashCap.Round;
    }

    /// <summary>
    /// Sets pen as the shape's anfv pen on every call and adds one figure for the line, so repeated
    /// calls add several figures to the same shape.
    /// </summary>
    private void AddLineSegment(ITextLine shape, qhb pen, PointF start, PointF end)
    {
        shape.anfv(pen);
        crm figure = new crm();
        figure.arpg(start, end);
        shape.dszp(figure);
    }

    private static qhb CreatePen(Color color, float width, LineCap cap, LineJoin join, float miterLimit, float[] dashPattern)
    {
        return CreatePen(color, width, cap, join, miterLimit, dashPattern, DashStyle.Solid);
    }

    /// <summary>
    /// Start and end caps both take cap, and the dash cap follows it through ToDashCap; a null
    /// dashPattern leaves the pen's pattern unset.
    /// </summary>
    private static qhb CreatePen(Color color, float width, LineCap cap, LineJoin join, float miterLimit, float[] dashPattern, DashStyle dashStyle)
    {
        qhb pen = new qhb(tys.euca(color));
        pen.eakc(width);
        pen.eakg(cap);
        pen.eake(cap);
        pen.eaki(join);
        pen.eakm(miterLimit);
        pen.eaks(dashStyle);
        pen.eakq(ToDashCap(cap));
        if (dashPattern != null)
        {
            pen.eaku(dashPattern);
        }
        return pen;
    }

    /// <summary>
    /// Returns the pens for one border side and, unless a clip path is active, draws the side as
    /// lines in a shape added to the current group. Horizontal lines run along the rectangle's
    /// middle with the pen as thick as its height, vertical ones likewise with its width. A
    /// negative width or height returns an empty array and draws nothing; otherwise the shape is
    /// added at the end, even when empty.
    /// </summary>
    public qhb[] CreateBorderPens(RectangleF rect, bool horizontal, bool lighten, int style, Color color)
    {
        float left = rect.X;
        float top = rect.Y;
        float right = left + rect.Width;
        float bottom = top + rect.Height;
        float width = rect.Width;
        float height = rect.Height;
        qhb[] pens = new qhb[0];
        if (width < 0f || height < 0f)
        {
            return pens;
        }
        ITextLine shape = new ITextLine();
        TrackObject(shape);
        switch (style)
        {
            // Style 31: one line with dash pattern {3, 2} and flat caps.
            case 31:
            {
                if (horizontal)
                {
                    float centerY = top + height / 2f;
                    pens = new qhb[] { CreatePen(color, height, LineCap.Flat, LineJoin.Miter, 10f, new float[] { 3f, 2f }) };
                    if (activeClipPath == null)
                    {
                        AddLineSegment(shape, pens[0], new PointF(left, centerY), new PointF(right, centerY));
                    }
                }
                else
                {
                    float centerX = left + width / 2f;
                    pens = new qhb[] { CreatePen(color, width, LineCap.Flat, LineJoin.Miter, 10f, new float[] { 3f, 2f }) };
                    if (activeClipPath == null)
                    {
                        AddLineSegment(shape, pens[0], new PointF(centerX, top), new PointF(centerX, bottom));
                    }
                }
                break;
            }
            // Style 36: one line with round caps and DashStyle.Dot.
            case 36:
            {
                if (horizontal)
                {
                    float centerY = top + height / 2f;
                    pens = new qhb[] { CreatePen(color, height, LineCap.Round, LineJoin.Miter, 10f, null, DashStyle.Dot) };
                    if (activeClipPath == null)
                    {
                        AddLineSegment(shape, pens[0], new PointF(left, centerY), new PointF(right, centerY));
                    }
                }
                else
                {
                    float centerX = left + width / 2f;
                    pens = new qhb[] { CreatePen(color, width, LineCap.Round, LineJoin.Miter, 10f, null, DashStyle.Dot) };
                    if (activeClipPath == null)
                    {
                        AddLineSegment(shape, pens[0], new PointF(centerX, top), new PointF(centerX, bottom));
                    }
                }
                break;
            }
            // Style 37: two lines, each a third of the thickness, centred on the outer thirds and
            // drawn even with a clip path active; the returned array stays empty. Example: height
            // 9 gives width 3 with lines at top + 1.5 and top + 7.5.
            case 37:
            {
                if (horizontal)
                {
                    float lineWidth = height / 3f;
                    float firstY = top + lineWidth / 2f;
                    float secondY = firstY + lineWidth + lineWidth;
                    qhb[] linePens = new qhb[] { CreatePen(color, lineWidth, LineCap.Square, LineJoin.Miter, 10f, null) };
                    AddLineSegment(shape, linePens[0], new PointF(left, firstY), new PointF(right, firstY));
                    AddLineSegment(shape, linePens[0], new PointF(left, secondY), new PointF(right, secondY));
                }
                else
                {
                    float lineWidth = width / 3f;
                    float firstX = left + lineWidth / 2f;
                    float secondX = firstX + lineWidth + lineWidth;
                    qhb[] linePens = new qhb[] { CreatePen(color, lineWidth, LineCap.Square, LineJoin.Miter, 10f, null) };
                    AddLineSegment(shape, linePens[0], new PointF(firstX, top), new PointF(firstX, bottom));
                    AddLineSegment(shape, linePens[0], new PointF(secondX, top), new PointF(secondX, bottom));
                }
                break;
            }
            // Styles 55 and 119: three lines a third thick, centred on each third, the outer two
            // using md.aanm results with opposite signs and the middle the plain color; 119 swaps
            // the signs used by 55. Example: height 6 gives lines at top + 1, top + 3 and top + 5.
            // Drawn regardless of clip path, with an empty array returned.
            case 55:
            case 119:
            {
                float shade = style == 55 ? 0.4f : -0.4f;
                Color dark = md.aanm(color, -shade);
                Color light = md.aanm(color, shade);
                if (horizontal)
                {
                    float lineWidth = height / 3f;
                    float firstY = top + lineWidth / 2f;
                    qhb[] linePens = new qhb[] { CreatePen(dark, lineWidth, LineCap.Square, LineJoin.Miter, 10f, null), CreatePen(color, lineWidth, LineCap.Square, LineJoin.Miter, 10f, null), CreatePen(light, lineWidth, LineCap.Square, LineJoin.Miter, 10f, null) };
                    AddLineSegment(shape, linePens[0], new PointF(left, firstY), new PointF(right, firstY));
                    AddLineSegment(shape, linePens[1], new PointF(left, firstY + lineWidth), new PointF(right, firstY + lineWidth));
                    AddLineSegment(shape, linePens[2], new PointF(left, firstY + lineWidth + lineWidth), new PointF(right, firstY + lineWidth + lineWidth));
                }
                else
                {
                    float lineWidth = width / 3f;
                    float firstX = left + lineWidth / 2f;
                    qhb[] linePens = new qhb[] { CreatePen(dark, lineWidth, LineCap.Square, LineJoin.Miter, 10f, null), CreatePen(color, lineWidth, LineCap.Square, LineJoin.Miter, 10f, null), CreatePen(light, lineWidth, LineCap.Square, LineJoin.Miter, 10f, null) };
                    AddLineSegment(shape, linePens[0], new PointF(firstX, top), new PointF(firstX, bottom));
                    AddLineSegment(shape, linePens[1], new PointF(firstX + lineWidth, top), new PointF(firstX + lineWidth, bottom));
                    AddLineSegment(shape, linePens[2], new PointF(firstX + lineWidth + lineWidth, top), new PointF(firstX + lineWidth + lineWidth, bottom));
                }
                break;
            }
            // Styles 67 and 101: one solid line whose color goes through md.aanm with 0.4 for 101
            // and -0.4 for 67, sign flipped when lighten is false; 101 with lighten false uses
            // -0.4.
            case 67:
            case 101:
            {
                float shade = style == 101 ? 0.4f : -0.4f;
                color = md.aanm(color, (lighten ? 1 : -1) * shade);
                if (horizontal)
                {
                    float centerY = top + height / 2f;
                    pens = new qhb[] { CreatePen(color, height, LineCap.Square, LineJoin.Miter, 10f, null) };
                    if (activeClipPath == null)
                    {
                        AddLineSegment(shape, pens[0], new PointF(left, centerY), new PointF(right, centerY));
                    }
                }
                else
                {
                    float centerX = left + width / 2f;
                    pens = new qhb[] { CreatePen(color, width, LineCap.Square, LineJoin.Miter, 10f, null) };
                    if (activeClipPath == null)
                    {
                        AddLineSegment(shape, pens[0], new PointF(centerX, top), new PointF(centerX, bottom));
                    }
                }
                break;
            }
            // Style 57 draws nothing and returns no pens.
            case 57:
                break;
            // Any other style: one solid line with square caps.
            default:
            {
                if (horizontal)
                {
                    float centerY = top + height / 2f;
                    pens = new qhb[] { CreatePen(color, height, LineCap.Square, LineJoin.Miter, 10f, null) };
                    if (activeClipPath == null)
                    {
                        AddLineSegment(shape, pens[0], new PointF(left, centerY), new PointF(right, centerY));
                    }
                }
                else
                {
                    float centerX = left + width / 2f;
                    pens = new qhb[] { CreatePen(color, width, LineCap.Square, LineJoin.Miter, 10f, null) };
                    if (activeClipPath == null)
                    {
                        AddLineSegment(shape, pens[0], new PointF(centerX, top), new PointF(centerX, bottom));
                    }
                }
                break;
            }
        }
        CurrentGroup().dszp(shape);
        return pens;
    }

    /// <summary>
    /// Text runs get their own hwu container around the base rendering, so their content sits in a
    /// separate group.
    /// </summary>
    protected override void RenderNode(jlp node)
    {
        bool isTextRun = node is ITextRun;
        if (isTextRun)
        {
            PushContainer(new hwu(null, true));
        }
        base.RenderNode(node);
        if (isTextRun)
        {
            PopContainer();
        }
    }

    /// <summary>
    /// Draws a visible run inside a group translated to its position, then hands off its
    /// decoration. Visible or not, agiz ends at the run's start plus its advance augo, so hidden
    /// runs still take their space; agiz 10000 and augo 2500 leave agiz at 12500.
    /// </summary>
    protected override void OnTextRun(ITextRun run)
    {
        int startX = agiz;
        if (IsRunVisible(run))
        {
            __n0f3d429d2585c1469b7608d9(run);
            int x = agiz + run.auhb();
            // The y position adds the run's cdpx and fgtm to the line position; the translation
            // divides by 1000.
            int y = agiy.buru() + run.cdpx() + run.fgtm();
            ehf font = eayw(run);
            __n5e6024c9977b7bed1ba6eadf();
            TransformMatrix matrix = new TransformMatrix();
            matrix.docx(x / 1000f, y / 1000f);
            RenderRun(run, matrix, font);
            EndGroup();
            int decoration = run.auhu(vte.feft);
            aozs(font.barw(), decoration, run, y, x);
        }
        agiz = startX + run.augo();
    }

    /// <summary>
    /// Walks from the node up through auhm until it finds a non-zero auhl; the run is hidden only
    /// when that value is 57, and visible when no node sets one.
    /// </summary>
    private static bool IsRunVisible(IRecordNode node)
    {
        do
        {
            if (node.auhl() != 0)
            {
                return !(node.auhl() == 57);
            }
            node = node.auhm();
        }
        while (node != null);
        return true;
    }

    protected void TrackObject(owj item)
    {
    }

    /// <summary>
    /// Adds one bpk text item, with the color used twice, its width measured by font.akzh and
    /// carrying matrix, to the current group.
    /// </summary>
    protected virtual void DrawText(bnc font, Color color, PointF position, string text, TransformMatrix matrix)
    {
        bpk textItem = new bpk(font, tys.euca(color), tys.euca(color), position, text, font.akzh(text), 0f);
        textItem.alnl(matrix);
        CurrentGroup().dszp(textItem);
        TrackObject(textItem);
    }

    /// <summary>
    /// Lays out a run's items left to right from offset 0 in units: text items are drawn in one of
    /// three ways, space items only advance, and any other item throws. After each text item the
    /// offset grows by its measured width plus extra spacing, kept in decimal to avoid drift.
    /// </summary>
    public void RenderRun(ITextRun run, TransformMatrix matrix, ehf fontInfo)
    {
        Color color = (Color)run.auhr(vte.fefu);
        bnc font = fontInfo.bary();
        decimal offset = 0m;
        rcf<jlp> items = new jna<jlp>(run.__nc0505418455eb46f6a25f6eb());
        while (items.__n4f75c72e82d7462c4ade49a6())
        {
            jlp item = items.__n1be6a43a93e2fa0b0ec76bd0();
            if (item is lil)
            {
                lil textItem = (lil)item;
                string text = textItem.czjy();
                float extraWidth = 0f;
                // When basg() is 131, each character is drawn alone and lower-case letters are
                // drawn as their upper-case form scaled to the lower-case width and height.
                if (fontInfo.basg() == 131)
                {
                    float capHeight = font.akyn().drhy(font.akyn().drhp(), font.akyu());
                    float lowerHeight = font.akyn().drhy(font.akyn().drhr(), font.akyu());
                    double position = (double)offset;
                    for (int index = 0; index < text.Length; index++)
                    {
                        char ch = text[index];
                        float charWidth = fontInfo.basn(ch);
                        if (char.IsLower(ch))
                        {
                            ch = char.ToUpper(ch);
                            float upperWidth = fontInfo.basn(ch);
                            TransformMatrix scaled = matrix.dodj();
                            // Horizontal scale is charWidth / upperWidth, so the x position is
                            // divided by that scale to land at position after scaling, kept to
                            // three decimals. Example: position 2, charWidth 400, upperWidth 500
                            // give scale 0.8 and x 2.5, which scales back to 2.
                            scaled.docw(charWidth / upperWidth, lowerHeight / capHeight);
                            double scaledPosition = upperWidth / charWidth;
                            scaledPosition *= position * 1000d;
                            scaledPosition = (int)scaledPosition;
                            scaledPosition /= 1000d;
                            DrawText(font, color, new PointF((float)scaledPosition, 0f), new string(ch, 1), scaled);
                        }
                        else
                        {
                            DrawText(font, color, new PointF((float)position, 0f), new string(ch, 1), matrix);
                        }
                        // The advance uses the original character's width, in thousandths.
                        position += charWidth / 1000f;
                    }
                }
                else if (run.fgtj() != 0)
                {
                    // With non-zero fgtj each character is placed separately with fgtj added after
                    // every one, and extraWidth adds the same total to the advance; fgtj 100 over
                    // three characters gives 0.3 extra.
                    double position = (double)offset;
                    extraWidth += run.fgtj() * text.Length / 1000f;
                    for (int index = 0; index < text.Length; index++)
                    {
                        char ch = text[index];
                        float charWidth = fontInfo.basn(ch);
                        DrawText(font, color, new PointF((float)position, 0f), new string(ch, 1), matrix);
                        position += (charWidth + run.fgtj()) / 1000f;
                    }
                }
                else
                {
                    // Otherwise the whole string is drawn at once.
                    DrawText(font, color, new PointF((float)offset, 0f), text, matrix);
                }
                // Measured width of the full text, used in all three modes, truncated toward zero
                // at three decimals: 12.34567 becomes 12.345.
                float advance = font.akyn().drhv(text, font.akyu()) + extraWidth;
                advance *= 1000f;
                advance = (int)advance;
                advance /= 1000f;
                offset = offset + (decimal)advance;
            }
            else if (item is uoz)
            {
                uoz space = (uoz)item;
                char spaceChar = space.eyeq()[0];
                // Spaces flagged by eyer() also get fgth plus fgtj of extra spacing; widths are in
                // thousandths.
                int spacing = space.eyer() ? run.fgth() + run.fgtj() : 0;
                offset = offset + (decimal)((fontInfo.basn(spaceChar) + spacing) / 1000f);
            }
            else
            {
                throw new InvalidOperationException(StringTable.xlq(-320222241) + item);
            }
        }
    }

    /// <summary>
    /// Draws a horizontal line whose thickness is cedr, centred half the thickness below the line's
    /// top, from auhb to auhb plus augm relative to agiz, then lets the base class finish with
    /// agji. Example: cedr 2000 at y 10000 gives thickness 2 at y 11.
    /// </summary>
    protected override void RenderLine(jol line)
    {
        __n0f3d429d2585c1469b7608d9(line);
        float thickness = line.cedr() / 1000f;
        float startX = (agiz + line.auhb()) / 1000f;
        float y = (agiy.buru() + line.cdpx() + line.cedr() / 2f) / 1000f;
        float endX = (agiz + line.auhb() + line.augm()) / 1000f;
        Color color = (Color)line.auhr(vte.fefu);
        PointF start = new PointF(startX, y);
        PointF end = new PointF(endX, y);
        ITextLine shape = new ITextLine();
        qhb pen = CreatePen(color, thickness, LineCap.Square, LineJoin.Miter, 10f, null);
        AddLineSegment(shape, pen, start, end);
        CurrentGroup().dszp(shape);
        base.agji(line);
    }

    /// <summary>
    /// Draws the image, then records a link for its page-space rectangle. The mask element is begun
    /// only when GetClipId finds a clip id, and the same test guards the matching pop in finally.
    /// </summary>
    public override void RenderImageBlock(grh image, RectangleF bounds)
    {
        RectangleF rect = TransformToPage(new RectangleF((agiz + bounds.X) / 1000f, (agiy.buru() + bounds.Y) / 1000f, bounds.Width / 1000f, bounds.Height / 1000f));
        string clipId = GetClipId(image);
        if (clipId.Length > 0)
        {
            BeginElement(GetMaskElement(image));
        }
        try
        {
            string source = image.boja();
            // bounds stays in layout units here; RenderImage adds the current position itself.
            RenderImage(source, bounds, image.boiy(), false, 0f);
            RenderBorderBox(image, rect);
        }
        finally
        {
            if (clipId.Length > 0)
            {
                PopElementState();
            }
        }
    }

    /// <summary>
    /// Wraps the raw image in its own group under the current group; bounds are used as given.
    /// </summary>
    protected override void RenderImageData(byte[] data, RectangleF bounds)
    {
        IShapeGroup group = new IShapeGroup();
        group.dszp(new piq(bounds.Location, bounds.Size, data));
        CurrentGroup().dszp(group);
    }

    /// <summary>
    /// Normalises the source with bzf.anmu, then takes one of two paths. Sources ending in a fixed
    /// suffix, or accepted by the vector loader, are loaded as documents, laid out at a computed
    /// size and rendered to an image in memory; all others go to the raster loader. A missing
    /// loader or a null result returns without drawing.
    /// </summary>
    protected override void RenderImage(string text, RectangleF bounds, float imageScale, bool fitToBounds, float offset)
    {
        text = bzf.anmu(text);
        bool isImage = text.EndsWith(StringTable.xlq(-319895073));
        qel context = Host().bodg();

        ui vectorLoader = Host().boct().apic();
        if (isImage || (vectorLoader != null && vectorLoader.acaq(text)))
        {
            if (vectorLoader == null)
            {
                return;
            }
            mqk vectorDocument = vectorLoader.acap(text, context);
            if (vectorDocument == null)
            {
                return;
            }

            // The position moves into absolute layout units before the group translation divides
            // by 1000; offset shifts it horizontally.
            bounds.X += agiz;
            bounds.Y += agiy.buru();

            IShapeGroup result = new IShapeGroup();
            TransformMatrix offsetTransform = new TransformMatrix();
            offsetTransform.docx(bounds.X / 1000f, bounds.Y / 1000f);
            offsetTransform.docx(offset / 1000f, 0f);
            result.arot(offsetTransform);

            dza document = ((hud)vectorDocument.Context.Window).__nb056a0d044edf6ab3681c5f4((HtmlElement)vectorDocument.RootElement);
            skt widthValue = (skt)document.__naadd6a9f7c1f7c88ca36decb(StringTable.xlq(-319904041));
            skt heightValue = (skt)document.__naadd6a9f7c1f7c88ca36decb(StringTable.xlq(-319904633));

            rjt layoutWidth;
            // Percentage widths resolve against the bounds: the full width when fitToBounds, else
            // that percentage of it, so 50% of a bounds width of 200000 gives 100. Other units go
            // through mev.dfbu; heights follow the same rule.
            if (widthValue.PrimitiveType == CssPercentage)
            {
                layoutWidth = fitToBounds ? vlf.fcrl(bounds.Width / 1000f) : vlf.fcrl(widthValue.__n4ae861b541fc896993c1c929(CssPercentage) / 100f * bounds.Width / 1000f);
            }
            else
            {
                layoutWidth = mev.dfbu(widthValue, (ngx)null, (string)null);
            }

            rjt layoutHeight;
            if (heightValue.PrimitiveType == CssPercentage)
            {
                layoutHeight = fitToBounds ? vlf.fcrl(bounds.Height / 1000f) : vlf.fcrl(heightValue.__n4ae861b541fc896993c1c929(CssPercentage) / 100f * bounds.Height / 1000f);
            }
            else
            {
                layoutHeight = mev.dfbu(heightValue, (ngx)null, (string)null);
            }

            // Options take two host settings and a viewport sized from the computed width and
            // height in fgb.bfub units.
            mju options = new mju();
            options.__n3899bc14ec5497d586bb096f(Host().bocr().__nf27d5712604bd3885bafdae4());
            options.__nf68aeea72e9757fa3f2c280a(Host().bocr().__n6d44191526d11ccb46d08ded());
            options.arpu().fecb(new qkk(new ol(
                vlf.fcrl(layoutWidth.eggi(fgb.bfub)),
                vlf.fcrl(layoutHeight.eggi(fgb.bfub))
            )));

            xdb drawingElement = vectorDocument.RootElement;

            lfq hAmlAttribute2 = new lfq();
            hAmlAttribute2.cyly = cwv.Enabled;
            byte[] array = Encoding.UTF8.GetBytes(string.Empty);
            for (int j = 0; j < array.Length; j++)
            {
                array[j] = ((byte)(array[j] ^ 417));
            }

            hAmlAttribute2.cylz = array;
            hAmlAttribute2.cyma = hAmlAttribute2.GetHashCode() ^ 78077268 ^ 127116514 ^ 106380833;

            gfq.blvg().blvh(hAmlAttribute2, vectorDocument);
            // The root element is drawn through hiz into memory, and the bytes become one piq
            // sized to the bounds in units with imageScale.
            using (ElementEffectApplier odrawing = new ElementEffectApplier())
            using (var mem = new MemoryStream())
            using (var dev = new hiz(options, mem))
            {
                odrawing.Apply(dev, new xdb[1] { drawingElement });

                var image = new piq(PointF.Empty, new SizeF(bounds.Width / 1000f, bounds.Height / 1000f), mem.ToArray(), imageScale);
                result.dszp(image);
            }

            CurrentGroup().dszp(result);

            return;
        }

        // Raster path: the drawing is loaded, converted to an Image and placed inside its own
        // group at the absolute position in units. An IOException while doing so skips the image.
        var rasterLoader = Host().boct().k();
        try
        {
            var drawing = rasterLoader.aqkv(text, context);
            if (drawing == null)
            {
                return;
            }

            Image img = rasterLoader.aqky(drawing, context);

            __n5e6024c9977b7bed1ba6eadf();

            // A non-zero agjf shifts images with a negative top down by agjf.
            if (agjf != 0 && bounds.Y < 0f)
            {
                bounds.Y += agjf;
            }

            var image = new piq(new PointF((agiz + bounds.X) / 1000f, (agiy.buru() + bounds.Y) / 1000f), new SizeF(bounds.Width / 1000f, bounds.Height / 1000f), img, imageScale);

            // fitToBounds images are recorded for the esk pass in FinishDocument; each piq is new,
            // so the Add never meets a duplicate key.
            if (fitToBounds)
            {
                trackedObjects.Add(image, true);
            }

            var drawingElement = new IShapeGroup();
            drawingElement.dszp(image);

            CurrentGroup().dszp(drawingElement);

            TrackObject(image);

            EndGroup();
        }
        catch (IOException)
        {
        }
    }

    /// <summary>
    /// Only forwards to the base implementation.
    /// </summary>
    protected override pjy __n2af420e98179b09ce9b0cd63(int first, int second, int third, int fourth, Dictionary<lnn, string> attributes)
    {
        return base.__n2af420e98179b09ce9b0cd63(first, second, third, fourth, attributes);
    }

    protected override void __n7a623a2da0e04e86f1729480()
    {
    }

    protected override void __na7b0517cc4a2cbbdd9c95112()
    {
    }

    /// <summary>
    /// Renders an embedded element tree to an image inside a group translated to the current
    /// position. Sizes under 1 are rendered at 1 and scaled down through the group's matrix; others
    /// render at their own size. Example: width 0.5 gives scaleX 0.5, a viewport width of 1 and a
    /// final width of 0.5. Returns before BeginElement when the item is not a uef, so no pop is
    /// needed then.
    /// </summary>
    public override void RenderEmbeddedObject(wii embeddedItem, RectangleF bounds)
    {
        __na7b0517cc4a2cbbdd9c95112();
        uef embedded = embeddedItem.fhmw as uef;
        if (embedded == null)
        {
            return;
        }
        BeginElement(embedded.__n5e5d09e17a3d5eb9fea44c1d());
        int x = agiz;
        int y = agiy.buru();
        TransformMatrix matrix = new TransformMatrix();
        matrix.docx(x / 1000f, y / 1000f);
        GroupContainer group = new GroupContainer();
        group.arot(matrix);
        uct width = vlf.fcrl(bounds.Width / 1000f);
        uct height = vlf.fcrl(bounds.Height / 1000f);
        double scaleX = width.eggi() < 1d ? width.eggi() : 1d;
        double scaleY = height.eggi() < 1d ? height.eggi() : 1d;
        mju options = new mju();
        options.arpu().fecb(new qkk(new ol(scaleX == 1d ? width : vlf.fcrl(1d), scaleY == 1d ? height : vlf.fcrl(1d))));
        options.__n3899bc14ec5497d586bb096f(Host().bocr().__nf27d5712604bd3885bafdae4());
        options.__nf68aeea72e9757fa3f2c280a(Host().bocr().__n6d44191526d11ccb46d08ded());
        xdb root = embedded.__n5e5d09e17a3d5eb9fea44c1d() as xdb;
        using (ohj scope = new ohj(root.aqxy))
        using (ElementEffectApplier applier = new ElementEffectApplier())
        using (MemoryStream stream = new MemoryStream())
        using (hiz device = new hiz(options, stream))
        {
            applier.Apply(device, new xdb[] { root });
            // The image size is read back from the options' computed viewport, not from bounds.
            piq image = new piq(PointF.Empty, new SizeF((float)options.arpu().feca().eayk().abbn().eggi(), (float)options.arpu().feca().eayk().abbl().eggi()), stream.ToArray());
            if (scaleX != 1d || scaleY != 1d)
            {
                group.__na27215ed361d5c3148a3238c().docw((float)scaleX, (float)scaleY);
            }
            group.dszp(image);
        }
        CurrentGroup().dszp(group);
        // Balances the BeginElement above.
        PopElementState();
    }

    /// <summary>
    /// Maps a rectangle from the current group's space to page space: collects matrices while
    /// dtay() keeps yielding an IShapeGroup, reverses them so composition starts at the outermost
    /// ancestor, and applies the result. Groups without a matrix are skipped.
    /// </summary>
    protected RectangleF TransformToPage(RectangleF rect)
    {
        IShapeGroup node = CurrentGroup();
        List<TransformMatrix> transforms = new List<TransformMatrix>();
        do
        {
            if (node.__na27215ed361d5c3148a3238c() != null)
            {
                transforms.Add(node.__na27215ed361d5c3148a3238c());
            }
            node = node.dtay() as IShapeGroup;
        }
        while (node != null);
        TransformMatrix result = new TransformMatrix();
        transforms.Reverse();
        foreach (TransformMatrix transform in transforms)
        {
            result.docy(transform);
        }
        return result.docv(rect);
    }

    /// <summary>
    /// Records a link for the node's rectangle rather than drawing anything. An fefq anchor value
    /// marks a link but leaves no target, so nothing is queued for it; otherwise an fefr value with
    /// a non-empty uri becomes an okx target passed through linkResolver. The target gets the
    /// node's fegu style and waits in linkEntries until the page ends.
    /// </summary>
    protected void RenderBorderBox(IRecordNode node, RectangleF rect)
    {
        dgh target = null;
        bool hasLink = false;
        vte.vti anchor = (vte.vti)node.auhr(vte.fefq);
        if (anchor != null)
        {
            hasLink = true;
        }
        if (!hasLink)
        {
            vte.vtg link = (vte.vtg)node.auhr(vte.fefr);
            if (link != null)
            {
                string uri = link.fejy();
                if (uri != null && uri.Length > 0)
                {
                    hasLink = true;
                    target = new okx(uri, link.fejz());
                    target = linkResolver.dzyc(target);
                }
            }
        }
        if (hasLink && target != null)
        {
            pbd linkStyle = (pbd)node.auhr(vte.fegu);
            target.aueh(linkStyle);
            pdq entry = new pdq(target, rect);
            linkEntries.Add(entry);
        }
    }

    /// <summary>
    /// Draws the record inside its own group and records a link for its page-space rectangle; cdpx
    /// shifts it vertically.
    /// </summary>
    protected override void RenderRectangle(IStyledRecord record)
    {
        __n5e6024c9977b7bed1ba6eadf();
        RectangleF rect = new RectangleF(agiz / 1000f, agiy.buru() / 1000f + record.cdpx() / 1000f, record.augm() / 1000f, record.__n64570f1e5c4e488991e0166c() / 1000f);
        rect = TransformToPage(rect);
        base.agjj(record);
        RenderBorderBox(record, rect);
        EndGroup();
    }

    /// <summary>
    /// Orders link entries by containment: disjoint or partly overlapping rectangles compare equal,
    /// and a rectangle lying inside the other sorts after it. Example: (2, 2, 3, 3) against (0, 0,
    /// 10, 10) intersects to the first, returning 1, so the larger one comes first.
    /// </summary>
    private sealed class RectangleComparer : IComparer<pdq>
    {
        public int Compare(pdq first, pdq second)
        {
            RectangleF overlap = RectangleF.Intersect(first.dujo(), second.dujo());
            if (overlap.IsEmpty)
            {
                return 0;
            }
            if (overlap == first.dujo())
            {
                return 1;
            }
            if (overlap == second.dujo())
            {
                return -1;
            }
            return 0;
        }
    }
}
