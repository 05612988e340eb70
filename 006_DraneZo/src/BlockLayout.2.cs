/*
 * Turns a loaded HTML document into laid-out pages. CreatePages loads resources, prepares the
 * document and calls LayoutDocument. LayoutDocument builds a box tree, paginates it, and moves
 * out-of-flow and fixed boxes onto the pages whose copies they own. It then resolves every page
 * and wraps each page as a LaidOutPage. If margin-box widths had to grow to fit their content, the
 * layout runs a second time. OnStart and OnEnd bracket the work with device, usage and platform
 * notifications. OnEnd releases the resource loader that CreatePages creates, so CreatePages must
 * run before OnEnd.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Lays out a document as a sequence of page boxes.
/// </summary>
internal sealed class BlockLayout : DocumentRenderer
{
    private ConversionContext conversion;
    /// <summary>
    /// Time limit handed to the resource loader when it fetches the document's resources.
    /// </summary>
    private TimeSpan timeout;
    /// <summary>
    /// Element to start layout from; when null, LayoutDocument uses the document element instead.
    /// </summary>
    private Element startElement;
    /// <summary>
    /// Optional target area; when set, every framed page's area is applied to it once layout is
    /// done.
    /// </summary>
    private PageAreas.Area outputArea;
    /// <summary>
    /// Created in CreatePages and released in OnEnd, so it is null until CreatePages has run.
    /// </summary>
    private ResourceLoader loader;

    public BlockLayout(ConversionContext conversion, HtmlDocument document, TimeSpan timeout, Element startElement) : base(document)
    {
        this.conversion = conversion;
        this.timeout = timeout;
        this.startElement = startElement;
    }

    /// <summary>
    /// Must be called before CreatePages to take effect, because the area is read only at the end
    /// of LayoutDocument.
    /// </summary>
    internal void SetOutputArea(PageAreas.Area area)
    {
        this.outputArea = area;
    }

    public override void OnStart(RenderingDevice device)
    {
        // The device is told about the start before any usage event or platform notice is sent;
        // OnEnd undoes this in the opposite order.
        device.OnStart(GetDocument());
        UsageService usage = ((ServiceContext)GetDocument().Context).GetService<UsageService>();
        if (usage.IsEnabled())
        {
            // The usage event carries a Start phase; OnEnd sends the matching Stop event with the
            // same resource string and operation.
            usage.GetTracker().GetSession().CreateChannel(string.Empty).Send(new UsageEvent(StringResources.Get(923065104), UsageOperation.Op, UsagePhase.Start));
        }
        if (SaasPlatform.GetInstance().IsEnabled())
        {
            SaasPlatform.GetInstance().GetFacade().OnConversionStarted();
        }
    }

    public override void OnEnd(RenderingDevice device)
    {
        UsageService usage = ((ServiceContext)GetDocument().Context).GetService<UsageService>();
        if (usage.IsEnabled())
        {
            usage.GetTracker().GetSession().CreateChannel(string.Empty).Send(new UsageEvent(StringResources.Get(923065104), UsageOperation.Op, UsagePhase.Stop));
        }
        if (SaasPlatform.GetInstance().IsEnabled())
        {
            SaasPlatform.GetInstance().GetFacade().OnConversionFinished();
        }
        // The device is closed before the loader is released, and the loader is the one
        // CreatePages assigned.
        device.OnEnd();
        loader.Release();
    }

    public override IEnumerable<PageContent> CreatePages(RenderingDevice device, DocumentRenderer renderer)
    {
        // A ready state that differs from the expected resource string only logs a warning; layout
        // goes on anyway.
        if (GetDocument().ReadyState != StringResources.Get(923255003))
        {
            Logger.Warn(StringResources.Get(923065117), new object[0]);
        }
        HtmlContext context = (HtmlContext)GetDocument().Context;
        PageSetup pageSetup = PageSetupFactory.Create(device.GetOptions(), GetDocument());
        // Loading and preparation happen inside the rendering scope; the scope is left before
        // LayoutDocument runs.
        using (RenderingScopes.Scope.Enter(conversion, GetDocument(), this))
        {
            loader = new ResourceLoader(pageSetup);
            loader.Load(GetDocument(), timeout);
            context.GetService<DocumentPreparer>().Prepare(GetDocument());
        }
        // Returns an array built eagerly, so all layout work is finished before the caller sees
        // any page.
        return LayoutDocument(GetDocument(), pageSetup, device, renderer, loader, context);
    }

    private PageContent[] LayoutDocument(HtmlDocument document, PageSetup pageSetup, RenderingDevice device, DocumentRenderer renderer, ResourceLoader resourceLoader, HtmlContext context)
    {
        // Metrics get their fonts from the source document and the fixed value 300; both layout
        // passes share them.
        LayoutMetrics metrics = new LayoutMetrics(new DocumentFontSource(document), 300);
        // Layout uses a separate empty document made through the context's DocumentFactory, with
        // the source document's settings copied onto it.
        HtmlDocument layoutDocument = ((ServiceContext)document.Context).GetService<DocumentFactory>().ForContext(context).CreateDocument(string.Empty);
        DocumentSettings settings = HtmlDocument.Settings.Capture(document);
        HtmlDocument.Settings.Apply(layoutDocument, settings);
        BoxBuildContext buildContext = new BoxBuildContext(layoutDocument, resourceLoader, (CssEngine)context.CSSEngine);
        Element rootElement = startElement ?? document.DocumentElement;
        Box rootBox = BoxTreeBuilder.Build(rootElement, new BuildOptions(), metrics, buildContext);

        // Fragment information is kept across passes: each new PageFlow receives the same
        // dictionary.
        Dictionary<Box, BoxFragmentInfo> fragments = new Dictionary<Box, BoxFragmentInfo>();
        bool firstPass = true;
        GeometryService geometryService = ((ServiceContext)document.Context).GetService<GeometryService>();
        PageFlow flow;
        BoxGeometry geometry;
        Pair<PageAreas.PageArea, PageBox>[] framedPages;
        // At most two passes run. The first pass repeats only when AlignMarginBoxes reports a
        // changed width, and the second pass always stops.
        while (true)
        {
            flow = new PageFlow(metrics, buildContext, fragments, rootBox);
            FlowInitializer.Initialize(document, flow, rootBox, pageSetup);
            PageBox[] createdPages = Enumerables.ToArray<PageBox>(CreatePages(document, flow, rootBox, metrics, pageSetup));
            geometry = new BoxGeometry(geometryService, device);

            Dictionary<int, PageBox> pages = new Dictionary<int, PageBox>();
            for (int n = 0; n < createdPages.Length; n++)
            {
                // Pages are keyed from 1, so createdPages[0] becomes page 1; DistributeBoxes and
                // getPage use the same numbering.
                pages[n + 1] = createdPages[n];
            }

            // Looks up a page by number and creates it on demand. A missing number gets an empty
            // clone of that page's template. If the template has no children, the new page also
            // gets a copy of page 1's root that holds only an empty clone of its tag-matched
            // child. This means page 1 must exist whenever a page is created this way.
            XpsEvaluator<int, PageBox> getPage = new XpsEvaluator<int, PageBox>(index =>
            {
                PageBox page;
                if (!pages.TryGetValue(index, out page))
                {
                    page = (PageBox)flow.GetPageTemplate(index).Clone(new BoxList(), true, true);
                    pages[index] = page;
                    if (page.GetChildren().Count == 0)
                    {
                        BlockBox firstRoot = (BlockBox)Enumerables.First<Box>(Enumerables.Where<Box>(pages[1].GetChildren(), child => child.IsRoot()));
                        BlockBox firstBody = (BlockBox)Enumerables.First<Box>(Enumerables.Where<Box>(firstRoot.GetChildren(), child => child.GetTagName().ToLower() == StringResources.Get(922886755)));
                        BlockBox rootCopy = firstRoot.Clone(new BoxList(new Box[] { firstBody.Clone(new BoxList(), true, true) }), true, true);
                        page.GetChildren().Add(rootCopy);
                    }
                }
                return page;
            });

            // Records, for each page number, the root boxes whose element is an HtmlRootElement.
            // DistributeBoxes uses them to check that a containing box lives on a target page.
            Dictionary<int, List<Box>> rootBoxes = new Dictionary<int, List<Box>>();
            int pageNumber = 0;
            foreach (PageBox createdPage in createdPages)
            {
                pageNumber++;
                foreach (Box found in Enumerables.Where<Box>(Sequences.Flatten<Box>(createdPage.GetChildren(), box => box.GetChildren()), box => box.IsRoot() && box.GetStyle().GetElement() is HtmlRootElement))
                {
                    List<Box> list;
                    if (!rootBoxes.TryGetValue(pageNumber, out list))
                    {
                        list = rootBoxes[pageNumber] = new List<Box>();
                    }
                    list.Add(found);
                }
            }

            // Fixed-position proxies are distributed over all pages first, then every other proxy.
            // Each pass restarts page numbering at 1.
            pageNumber = 0;
            foreach (PageBox createdPage in createdPages)
            {
                DistributeBoxes(createdPage, ++pageNumber, getPage, true, rootBoxes);
            }
            pageNumber = 0;
            foreach (PageBox createdPage in createdPages)
            {
                DistributeBoxes(createdPage, ++pageNumber, getPage, false, rootBoxes);
            }

            // Pages created lazily by getPage while distributing are in the dictionary as well, so
            // they are resolved and finished too.
            foreach (KeyValuePair<int, PageBox> entry in pages)
            {
                PageBox current = entry.Value;
                Box root = Enumerables.FirstOrDefault<Box>(current.GetChildren(), child => child.IsRoot());
                if (root != null)
                {
                    // The tag-matched child's background is moved to the root only if the root's
                    // own background is fully transparent and has no images. The child is left
                    // with a transparent colour and no images, so the background is painted once.
                    if (root.GetStyle().GetBackgroundColor().A == 0 && root.GetStyle().GetBackgroundImages().Length == 0)
                    {
                        BlockBox body = (BlockBox)Enumerables.FirstOrDefault<Box>(root.GetChildren(), child => child.GetTagName().ToLower() == StringResources.Get(922886755));
                        if (body != null)
                        {
                            root.GetStyle().SetBackgroundImages(body.GetStyle().GetBackgroundImages());
                            body.GetStyle().SetBackgroundImages(new BackgroundImage[0]);
                            root.GetStyle().SetBackgroundColor(body.GetStyle().GetBackgroundColor());
                            body.GetStyle().SetBackgroundColor(Color.Transparent);
                            root.GetStyle().SetBackgroundPositionX(body.GetStyle().GetBackgroundPositionX());
                            root.GetStyle().SetBackgroundRepeat(body.GetStyle().GetBackgroundRepeat());
                            root.GetStyle().SetBackgroundAttachment(body.GetStyle().GetBackgroundAttachment());
                            root.GetStyle().SetBackgroundOrigin(body.GetStyle().GetBackgroundOrigin());
                            root.GetStyle().SetBackgroundClip(body.GetStyle().GetBackgroundClip());
                            root.GetStyle().SetBackgroundSize(body.GetStyle().GetBackgroundSize());
                            root.GetStyle().SetBackgroundPositionY(body.GetStyle().GetBackgroundPositionY());
                            root.GetStyle().SetBackgroundMode(body.GetStyle().GetBackgroundMode());
                        }
                    }
                }
                // Runs after distribution, so boxes added to this page from other pages are
                // resolved with it.
                BoxFinalizer.Resolve(current, current, metrics);
                BoxFinalizer.Finish(current);
            }

            Pair<int, PageBox>[] ordered = Enumerables.ToArray<Pair<int, PageBox>>(Enumerables.Select<KeyValuePair<int, PageBox>, Pair<int, PageBox>>(pages, entry => Pairs.Create<int, PageBox>(entry.Key, entry.Value)));
            // Dictionary order is not guaranteed, so pages are sorted by number; for example, keys
            // 1, 3, 2 come out as 1, 2, 3.
            Array.Sort<Pair<int, PageBox>>(ordered, (left, right) => left.GetFirst().CompareTo(right.GetFirst()));
            framedPages = Enumerables.ToArray<Pair<PageAreas.PageArea, PageBox>>(Enumerables.Select<Pair<int, PageBox>, Pair<PageAreas.PageArea, PageBox>>(ordered, pair => Pairs.Create<PageAreas.PageArea, PageBox>(PageAreas.Area.CreatePageArea(pair.GetSecond(), pair.GetFirst()), pair.GetSecond())));

            // The second pass ends here, leaving its framedPages, geometry and flow for the
            // output.
            if (!firstPass)
            {
                break;
            }
            // If no margin-box width changed, the first pass is final. Otherwise the loop builds a
            // new flow and pages with the widened margin boxes.
            if (!AlignMarginBoxes(geometry, flow, Enumerables.ToArray<PageAreas.Area>(Enumerables.Select<Pair<PageAreas.PageArea, PageBox>, PageAreas.Area>(framedPages, pair => pair.GetFirst().GetArea())), pageSetup))
            {
                break;
            }
            firstPass = false;
        }

        // Each page area is applied to the output area in page order.
        if (outputArea != null)
        {
            foreach (Pair<PageAreas.PageArea, PageBox> row in framedPages)
            {
                row.GetFirst().Apply(outputArea, true);
            }
        }

        PageContent[] result = new PageContent[framedPages.Length];
        for (int q = 0; q < framedPages.Length; q++)
        {
            result[q] = new LaidOutPage(framedPages[q], renderer, geometry, flow);
        }
        return result;
    }

    private IEnumerable<PageBox> CreatePages(HtmlDocument document, PageFlow flow, Box root, LayoutMetrics metrics, PageSetup pageSetup)
    {
        // Builds proxies for the out-of-flow boxes of a set of pages. Each box is cloned and
        // fragmented at its source page's width and at its content height plus margin height. Only
        // the first fragment is kept, and it is wrapped as an OutOfFlowBox at the given level.
        TernaryFunction<PageFlow, int, IEnumerable<PageBox>, IEnumerable<Box>> collectOutOfFlow = new TernaryFunction<PageFlow, int, IEnumerable<PageBox>, IEnumerable<Box>>((pageFlow, level, source) =>
            Enumerables.SelectMany<PageBox, Box>(source, sourcePage =>
                Enumerables.Select<Box, Box>(
                    Enumerables.Select<OutOfFlowBox, Box>(sourcePage.GetOutOfFlowBoxes(), proxy =>
                    {
                        Size2D size = new Size2D((float)sourcePage.GetWidth(), (float)(sourcePage.GetContentHeight() + sourcePage.GetMarginHeight()));
                        Box content;
                        if (!(proxy.GetBox() is ReplacedBox))
                        {
                            // Non-replaced boxes are cloned shallowly and handed their existing
                            // children; replaced boxes are deep-cloned.
                            content = ((BlockBox)proxy.GetBox()).Clone(proxy.GetBox().GetChildren(), true, true);
                        }
                        else
                        {
                            content = proxy.GetBox().CloneDeep();
                        }
                        return Enumerables.First<Pair<int, Box>>(BoxFragmenter.Fragment(flow, level, size, content, sourcePage, 0f, true)).GetSecond();
                    }),
                    box => OutOfFlowBox.Create(box, level))));

        List<PageBox> pages = Enumerables.ToList<PageBox>(Paginator.Paginate(document, flow, root, new List<PageBox>(), pageSetup));
        foreach (PageContext pageContext in flow.Pages)
        {
            // Every page context gets a named counter that holds the total page count, so 5 pages
            // give the list [5].
            pageContext.GetCounterScope().Counters[StringResources.Get(922943404)] = new List<int>() { pages.Count };
        }

        // For page index i counted from 0, the content box's children become the out-of-flow
        // proxies from pages before i, then its own children, then the proxies from pages after i.
        // All of them are created at level i + 1.
        return Enumerables.Select<PageBox, PageBox>(pages, new BinaryFunction<PageBox, int, PageBox>((page, index) =>
        {
            BoxList children = new BoxList();
            Box content = page.GetChildren()[0];
            children.AddAll(collectOutOfFlow.Invoke(flow, index + 1, Enumerables.Take<PageBox>(pages, index)));
            children.AddAll(content.GetChildren());
            children.AddAll(collectOutOfFlow.Invoke(flow, index + 1, Enumerables.Skip<PageBox>(pages, index + 1)));
            content.SetChildren(children);
            CounterScope scope = flow.Pages[index].GetCounterScope();
            // The page ends up with its content box first and its margin boxes after it, built
            // with the page's own counter scope (page context index).
            page.SetChildren(new BoxList(Enumerables.Concat<Box>(new List<Box>() { content }, Paginator.CreateMarginBoxes(flow, document, page, scope))));
            return page;
        }));
    }

    private void DistributeBoxes(Box box, int pageIndex, XpsEvaluator<int, PageBox> getPage, bool fixedPass, Dictionary<int, List<Box>> rootBoxes)
    {
        // Starts a walk with an empty index path; the path holds the child indexes leading to the
        // current box.
        DistributeBoxes(box, pageIndex, getPage, fixedPass, rootBoxes, new List<int>());
    }

    private void DistributeBoxes(Box box, int pageIndex, XpsEvaluator<int, PageBox> getPage, bool fixedPass, Dictionary<int, List<Box>> rootBoxes, List<int> path)
    {
        if (box == null)
        {
            return;
        }

        bool pushed = false;
        // The path skips roots, line boxes and the tag-matched child, so it matches a nesting that
        // FindContainer can follow below that child on another page.
        if (!box.IsRoot())
        {
            if (!(box is LineBox) && box.GetTagName().ToLower() != StringResources.Get(922886755))
            {
                pushed = true;
                path.Add(box.GetIndex());
            }
        }

        List<OutOfFlowBox> removed = new List<OutOfFlowBox>();
        // Iterates over a snapshot because distribution can add boxes to other trees while this
        // loop runs.
        foreach (Box child in Enumerables.ToList<Box>(box.GetChildBoxes()))
        {
            OutOfFlowBox proxy = child as OutOfFlowBox;
            // Only proxies that belong to this pass are handled: fixed ones when fixedPass is
            // true, all others when it is false. Other children are walked recursively.
            if (proxy != null && fixedPass == (proxy.GetStyle().GetPosition() == PositionKind.Fixed))
            {
                bool remove = !proxy.IsPlaced;
                foreach (Pair<int, Box> copy in proxy.GetCopies())
                {
                    // A copy meant for the page being walked becomes the proxy's placed box, and
                    // the proxy is then kept.
                    if (copy.GetFirst() == pageIndex)
                    {
                        proxy.SetPlacedBox(copy.GetSecond());
                        proxy.IsPlaced = true;
                        remove = false;
                        continue;
                    }

                    int targetIndex = copy.GetFirst();
                    Box target = null;
                    // A proxy with a containing box is moved only when the target page has a
                    // recorded root for the same element as that box. Without a containing box,
                    // the target is the page itself, which may be created on demand.
                    if (proxy.GetContainingBox() != null)
                    {
                        List<Box> roots;
                        if (rootBoxes.TryGetValue(targetIndex, out roots))
                        {
                            IEnumerable<Element> elements = Enumerables.Select<Box, Element>(roots, rootBox => rootBox.GetStyle().GetElement());
                            if (Enumerables.Any<Element>(elements, element => ReferenceEquals(element, proxy.GetContainingBox().GetStyle().GetElement())))
                            {
                                target = proxy.GetContainingBox();
                            }
                        }
                    }
                    else
                    {
                        target = getPage.Invoke(targetIndex);
                    }

                    if (target != null)
                    {
                        // The copy is placed under the target's root, inside its tag-matched
                        // child.
                        BlockBox targetRoot = (BlockBox)Enumerables.First<Box>(Enumerables.Where<Box>(target.GetChildren(), item => item.IsRoot()));
                        BlockBox container = (BlockBox)Enumerables.First<Box>(Enumerables.Where<Box>(targetRoot.GetChildren(), item => item.GetTagName().ToLower() == StringResources.Get(922886755)));
                        if (fixedPass)
                        {
                            // Fixed copies go straight into that child, so they do not follow the
                            // original nesting.
                            container.GetChildren().Add(copy.GetSecond());
                        }
                        else
                        {
                            Box parent;
                            // FindContainer follows the current index path below the container.
                            // When it fails, the copy is marked as an orphan but is still added to
                            // the box where the search stopped.
                            if (!FindContainer(container, path, 0, out parent))
                            {
                                copy.GetSecond().SetOrphan(true);
                            }
                            parent.GetChildren().Add(copy.GetSecond());
                        }
                    }
                }

                foreach (Pair<int, Box> copy in proxy.GetCopies())
                {
                    // Each copy is walked with its own page number, so nested proxies inside it
                    // are distributed as well.
                    DistributeBoxes(copy.GetSecond(), copy.GetFirst(), getPage, fixedPass, rootBoxes, path);
                }
                // Copies are cleared once handled, so a later walk does not distribute them again.
                proxy.GetCopies().Clear();
                if (!remove)
                {
                    continue;
                }
                removed.Add(proxy);
                continue;
            }

            DistributeBoxes(child, pageIndex, getPage, fixedPass, rootBoxes, path);
        }

        // A proxy that was not already placed and had no copy for this page is removed. It is
        // taken from the child list, or else from a composite's items, or else from a single-child
        // wrapper.
        foreach (OutOfFlowBox proxy in removed)
        {
            int index = box.GetChildren().IndexOf(proxy);
            if (index != -1)
            {
                box.GetChildren().RemoveAt(index);
            }
            else
            {
                CompositeBox composite = box as CompositeBox;
                if (composite != null)
                {
                    index = composite.GetItems().IndexOf(proxy);
                    composite.GetItems().RemoveAt(index);
                }
                else
                {
                    SingleChildBox wrapper = box as SingleChildBox;
                    if (wrapper != null && ReferenceEquals(wrapper.GetChild(), proxy))
                    {
                        wrapper.SetChild(null);
                    }
                }
            }
        }

        if (pushed)
        {
            // Pops only the index this call pushed, so the path is back to how the caller left it.
            path.RemoveAt(path.Count - 1);
        }
    }

    private bool FindContainer(BlockBox container, List<int> path, int depth, out Box result)
    {
        // An empty or fully used path returns the container itself and reports false, which the
        // caller treats as an orphan placement.
        if (depth >= path.Count)
        {
            result = container;
            return false;
        }

        Box current = container;
        int index = path[depth];
        depth++;

        // Proxies that are not placed are ignored, and placed proxies are matched through the box
        // they wrap.
        IEnumerable<Box> visible = Enumerables.Where<Box>(container.GetChildren(), item =>
        {
            OutOfFlowBox proxy = item as OutOfFlowBox;
            return proxy == null || proxy.IsPlaced;
        });
        IEnumerable<Box> unwrapped = Enumerables.Select<Box, Box>(visible, item =>
        {
            OutOfFlowBox proxy = item as OutOfFlowBox;
            return proxy != null ? proxy.GetBox() : item;
        });

        // A candidate must have the index required at this depth, must not be a placeholder and
        // must be a block. Candidates are tried in order, and the first full match wins. For path
        // [2, 0], the search takes the child with index 2, then that child's child with index 0.
        foreach (Box candidate in Enumerables.Where<Box>(unwrapped, item => item.GetIndex() == index && !item.IsPlaceholder() && item is BlockBox))
        {
            current = candidate;
            if (depth >= path.Count)
            {
                result = current;
                return true;
            }
            if (FindContainer((BlockBox)current, path, depth, out current))
            {
                result = current;
                return true;
            }
        }

        // On failure, the result is the deepest box the search reached.
        result = current;
        return false;
    }

    private bool AlignMarginBoxes(BoxGeometry geometry, PageFlow flow, PageAreas.Area[] areas, PageSetup pageSetup)
    {
        // With no page areas nothing is measured, and the layout is not repeated.
        if (areas.Length == 0)
        {
            return false;
        }

        // Converts lengths to points and counts auto lengths as 0.
        XpsEvaluator<LengthValue, float> toPoints = new XpsEvaluator<LengthValue, float>(length => length.IsAuto() ? 0f : (float)length.GetLength().ToUnit(LengthUnit.Point));

        // Takes the page areas at the indexes Sequences.Range gives for start, end minus start and
        // step. Returns the largest right edge among their rectangles, measured from the margin
        // box's start offset.
        QuaternaryFunction<MarginBox, int, int, int, float> measureWidth = new QuaternaryFunction<MarginBox, int, int, int, float>((marginBox, start, end, step) =>
        {
            float startOffset = toPoints.Invoke(marginBox.GetOffsets().GetStart());
            IEnumerable<int> indexes = Sequences.Range(start, end - start, step);
            IEnumerable<RectangleF> rectangles = Enumerables.SelectMany<PageAreas.Area, RectangleF>(Enumerables.Select<int, PageAreas.Area>(indexes, areaIndex => areas[areaIndex]), area => geometry.GetRectangles(area, flow));
            return Sequences.Max<float>(Enumerables.Select<RectangleF, float>(rectangles, rectangle => rectangle.Right - startOffset));
        });

        // Content is too wide when its width plus both offsets exceeds the box width; 100pt with
        // offsets of 10pt and 10pt exceeds a 110pt box.
        BinaryFunction<MarginBox, float, bool> exceeds = new BinaryFunction<MarginBox, float, bool>((marginBox, contentWidth) =>
        {
            float offsets = toPoints.Invoke(marginBox.GetOffsets().GetStart()) + toPoints.Invoke(marginBox.GetOffsets().GetEnd());
            return contentWidth + offsets > marginBox.GetSize().GetWidth().ToUnit(LengthUnit.Point);
        });

        // The new width adds the offsets back, so content 100pt with offsets of 10pt each becomes
        // 120pt.
        BinaryAction<MarginBox, float> setWidth = new BinaryAction<MarginBox, float>((marginBox, contentWidth) =>
            marginBox.GetSize().SetWidth(Lengths.FromPoints(contentWidth + toPoints.Invoke(marginBox.GetOffsets().GetStart()) + toPoints.Invoke(marginBox.GetOffsets().GetEnd()))));

        if (pageSetup.GetMarginBoxes().IsDefined())
        {
            bool changed = false;
            int measured = 0;
            float maxWidth = 0f;
            if (pageSetup.GetMarginBoxes().GetCorner() != null)
            {
                // The corner box is measured only from area 0; measured then becomes 1 so later
                // measurements skip that area.
                float cornerWidth = measureWidth.Invoke(pageSetup.GetMarginBoxes().GetCorner(), measured, 1, 1);
                changed |= exceeds.Invoke(pageSetup.GetMarginBoxes().GetCorner(), cornerWidth);
                maxWidth = cornerWidth;
                measured++;
            }

            // Without a center box, the left box is measured on alternating areas from 0, or from
            // 2 once the corner took area 0. The right box is measured on alternating areas from
            // 1.
            if (pageSetup.GetMarginBoxes().GetCenter() == null)
            {
                float sideWidth = measureWidth.Invoke(pageSetup.GetMarginBoxes().GetLeft(), measured == 1 ? 2 : 0, areas.Length, 2);
                changed |= exceeds.Invoke(pageSetup.GetMarginBoxes().GetLeft(), sideWidth);
                maxWidth = Math.Max(sideWidth, maxWidth);
                sideWidth = measureWidth.Invoke(pageSetup.GetMarginBoxes().GetRight(), 1, areas.Length, 2);
                changed |= exceeds.Invoke(pageSetup.GetMarginBoxes().GetRight(), sideWidth);
                maxWidth = Math.Max(sideWidth, maxWidth);
                // When any box overflows, left and right both get the widest measured width, so
                // they stay equal.
                if (changed)
                {
                    setWidth.Invoke(pageSetup.GetMarginBoxes().GetRight(), maxWidth);
                    setWidth.Invoke(pageSetup.GetMarginBoxes().GetLeft(), maxWidth);
                }
            }
            else
            {
                // A center box is measured on every area after those the corner used.
                float centerWidth = measureWidth.Invoke(pageSetup.GetMarginBoxes().GetCenter(), measured, areas.Length, 1);
                changed |= exceeds.Invoke(pageSetup.GetMarginBoxes().GetCenter(), centerWidth);
                maxWidth = Math.Max(centerWidth, maxWidth);
                if (changed)
                {
                    setWidth.Invoke(pageSetup.GetMarginBoxes().GetCenter(), maxWidth);
                }
            }

            // The corner is widened to the same shared maximum whenever anything changed.
            if (changed && pageSetup.GetMarginBoxes().GetCorner() != null)
            {
                setWidth.Invoke(pageSetup.GetMarginBoxes().GetCorner(), maxWidth);
            }
            return changed;
        }
        return false;
    }
}
