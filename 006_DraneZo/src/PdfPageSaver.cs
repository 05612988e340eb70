internal sealed partial class PdfPageSaver : IGenericStore<SizedItem>, IBufferPool<SizedItem>, System.IDisposable
{
    private readonly DraneZo.Document document;
    private readonly DraneZo.UnifiedSaveOptions saveOptions;

    private bool disposed;

    private int pageIndex;

    private PageRenderer2 pageRenderer;

    /// <summary>
    /// Receives the items rendered in Refresh, through Write, and gets closed when Refresh ends;
    /// Refresh throws if it is still null.
    /// </summary>
    private BoundedCache<SizedItem> listener;

    /// <summary>
    /// Shared flag between ApplyAnnotations, AssignLink and AssignLinkToText: it is reset for each
    /// annotation and set once a text block takes that annotation's link key. Callers read it
    /// afterwards to decide whether a fallback region or path is still needed.
    /// </summary>
    private bool linkAssigned;

    /// <summary>
    /// Running item number, starting at 1 and never reset between pages or calls, so items keep
    /// distinct AnnotationId values and names across the whole document within one instance.
    /// </summary>
    private int itemCounter = 1;

    internal PdfPageSaver(DraneZo.Document document, DraneZo.UnifiedSaveOptions saveOptions)
    {
        this.document = document;
        this.saveOptions = saveOptions;
    }

    /// <summary>
    /// After CheckPage has run, this equals the page number last considered, because CheckPage
    /// advances pageIndex once per page in step with the loop counter.
    /// </summary>
    internal int GetCurrentPage()
    {
        return pageIndex;
    }

    /// <summary>
    /// Returns the renderer of the page rendered most recently, or null before any page has been
    /// rendered, because SavePage replaces it for each page.
    /// </summary>
    internal PageRenderer2 GetSaveContext()
    {
        return pageRenderer;
    }

    public BoundedCache<SizedItem> GetListener()
    {
        return listener;
    }

    public void SetListener(BoundedCache<SizedItem> value)
    {
        listener = value;
    }

    public int Order()
    {
        return 1;
    }

    public void OnPageSaved(int page)
    {
    }

    /// <summary>
    /// Streams every selected page's rendered items to the listener set through SetListener. Errors
    /// are handed to the listener instead of propagating, and the listener is always closed at the
    /// end.
    /// </summary>
    public void Refresh()
    {
        if (listener == null)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581200409));
        }
        try
        {
            System.Collections.Generic.IList<int> list;
            TraceLog.WriteEntry(StringDecoder2.GetString(1580695570), this);
            // Resetting the counter lets the same instance run again, since CheckPage and
            // IsPageExcluded rely on pageIndex starting from zero.
            pageIndex = 0;
            list = GetSavedPageList();
            // Page numbers are 1-based. The loop ends early when SavePage returns false, which
            // happens once CheckPage signals a stop.
            for (int i = 1; i <= document.Pages.Count; i++)
            {
                if (listener.CanWrite() || !SavePage(i, list, null))
                {
                    break;
                }
            }
        }
        catch (System.Exception ex)
        {
            // Any exception, including a PdfException thrown by ValidatePageList for a bad page
            // list, ends up here rather than reaching the caller.
            listener.OnError(ex);
        }
        finally
        {
            // Runs on success, on error and on early stop alike, so the listener is closed exactly
            // once per Refresh call.
            listener.Close();
            TraceLog.WriteEntry(StringDecoder2.GetString(1580695555), this);
        }
    }

    /// <summary>
    /// Batch variant of Refresh: it renders the same pages but collects the items into a PageBatch
    /// instead of writing them to the listener. Unlike Refresh, it lets exceptions propagate to the
    /// caller.
    /// </summary>
    internal PdfConversionHelper.PageBatch SavePages()
    {
        pageIndex = 0;
        System.Collections.Generic.IList<int> list = GetSavedPageList();
        PdfConversionHelper.PageBatch batch = new PdfConversionHelper.PageBatch();
        // The loop has no body: SavePage does all the work and its false result ends the loop
        // through the condition.
        for (int i = 1; i <= document.Pages.Count && SavePage(i, list, batch); i++)
        {
        }
        return batch;
    }

    /// <summary>
    /// Returns null when the options carry no explicit page list, which later means every page is
    /// saved. Otherwise it returns a validated copy of the list.
    /// </summary>
    private System.Collections.Generic.IList<int> GetSavedPageList()
    {
        DraneZo.IPageSetOptions pageSetOptions = saveOptions as DraneZo.IPageSetOptions;
        System.Collections.Generic.List<int> list = null;
        if (pageSetOptions != null && pageSetOptions.ExplicitListOfSavedPages != null)
        {
            // Copying keeps the list used during saving separate from the options object.
            list = new System.Collections.Generic.List<int>(pageSetOptions.ExplicitListOfSavedPages);
        }
        ValidatePageList(list, document);
        return list;
    }

    /// <summary>
    /// Renders one page and routes its top-level items either to the listener (when batch is null)
    /// or to the batch. It returns false only when CheckPage asks to stop everything; skipped or
    /// empty pages return true so the caller continues.
    /// </summary>
    private bool SavePage(int pageNumber, System.Collections.Generic.IList<int> pageList, PdfConversionHelper.PageBatch batch)
    {
        // CheckPage must run for every page, even excluded ones, because it is what advances
        // pageIndex.
        int state = CheckPage(pageList);
        if (state == -1)
        {
            return false;
        }
        if (state == 0)
        {
            return true;
        }
        // A null page is skipped without rendering; pageIndex has already advanced for it.
        DraneZo.Page page = document.Pages[pageNumber];
        if (page == null)
        {
            return true;
        }
        if (saveOptions.ExtractOcrSublayerOnly)
        {
            RevealOcrText(page);
        }
        // The renderer is kept in the field because ApplyAnnotations later reads its canvas
        // transform for URI links, and Dispose may substitute fonts on it.
        pageRenderer = CreateRenderer(page);
        EntryCollection10 entries = (EntryCollection10)((IPageRenderer3)new DefaultRenderSettings()).Render(document.rawDocument, page.rawPage, pageRenderer).Device();
        if (saveOptions.progressHandler != null)
        {
            saveOptions.progressHandler.ReportPage(pageIndex);
        }
        // A page that renders no entries contributes nothing but does not stop the run.
        if (entries.GetEntries() == null)
        {
            return true;
        }
        foreach (SizedItem item in entries.GetEntries())
        {
            // Each item records its source page number, so items from different pages can be told
            // apart later.
            item.SetPriority(pageNumber);
            PostProcess(page, item);
            if (batch == null)
            {
                // In listener mode each item gets an id from itemCounter and a name formatted from
                // the page number and the same counter value.
                listener.Write(new AnnotationId(itemCounter), item, string.Format(StringDecoder2.GetString(1580956151), pageNumber, itemCounter), this);
            }
            else
            {
                batch.Add(item);
            }
            itemCounter++;
        }
        return true;
    }

    /// <summary>
    /// Checks an explicit page list before any page is saved. A null list means "all pages" and
    /// passes; an empty list, a number of zero or less, a number above the page count, or a
    /// repeated number throws a PdfException. For example, with four pages, [2, 5] fails on 5 and
    /// [2, 3, 2] fails on the repeated 2.
    /// </summary>
    internal static void ValidatePageList(System.Collections.Generic.IList<int> list, DraneZo.Document document)
    {
        if (list == null)
        {
            return;
        }
        if (list.Count == 0)
        {
            throw new DraneZo.PdfException(StringDecoder2.GetString(1580955714));
        }
        int num = 0;
        foreach (int item in list)
        {
            if (item <= 0)
            {
                throw new DraneZo.PdfException(StringDecoder2.GetString(1580955676));
            }
            num = item;
            // The page count comes from pageCountSource when it is present, then from the loaded
            // pages list, and only then from Pages.Count. It is recomputed for every list entry.
            int num2 = ((document.pageCountSource != null) ? document.pageCountSource.GetPageCount() : ((document.GetLoadedPages() == null) ? document.Pages.Count : document.GetLoadedPages().Count));
            if (num > num2)
            {
                throw new DraneZo.PdfException(string.Format(StringDecoder2.GetString(1580955845), num, num2.ToString()));
            }
        }
        // Pairwise comparison is O(n²), which is acceptable for the short lists this receives. Any
        // two equal entries at different positions trigger the exception.
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = 0; j < list.Count; j++)
            {
                if (j != i && list[i] == list[j])
                {
                    throw new DraneZo.PdfException(string.Format(StringDecoder2.GetString(1580955811), list[i].ToString()));
                }
            }
        }
    }

    /// <summary>
    /// Returns -1 to stop the whole run, 0 to skip the current page or 1 to render it. It advances
    /// pageIndex by one on every call except when the first dispatcher check stops the run.
    /// </summary>
    private int CheckPage(System.Collections.Generic.IList<int> pageList)
    {
        int num = pageIndex + 1;
        // The dispatcher is consulted with the document and the page number about to be handled,
        // before pageIndex changes.
        if ((bool)ResourceLoader7.GetDispatcher().Invoke(ResourceLoader7.GetToken(), ".qi[5Ci+&t", new object[] { document, num }))
        {
            return -1;
        }
        // The post-increment keeps the old value in num2, so the next check fires only on the call
        // where pageIndex goes from 4 to 5, that is on the fifth page considered.
        int num2 = pageIndex++;
        if (num2 == 4 && !(bool)ResourceLoader7.GetDispatcher().Invoke(ResourceLoader7.GetToken(), "?>+(hCi+''", new object[] { document }))
        {
            return -1;
        }
        // Uses the already incremented pageIndex, which matches the 1-based page number the caller
        // is on.
        if (IsPageExcluded(pageIndex, pageList))
        {
            return 0;
        }
        return 1;
    }

    /// <summary>
    /// With no list nothing is excluded; with a list, a page is excluded unless it appears in it.
    /// For example, with [1, 3], page 2 is excluded and pages 1 and 3 are kept.
    /// </summary>
    internal static bool IsPageExcluded(int page, System.Collections.Generic.IList<int> pageList)
    {
        System.Collections.Generic.IList<int> list = pageList;
        if (list == null)
        {
            return false;
        }
        return !list.Contains(page);
    }

    /// <summary>
    /// Scans the page's operator list for a fixed sequence: a leading operator, a unit concat
    /// matrix, a concat matrix scaled to the media box width and height, then an image draw whose
    /// name matches an image in the page resources. After that sequence, it switches invisible text
    /// rendering modes to fill and deletes the page images.
    /// </summary>
    private static void RevealOcrText(DraneZo.Page page)
    {
        int num = 0;
        System.Collections.Generic.List<DraneZo.Operator> list = page.Contents.GetOperatorList();
        bool flag = false;
        for (; num < list.Count; num++)
        {
            // Each matched step advances num before checking the next operator, so a partial match
            // resumes scanning from the operator that broke it.
            if (list[num].GetOperatorName() == StringResources.StringResource24)
            {
                num++;
                if (list[num].GetOperatorName() != StringResources.ConcatMatrixName)
                {
                    continue;
                }
                ConcatMatrixCommand matrix = (ConcatMatrixCommand)list[num].GetCommand();
                // The first matrix must be the identity [1 0 0 1 0 0], compared with an epsilon
                // tolerance.
                if (!(CommonHelpers.IsWithinEpsilon(matrix.GetA(), 1.0) && CommonHelpers.IsWithinEpsilon(matrix.GetB(), 0.0) && CommonHelpers.IsWithinEpsilon(matrix.GetC(), 0.0) && CommonHelpers.IsWithinEpsilon(matrix.GetD(), 1.0) && CommonHelpers.IsWithinEpsilon(matrix.GetE(), 0.0) && CommonHelpers.IsWithinEpsilon(matrix.GetF(), 0.0)))
                {
                    continue;
                }
                num++;
                if (list[num].GetOperatorName() != StringResources.ConcatMatrixName)
                {
                    continue;
                }
                matrix = (ConcatMatrixCommand)list[num].GetCommand();
                // The second matrix must scale by exactly the media box URX and URY with no shear
                // or offset. For a 612 by 792 media box, that is [612 0 0 792 0 0].
                if (!(CommonHelpers.IsWithinEpsilon(matrix.GetA(), page.MediaBox.URX) && CommonHelpers.IsWithinEpsilon(matrix.GetB(), 0.0) && CommonHelpers.IsWithinEpsilon(matrix.GetC(), 0.0) && CommonHelpers.IsWithinEpsilon(matrix.GetD(), page.MediaBox.URY) && CommonHelpers.IsWithinEpsilon(matrix.GetE(), 0.0) && CommonHelpers.IsWithinEpsilon(matrix.GetF(), 0.0)))
                {
                    continue;
                }
                num++;
                // The operator after both matrices is cast to the Do operator type to read the
                // name of the drawn object.
                if (list[num].GetOperatorName() != StringResources.StringResource73)
                {
                    continue;
                }
                string name = ((DraneZo.Operators.Do)list[num]).Name;
                // The image name must match one in the page resources. Once found, flag stays true
                // for the rest of the scan.
                foreach (DraneZo.XImage image in page.Resources.Images)
                {
                    if (!(image.Name != name))
                    {
                        flag = true;
                        break;
                    }
                }
            }
            // This only takes effect once the image pattern has been seen. It then walks the
            // remaining operators to the end of the list.
            if (flag && list[num].GetOperatorName() == StringResources.StringResource54)
            {
                for (; num < list.Count; num++)
                {
                    // Every text rendering state set to Invisible becomes FillText, and the page
                    // image collection is deleted each time one is found.
                    if (list[num].GetCommand().GetName() == StringResources.StringResource67 && ((TextRenderingState)list[num].GetCommand()).GetRenderingMode() == DraneZo.Text.TextRenderingMode.Invisible)
                    {
                        ((TextRenderingState)page.Contents.GetOperatorList()[num].GetCommand()).SetRenderingMode(DraneZo.Text.TextRenderingMode.FillText);
                        page.Resources.Images.Delete();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds the page renderer and tunes its output flags for the target SaveFormat. Formats with
    /// no branch, including Xml, DocX and PdfXml, throw a PdfException that names the format.
    /// </summary>
    private PageRenderer2 CreateRenderer(DraneZo.Page page)
    {
        PageRenderer2 renderer = PdfObjectFactory.CreateDocumentWithPages(document.rawDocument, page.rawPage, new EntryCollection10());
        ResourceRegistry registry = renderer.GetContent().GetContext().GetRegistry();
        // Both TrueType font registries are given a bound of 10000 before rendering begins.
        registry.GetSavedNewTtfFonts().SetCapacity(10000);
        registry.GetNewTtfFonts().SetLimit(10000);
        PdfGraphicsRenderer graphics = renderer.GetCanvas() as PdfGraphicsRenderer;
        // Most branches mark and clip the renderer, then copy the marked state into the graphics
        // output-suppression flag. The branches differ mainly in text bounds, image skipping, clip
        // paths and invisible-text handling.
        switch (saveOptions.SaveFormat)
        {
        case DraneZo.SaveFormat.Garmenix:
            renderer.SetMarked(true);
            renderer.SetClipped(true);
            graphics.SetSuppressOutput(renderer.IsMarked());
            graphics.SetInTextObject(true);
            renderer.SetOutputFormat(DraneZo.SaveFormat.Garmenix);
            break;
        case DraneZo.SaveFormat.Xps:
        {
            // For Xps, the options object must actually be XpsSaveOptions; otherwise this cast
            // throws InvalidCastException.
            DraneZo.XpsSaveOptions xpsSaveOptions = (DraneZo.XpsSaveOptions)saveOptions;
            // Here the marked state follows UseEmbeddedTrueTypeFonts instead of always being true,
            // so output suppression and the in-text-object flag follow that option too.
            renderer.SetMarked(xpsSaveOptions.UseEmbeddedTrueTypeFonts);
            renderer.SetClipped(true);
            if (graphics != null)
            {
                graphics.SetEmitClipPaths(true);
                graphics.renderInvisibleText = xpsSaveOptions.SaveTransparentTexts;
                graphics.SetSuppressOutput(renderer.IsMarked());
                graphics.SetEmitTextBounds(true);
                graphics.SetSkipImages(true);
                graphics.SetInTextObject(xpsSaveOptions.UseEmbeddedTrueTypeFonts);
                graphics.SetCurrentFontName(xpsSaveOptions.DefaultFont);
            }
            break;
        }
        case DraneZo.SaveFormat.Svg:
            renderer.SetMarked(true);
            renderer.SetClipped(true);
            if (graphics != null)
            {
                graphics.SetSuppressOutput(renderer.IsMarked());
                graphics.SetInTextObject(true);
                graphics.SetEmitTextBounds(true);
                graphics.SetSkipImages(true);
                graphics.SetEmitTextSegments(true);
            }
            break;
        case DraneZo.SaveFormat.Ps:
        case DraneZo.SaveFormat.Eps:
            renderer.SetMarked(true);
            renderer.SetClipped(true);
            if (graphics != null)
            {
                graphics.SetEmitClipPaths(false);
                graphics.renderInvisibleText = false;
                graphics.SetSuppressOutput(renderer.IsMarked());
                graphics.SetEmitTextBounds(false);
                graphics.SetSkipImages(true);
                graphics.SetInTextObject(true);
            }
            break;
        case DraneZo.SaveFormat.Html:
        {
            renderer.SetMarked(true);
            renderer.SetClipped(true);
            renderer.SetCompressed(true);
            renderer.SetOutputFormat(DraneZo.SaveFormat.Html);
            graphics.SetSuppressOutput(renderer.IsMarked());
            graphics.SetForceTextPaths(false);
            graphics.SetInTextObject(true);
            graphics.SetSkipImages(true);
            graphics.SetEmitTextBounds(true);
            // Html reads several flags from HtmlSaveOptions. SetForceTextPaths is first set to
            // false and then overwritten with RenderTextAsImage, so the option value is what
            // remains.
            DraneZo.HtmlSaveOptions htmlSaveOptions = (DraneZo.HtmlSaveOptions)saveOptions;
            graphics.renderInvisibleText = htmlSaveOptions.SaveTransparentTexts;
            graphics.IsBusy(htmlSaveOptions.ConvertMarkedContentToLayers);
            graphics.SetCurrentFontName(htmlSaveOptions.DefaultFontName);
            graphics.SetForceTextPaths(htmlSaveOptions.RenderTextAsImage);
            graphics.SetConvertTextToPaths(false);
            renderer.SetFlattened(htmlSaveOptions.SaveFullFont);
            break;
        }
        case DraneZo.SaveFormat.Epub:
            renderer.SetMarked(true);
            renderer.SetClipped(true);
            if (graphics != null)
            {
                graphics.SetSuppressOutput(true);
                graphics.SetInTextObject(true);
                graphics.SetEmitTextBounds(true);
                graphics.SetSkipImages(true);
            }
            break;
        case DraneZo.SaveFormat.MobiXml:
            renderer.SetMarked(true);
            renderer.SetClipped(true);
            if (graphics != null)
            {
                graphics.SetSuppressOutput(renderer.IsMarked());
                graphics.SetInTextObject(true);
                graphics.SetEmitTextBounds(true);
                graphics.SetSkipImages(true);
            }
            break;
        case DraneZo.SaveFormat.Doc:
            renderer.SetMarked(true);
            renderer.SetClipped(true);
            // Doc maps ConvertType3Fonts onto interpolation and ReSaveFonts onto font embedding.
            // It requires the options to be DocSaveOptions.
            renderer.SetInterpolate(((DraneZo.DocSaveOptions)saveOptions).ConvertType3Fonts);
            renderer.SetEmbedFonts(((DraneZo.DocSaveOptions)saveOptions).ReSaveFonts);
            if (graphics != null)
            {
                graphics.SetSuppressOutput(renderer.IsMarked());
                graphics.SetInTextObject(true);
                graphics.SetEmitTextBounds(true);
                graphics.SetSkipImages(true);
            }
            break;
        case DraneZo.SaveFormat.Pptx:
            renderer.SetMarked(true);
            renderer.SetClipped(true);
            renderer.SetOutputFormat(DraneZo.SaveFormat.Pptx);
            if (graphics != null)
            {
                graphics.SetSuppressOutput(renderer.IsMarked());
                graphics.SetInTextObject(true);
                graphics.SetEmitTextBounds(true);
                graphics.SetSkipImages(true);
            }
            break;
        // TeX leaves the renderer unmarked and unclipped and only disables forced text paths and
        // native images.
        case DraneZo.SaveFormat.TeX:
            graphics.SetForceTextPaths(false);
            graphics.SetUseNativeImages(false);
            break;
        case DraneZo.SaveFormat.Excel:
            renderer.SetMarked(true);
            renderer.SetClipped(true);
            if (graphics != null)
            {
                graphics.SetEmitTextSegments(true);
                graphics.renderInvisibleText = false;
                graphics.SetSuppressOutput(renderer.IsMarked());
                graphics.SetEmitTextBounds(true);
                graphics.SetInTextObject(true);
                graphics.SetForceTextPaths(false);
            }
            break;
        case DraneZo.SaveFormat.Xml:
        case DraneZo.SaveFormat.DocX:
        case DraneZo.SaveFormat.PdfXml:
        default:
        {
            string message = StringDecoder2.GetString(1580956540);
            DraneZo.SaveFormat saveFormat = saveOptions.SaveFormat;
            throw new DraneZo.PdfException(message + saveFormat.ToString() + StringDecoder2.GetString(1580956426));
        }
        }
        return renderer;
    }

    /// <summary>
    /// Translates a rectangle so that the box's lower-left corner becomes the origin. For example,
    /// a rectangle at (100, 200) with a box whose LLX is 10 and LLY is 20 moves to (90, 180),
    /// keeping its size.
    /// </summary>
    private static System.Drawing.RectangleF OffsetRect(System.Drawing.RectangleF rect, DraneZo.Rectangle box)
    {
        System.Drawing.RectangleF result = new System.Drawing.RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
        result.Offset(-(float)box.LLX, -(float)box.LLY);
        return result;
    }

    /// <summary>
    /// Runs after rendering, once per top-level item. Links and forms are attached first,
    /// transforms are applied only when merging of same-background images is requested, and dash
    /// scaling always runs last.
    /// </summary>
    private void PostProcess(DraneZo.Page page, SizedItem item)
    {
        ApplyAnnotations(page, item);
        if (saveOptions.TryMergeAdjacentSameBackgroundImages)
        {
            GeometryHelper3.ApplyTransforms(item);
        }
        ScaleDashPatterns(item);
    }

    /// <summary>
    /// For a stroked path thinner than one unit, multiplies each dash entry by the line width so
    /// the pattern shrinks with the line. For example, width 0.5 and pattern [4, 2] become [2, 1].
    /// Other nodes are searched recursively through composites.
    /// </summary>
    private void ScaleDashPatterns(Node5 node)
    {
        if (node is GraphicsPath2 path && path.GetStroke() != null && path.GetStroke().GetDashPattern() != null && path.GetStroke().GetDashPattern().Length != 0 && path.GetStroke().GetLineWidth() < 1f)
        {
            float[] array = path.GetStroke().GetDashPattern();
            float[] array2 = new float[array.Length];
            for (int i = 0; i < array.Length; i++)
            {
                array2[i] = array[i] * path.GetStroke().GetLineWidth();
            }
            path.GetStroke().SetDashPattern(array2);
        }
        else
        {
            // Leaf nodes that are neither qualifying paths nor composites end the recursion.
            if (!(node is CompositeNode4 composite))
            {
                return;
            }
            for (int j = 0; j < composite.GetChildCount(); j++)
            {
                ScaleDashPatterns(composite[j]);
            }
        }
    }

    /// <summary>
    /// Converts the page's link and widget annotations into link keys or form labels on the text
    /// blocks inside the item. Link handling branches on the action type, or on the destination
    /// when there is no action. Only XYZ and FitR explicit destinations, including named ones that
    /// resolve to XYZ, produce page links.
    /// </summary>
    private void ApplyAnnotations(DraneZo.Page page, SizedItem item)
    {
        DraneZo.Annotations.PdfAction action = default(DraneZo.Annotations.PdfAction);
        ElementKey key = default(ElementKey);
        DraneZo.Annotations.LinkAnnotation linkAnnotation = default(DraneZo.Annotations.LinkAnnotation);
        DraneZo.Annotations.Annotation annotation = default(DraneZo.Annotations.Annotation);
        System.Drawing.RectangleF rectangleF = default(System.Drawing.RectangleF);
        DraneZo.Annotations.IAppointment iAppointment = default(DraneZo.Annotations.IAppointment);
        // Annotations are loaded before enumeration, so page.Annotations is populated.
        page.LoadAnnotations(true);
        foreach (DraneZo.Annotations.Annotation current in page.Annotations)
        {
            // The flag is cleared here so that one annotation's success does not suppress
            // another's fallback.
            linkAssigned = false;
            annotation = current;
            if (annotation is DraneZo.Annotations.LinkAnnotation)
            {
                linkAnnotation = (DraneZo.Annotations.LinkAnnotation)annotation;
                action = linkAnnotation.Action;
                iAppointment = linkAnnotation.Destination;
                if (action is DraneZo.Annotations.GoToURIAction)
                {
                    rectangleF = linkAnnotation.Rect.ToRectangleF();
                    // URI link rectangles are shifted by the crop box origin. The Launch,
                    // JavaScript and destination branches below use the raw annotation rectangle.
                    rectangleF = OffsetRect(rectangleF, page.CropBox);
                    string text = ((DraneZo.Annotations.GoToURIAction)action).URI;
                    if (text == null)
                    {
                        text = string.Empty;
                    }
                    // A null URI becomes an empty string, so the key always carries a non-null
                    // text.
                    key = new ElementKey(System.Drawing.RectangleF.Empty, text);
                    AssignLink(rectangleF, item, key);
                    // If neither text nor region took the link, a visible rectangle path is added
                    // instead. The rectangle is mapped through the current canvas transform and
                    // then offset by the crop box once more.
                    if (!linkAssigned)
                    {
                        System.Drawing.PointF[] array = new System.Drawing.PointF[2]
                        {
                            new System.Drawing.PointF(rectangleF.Left, rectangleF.Top),
                            new System.Drawing.PointF(rectangleF.Right, rectangleF.Bottom)
                        };
                        GraphicsConverter.ToBounds(pageRenderer.GetCanvas().GetGraphicsState().GetTransform())
                            .TransformPoints(array);
                        // Min and Abs rebuild a positive-size rectangle, because the transform may
                        // flip the corner order. For example, corners (10, 50) and (30, 20) give x
                        // 10, y 20, width 20, height 30.
                        rectangleF = OffsetRect(new System.Drawing.RectangleF(System.Math.Min(array[0].X, array[1].X), System.Math.Min(array[0].Y, array[1].Y), System.Math.Abs(array[0].X - array[1].X), System.Math.Abs(array[0].Y - array[1].Y)), page.CropBox);
                        AddLinkPath(rectangleF, item, key);
                    }
                    // The continue keeps a URI link from also falling through into the Launch and
                    // destination checks below.
                    continue;
                }
                if (action is DraneZo.Annotations.LaunchAction)
                {
                    System.Drawing.RectangleF rect = linkAnnotation.Rect.ToRectangleF();
                    string text2 = ((DraneZo.Annotations.LaunchAction)action).File ?? string.Empty;
                    key = new ElementKey(System.Drawing.RectangleF.Empty, text2);
                    // A missing launch file becomes an empty string before the key is built.
                    AssignLink(rect, item, key);
                }
                // This is a separate if rather than an else-if, so the destination chain below is
                // evaluated for Launch actions too. Their non-null, non-GoTo action makes every
                // branch there fail.
                if (action is DraneZo.Annotations.JavascriptAction)
                {
                    System.Drawing.RectangleF rect2 = linkAnnotation.Rect.ToRectangleF();
                    // ConvertScript returns text only for Html output; every other format links
                    // with an empty string.
                    string text3 = ConvertScript(((DraneZo.Annotations.JavascriptAction)action).Script, saveOptions.SaveFormat) ?? string.Empty;
                    key = new ElementKey(System.Drawing.RectangleF.Empty, text3);
                    AssignLink(rect2, item, key);
                }
                else if (action == null && iAppointment is DraneZo.Annotations.XYZExplicitDestination)
                {
                    System.Drawing.RectangleF rect3 = linkAnnotation.Rect.ToRectangleF();
                    key = CreateDestinationKey((DraneZo.Annotations.XYZExplicitDestination)iAppointment);
                    AssignLink(rect3, item, key);
                }
                else if (action is DraneZo.Annotations.GoToAction && ((DraneZo.Annotations.GoToAction)action).Destination is DraneZo.Annotations.XYZExplicitDestination)
                {
                    System.Drawing.RectangleF rect4 = linkAnnotation.Rect.ToRectangleF();
                    key = CreateDestinationKey((DraneZo.Annotations.XYZExplicitDestination)((DraneZo.Annotations.GoToAction)action).Destination);
                    AssignLink(rect4, item, key);
                }
                else if (action is DraneZo.Annotations.GoToAction && ((DraneZo.Annotations.GoToAction)action).Destination is DraneZo.Annotations.FitRExplicitDestination)
                {
                    System.Drawing.RectangleF rect5 = linkAnnotation.Rect.ToRectangleF();
                    key = CreateDestinationKey((DraneZo.Annotations.FitRExplicitDestination)((DraneZo.Annotations.GoToAction)action).Destination);
                    AssignLink(rect5, item, key);
                }
                else if (action is DraneZo.Annotations.GoToAction && ((DraneZo.Annotations.GoToAction)action).Destination is DraneZo.Annotations.NamedDestination)
                {
                    // Named destinations are resolved against the owning document. Names that
                    // resolve to anything other than an XYZ destination are silently ignored.
                    DraneZo.DestinationCollection destinationCollection = new DraneZo.DestinationCollection(page.ownerDocument);
                    DraneZo.Annotations.NamedDestination namedDestination = (DraneZo.Annotations.NamedDestination)((DraneZo.Annotations.GoToAction)action).Destination;
                    DraneZo.Annotations.ExplicitDestination explicitDestination = destinationCollection.GetExplicitDestination(namedDestination.Name, actualResolveMode: true);
                    if (explicitDestination is DraneZo.Annotations.XYZExplicitDestination)
                    {
                        System.Drawing.RectangleF rect6 = linkAnnotation.Rect.ToRectangleF();
                        key = CreateDestinationKey((DraneZo.Annotations.XYZExplicitDestination)explicitDestination);
                        AssignLink(rect6, item, key);
                    }
                }
                else if (action == null && iAppointment is DraneZo.Annotations.NamedDestination)
                {
                    DraneZo.DestinationCollection destinationCollection2 = new DraneZo.DestinationCollection(page.ownerDocument);
                    DraneZo.Annotations.ExplicitDestination explicitDestination2 = destinationCollection2.GetExplicitDestination(((DraneZo.Annotations.NamedDestination)iAppointment).Name, actualResolveMode: true);
                    if (explicitDestination2 is DraneZo.Annotations.XYZExplicitDestination)
                    {
                        System.Drawing.RectangleF rect7 = linkAnnotation.Rect.ToRectangleF();
                        key = CreateDestinationKey((DraneZo.Annotations.XYZExplicitDestination)explicitDestination2);
                        AssignLink(rect7, item, key);
                    }
                }
                continue;
            }
            // For widgets, a mouse-press JavaScript action takes precedence; only when there is
            // none are all of the annotation's actions scanned.
            if (annotation is DraneZo.Annotations.WidgetAnnotation)
            {
                DraneZo.Annotations.WidgetAnnotation widgetAnnotation = (DraneZo.Annotations.WidgetAnnotation)annotation;
                DraneZo.Annotations.PdfAction onPressMouseBtn = widgetAnnotation.Actions.OnPressMouseBtn;
                if (onPressMouseBtn is DraneZo.Annotations.JavascriptAction)
                {
                    ApplyJavascriptAction(widgetAnnotation, (DraneZo.Annotations.JavascriptAction)onPressMouseBtn, item);
                }
                else if (annotation.Actions != null)
                {
                    ApplyWidgetActions(annotation, item);
                }
            }
        }
    }

    /// <summary>
    /// Applies each JavaScript action in the annotation's action collection in turn. Other action
    /// types are ignored.
    /// </summary>
    private void ApplyWidgetActions(DraneZo.Annotations.Annotation annotation, SizedItem item)
    {
        foreach (DraneZo.Annotations.PdfAction action in annotation.Actions)
        {
            DraneZo.Annotations.JavascriptAction javascriptAction = action as DraneZo.Annotations.JavascriptAction;
            if (javascriptAction != null)
            {
                ApplyJavascriptAction(annotation, javascriptAction, item);
            }
        }
    }

    /// <summary>
    /// Classifies the script with ParseScript. The three navigation kinds become a link key
    /// carrying the parsed text as its destination name. FieldValues becomes a form label built
    /// from name/value pairs. Any other kind attaches nothing.
    /// </summary>
    private void ApplyJavascriptAction(DraneZo.Annotations.Annotation annotation, DraneZo.Annotations.JavascriptAction action, SizedItem item)
    {
        ElementKey key = null;
        MultiLineLabel label = null;
        System.Drawing.RectangleF rect = annotation.Rect.ToRectangleF();
        AlignmentKind3 kind;
        string text = ParseScript(action.Script, out kind);
        switch (kind)
        {
        case AlignmentKind3.FirstAction:
        case AlignmentKind3.SecondAction:
        case AlignmentKind3.ThirdAction:
            key = new ElementKey(System.Drawing.RectangleF.Empty, kind);
            key.SetDestinationName(text);
            break;
        case AlignmentKind3.FieldValues:
            {
                ParseFieldValues(text, out var fieldNames, out var values);
                // The form label's URI is built from the annotation's page index, so labels on
                // different pages differ.
                string formUri = string.Format(StringDecoder2.GetString(1580956457), annotation.PageIndex);
                label = new MultiLineLabel(System.Drawing.PointF.Empty, formUri, fieldNames, values, -1);
                break;
            }
        }
        if (key != null)
        {
            AssignLink(rect, item, key);
        }
        if (label != null)
        {
            AssignForm(rect, item, label);
        }
    }

    /// <summary>
    /// Splits the output of MatchFieldAssignments, which joins with the same separator, back into
    /// alternating names and values. The result is used only when there are at least two parts and
    /// their count is even. For example, four parts a, 1, b, 2 give names [a, b] and two formatted
    /// values, while three parts give two empty lists.
    /// </summary>
    private static void ParseFieldValues(string text, out System.Collections.Generic.List<string> fieldNames, out System.Collections.Generic.List<string> values)
    {
        fieldNames = new System.Collections.Generic.List<string>();
        values = new System.Collections.Generic.List<string>();
        string[] array = text.Split(new string[1] { StringDecoder2.GetString(1580956474) }, System.StringSplitOptions.RemoveEmptyEntries);
        if (array.Length >= 2 && array.Length % 2 == 0)
        {
            for (int i = 0; i < array.Length; i += 2)
            {
                fieldNames.Add(array[i]);
                values.Add(string.Format(StringDecoder2.GetString(1580956620), array[i + 1]));
            }
        }
    }

    /// <summary>
    /// Prefers tagging existing text blocks. A separate link region is added only if no text block
    /// in the subtree accepted the key.
    /// </summary>
    private void AssignLink(System.Drawing.RectangleF area, CompositeNode4 node, ElementKey key)
    {
        AssignLinkToText(area, node, key);
        if (!linkAssigned)
        {
            AddLinkRegion(area, node, key);
        }
    }

    /// <summary>
    /// Walks the node tree depth-first. The first key to reach a text block wins, because blocks
    /// that already have a border are left alone.
    /// </summary>
    private void AssignLinkToText(System.Drawing.RectangleF area, CompositeNode4 node, ElementKey key)
    {
        for (int i = 0; i < node.GetChildCount(); i++)
        {
            Node5 child = node[i];
            if (child is CompositeNode4 composite)
            {
                AssignLinkToText(area, composite, key);
            }
            // A child that is both composite and text is searched recursively and then tested
            // itself, because there is no continue here.
            if (child is TextBlock2 textBlock && IsTextInRect(area, textBlock) && textBlock.GetBorder() == null)
            {
                textBlock.SetBorder(key);
                linkAssigned = true;
            }
        }
    }

    /// <summary>
    /// Like AssignLinkToText but for form labels. A label never overwrites an existing padding, and
    /// composite children are only searched into, never tested themselves.
    /// </summary>
    private static void AssignForm(System.Drawing.RectangleF area, CompositeNode4 node, MultiLineLabel label)
    {
        for (int i = 0; i < node.GetChildCount(); i++)
        {
            Node5 child = node[i];
            if (child is CompositeNode4 composite)
            {
                AssignForm(area, composite, label);
                continue;
            }
            if (child is TextBlock2 textBlock && IsTextInRect(area, textBlock) && textBlock.GetPadding() == null)
            {
                textBlock.SetPadding(label);
            }
        }
    }

    /// <summary>
    /// Decides whether an annotation area covers a text block's line box. It accepts when the area
    /// surrounds the box within one unit of tolerance, or when it overlaps horizontally by more
    /// than a unit and its vertical midpoint falls inside the box. Whitespace-only or empty text is
    /// always rejected.
    /// </summary>
    private static bool IsTextInRect(System.Drawing.RectangleF area, TextBlock2 textBlock)
    {
        System.Drawing.RectangleF bounds = textBlock.GetBounds();
        System.Drawing.PointF location = textBlock.GetLocation();
        // The box spans the block's horizontal bounds and runs vertically from baseline minus
        // ascent to baseline plus descent.
        System.Drawing.RectangleF rectangleF = System.Drawing.RectangleF.FromLTRB(bounds.Left, location.Y - textBlock.GetFont().GetAscent(), bounds.Right, location.Y + textBlock.GetFont().GetDescent());
        // When the block belongs to a tree, its transform maps the line box into the same space as
        // the area.
        rectangleF = ((textBlock.GetTree() != null) ? textBlock.GetTree().TransformRect(rectangleF) : rectangleF);
        if (!rectangleF.IntersectsWith(area))
        {
            return false;
        }
        if (!(area.Left < rectangleF.Left + 1f && area.Right > rectangleF.Right - 1f && area.Bottom > rectangleF.Bottom - 1f && area.Top < rectangleF.Top + 1f))
        {
            // Midpoint test example: an area with top 100 and height 20 has midpoint 110, so a
            // text box spanning 105 to 118 passes, while one spanning 112 to 125 fails.
            double num = area.Top + area.Height * 0.5;
            if (!(rectangleF.IntersectsWith(area) && area.Left <= rectangleF.Right - 1f && rectangleF.Left <= area.Right - 1f && rectangleF.Top <= num && rectangleF.Bottom >= num))
            {
                return false;
            }
        }
        if (!string.IsNullOrEmpty(textBlock.GetText()))
        {
            return textBlock.GetText().Trim() != string.Empty;
        }
        return false;
    }

    /// <summary>
    /// Adds a rectangular path child carrying a clip key built from the area and the key's
    /// destination name. The child is parented to the node before being appended.
    /// </summary>
    private static void AddLinkPath(System.Drawing.RectangleF area, CompositeNode4 node, ElementKey key)
    {
        GraphicsPath2 path = GraphicsPath2.FromRectangle(area);
        path.SetStrokePaint(ScaledSource.Create());
        path.SetClipPath(new ElementKey(area, key.GetDestinationName()));
        path.SetParent(node);
        node.AddChild(path);
    }

    /// <summary>
    /// The target becomes a 10 by 10 rectangle at the destination's Left and Top, tagged with its
    /// page number. For example, Left 72, Top 700, page 3 gives (72, 700, 10, 10) on page 3.
    /// </summary>
    private static ElementKey CreateDestinationKey(DraneZo.Annotations.XYZExplicitDestination destination)
    {
        return new ElementKey(new System.Drawing.RectangleF((float)destination.Left, (float)destination.Top, 10f, 10f), destination.PageNumber);
    }

    private static ElementKey CreateDestinationKey(DraneZo.Annotations.FitRExplicitDestination destination)
    {
        return new ElementKey(new System.Drawing.RectangleF((float)destination.Left, (float)destination.Top, 10f, 10f), destination.PageNumber);
    }

    /// <summary>
    /// Only Html output keeps a parsed script. Every other format, listed or not, returns the
    /// initial empty string.
    /// </summary>
    private static string ConvertScript(string script, DraneZo.SaveFormat format)
    {
        string result = string.Empty;
        switch (format)
        {
        case DraneZo.SaveFormat.Html:
        {
            AlignmentKind3 kind;
            result = ParseScript(script, out kind);
            break;
        }
        case DraneZo.SaveFormat.Pdf:
        case DraneZo.SaveFormat.Doc:
        case DraneZo.SaveFormat.Xps:
        case DraneZo.SaveFormat.Xml:
        case DraneZo.SaveFormat.TeX:
        case DraneZo.SaveFormat.DocX:
        case DraneZo.SaveFormat.Svg:
        case DraneZo.SaveFormat.MobiXml:
        case DraneZo.SaveFormat.Excel:
        case DraneZo.SaveFormat.Epub:
            break;
        }
        return result;
    }

    /// <summary>
    /// Repeated calls do nothing. Font substitution runs only on the renderer of the last rendered
    /// page, and only if it was marked.
    /// </summary>
    public void Dispose()
    {
        if (disposed)
        {
            return;
        }
        disposed = true;
        if (pageRenderer != null && pageRenderer.IsMarked())
        {
            pageRenderer.SubstituteFonts();
        }
    }

    /// <summary>
    /// Tries three fixed action patterns and then field assignments, returning the first non-null
    /// result. A field-assignment match can return an empty string, which still ends the search.
    /// Otherwise it rebuilds the script from statements matching two regex patterns. Any exception
    /// gives an empty string, with kind left as the matchers set it.
    /// </summary>
    private static string ParseScript(string script, out AlignmentKind3 kind)
    {
        kind = AlignmentKind3.None;
        try
        {
            string text = MatchFirstAction(script, ref kind);
            if (text != null)
            {
                return text;
            }
            text = MatchSecondAction(script, ref kind);
            if (text != null)
            {
                return text;
            }
            text = MatchThirdAction(script, ref kind);
            if (text != null)
            {
                return text;
            }
            // MatchFieldAssignments returns non-null whenever its marker is present and there are
            // at least two statements, even if no pair was found, so the fallback below then never
            // runs.
            text = MatchFieldAssignments(script, ref kind);
            if (text != null)
            {
                return text;
            }
            // Fallback: each statement is stripped of one substring and then tested against two
            // regex patterns. A match keeps the text between the first two occurrences of a
            // delimiter, wrapped in a fixed prefix and suffix.
            string[] array = script.Split(new string[1] { StringDecoder2.GetString(1580697006) }, System.StringSplitOptions.RemoveEmptyEntries);
            string text2 = StringDecoder2.GetString(1581167734);
            string text3 = StringDecoder2.GetString(1581167820);
            System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
            string[] array2 = array;
            foreach (string text4 in array2)
            {
                string text5 = text4.Replace(StringDecoder2.GetString(1580706615), string.Empty);
                if (DraneZo.Text.RegexManager.FindMatches(text5, text2).Count > 0)
                {
                    // If the delimiter is missing or appears only once, Substring receives a
                    // negative length and throws, and the catch below turns that into an empty
                    // result.
                    int num = text5.IndexOf(StringDecoder2.GetString(1580700880)) + 1;
                    string text6 = text5.Substring(num, text5.IndexOf(StringDecoder2.GetString(1580700880), num + 1) - num);
                    list.Add(StringDecoder2.GetString(1581167657) + text6 + StringDecoder2.GetString(1581167669));
                }
                else if (DraneZo.Text.RegexManager.FindMatches(text5, text3).Count > 0)
                {
                    int num2 = text5.IndexOf(StringDecoder2.GetString(1580700880)) + 1;
                    string text7 = text5.Substring(num2, text5.IndexOf(StringDecoder2.GetString(1580700880), num2 + 1) - num2);
                    list.Add(StringDecoder2.GetString(1581167657) + text7 + StringDecoder2.GetString(1581167669));
                }
            }
            // The rebuilt statements are joined with the same separator used for splitting, behind
            // the same prefix that MatchAction uses.
            return StringDecoder2.GetString(1581167846) + string.Join(StringDecoder2.GetString(1580697006), list.ToArray());
        }
        catch
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// The three action matchers share one shape: they delegate to MatchAction with their own
    /// pattern and result text, and set kind only when a match is found, so a failed match leaves
    /// kind unchanged.
    /// </summary>
    private static string MatchFirstAction(string script, ref AlignmentKind3 kind)
    {
        string text = script;
        string text2 = MatchAction(text, StringDecoder2.GetString(1580956636), StringDecoder2.GetString(1580956655));
        if (text2 != null)
        {
            kind = AlignmentKind3.FirstAction;
        }
        return text2;
    }

    private static string MatchSecondAction(string script, ref AlignmentKind3 kind)
    {
        string text = script;
        string text2 = MatchAction(text, StringDecoder2.GetString(1580956666), StringDecoder2.GetString(1580956555));
        if (text2 != null)
        {
            kind = AlignmentKind3.SecondAction;
        }
        return text2;
    }

    private static string MatchThirdAction(string script, ref AlignmentKind3 kind)
    {
        string text = script;
        string text2 = MatchAction(text, StringDecoder2.GetString(1580956566), StringDecoder2.GetString(1580956231));
        if (text2 != null)
        {
            kind = AlignmentKind3.ThirdAction;
        }
        return text2;
    }

    /// <summary>
    /// Recognises scripts that assign integer values to named fields and returns alternating names
    /// and values joined by the separator that ParseFieldValues splits on. kind is set to
    /// FieldValues only when at least one pair was found.
    /// </summary>
    private static string MatchFieldAssignments(string script, ref AlignmentKind3 kind)
    {
        string text = StringDecoder2.GetString(1580942717);
        if (!script.Contains(text))
        {
            return null;
        }
        string[] array = script.Split(new string[1] { StringDecoder2.GetString(1580697006) }, System.StringSplitOptions.RemoveEmptyEntries);
        // The first statement lists the field names, so at least one more statement is needed to
        // hold any assignment.
        if (array.Length < 2)
        {
            return null;
        }
        // ParseFieldNames returns null when nothing follows the marker. Reading Length then
        // throws, which ParseScript's catch turns into an empty string.
        string[] array2 = ParseFieldNames(array[0], text);
        System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>(array2.Length * 2);
        string text2 = StringDecoder2.GetString(1580942601);
        string text3 = StringDecoder2.GetString(1580942615);
        int num = 1;
        int num2 = -1;
        string[] array3 = array2;
        for (int i = 0; i < array3.Length; i++)
        {
            string text4 = array3[i];
            int j;
            // Searches forward from the position after the last match, so fields are matched to
            // assignments in order and no statement is reused.
            for (j = num; j < array.Length; j++)
            {
                string text5 = array[j].Replace(StringDecoder2.GetString(1580706482), string.Empty);
                if (!text5.Contains(text3) || !text5.Contains(text4))
                {
                    continue;
                }
                string[] array4 = SplitAt(text5, text2);
                // A pair is kept only when the split yields two parts and the right part parses as
                // an int; otherwise the field is dropped, but the search position still moves on.
                if (array4.Length == 2 && int.TryParse(array4[1], out num2))
                {
                    list.Add(text4);
                    list.Add(array4[1]);
                }
                // The next search starts two statements later, skipping the statement right after
                // a match. For example, a match at index 1 makes the next field's search begin at
                // index 3.
                num = j + 2;
                break;
            }
        }
        if (list.Count > 1)
        {
            kind = AlignmentKind3.FieldValues;
        }
        return string.Join(StringDecoder2.GetString(1580956474), list.ToArray());
    }

    /// <summary>
    /// Splits around the first occurrence of the separator, dropping one extra character before it
    /// from the left part. For example, text "x = 5" split at "=" gives "x" and " 5". The separator
    /// must occur at index 1 or later, or Substring throws.
    /// </summary>
    private static string[] SplitAt(string text, string separator)
    {
        int num = text.IndexOf(separator);
        string item = text.Substring(0, num - 1);
        string item2 = text.Substring(num + separator.Length);
        return new string[2] { item, item2 };
    }

    /// <summary>
    /// Takes the text after the marker, splits it into names and removes fixed substrings from the
    /// first and last names. A two-character prefix is cut from later names longer than two
    /// characters. The result is null when nothing remains after splitting.
    /// </summary>
    private static string[] ParseFieldNames(string text, string marker)
    {
        int num = text.IndexOf(marker) + marker.Length;
        string[] array = text.Substring(num).Split(new string[1] { StringDecoder2.GetString(1580942632) }, System.StringSplitOptions.RemoveEmptyEntries);
        if (array.Length == 0)
        {
            return null;
        }
        string first = array[0];
        first = first.Replace(StringDecoder2.GetString(1580942627), string.Empty);
        array[0] = first;
        string last = array[array.Length - 1];
        last = last.Replace(StringDecoder2.GetString(1580382813), string.Empty);
        array[array.Length - 1] = last;
        for (int i = 1; i < array.Length; i++)
        {
            if (array[i].StartsWith(StringDecoder2.GetString(1580942650)) && array[i].Length > 2)
            {
                array[i] = array[i].Substring(2);
            }
        }
        return array;
    }

    /// <summary>
    /// Removes one fixed substring from the script before looking for the pattern, then returns a
    /// fixed prefix followed by the result text. It returns null when there is no match.
    /// </summary>
    private static string MatchAction(string script, string pattern, string result)
    {
        string text = script;
        text = text.Replace(StringDecoder2.GetString(1580706615), string.Empty);
        if (text.Contains(pattern))
        {
            return StringDecoder2.GetString(1581167846) + result;
        }
        return null;
    }
}
