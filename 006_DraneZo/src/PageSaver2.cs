/*
 * Turns each page of a document into ResizableBox content for one target format. Reset sends each
 * box to the IFrameSink target, and SavePagesToBatch collects the boxes into a PageBatch. Both
 * walk the pages through ProcessPage. ProcessPage asks CheckPage whether to stop, skip or render,
 * builds a format-specific GraphicsState4, renders the page and post-processes every box it gets
 * back. Post-processing attaches actions from the page annotations to text or image elements, can
 * merge images, and scales dash arrays. The fields pageCounter, contentIndex, graphicsState and
 * linkAssigned carry state between these steps and between calls, so steps of different passes
 * must not interleave on one instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Text;

/// <summary>
/// Implements the provider and counter interfaces over ResizableBox. The count side is fixed:
/// GetCount always reports 1, whatever the page count, and SetCount discards its argument.
/// </summary>
internal sealed class PageSaver2 : IGenericProvider<ResizableBox>, IBoundedCounter<ResizableBox>, IDisposable
{
    /// <summary>
    /// Source of the pages. ProcessPage, CheckPage and ValidatePageList all read it, and
    /// CreateGraphicsState and the renderer use its coreDocument.
    /// </summary>
    private readonly Document document;

    /// <summary>
    /// SaveFormat picks the branch in CreateGraphicsState. Several branches cast these options to a
    /// format-specific subclass without a check, so the options object must match its SaveFormat.
    /// </summary>
    private readonly UnifiedSaveOptions saveOptions;

    /// <summary>
    /// Makes Dispose run its release step at most once.
    /// </summary>
    private bool disposed;

    /// <summary>
    /// Counts pages that CheckPage has admitted in the current pass, including pages it skipped. It
    /// is reset to 0 at the start of each pass, and page exclusion is tested against its value
    /// after the increment.
    /// </summary>
    private int pageCounter;

    /// <summary>
    /// Running number for emitted boxes, starting at 1. It is incremented once per box, and neither
    /// Reset nor SavePagesToBatch resets it, so a second pass continues the numbering.
    /// </summary>
    private int contentIndex = 1;

    /// <summary>
    /// Holds the state built for the most recently rendered page. ApplyAnnotations reads it to
    /// transform link corners, and Dispose releases it.
    /// </summary>
    private GraphicsState4 graphicsState;

    /// <summary>
    /// Receiver for streamed boxes. Reset throws ArgumentException if it has not been set.
    /// </summary>
    private IFrameSink<ResizableBox> target;

    /// <summary>
    /// Cleared for each annotation. It is set when any text or image element takes an action, which
    /// lets AttachAction skip images and the URI branch skip the fallback path.
    /// </summary>
    private bool linkAssigned;

    internal PageSaver2(Document a, UnifiedSaveOptions b)
    {
        document = a;
        saveOptions = b;
    }

    /// <summary>
    /// Reports pages counted by CheckPage, so skipped pages are included but a page refused with -1
    /// is not.
    /// </summary>
    internal int GetProcessedPageCount()
    {
        return pageCounter;
    }

    internal GraphicsState4 GetGraphicsState()
    {
        return graphicsState;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public IFrameSink<ResizableBox> get_Target()
    {
        return target;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void set_Target(IFrameSink<ResizableBox> value)
    {
        target = value;
    }

    /// <summary>
    /// Fixed at 1 regardless of the document.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public int GetCount()
    {
        return 1;
    }

    /// <summary>
    /// Deliberately ignores the count; the value from GetCount never changes.
    /// </summary>
    public void SetCount(int count)
    {
    }

    /// <summary>
    /// Streams every page to target. It stops early when target.fvin() returns true or ProcessPage
    /// returns false. Any exception, including page-list validation errors, goes to target.fvij
    /// instead of propagating. target.fvip runs in finally, so it is called exactly once per Reset
    /// whether the pass succeeds or fails.
    /// </summary>
    public void Reset()
    {
        IList<int> list = null;
        if (target == null)
            throw new ArgumentException(StringTable5.Lookup(-844198007));
        try
        {
            TraceLog.Write(StringTable5.Lookup(-844750591), (object)this);
            // Reset before the page list is read, so CheckPage numbers pages from 1 again.
            pageCounter = 0;
            int num = 1;
            list = GetSavedPageList();
            // The target is polled before each page, and ProcessPage runs only while it reports no
            // stop. A document with zero pages goes straight to finally.
            while (num <= document.Pages.Count && !target.fvin() && ProcessPage(num, list, null))
            {
                ++num;
            }
        }
        catch (Exception ex)
        {
            target.fvij(ex);
        }
        finally
        {
            target.fvip();
            TraceLog.Write(StringTable5.Lookup(-844750478), (object)this);
        }
    }

    /// <summary>
    /// Same page walk as Reset, but boxes go into a fresh batch and no target is needed. Exceptions
    /// propagate to the caller, and the batch holds whatever was added before a stop signal.
    /// </summary>
    internal DocumentConverter2.PageBatch SavePagesToBatch()
    {
        pageCounter = 0;
        IList<int> savedPages = this.GetSavedPageList();
        DocumentConverter2.PageBatch batch = new DocumentConverter2.PageBatch();
        for (int index = 1; index <= document.Pages.Count; ++index)
        {
            if (!ProcessPage(index, savedPages, batch))
                break;
        }
        return batch;
    }

    /// <summary>
    /// Returns null, meaning all pages, when the options are not IPageSetOptions or carry no
    /// explicit list. Otherwise it returns a validated copy, so validation errors surface here at
    /// the start of a pass.
    /// </summary>
    private IList<int> GetSavedPageList()
    {
        IPageSetOptions pageSetOptions = saveOptions as IPageSetOptions ?? null;
        List<int> listOfSavedPages = pageSetOptions == null || pageSetOptions.ExplicitListOfSavedPages == null ? (List<int>)null : new List<int>((IEnumerable<int>)pageSetOptions.ExplicitListOfSavedPages);
        if (listOfSavedPages != null)
            PageSaver2.ValidatePageList((IList<int>)listOfSavedPages, document);
        return (IList<int>)listOfSavedPages;
    }

    /// <summary>
    /// Returns false to end the whole pass and true to go on to the next page. CheckPage's -1
    /// stops, 0 skips the page but still counts it, and any other value renders it.
    /// </summary>
    private bool ProcessPage(int pageNumber, IList<int> savedPages, DocumentConverter2.PageBatch batch)
    {
        switch (this.CheckPage(savedPages))
        {
            case -1:
                return false;
            case 0:
                return true;
            default:
                // The page is fetched by the loop's pageNumber, while exclusion was decided on
                // pageCounter. Both start at 1 and advance together. For page 3, pageCounter goes
                // from 2 to 3 and IsPageExcluded(3, list) decides.
                Page page = this.document.Pages[pageNumber];
                // A missing page is treated as processed, so the pass continues.
                if (page == null)
                    return true;
                // Runs before rendering, so the rewritten content stream is what gets rendered.
                if (this.saveOptions.ExtractOcrSublayerOnly)
                    ExtractOcrSublayer(page);
                // Must be assigned before Render, which receives it, and before ProcessContent,
                // whose URI link handling reads it back.
                this.graphicsState = this.CreateGraphicsState(page);
                ControlList controls = (ControlList)((IRenderingSettings)new ContentParser()).Render(this.document.coreDocument, page.hidf, this.graphicsState).__n774ece38817f9a1e02702321();
                // The hook receives pageCounter after CheckPage has incremented it, i.e. the
                // 1-based number of the page just rendered.
                if (this.saveOptions.hksm != null)
                    this.saveOptions.hksm.efds(this.pageCounter);
                if (controls.GetChildren() == null)
                    return true;
                // Each box is tagged with its page number and post-processed before it leaves. It
                // is then sent to target with a name formatted from the page number and
                // contentIndex and this instance, or added to the batch when one is given.
                foreach (ResizableBox content in controls.GetChildren())
                {
                    content.SetLevel(pageNumber);
                    this.ProcessContent(page, content);
                    if (batch == null)
                        this.target.__n0e5adb02bc38ca699b6bf8d1(new IntPair(this.contentIndex), content, string.Format((IFormatProvider)CultureInfo.InvariantCulture, StringTable5.Lookup(-844451524), (object)pageNumber, (object)this.contentIndex), (object)this);
                    else
                        batch.Add(content);
                    ++this.contentIndex;
                }
                return true;
        }
    }

    /// <summary>
    /// A null list means all pages and passes. An empty list, any entry below 1 or above the page
    /// count, and any repeated entry each throw PdfException. Example: [2, 5, 2] on a 4-page
    /// document fails on 5 in the range loop, before the duplicate loop ever sees the repeated 2.
    /// </summary>
    internal static void ValidatePageList(IList<int> pages, Document document)
    {
        if (pages == null)
            return;
        if (pages.Count == 0)
            throw new PdfException(StringTable5.Lookup(-844451433));
        foreach (int pageNumber in (IEnumerable<int>)pages)
        {
            if (pageNumber <= 0)
                throw new PdfException(StringTable5.Lookup(-844451243));
            // The count comes from hdpe.ggrg() when hdpe is set, otherwise hdqu().Count when that
            // is non-null, otherwise Pages.Count. It is recomputed for every entry.
            int pageCount = document.hdpe != null ? document.hdpe.ggrg() : (document.hdqu() != null ? document.hdqu().Count : document.Pages.Count);
            if (pageNumber > pageCount)
                throw new PdfException(string.Format((IFormatProvider)CultureInfo.InvariantCulture, StringTable5.Lookup(-844451314), (object)pageNumber, (object)pageCount.ToString()));
        }
        // Compares every ordered pair of positions, so the cost is quadratic. The first repeated
        // value met in list order is the one reported.
        for (int index1 = 0; index1 < pages.Count; ++index1)
        {
            for (int index2 = 0; index2 < pages.Count; ++index2)
            {
                if (index2 != index1 && pages[index1] == pages[index2])
                    throw new PdfException(string.Format((IFormatProvider)CultureInfo.InvariantCulture, StringTable5.Lookup(-844451096), (object)pages[index1].ToString()));
            }
        }
    }

    /// <summary>
    /// Returns -1 to stop, 0 to skip and 1 to render. The first engine call receives the document
    /// and the upcoming page number. When it returns true the pass stops before pageCounter moves.
    /// Otherwise the counter is incremented, and the remaining checks use the new value.
    /// </summary>
    private int CheckPage(IList<int> savedPages)
    {
        int nextPage = this.pageCounter + 1;
        object[] pageArguments = new object[2];
        pageArguments[0] = this.document;
        pageArguments[1] = (object)nextPage;
        if ((bool)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "N53?J`Pfg]", pageArguments))
            return -1;
        int processed = this.pageCounter;
        this.pageCounter = processed + 1;
        // processed holds the value before the increment, so this second engine call runs once per
        // pass, when the fifth page is admitted. If it returns false, the pass stops at that page.
        if (processed == 4)
        {
            object[] documentArguments = new object[1];
            documentArguments[0] = this.document;
            if (!(bool)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "L;:^D`PfgU", documentArguments))
                return -1;
        }
        return IsPageExcluded(this.pageCounter, savedPages) ? 0 : 1;
    }

    /// <summary>
    /// A null list excludes nothing. Otherwise a page is excluded when it is absent from the list;
    /// with [1, 3], page 2 is excluded and CheckPage returns 0 for it.
    /// </summary>
    internal static bool IsPageExcluded(int pageNumber, IList<int> savedPages)
    {
        if (savedPages == null)
            return false;
        return !savedPages.Contains(pageNumber);
    }

    /// <summary>
    /// Scans the page operators for a run shaped like this: a feks operator, then a fekl whose six
    /// components (ebtg, ebti, ebtk, ebtm, ebto, ebtq) are 1, 0, 0, 1, 0, 0, then a fekl whose
    /// components are MediaBox.UpperRightX, 0, 0, MediaBox.UpperRightY, 0, 0, then a Do naming an
    /// image in the page resources. Once such a run is found, invisible text found after a felw
    /// operator is switched to FillText.
    /// </summary>
    private static void ExtractOcrSublayer(Page page)
    {
        IList<Operator> currContentArray = page.Contents.hhrg();
        bool flag = false;
        for (int index = 0; index < currContentArray.Count; ++index)
        {
            if (currContentArray[index].__ne46e31c5267ef20703722685() == FontNames.feks)
            {
                // Each pre-increment consumes the operator it examines inside the same for loop.
                // Reaching the end of the list while matching stops the scan.
                if (++index >= currContentArray.Count)
                    break;
                if (currContentArray[index].__ne46e31c5267ef20703722685() != FontNames.fekl)
                    continue;
                prd concatenateMatrix = (prd)currContentArray[index].__n2ae68a22d5b42505489e5029();
                if (!(PdfUtilities.AreDoublesEqual(concatenateMatrix.ebtg(), 1.0) && PdfUtilities.AreDoublesEqual(concatenateMatrix.ebti(), 0.0) && PdfUtilities.AreDoublesEqual(concatenateMatrix.ebtk(), 0.0) && PdfUtilities.AreDoublesEqual(concatenateMatrix.ebtm(), 1.0) && PdfUtilities.AreDoublesEqual(concatenateMatrix.ebto(), 0.0) && PdfUtilities.AreDoublesEqual(concatenateMatrix.ebtq(), 0.0)))
                    continue;
                if (++index >= currContentArray.Count)
                    break;
                if (currContentArray[index].__ne46e31c5267ef20703722685() != FontNames.fekl)
                    continue;
                prd concatenateMatrix1 = (prd)currContentArray[index].__n2ae68a22d5b42505489e5029();
                if (!(PdfUtilities.AreDoublesEqual(concatenateMatrix1.ebtg(), page.MediaBox.UpperRightX) && PdfUtilities.AreDoublesEqual(concatenateMatrix1.ebti(), 0.0) && PdfUtilities.AreDoublesEqual(concatenateMatrix1.ebtk(), 0.0) && PdfUtilities.AreDoublesEqual(concatenateMatrix1.ebtm(), page.MediaBox.UpperRightY) && PdfUtilities.AreDoublesEqual(concatenateMatrix1.ebto(), 0.0) && PdfUtilities.AreDoublesEqual(concatenateMatrix1.ebtq(), 0.0)))
                    continue;
                if (++index >= currContentArray.Count)
                    break;
                if (currContentArray[index].__ne46e31c5267ef20703722685() != FontNames.femp)
                    continue;
                string name = ((DraneZo.Operators.Do)currContentArray[index]).Name;
                // The flag is raised only when the Do name matches an image in Resources.Images.
                // Once raised, it stays raised for the rest of the scan.
                foreach (XImage image in page.Resources.Images)
                {
                    if (image.Name == name)
                    {
                        flag = true;
                        break;
                    }
                }
            }
            if (flag && currContentArray[index].__ne46e31c5267ef20703722685() == FontNames.felw)
            {
                // Runs index to the end of the list, so the outer loop finishes right after this.
                for (; index < currContentArray.Count; ++index)
                {
                    // Each operator whose argument mode is femj and whose rendering mode is
                    // Invisible becomes FillText, and Delete is called on the page image
                    // collection for each such operator.
                    if (currContentArray[index].__n2ae68a22d5b42505489e5029().GetMode() == FontNames.femj && ((ilu)currContentArray[index].__n2ae68a22d5b42505489e5029()).cdzc() == TextRenderingMode.Invisible)
                    {
                        ((ilu)page.Contents.hhrg()[index].__n2ae68a22d5b42505489e5029()).cdzd(TextRenderingMode.FillText);
                        page.Resources.Images.Delete();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds a state from coreDocument, the page's hidf and a new ControlList, caps two limits at
    /// 10000, then sets format-specific flags on the state and on the renderer. Xml, DocX, PdfXml
    /// and any unlisted format throw PdfException naming the format.
    /// </summary>
    private GraphicsState4 CreateGraphicsState(Page page)
    {
        GraphicsState4 state = PdfObjectFactory.fpyp(this.document.coreDocument, page.hidf, (IBindingSource)new ControlList());
        Dictionaries limits = state.ebvh().__n1374713867e8e3372998cc0d().__n553c0e6e4125b10da179cb23();
        limits.ezmq().eoku(10000);
        limits.ezmp().cerl(10000);
        // The renderer may be null after the as-cast. Most branches check for that, but the
        // Garmenix, Html and TeX branches call it directly, so those formats require ebve() to
        // return an lhc.
        lhc renderer = state.ebve() as lhc;
        switch (this.saveOptions.SaveFormat)
        {
            case SaveFormat.Garmenix:
                state.ebvo(true);
                state.ebwa(true);
                renderer.csrl(state.ebvn());
                renderer.csrn(true);
                state.ebwg(SaveFormat.Garmenix);
                break;
            // Font embedding, transparent-text saving and the default font come from
            // XpsSaveOptions; the cast throws if the options are of another type.
            case SaveFormat.Xps:
                XpsSaveOptions xpsOptions = (XpsSaveOptions)this.saveOptions;
                state.ebvo(xpsOptions.UseEmbeddedTrueTypeFonts);
                state.ebwa(true);
                if (renderer != null)
                {
                    renderer.csrr(true);
                    renderer.csra = xpsOptions.SaveTransparentTexts;
                    renderer.csrl(state.ebvn());
                    renderer.csrx(true);
                    renderer.csrt(true);
                    renderer.csrn(xpsOptions.UseEmbeddedTrueTypeFonts);
                    renderer.cssb(xpsOptions.DefaultFont);
                    break;
                }
                break;
            // PostScript and EPS share one setup, which turns csrr, csra and csrx off where Xps
            // turns them on.
            case SaveFormat.Ps:
            case SaveFormat.Eps:
                state.ebvo(true);
                state.ebwa(true);
                if (renderer != null)
                {
                    renderer.csrr(false);
                    renderer.csra = false;
                    renderer.csrl(state.ebvn());
                    renderer.csrx(false);
                    renderer.csrt(true);
                    renderer.csrn(true);
                    break;
                }
                break;
            // csrv is first set false and later overwritten with RenderTextAsImage, so the option
            // decides its final value.
            case SaveFormat.Html:
                state.ebvo(true);
                state.ebwa(true);
                state.ebvy(true);
                state.ebwg(SaveFormat.Html);
                renderer.csrl(state.ebvn());
                renderer.csrv(false);
                renderer.csrn(true);
                renderer.csrt(true);
                renderer.csrx(true);
                HtmlSaveOptions htmlOptions = (HtmlSaveOptions)this.saveOptions;
                renderer.csra = htmlOptions.SaveTransparentTexts;
                renderer.__n6c9875c44c4fef8937610e2d(htmlOptions.ConvertMarkedContentToLayers);
                renderer.cssb(htmlOptions.DefaultFontName);
                renderer.csrv(htmlOptions.RenderTextAsImage);
                renderer.cssd(false);
                state.ebwi(htmlOptions.SaveFullFont);
                break;
            case SaveFormat.Epub:
                state.ebvo(true);
                state.ebwa(true);
                if (renderer != null)
                {
                    renderer.csrl(true);
                    renderer.csrn(true);
                    renderer.csrx(true);
                    renderer.csrt(true);
                    break;
                }
                break;
            case SaveFormat.MobiXml:
                state.ebvo(true);
                state.ebwa(true);
                if (renderer != null)
                {
                    renderer.csrl(state.ebvn());
                    renderer.csrn(true);
                    renderer.csrx(true);
                    renderer.csrt(true);
                    break;
                }
                break;
            // Type 3 font conversion and font re-saving come from DocSaveOptions.
            case SaveFormat.Doc:
                state.ebvo(true);
                state.ebwa(true);
                state.ebvq(((DraneZo.DocSaveOptions)this.saveOptions).ConvertType3Fonts);
                state.ebvs(((DraneZo.DocSaveOptions)this.saveOptions).ReSaveFonts);
                if (renderer != null)
                {
                    renderer.csrl(state.ebvn());
                    renderer.csrn(true);
                    renderer.csrx(true);
                    renderer.csrt(true);
                    break;
                }
                break;
            case SaveFormat.Pptx:
                state.ebvo(true);
                state.ebwa(true);
                state.ebwg(SaveFormat.Pptx);
                if (renderer != null)
                {
                    renderer.csrl(state.ebvn());
                    renderer.csrn(true);
                    renderer.csrx(true);
                    renderer.csrt(true);
                    break;
                }
                break;
            // Only two renderer flags are changed; the state flags keep whatever fpyp produced.
            case SaveFormat.TeX:
                renderer.csrv(false);
                renderer.csrz(false);
                break;
            case SaveFormat.Svg:
                state.ebvo(true);
                state.ebwa(true);
                if (renderer != null)
                {
                    renderer.csrl(state.ebvn());
                    renderer.csrn(true);
                    renderer.csrx(true);
                    renderer.csrt(true);
                    renderer.csrp(true);
                    break;
                }
                break;
            case SaveFormat.Excel:
                state.ebvo(true);
                state.ebwa(true);
                if (renderer != null)
                {
                    renderer.csrp(true);
                    renderer.csra = false;
                    renderer.csrl(state.ebvn());
                    renderer.csrx(true);
                    renderer.csrn(true);
                    renderer.csrv(false);
                    break;
                }
                break;
            // These formats are listed only so they reach the throwing default.
            case SaveFormat.Xml:
            case SaveFormat.DocX:
            case SaveFormat.PdfXml:
            default:
                throw new PdfException(StringTable5.Lookup(-844451147) + this.saveOptions.SaveFormat.ToString() + StringTable5.Lookup(-844450993));
        }
        return state;
    }

    /// <summary>
    /// Returns a copy shifted by the box's lower-left corner, with its size unchanged. Example: X
    /// 110, Y 220 with LowerLeft (10, 20) gives X 100, Y 200.
    /// </summary>
    private static RectangleF OffsetRectangle(RectangleF rectangle, DraneZo.Rectangle box)
    {
        RectangleF rectangleF = new RectangleF(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
        rectangleF.Offset((float)-box.LowerLeftX, (float)-box.LowerLeftY);
        return rectangleF;
    }

    /// <summary>
    /// Annotations are applied first, so merging and dash scaling operate on elements that already
    /// carry their actions.
    /// </summary>
    private void ProcessContent(Page page, ResizableBox box)
    {
        this.ApplyAnnotations(page, box);
        if (this.saveOptions.TryMergeAdjacentSameBackgroundImages)
            ShapeGroupMerger.MergeAll(box);
        this.ScaleDashArrays(box);
    }

    /// <summary>
    /// A path with a non-empty dash array and a factor ejpn() below 1 has each dash multiplied by
    /// that factor; with dashes [4, 2] and factor 0.5 the result is [2, 1]. Factors of 1 or more
    /// leave dashes unchanged. Non-path containers are walked recursively, but a path handled in
    /// the first branch is not descended into.
    /// </summary>
    private void ScaleDashArrays(Element4 element)
    {
        PathElement path = element as PathElement;
        if (path != null && path.__n58e5c020d12bff3e0e512c0a() != null && (path.__n58e5c020d12bff3e0e512c0a().ejqh() != null && path.__n58e5c020d12bff3e0e512c0a().ejqh().Length != 0) && (double)path.__n58e5c020d12bff3e0e512c0a().ejpn() < 1.0)
        {
            float[] dashes = path.__n58e5c020d12bff3e0e512c0a().ejqh();
            float[] data = new float[dashes.Length];
            for (int index = 0; index < dashes.Length; ++index)
                data[index] = dashes[index] * path.__n58e5c020d12bff3e0e512c0a().ejpn();
            path.__n58e5c020d12bff3e0e512c0a().ejqi(data);
        }
        else
        {
            Container3 container = element as Container3;
            if (container == null)
                return;
            for (int index = 0; index < container.__n64eb089132e564ee1e3fe61e(); ++index)
                this.ScaleDashArrays(container[index]);
        }
    }

    private void ApplyAnnotations(Page page, ResizableBox box)
    {
        // Called before annotations are read, on every call, even when the page has none.
        page.hidv(true);
        // For link annotations only the first matching action or destination case applies. Widget
        // annotations use the mouse-press script if there is one, otherwise all of their
        // JavaScript actions. Other annotation kinds are ignored.
        foreach (Annotation annotation in page.Annotations)
        {
            // Reset per annotation, so one annotation's match cannot suppress another annotation's
            // image or fallback handling.
            this.linkAssigned = false;
            if (annotation is LinkAnnotation)
            {
                LinkAnnotation linkAnnotation = (LinkAnnotation)annotation;
                PdfAction pdfAction = linkAnnotation.Action;
                IAppointment destination = linkAnnotation.Destination;
                if (pdfAction is GoToURIAction)
                {
                    // Only the URI case shifts the annotation rectangle by the CropBox before
                    // matching; the other cases match against the raw rectangle.
                    RectangleF rectangleF = PageSaver2.OffsetRectangle(linkAnnotation.Rect.ToRectF(), page.CropBox);
                    string URI = ((GoToURIAction)pdfAction).URI;
                    if (URI == null)
                        URI = string.Empty;
                    ActionReader action = new ActionReader(RectangleF.Empty, URI);
                    this.AttachAction(rectangleF, box, action);
                    // When no text or image took the link, the two corners are mapped through the
                    // graphics state's matrix. The rectangle is then rebuilt with Min and Abs,
                    // because the mapping can swap corner order, shifted by CropBox again and
                    // added as a separate path that carries the URI.
                    if (!this.linkAssigned)
                    {
                        PointF[] apt = new PointF[2]
                        {
              new PointF(rectangleF.Left, rectangleF.Top),
              new PointF(rectangleF.Right, rectangleF.Bottom)
                        };
                        // The corners in apt are read back right after this call, so the mapped
                        // values must be written into the same array.
                        Geometry2.bhyd(this.graphicsState.ebve().__nbacb9efea5ff1278733866ee().__n61539af336ddbed0f184c026()).cexx(apt);
                        RectangleF linkRectangle = PageSaver2.OffsetRectangle(new RectangleF(Math.Min(apt[0].X, apt[1].X), Math.Min(apt[0].Y, apt[1].Y), Math.Abs(apt[0].X - apt[1].X), Math.Abs(apt[0].Y - apt[1].Y)), page.CropBox);
                        PageSaver2.AddLinkPath(linkRectangle, box, action);
                        continue;
                    }
                    continue;
                }
                if (pdfAction is LaunchAction)
                {
                    RectangleF rectangleF = linkAnnotation.Rect.ToRectF();
                    // A missing file name becomes an empty string, so the action still gets
                    // attached.
                    string str = ((LaunchAction)pdfAction).File ?? string.Empty;
                    ActionReader action = new ActionReader(RectangleF.Empty, str);
                    this.AttachAction(rectangleF, box, action);
                    continue;
                }
                if (pdfAction is JavascriptAction)
                {
                    RectangleF rectangleF = linkAnnotation.Rect.ToRectF();
                    // ConvertScript yields text only for Html output; other formats attach an
                    // empty script.
                    string str = PageSaver2.ConvertScript(((JavascriptAction)pdfAction).Script, this.saveOptions.SaveFormat) ?? string.Empty;
                    ActionReader action = new ActionReader(RectangleF.Empty, str);
                    this.AttachAction(rectangleF, box, action);
                    continue;
                }
                // Covers link annotations that have no action but a direct destination.
                if (pdfAction == null && destination is XYZExplicitDestination)
                {
                    RectangleF rectangleF = linkAnnotation.Rect.ToRectF();
                    this.AttachAction(rectangleF, box, PageSaver2.CreateDestinationAction((XYZExplicitDestination)destination));
                    continue;
                }
                if (pdfAction is GoToAction && ((GoToAction)pdfAction).Destination is XYZExplicitDestination)
                {
                    RectangleF rectangleF = linkAnnotation.Rect.ToRectF();
                    this.AttachAction(rectangleF, box, PageSaver2.CreateDestinationAction((XYZExplicitDestination)((GoToAction)pdfAction).Destination));
                    continue;
                }
                if (pdfAction is GoToAction && ((GoToAction)pdfAction).Destination is FitRExplicitDestination)
                {
                    RectangleF rectangleF = linkAnnotation.Rect.ToRectF();
                    this.AttachAction(rectangleF, box, PageSaver2.CreateDestinationAction((FitRExplicitDestination)((GoToAction)pdfAction).Destination));
                    continue;
                }
                // Named destinations are resolved through a DestinationCollection over page.hide.
                // Only results that are XYZ destinations produce an action; others are dropped.
                if (pdfAction is GoToAction && ((GoToAction)pdfAction).Destination is NamedDestination)
                {
                    DestinationCollection destinations = new DestinationCollection(page.hide);
                    NamedDestination namedDest = (NamedDestination)((GoToAction)pdfAction).Destination;
                    if (destinations.GetExplicitDestination(namedDest.Name, true) is XYZExplicitDestination explicitDestination)
                    {
                        RectangleF rectangleF = linkAnnotation.Rect.ToRectF();
                        this.AttachAction(rectangleF, box, PageSaver2.CreateDestinationAction(explicitDestination));
                    }
                    continue;
                }
                if (pdfAction == null && destination is NamedDestination)
                {
                    DestinationCollection destinations = new DestinationCollection(page.hide);
                    if (destinations.GetExplicitDestination(((NamedDestination)destination).Name, true) is XYZExplicitDestination explicitDestination)
                    {
                        RectangleF rectangleF = linkAnnotation.Rect.ToRectF();
                        this.AttachAction(rectangleF, box, PageSaver2.CreateDestinationAction(explicitDestination));
                    }
                }
            }
            else if (annotation is WidgetAnnotation)
            {
                WidgetAnnotation widgetAnnotation = (WidgetAnnotation)annotation;
                PdfAction onPressMouseBtn = widgetAnnotation.Actions.OnPressMouseBtn;
                if (onPressMouseBtn is JavascriptAction)
                    this.ApplyJavascriptAction((Annotation)widgetAnnotation, (JavascriptAction)onPressMouseBtn, box);
                else if (annotation.Actions != null)
                    this.ApplyJavascriptActions(annotation, box);
            }
        }
    }

    /// <summary>
    /// Actions that are not JavaScript are skipped; each JavaScript one is parsed and attached on
    /// its own.
    /// </summary>
    private void ApplyJavascriptActions(Annotation annotation, ResizableBox box)
    {
        foreach (PdfAction action in annotation.Actions)
        {
            if (action is JavascriptAction javascriptAction)
                this.ApplyJavascriptAction(annotation, javascriptAction, box);
        }
    }

    /// <summary>
    /// The kind found by ParseScript decides the output. Print, Submit and Reset make an action
    /// that stores the parsed script via byko. SelectList makes a LabelShape named from the
    /// annotation's page index. Any other kind attaches nothing.
    /// </summary>
    private void ApplyJavascriptAction(Annotation annotation, JavascriptAction javascriptAction, ResizableBox box)
    {
        RectangleF rectangleF = annotation.Rect.ToRectF();
        ElementKind3 kind;
        string script = PageSaver2.ParseScript(javascriptAction.Script, out kind);
        ActionReader action = (ActionReader)null;
        LabelShape label = (LabelShape)null;
        switch (kind)
        {
            case ElementKind3.Print:
            case ElementKind3.Submit:
            case ElementKind3.Reset:
                action = new ActionReader(RectangleF.Empty, kind);
                action.byko(script);
                break;
            case ElementKind3.SelectList:
                List<string> allowedValues;
                List<string> valueOptions;
                PageSaver2.ParseListOptions(script, out allowedValues, out valueOptions);
                string name = string.Format((IFormatProvider)CultureInfo.InvariantCulture, StringTable5.Lookup(-844450974), (object)annotation.PageIndex);
                label = new LabelShape(PointF.Empty, name, allowedValues, valueOptions, -1);
                break;
        }
        if (action != null)
            this.AttachAction(rectangleF, box, action);
        if (label == null)
            return;
        PageSaver2.AttachLabel(rectangleF, box, label);
    }

    /// <summary>
    /// Splits the script into tokens that alternate value and option, empty tokens dropped. Four
    /// tokens p0 to p3 give values [p0, p2] and formatted options from p1 and p3. An odd count or
    /// fewer than two tokens leaves both lists empty.
    /// </summary>
    private static void ParseListOptions(string script, out List<string> allowedValues, out List<string> valueOptions)
    {
        allowedValues = new List<string>();
        valueOptions = new List<string>();
        string[] strArray = script.Split(new string[1]
        {
      StringTable5.Lookup(-844450945)
        }, StringSplitOptions.RemoveEmptyEntries);
        if (strArray.Length < 2 || strArray.Length % 2 != 0)
            return;
        for (int index = 0; index < strArray.Length; index += 2)
        {
            allowedValues.Add(strArray[index]);
            valueOptions.Add(string.Format((IFormatProvider)CultureInfo.InvariantCulture, StringTable5.Lookup(-844451067), (object)strArray[index + 1]));
        }
    }

    /// <summary>
    /// Text wins. Images are tried only when no text element received the action.
    /// </summary>
    private void AttachAction(RectangleF area, Container3 container, ActionReader action)
    {
        this.AttachActionToText(area, container, action);
        if (this.linkAssigned)
            return;
        this.AttachActionToImages(area, container, action);
    }

    /// <summary>
    /// Walks containers depth-first. Every text element inside the area that has no action yet gets
    /// this one, so a single annotation can mark many text runs; text that already has an action
    /// keeps it.
    /// </summary>
    private void AttachActionToText(RectangleF area, Container3 container, ActionReader action)
    {
        for (int index = 0; index < container.__n64eb089132e564ee1e3fe61e(); ++index)
        {
            Element4 obj = container[index];
            if (obj is Container3)
                this.AttachActionToText(area, (Container3)obj, action);
            if (obj is TextElement text && PageSaver2.IsTextInArea(area, text) && text.cifw() == null)
            {
                text.cifx(action);
                this.linkAssigned = true;
            }
        }
    }

    /// <summary>
    /// When the image's group has a matrix, a copy from ceyp is prepended with a scale of 1/width
    /// and 1/height. A 200 by 100 image gets scales 0.005 and 0.01, and its bounds are mapped
    /// through the result before the intersection test. Only images without metadata receive the
    /// action.
    /// </summary>
    private void AttachActionToImages(RectangleF area, Container3 container, ActionReader action)
    {
        for (int index = 0; index < container.__n64eb089132e564ee1e3fe61e(); ++index)
        {
            Element4 obj = container[index];
            if (obj is Container3)
                this.AttachActionToImages(area, (Container3)obj, action);
            if (obj is ImageElement5 inlineImage)
            {
                GroupElement2 group = inlineImage.ctbk() as GroupElement2;
                TransformMatrix2 transform = null;
                if (group.__n62113db0f464700548065f01() != null)
                {
                    transform = group.__n62113db0f464700548065f01().ceyp();
                    transform.ceyc(new TransformMatrix2(1f / inlineImage.GetSize().Width, 0.0f, 0.0f, 1f / inlineImage.GetSize().Height, 0.0f, 0.0f), MatrixOrder.Prepend);
                }
                if ((transform == null ? inlineImage.GetBounds() : transform.cexz(inlineImage.GetBounds())).IntersectsWith(area) && inlineImage.GetMetadata() == null)
                {
                    inlineImage.SetMetadata(action);
                    this.linkAssigned = true;
                }
            }
        }
    }

    /// <summary>
    /// Works like the text pass, but containers are only descended into, never tested themselves.
    /// Text that already has a label keeps it.
    /// </summary>
    private static void AttachLabel(RectangleF area, Container3 container, LabelShape label)
    {
        for (int index = 0; index < container.__n64eb089132e564ee1e3fe61e(); ++index)
        {
            Element4 obj = container[index];
            if (obj is Container3)
            {
                PageSaver2.AttachLabel(area, (Container3)obj, label);
                continue;
            }
            if (obj is TextElement text && PageSaver2.IsTextInArea(area, text) && text.cify() == null)
                text.cifz(label);
        }
    }

    /// <summary>
    /// The text box spans the element's horizontal bounds and runs from origin.Y minus biir to
    /// origin.Y plus biiq, mapped through the element's matrix when it has one. A match requires an
    /// intersection with the area, then either the area covering the box within 1 unit on every
    /// side or the area's vertical middle falling inside the box with more than 1 unit of
    /// horizontal overlap. Whitespace-only text never matches. Example: area Top 100, Height 20 has
    /// middle 110, so text spanning 105 to 115 qualifies.
    /// </summary>
    private static bool IsTextInArea(RectangleF area, TextElement text)
    {
        RectangleF bounds = text.__nd3f96eb039d48d283482cd0e();
        PointF origin = text.cifq();
        RectangleF textRectangle = RectangleF.FromLTRB(bounds.Left, origin.Y - text.cifh().biir(), bounds.Right, origin.Y + text.cifh().biiq());
        if (text.__n62113db0f464700548065f01() != null)
            textRectangle = text.__n62113db0f464700548065f01().cexz(textRectangle);
        if (!textRectangle.IntersectsWith(area))
            return false;
        bool covers = area.Left < textRectangle.Left + 1f && area.Right > textRectangle.Right - 1f && area.Bottom > textRectangle.Bottom - 1f && area.Top < textRectangle.Top + 1f;
        if (!covers)
        {
            double middle = area.Top + area.Height * 0.5;
            bool crossesMiddle = textRectangle.IntersectsWith(area) && area.Left <= textRectangle.Right - 1f && textRectangle.Left <= area.Right - 1f && textRectangle.Top <= middle && textRectangle.Bottom >= middle;
            if (!crossesMiddle)
                return false;
        }
        return !string.IsNullOrEmpty(text.__n3fa42495cfe84c89006a5741()) && text.__n3fa42495cfe84c89006a5741().Trim() != string.Empty;
    }

    /// <summary>
    /// Adds a rectangle path with the evpk brush that carries a new action built from the area and
    /// the original action's bykr value. The parent is set through ctbl before the path is appended
    /// to the container.
    /// </summary>
    private static void AddLinkPath(RectangleF area, Container3 container, ActionReader action)
    {
        PathElement path = PathElement.buln(area);
        path.__nd8bd08f7696c346549c81b1e(BrushBase3.evpk());
        path.__n7f5b3afa90f4f130284eaccd(new ActionReader(area, action.bykr()));
        path.ctbl(container);
        container.__n0e5adb02bc38ca699b6bf8d1(path);
    }

    /// <summary>
    /// Marks a 10 by 10 area at the destination's Left and Top together with its page number; Left
    /// 72, Top 700 becomes (72, 700, 10, 10).
    /// </summary>
    private static ActionReader CreateDestinationAction(XYZExplicitDestination destination)
    {
        RectangleF area = new RectangleF((float)destination.Left, (float)destination.Top, 10f, 10f);
        return new ActionReader(area, destination.PageNumber);
    }

    private static ActionReader CreateDestinationAction(FitRExplicitDestination destination)
    {
        RectangleF area = new RectangleF((float)destination.Left, (float)destination.Top, 10f, 10f);
        return new ActionReader(area, destination.PageNumber);
    }

    /// <summary>
    /// Any format other than Html returns an empty string without parsing the script.
    /// </summary>
    private static string ConvertScript(string script, SaveFormat format)
    {
        string result = string.Empty;
        if (format == SaveFormat.Html)
        {
            ElementKind3 kind;
            result = PageSaver2.ParseScript(script, out kind);
        }
        return result;
    }

    /// <summary>
    /// The parsers for print, submit, reset and select-list are tried in that order, and the first
    /// non-null result wins and sets kind. Otherwise each line matching either pattern contributes
    /// the text between its first two delimiters, wrapped, and the parts are joined behind a prefix
    /// while kind stays None. Any exception returns an empty string.
    /// </summary>
    private static string ParseScript(string script, out ElementKind3 kind)
    {
        kind = ElementKind3.None;
        string str1;
        try
        {
            string str2;
            if ((str2 = PageSaver2.ParsePrintScript(script, ref kind)) != null)
                return str2;
            string str3;
            if ((str3 = PageSaver2.ParseSubmitScript(script, ref kind)) != null)
                return str3;
            string str4;
            if ((str4 = PageSaver2.ParseResetScript(script, ref kind)) != null)
                return str4;
            string str5;
            if ((str5 = PageSaver2.ParseSelectListScript(script, ref kind)) != null)
                return str5;
            string[] strArray1 = script.Split(new string[1]
            {
        StringTable5.Lookup(-844749501)
            }, StringSplitOptions.RemoveEmptyEntries);
            string pattern1 = StringTable5.Lookup(-844173669);
            string pattern2 = StringTable5.Lookup(-844173467);
            List<string> stringList = new List<string>();
            foreach (string str6 in strArray1)
            {
                string input = str6.Replace(StringTable5.Lookup(-844756260), string.Empty);
                if (RegexManager.FindAllMatches(input, pattern1).Count > 0)
                {
                    // When the closing delimiter is missing, IndexOf returns -1, the Substring
                    // length goes negative and throws, and the catch below turns the whole result
                    // into an empty string.
                    int startIndex = input.IndexOf(StringTable5.Lookup(-844745277)) + 1;
                    string str7 = input.Substring(startIndex, input.IndexOf(StringTable5.Lookup(-844745277), startIndex + 1) - startIndex);
                    stringList.Add(StringTable5.Lookup(-844173502) + str7 + StringTable5.Lookup(-844173474));
                }
                else if (RegexManager.FindAllMatches(input, pattern2).Count > 0)
                {
                    int startIndex = input.IndexOf(StringTable5.Lookup(-844745277)) + 1;
                    string str7 = input.Substring(startIndex, input.IndexOf(StringTable5.Lookup(-844745277), startIndex + 1) - startIndex);
                    stringList.Add(StringTable5.Lookup(-844173502) + str7 + StringTable5.Lookup(-844173474));
                }
            }
            str1 = StringTable5.Lookup(-844173557) + string.Join(StringTable5.Lookup(-844749501), stringList.ToArray());
        }
        catch
        {
            str1 = string.Empty;
        }
        return str1;
    }

    /// <summary>
    /// Sets kind to Print only when ReplaceCommand finds the command; otherwise it returns null so
    /// ParseScript tries the next parser.
    /// </summary>
    private static string ParsePrintScript(string script, ref ElementKind3 kind)
    {
        string str = PageSaver2.ReplaceCommand(script, StringTable5.Lookup(-844451051), StringTable5.Lookup(-844451036));
        if (str != null)
            kind = ElementKind3.Print;
        return str;
    }

    private static string ParseSubmitScript(string script, ref ElementKind3 kind)
    {
        string str = PageSaver2.ReplaceCommand(script, StringTable5.Lookup(-844451009), StringTable5.Lookup(-844450880));
        if (str != null)
            kind = ElementKind3.Submit;
        return str;
    }

    private static string ParseResetScript(string script, ref ElementKind3 kind)
    {
        string str = PageSaver2.ReplaceCommand(script, StringTable5.Lookup(-844450853), StringTable5.Lookup(-844450932));
        if (str != null)
            kind = ElementKind3.Reset;
        return str;
    }

    /// <summary>
    /// Needs the marker and at least two lines, else null. Each name from the first line is
    /// searched from firstLine onward for a line containing both the keyword and the name. Its
    /// right-hand part is recorded when it parses as an int. Once the marker is present the result
    /// is never null, even with no pairs, so ParseScript stops here. kind becomes SelectList only
    /// when at least one pair was found.
    /// </summary>
    private static string ParseSelectListScript(string script, ref ElementKind3 kind)
    {
        string marker = StringTable5.Lookup(-844448586);
        if (!script.Contains(marker))
            return null;
        string[] lines = script.Split(new string[1]
        {
      StringTable5.Lookup(-844749501)
        }, StringSplitOptions.RemoveEmptyEntries);
        if (lines.Length < 2)
            return null;
        string[] names = PageSaver2.ParseNames(lines[0], marker);
        List<string> pairs = new List<string>(names.Length * 2);
        string separator = StringTable5.Lookup(-844448446);
        string keyword = StringTable5.Lookup(-844448420);
        int firstLine = 1;
        int value;
        for (int nameIndex = 0; nameIndex < names.Length; ++nameIndex)
        {
            string name = names[nameIndex];
            for (int lineIndex = firstLine; lineIndex < lines.Length; ++lineIndex)
            {
                string line = lines[lineIndex].Replace(StringTable5.Lookup(-844753817), string.Empty);
                if (line.Contains(keyword) && line.Contains(name))
                {
                    string[] parts = PageSaver2.SplitAt(line, separator);
                    if (parts.Length == 2 && int.TryParse(parts[1], out value))
                    {
                        pairs.Add(name);
                        pairs.Add(parts[1]);
                    }
                    // The next name's search starts two lines past this match, whether or not its
                    // value parsed.
                    firstLine = lineIndex + 2;
                    break;
                }
            }
        }
        if (pairs.Count > 1)
            kind = ElementKind3.SelectList;
        return string.Join(StringTable5.Lookup(-844450945), pairs.ToArray());
    }

    /// <summary>
    /// The left part ends one character before the separator, and the right part starts just after
    /// it. With the separator at index 5, the left part is characters 0 to 3. int.TryParse later
    /// accepts leading spaces on the right part.
    /// </summary>
    private static string[] SplitAt(string text, string separator)
    {
        int length = text.IndexOf(separator);
        return new string[2]
        {
      text.Substring(0, length - 1),
      text.Substring(length + separator.Length)
        };
    }

    /// <summary>
    /// Takes the text after the marker and splits it. The first entry loses one substring and the
    /// last loses another. Later entries lose two leading characters when they start with a given
    /// prefix and are longer than two. An empty split returns null.
    /// </summary>
    private static string[] ParseNames(string text, string marker)
    {
        int startIndex = text.IndexOf(marker) + marker.Length;
        string[] array = text.Substring(startIndex).Split(new string[1]
        {
      StringTable5.Lookup(-844448415)
        }, StringSplitOptions.RemoveEmptyEntries);
        if (array.Length == 0)
            return (string[])null;
        string str1 = array[0];
        string str2 = str1.Replace(StringTable5.Lookup(-844448408), string.Empty);
        array[0] = str2;
        string str3 = array[array.Length - 1];
        string str4 = str3.Replace(StringTable5.Lookup(-844948066), string.Empty);
        array[array.Length - 1] = str4;
        for (int index = 1; index < array.Length; ++index)
        {
            if (array[index].StartsWith(StringTable5.Lookup(-844448385)) && array[index].Length > 2)
                array[index] = array[index].Substring(2);
        }
        return array;
    }

    /// <summary>
    /// A substring is removed from the script before the search. The result is the shared prefix
    /// plus the replacement, or null when the command is absent.
    /// </summary>
    private static string ReplaceCommand(string script, string command, string replacement)
    {
        string input = script.Replace(StringTable5.Lookup(-844756260), string.Empty);
        string str = command;
        return input.Contains(str) ? StringTable5.Lookup(-844173557) + replacement : (string)null;
    }

    /// <summary>
    /// Only the first call acts. It releases the last page's graphics state through ebwe when its
    /// ebvn() reports true.
    /// </summary>
    public void Dispose()
    {
        if (this.disposed)
            return;
        this.disposed = true;
        if (this.graphicsState != null && this.graphicsState.ebvn())
            this.graphicsState.ebwe();
    }
}
