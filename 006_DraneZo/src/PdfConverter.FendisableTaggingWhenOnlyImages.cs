/*
 * Renders a document's pages to Canvas node trees for a chosen save format and attaches link,
 * script and form-reset data from each page's annotations to the rendered text and image nodes.
 * Run hands each canvas to the ResultHandler, while CollectResult gathers them in a RenderResult.
 * Both walk the pages through ProcessPage, which asks CheckPage whether to stop, skip or render,
 * builds a format-specific RenderContext and passes every canvas to ProcessCanvas. Annotation
 * attachment recurses through NodeGroup children, and the thread-static linkAttached flag records
 * whether a URI link found a node so that an image fallback can be tried. Scripts become link text
 * and a TargetKind through ParseScript and its helpers.
 */
using DraneZo;
using DraneZo.Annotations;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;

/// <summary>
/// The page counter, output counter and render context are mutable instance fields, so overlapping
/// conversions on one instance would share them.
/// </summary>
internal sealed class AnnotationPageWriter : IListContainer<Canvas>, IResetable<Canvas>, IDisposable
{
    #region Private fields
    private readonly DraneZo.Document document;
    private readonly UnifiedSaveOptions saveOptions;
    private bool disposed;
    /// <summary>
    /// Counts the pages CheckPage has looked at since the last reset; after CheckPage runs it
    /// equals the 1-based number of the current page.
    /// </summary>
    private int pageIndex;
    /// <summary>
    /// Context of the most recently rendered page; each page replaces it, and Dispose releases only
    /// the one left at the end.
    /// </summary>
    private RenderContext renderContext;
    /// <summary>
    /// 1-based running number of emitted canvases, shared by all pages and only ever incremented
    /// here, so a second Run on the same instance continues from where the first ended.
    /// </summary>
    private int outputNumber = 1;
    /// <summary>
    /// Receiver for canvases in Run; it must be set through SetSource first, or Run throws.
    /// </summary>
    private ResultHandler<Canvas> resultHandler;
    /// <summary>
    /// Per-thread flag telling AttachAnnotations whether the current URI link found a text or image
    /// node; it is cleared for every annotation and set by AttachAnchor and AttachImageAnchor.
    /// </summary>
    [ThreadStatic]
    private static bool linkAttached;
    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="AnnotationPageWriter"/> class.
    /// </summary>
    /// <param name="documentToConvert">The document to convert.</param>
    /// <param name="documentSaveOptions">Document save options.</param>
    internal AnnotationPageWriter(Document documentToConvert, UnifiedSaveOptions documentSaveOptions)
    {
        document = documentToConvert;
        saveOptions = documentSaveOptions;
    }
    #endregion

    #region Internal methods
    internal int GetPageIndex() => pageIndex;

    internal RenderContext GetRenderContext() => renderContext;

    public ResultHandler<Canvas> GetSource() => resultHandler;

    public void SetSource(ResultHandler<Canvas> source)
    {
        resultHandler = source;
    }

    /// <summary>
    /// Always reports one item; SetCount below accepts and discards any value, so the count cannot
    /// change.
    /// </summary>
    public int GetCount() => 1;

    public void SetCount(int count)
    {
    }

    /// <summary>
    /// Pushes the canvases of every selected page to the handler. Errors inside the loop go to the
    /// handler's gsae instead of the caller. Once the try is entered, gsak and the closing ckiw
    /// call run in every case.
    /// </summary>
    public void Run()
    {
        IList<int> pages = null;
        // This check sits outside the try, so a missing handler throws to the caller, and neither
        // gsak nor the closing ckiw call happens.
        if (resultHandler == null)
        {
            throw new ArgumentException(StringTable2.GetString2(2121772659));
        }

        try
        {
            iet.ckiw(StringTable2.GetString2(2122316821), this);
            // Reset so CheckPage counts from the first page again; its page-number checks and the
            // page selection depend on this count.
            pageIndex = 0;
            pages = GetPageList();
            for (var pageNumber = 1; pageNumber <= document.Pages.Count; ++pageNumber)
            {
                // Stops early when the handler's gsai reports true or when ProcessPage returns
                // false; passing null as the result makes ProcessPage hand each canvas to the
                // handler.
                if (resultHandler.gsai() || !ProcessPage(pageNumber, pages, null))
                {
                    break;
                }
            }
        }
        catch (Exception ex)
        {
            resultHandler.gsae(ex);
        }
        finally
        {
            resultHandler.gsak();
            iet.ckiw(StringTable2.GetString2(2122316836), this);
        }
    }

    /// <summary>
    /// Same page walk as Run but without the handler: canvases are collected into one result and
    /// exceptions are not caught. The loop condition does all the work, ending at the last page or
    /// at the first page ProcessPage refuses.
    /// </summary>
    internal nsi.RenderResult CollectResult()
    {
        pageIndex = 0;
        IList<int> pages = GetPageList();
        var result = new nsi.RenderResult();
        for (var pageNumber = 1; pageNumber <= document.Pages.Count && ProcessPage(pageNumber, pages, result); ++pageNumber)
        {
        }

        return result;
    }

    /// <summary>
    /// Checks an explicit page selection. A null list means no selection and passes. An empty list,
    /// a number below 1, a number above the page count, or a repeated number throws PdfException.
    /// </summary>
    internal static void ValidatePageList(IList<int> a, DraneZo.Document b)
    {
        if (a == null)
        {
            return;
        }

        if (a.Count == 0)
        {
            throw new PdfException(StringTable2.GetString2(2121483231));
        }

        foreach (int item in a)
        {
            if (item <= 0)
            {
                throw new PdfException(StringTable2.GetString2(2121482753));
            }

            // The count comes from gysj when it is present, otherwise from gytz, and only then
            // from Pages; it is recomputed for every entry.
            var count = b.gysj != null
                ? b.gysj.gset()
                : (b.gytz() != null
                    ? b.gytz().Count
                    : b.Pages.Count);
            if (item > count)
            {
                throw new PdfException(string.Format(StringTable2.GetString2(2121482840), item, count.ToString()));
            }
        }

        // Compares every pair of positions; for [2, 5, 2], i = 0 and j = 2 match, and the message
        // names 2.
        for (var i = 0; i < a.Count; ++i)
        {
            for (var j = 0; j < a.Count; ++j)
            {
                if (j != i && a[i] == a[j])
                {
                    throw new PdfException(string.Format(StringTable2.GetString2(2121483006), a[i].ToString()));
                }
            }
        }
    }

    /// <summary>
    /// Returns true only when a selection exists and lacks the number, and CheckPage treats true as
    /// skip. For the list [1, 3], page 2 gives true and is skipped; a null list gives false for
    /// every page, so all pages render.
    /// </summary>
    internal static bool IsPageIncluded(int a, IList<int> b) => b != null && !b.Contains(a);
    #endregion

    #region Private methods
    /// <summary>
    /// The explicit list is used only when the options implement IPageSetOptions and provide one.
    /// It is copied into a new list, so the walk works on its own copy, and is validated before any
    /// page renders.
    /// </summary>
    private IList<int> GetPageList()
    {
        var pageSetOptions = saveOptions as IPageSetOptions;
        List<int> pages = pageSetOptions != null && pageSetOptions.ExplicitListOfSavedPages != null
            ? new List<int>(pageSetOptions.ExplicitListOfSavedPages)
            : null;
        ValidatePageList(pages, document);
        return pages;
    }

    /// <summary>
    /// Renders one page and routes its canvases. It returns false only when CheckPage says stop,
    /// which ends the caller's loop; skipped pages, null pages and renders without canvases return
    /// true so the walk moves on.
    /// </summary>
    private bool ProcessPage(int pageNumber, IList<int> pages, nsi.RenderResult result)
    {
        int state = CheckPage(pages);
        if (state == -1)
        {
            return false;
        }

        if (state == 0)
        {
            return true;
        }

        DraneZo.Page page = document.Pages[pageNumber];
        if (page == null)
        {
            return true;
        }

        // Runs before rendering because it edits the page's content operators, which the renderer
        // then reads.
        if (saveOptions.ExtractOcrSublayerOnly)
        {
            ExtractOcrSublayer(page);
        }

        // Kept in the field so Dispose and GetRenderContext see the last page's context, and so
        // AttachAnnotations can read its matrix.
        renderContext = CreateRenderContext(page);
        IPageRenderer renderer = new DefaultPageRenderer();
        uqc rendered = (uqc)renderer.RenderToTarget(document.gyti, page.hdfh, renderContext).__nc2a17979a687a838bbd79261();
        // saveOptions.hfrq, when set, receives pageIndex, which CheckPage has already advanced to
        // the current page number.
        if (saveOptions.hfrq != null)
        {
            saveOptions.hfrq.dbeh(pageIndex);
        }

        if (rendered.flpy() == null)
        {
            return true;
        }

        // Each canvas is tagged with its page and post-processed, then goes either to the handler,
        // with the running output number and a name built from the page and output numbers, or
        // into the result. For example, page 3 producing the fifth and sixth canvases uses output
        // numbers 5 and 6.
        foreach (Canvas canvas in rendered.flpy())
        {
            canvas.dsqz(pageNumber);
            ProcessCanvas(page, canvas);
            if (result == null)
            {
                resultHandler.__n13089f80205dc487ea101297(new sny(outputNumber), canvas,
                    string.Format(StringTable2.GetString2(2121483178), pageNumber, outputNumber), this);
            }
            else
            {
                result.Add(canvas);
            }

            outputNumber++;
        }

        return true;
    }

    /// <summary>
    /// Decides the page's fate: -1 stops the whole walk, 0 skips this page and 1 renders it. The
    /// counter moves on every call that passes the first check, so skipped pages still count.
    /// </summary>
    private int CheckPage(IList<int> a)
    {
        var workingDocument = document;
        var nextPage = pageIndex + 1;
        // Asked with the document and the number of the page about to be visited; a true answer
        // stops the walk before the counter moves.
        if ((bool)ResourceHost.brxg().ackn(ResourceHost.brxe(), "$c^0(_ns5>", new object[] { workingDocument, nextPage }))
        {
            return -1;
        }

        // Post-increment: the extra check runs only on the fifth visited page, when pageIndex was
        // 4, and a false answer stops the walk there.
        if (pageIndex++ == 4 &&
            !(bool)ResourceHost.brxg().ackn(ResourceHost.brxe(), "!QN*s_ns56", new object[] { document }))
        {
            return -1;
        }

        // pageIndex now holds this page's 1-based number.
        if (IsPageIncluded(pageIndex, a))
        {
            return 0;
        }

        return 1;
    }

    /// <summary>
    /// Looks for a full-page image drawn by this run of operators: fano, then fanh with matrix (1,
    /// 0, 0, 1, 0, 0), then fanh scaling by the media box, then fapl naming an image in the page
    /// resources. When such an image is found and a faos operator follows, later operators in
    /// Invisible text mode are switched to FillText, and Images.Delete is called. A failed step
    /// resumes the scan after the operator that broke the pattern.
    /// </summary>
    private static void ExtractOcrSublayer(DraneZo.Page a)
    {
        int i = 0;
        bool hasFullPageImage = false;
        var ops = a.Contents.hctk();
        for (; i < ops.Count; ++i)
        {
            if (ops[i].__n8e1858bf7ad29e6f5bb0dfc2() == OperatorCodes.fano)
            {
                ++i;
                if (ops[i].__n8e1858bf7ad29e6f5bb0dfc2() != OperatorCodes.fanh)
                {
                    continue;
                }

                TransformOperator matrix = (TransformOperator)ops[i].__n2b213d648066265cb68a2d55();
                if (!DictionaryHelper.gtuz(matrix.fypk(), 1d) || !DictionaryHelper.gtuz(matrix.fypm(), 0d) ||
                    !DictionaryHelper.gtuz(matrix.fypo(), 0d) ||
                    !DictionaryHelper.gtuz(matrix.fypq(), 1d) ||
                    !DictionaryHelper.gtuz(matrix.fyps(), 0d) ||
                    !DictionaryHelper.gtuz(matrix.fypu(), 0d))
                {
                    continue;
                }

                ++i;
                if (ops[i].__n8e1858bf7ad29e6f5bb0dfc2() != OperatorCodes.fanh)
                {
                    continue;
                }

                matrix = (TransformOperator)ops[i].__n2b213d648066265cb68a2d55();
                // The second matrix must be a pure scale by the media box's upper-right corner;
                // for a corner at (612, 792), it must be (612, 0, 0, 792, 0, 0).
                if (!DictionaryHelper.gtuz(matrix.fypk(), a.MediaBox.UpperRightX) ||
                    !DictionaryHelper.gtuz(matrix.fypm(), 0d) ||
                    !DictionaryHelper.gtuz(matrix.fypo(), 0d) ||
                    !DictionaryHelper.gtuz(matrix.fypq(), a.MediaBox.UpperRightY) ||
                    !DictionaryHelper.gtuz(matrix.fyps(), 0d) ||
                    !DictionaryHelper.gtuz(matrix.fypu(), 0d))
                {
                    continue;
                }

                ++i;
                if (ops[i].__n8e1858bf7ad29e6f5bb0dfc2() != OperatorCodes.fapl)
                {
                    continue;
                }

                string imageResourceName = ((DraneZo.Operators.Do)ops[i]).Name;
                foreach (XImage image in a.Resources.Images)
                {
                    if (image.Name == imageResourceName)
                    {
                        // hasFullPageImage is never cleared, so after one match any later faos
                        // operator reached by the scan starts the text pass.
                        hasFullPageImage = true;
                        break;
                    }
                }
            }

            // The inner loop carries i to the end of the list, so the outer loop finishes right
            // after it.
            if (hasFullPageImage && ops[i].__n8e1858bf7ad29e6f5bb0dfc2() == OperatorCodes.faos)
            {
                for (; i < ops.Count; i++)
                {
                    // Only operators whose inner operand reports fapf and Invisible mode are
                    // changed; the change is written through a fresh hctk() call on the page
                    // contents.
                    if (ops[i].__n2b213d648066265cb68a2d55().__nfc9bc529b3d32bb19f26af2d() == OperatorCodes.fapf &&
                        ((uwf)ops[i].__n2b213d648066265cb68a2d55()).fmtc() ==
                        DraneZo.Text.TextRenderingMode.Invisible)
                    {
                        ((uwf)a.Contents.hctk()[i].__n2b213d648066265cb68a2d55()).fmtd(
                            DraneZo.Text.TextRenderingMode.FillText);
                        a.Resources.Images.Delete();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds one page's render context and sets its flags and aazx image options for the target
    /// format. The handled formats are Garmenix, Xps, Ps, Eps, Html, Epub, MobiXml, Doc, Pptx, TeX,
    /// Svg and Excel. Xml, DocX, PdfXml and any other format throw PdfException naming the format.
    /// </summary>
    private RenderContext CreateRenderContext(DraneZo.Page a)
    {
        RenderContext context = ColorSpaceFactory.fsce(document.gyti, a.hdfh, new uqc());
        ResourceDictionary layoutOptions = context.afdh().__nd973607fa88b253478477485().__n05129bad15589f4f9b6c97f7();
        // Both limits on the layout options are set to 10000 for every format, before the format
        // is checked.
        layoutOptions.bzbe().dxuo(10000);
        layoutOptions.bzbd().fmvb(10000);
        // The as-cast gives null when the context's object is not aazx; the Xps, Ps, Eps, Epub,
        // MobiXml, Doc, Pptx, Svg and Excel branches then skip their image settings.
        aazx imageRenderingOptions = context.afde() as aazx;
        switch (saveOptions.SaveFormat)
        {
            case SaveFormat.Garmenix:
                context.afdo(true);
                context.afea(true);
                imageRenderingOptions.gvxv(context.afdn());
                imageRenderingOptions.gvxx(true);
                context.afeg(SaveFormat.Garmenix);
                break;
            case SaveFormat.Xps:
                // Xps reads its settings from XpsSaveOptions, so saveOptions must be of that type
                // for this format; the same holds for Html with HtmlSaveOptions and Doc with
                // DocSaveOptions.
                context.afdo(((XpsSaveOptions)saveOptions).UseEmbeddedTrueTypeFonts);
                context.afea(true);
                if (imageRenderingOptions != null)
                {
                    imageRenderingOptions.gvyb(true);
                    imageRenderingOptions.gvxj = ((XpsSaveOptions)saveOptions).SaveTransparentTexts;
                    imageRenderingOptions.gvxv(context.afdn());
                    imageRenderingOptions.gvyj(true);
                    imageRenderingOptions.gvyf(true);
                    imageRenderingOptions.gvxx(true);
                    imageRenderingOptions.gvyn(((XpsSaveOptions)saveOptions).DefaultFont);
                }

                break;
            case SaveFormat.Ps:
            case SaveFormat.Eps:
                context.afdo(true);
                context.afea(true);
                if (imageRenderingOptions != null)
                {
                    imageRenderingOptions.gvyb(false);
                    imageRenderingOptions.gvxj = false;
                    imageRenderingOptions.gvxv(context.afdn());
                    imageRenderingOptions.gvyj(false);
                    imageRenderingOptions.gvyf(true);
                    imageRenderingOptions.gvxx(true);
                }

                break;
            case SaveFormat.Html:
                context.afdo(true);
                context.afea(true);
                context.afdy(true);
                context.afeg(SaveFormat.Html);
                imageRenderingOptions.gvxv(context.afdn());
                imageRenderingOptions.gvyh(false);
                imageRenderingOptions.gvxx(true);
                imageRenderingOptions.gvyf(true);
                imageRenderingOptions.gvyj(true);
                imageRenderingOptions.gvyp(true);
                HtmlSaveOptions htmlOptions = (HtmlSaveOptions)saveOptions;
                imageRenderingOptions.gvxj = htmlOptions.SaveTransparentTexts;
                imageRenderingOptions.__n638f0b6a32ba1dded9024954(htmlOptions.ConvertMarkedContentToLayers);
                imageRenderingOptions.gvyn(htmlOptions.DefaultFontName);
                // This overrides the gvyh(false) call above, so the RenderTextAsImage value is the
                // one that takes effect.
                imageRenderingOptions.gvyh(htmlOptions.RenderTextAsImage);
                context.afei(htmlOptions.SaveFullFont);
                break;
            case SaveFormat.Epub:
                context.afdo(true);
                context.afea(true);
                if (imageRenderingOptions != null)
                {
                    // Epub passes true to gvxv, where the other formats pass the context's afdn()
                    // value.
                    imageRenderingOptions.gvxv(true);
                    imageRenderingOptions.gvxx(true);
                    imageRenderingOptions.gvyj(true);
                    imageRenderingOptions.gvyf(true);
                }

                break;
            case SaveFormat.MobiXml:
                context.afdo(true);
                context.afea(true);
                if (imageRenderingOptions != null)
                {
                    imageRenderingOptions.gvxv(context.afdn());
                    imageRenderingOptions.gvxx(true);
                    imageRenderingOptions.gvyj(true);
                    imageRenderingOptions.gvyf(true);
                }

                break;
            case SaveFormat.Doc:
                context.afdo(true);
                context.afea(true);
                context.afdq(((DocSaveOptions)saveOptions).ConvertType3Fonts);
                context.afds(((DocSaveOptions)saveOptions).ReSaveFonts);
                if (imageRenderingOptions != null)
                {
                    imageRenderingOptions.gvxv(context.afdn());
                    imageRenderingOptions.gvxx(true);
                    imageRenderingOptions.gvyj(true);
                    imageRenderingOptions.gvyf(true);
                }

                break;
            case SaveFormat.Pptx:
                context.afdo(true);
                context.afea(true);
                if (imageRenderingOptions != null)
                {
                    imageRenderingOptions.gvxv(context.afdn());
                    imageRenderingOptions.gvxx(true);
                    imageRenderingOptions.gvyj(true);
                    imageRenderingOptions.gvyf(true);
                }

                break;
            case SaveFormat.TeX:
                // TeX calls no context setters and only turns off gvyh and gvyl.
                imageRenderingOptions.gvyh(false);
                imageRenderingOptions.gvyl(false);
                break;
            case SaveFormat.Svg:
                context.afdo(true);
                context.afea(true);
                if (imageRenderingOptions != null)
                {
                    imageRenderingOptions.gvxv(context.afdn());
                    imageRenderingOptions.gvxx(true);
                    imageRenderingOptions.gvyj(true);
                    imageRenderingOptions.gvyf(true);
                    imageRenderingOptions.gvxz(true);
                }

                break;
            case SaveFormat.Excel:
                context.afdo(true);
                context.afea(true);
                if (imageRenderingOptions != null)
                {
                    imageRenderingOptions.gvxz(true);
                    imageRenderingOptions.gvxj = false;
                    imageRenderingOptions.gvxv(context.afdn());
                    imageRenderingOptions.gvyj(true);
                    imageRenderingOptions.gvxx(true);
                    imageRenderingOptions.gvyh(false);
                }

                break;
            case SaveFormat.Xml:
            case SaveFormat.DocX:
            case SaveFormat.PdfXml:
            default:
                throw new PdfException(StringTable2.GetString2(2121483553) + saveOptions.SaveFormat +
                                       StringTable2.GetString2(2121483543));
        }

        return context;
    }

    /// <summary>
    /// Shifts the rectangle so that the crop box's lower-left corner becomes the origin, with its
    /// size kept; a rectangle at (100, 200) with the crop corner at (36, 36) moves to (64, 164).
    /// </summary>
    private static RectangleF OffsetByCropBox(RectangleF a, DraneZo.Rectangle b)
    {
        var result = new RectangleF(a.X, a.Y, a.Width, a.Height);
        result.Offset((float)-b.LowerLeftX, (float)-b.LowerLeftY);
        return result;
    }

    /// <summary>
    /// Annotations are attached before the optional aauy.guse merge runs, and ScaleIndexedDecode
    /// runs last over whatever tree remains.
    /// </summary>
    private void ProcessCanvas(DraneZo.Page a, Canvas b)
    {
        AttachAnnotations(a, b);
        if (saveOptions.TryMergeAdjacentSameBackgroundImages)
        {
            aauy.guse(b);
        }

        ScaleIndexedDecode(b);
    }

    /// <summary>
    /// Walks the node tree. For an AnnotationBuilder whose __n51b5d6a96a1bd62cca2b8875 object has a
    /// non-empty cixz array and a cixf factor below 1, each entry is multiplied by the factor and
    /// written back through ciya; for example, [0, 255] with factor 0.5 becomes [0, 127.5]. A
    /// matched builder ends the walk at that node, and groups are visited child by child.
    /// </summary>
    private void ScaleIndexedDecode(Annotation2 a)
    {
        var builder = a as AnnotationBuilder;
        if (builder != null && builder.__n51b5d6a96a1bd62cca2b8875() != null &&
            builder.__n51b5d6a96a1bd62cca2b8875().cixz() != null &&
            builder.__n51b5d6a96a1bd62cca2b8875().cixz().Length != 0 &&
            builder.__n51b5d6a96a1bd62cca2b8875().cixf() < 1f)
        {
            float[] decode = builder.__n51b5d6a96a1bd62cca2b8875().cixz();
            // A new array is built rather than editing in place, so the values reach the object
            // only through ciya.
            float[] newValue = new float[decode.Length];
            for (int i = 0; i < decode.Length; ++i)
            {
                newValue[i] = decode[i] * builder.__n51b5d6a96a1bd62cca2b8875().cixf();
            }

            builder.__n51b5d6a96a1bd62cca2b8875().ciya(newValue);
            return;
        }

        var group = a as NodeGroup;
        if (group == null)
        {
            return;
        }

        for (var i = 0; i < group.__n9d7342f3e0a87adfed5bdc0e(); i++)
        {
            ScaleIndexedDecode(group[i]);
        }
    }

    /// <summary>
    /// Maps each page annotation to anchors on the rendered nodes. For a link, the first matching
    /// branch wins, in this order: URI, launch, JavaScript, bare XYZ destination, GoTo with an XYZ,
    /// FitR or named destination, then bare named destination. A widget uses its mouse-press
    /// JavaScript action, or else the first JavaScript action in its list. Other annotation types
    /// and unmatched links add nothing.
    /// </summary>
    private void AttachAnnotations(DraneZo.Page a, Canvas b)
    {
        // hdfx(true) is called on the page before its Annotations are read.
        a.hdfx(true);
        foreach (Annotation ann in a.Annotations)
        {
            // Cleared for each annotation so the image fallback below reflects only the current
            // link.
            linkAttached = false;
            if (ann is LinkAnnotation linkAnn)
            {
                PdfAction act = linkAnn.Action;
                IAppointment destination = linkAnn.Destination;
                if (act is GoToURIAction)
                {
                    RectangleF currentLinkRectangle = linkAnn.Rect.ToRectangleF();
                    // Only the URI branch shifts the rectangle by the crop box; the other branches
                    // use the raw annotation rectangle.
                    currentLinkRectangle = OffsetByCropBox(currentLinkRectangle, a.CropBox);
                    var uri = ((GoToURIAction)act).URI ?? string.Empty;
                    var anchor = new Bounds(RectangleF.Empty, uri);
                    AttachAnchor(currentLinkRectangle, b, anchor);
                    // If no text or image node took the URI, the rectangle's corners are mapped
                    // through the render context's matrix, and the result is tried against
                    // AnnotationBuilder nodes.
                    if (!linkAttached)
                    {
                        PointF[] points = new PointF[2];
                        RectangleF pageLinkRectangle = linkAnn.Rect.ToRectangleF();
                        points[0] = new PointF(pageLinkRectangle.Left, pageLinkRectangle.Top);
                        points[1] = new PointF(pageLinkRectangle.Right, pageLinkRectangle.Bottom);
                        cgc.atil(renderContext.afde().__n0388cba12387bd70eff93995()
                            .__nc403482d47c4ea30eb4b4f5c()).bruh(points);
                        // Min and Abs rebuild a rectangle with a positive size whatever the corner
                        // order after mapping: corners (10, 720) and (110, 700) give X 10, Y 700,
                        // width 100 and height 20.
                        currentLinkRectangle = OffsetByCropBox(new RectangleF(Math.Min(points[0].X, points[1].X),
                            Math.Min(points[0].Y, points[1].Y),
                            Math.Abs(points[0].X - points[1].X),
                            Math.Abs(points[0].Y - points[1].Y)), a.CropBox);

                        AttachImageAnchor(currentLinkRectangle, b, anchor);
                    }
                }
                else if (act is LaunchAction)
                {
                    RectangleF currentLinkRectangle = linkAnn.Rect.ToRectangleF();
                    // A launch link anchors to its file name, or to an empty string when there is
                    // none.
                    var text = ((LaunchAction)act).File ?? string.Empty;
                    var anchor = new Bounds(RectangleF.Empty, text);
                    AttachAnchor(currentLinkRectangle, b, anchor);
                }
                else if (act is JavascriptAction)
                {
                    RectangleF currentLinkRectangle = linkAnn.Rect.ToRectangleF();
                    // Only Html turns the script into link text; every other format gets an empty
                    // string.
                    var text =
                        ConvertScript(((JavascriptAction)act).Script, saveOptions.SaveFormat) ??
                        string.Empty;
                    var anchor = new Bounds(RectangleF.Empty, text);
                    AttachAnchor(currentLinkRectangle, b, anchor);
                }
                else if (act == null && destination is XYZExplicitDestination)
                {
                    RectangleF currentLinkRectangle = linkAnn.Rect.ToRectangleF();
                    var anchor = CreateAnchor((XYZExplicitDestination)destination);
                    AttachAnchor(currentLinkRectangle, b, anchor);
                }
                else if (act is GoToAction && ((GoToAction)act).Destination is XYZExplicitDestination)
                {
                    RectangleF currentLinkRectangle = linkAnn.Rect.ToRectangleF();
                    var anchor = CreateAnchor((XYZExplicitDestination)((GoToAction)act).Destination);
                    AttachAnchor(currentLinkRectangle, b, anchor);
                }
                else if (act is GoToAction && ((GoToAction)act).Destination is FitRExplicitDestination)
                {
                    RectangleF currentLinkRectangle = linkAnn.Rect.ToRectangleF();
                    var anchor = CreateAnchor((FitRExplicitDestination)((GoToAction)act).Destination);
                    // The builder collects the text of the nodes that receive the FitR anchor.
                    var tooltip = new StringBuilder();
                    AttachAnchor(currentLinkRectangle, b, anchor, tooltip);
                }
                else if (act is GoToAction && ((GoToAction)act).Destination is NamedDestination)
                {
                    DestinationCollection destinations = new DestinationCollection(a.hdfg);
                    var namedDest = (NamedDestination)((GoToAction)act).Destination;
                    var dest = destinations.GetExplicitDestination(namedDest.Name, true);
                    // A named destination that does not resolve to an XYZ destination makes the
                    // loop skip this annotation.
                    if (!(dest is XYZExplicitDestination))
                    {
                        continue;
                    }

                    RectangleF currentLinkRectangle = linkAnn.Rect.ToRectangleF();
                    var anchor = CreateAnchor((XYZExplicitDestination)dest);
                    AttachAnchor(currentLinkRectangle, b, anchor);
                }
                else if (act == null && destination is NamedDestination)
                {
                    DestinationCollection destinations = new DestinationCollection(a.hdfg);
                    var dest = destinations.GetExplicitDestination(((NamedDestination)destination).Name, true);
                    if (!(dest is XYZExplicitDestination))
                    {
                        continue;
                    }

                    RectangleF currentLinkRectangle = linkAnn.Rect.ToRectangleF();
                    var anchor = CreateAnchor((XYZExplicitDestination)dest);
                    AttachAnchor(currentLinkRectangle, b, anchor);
                }
            }
            else if (ann is WidgetAnnotation widgetAnnotation)
            {
                // The mouse-press action takes priority; the full action list is searched only
                // when that action is not JavaScript.
                var anchor = widgetAnnotation.Actions.OnPressMouseBtn;
                if (anchor is JavascriptAction)
                {
                    AttachScriptAction(widgetAnnotation, (JavascriptAction)anchor, b);
                }
                else if (ann.Actions != null)
                {
                    AttachWidgetActions(ann, b);
                }
            }
        }
    }

    /// <summary>
    /// Attaches only the first JavascriptAction found among the annotation's actions; with none,
    /// nothing is attached.
    /// </summary>
    private void AttachWidgetActions(Annotation a, Canvas b)
    {
        JavascriptAction action = null;
        foreach (var act in a.Actions)
        {
            var jsAct = act as JavascriptAction;
            if (jsAct == null)
            {
                continue;
            }

            action = jsAct;
            break;
        }

        if (action != null)
        {
            AttachScriptAction(a, action, b);
        }
    }

    /// <summary>
    /// Classifies the script through ParseScript. The submit, mail and print kinds become a Bounds
    /// anchor carrying the kind and the parsed text, attached to text and image nodes in the
    /// annotation rectangle. The reset kind becomes a FormFieldInfo with field names and values,
    /// attached to text nodes only. Any other kind attaches nothing.
    /// </summary>
    private void AttachScriptAction(Annotation a, JavascriptAction b, Canvas c)
    {
        var rc = a.Rect.ToRectangleF();
        var script = ParseScript(b.Script, out var action);

        Bounds anchor = null;
        FormFieldInfo buttonData = null;
        switch (action)
        {
            case TargetKind.oSubmit:
            case TargetKind.oMail:
            case TargetKind.oPrint:
                anchor = new Bounds(RectangleF.Empty, action);
                anchor.efij(script);

                break;
            case TargetKind.oReset:
                ParseResetFields(script, out var names, out var fields);
                // The description is formatted from the annotation's page index.
                var description = string.Format(StringTable2.GetString2(2121483636), a.PageIndex);
                buttonData = new FormFieldInfo(PointF.Empty, description, names, fields, -1);

                break;
        }

        if (anchor != null)
        {
            AttachAnchor(rc, c, anchor);
        }

        if (buttonData != null)
        {
            AttachFieldInfo(rc, c, buttonData);
        }
    }

    /// <summary>
    /// Reads the name/value pairs that ParseResetForm joins with the same separator: parts [n1, v1,
    /// n2, v2] give names [n1, n2] and values v1 and v2 passed through a format string. Fewer than
    /// two parts, or an odd count, leaves both lists empty.
    /// </summary>
    private static void ParseResetFields(string a, out List<string> b, out List<string> c)
    {
        b = new List<string>();
        c = new List<string>();
        string[] parts = a.Split(new[] { StringTable2.GetString2(2121483623) }, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length < 2 || parts.Length % 2 != 0)
        {
            return;
        }

        for (int i = 0; i < parts.Length; i += 2)
        {
            b.Add(parts[i]);
            c.Add(string.Format(StringTable2.GetString2(2121483601), parts[i + 1]));
        }
    }

    private static void AttachAnchor(RectangleF a, NodeGroup b, Bounds c)
    {
        AttachAnchor(a, b, c, null);
    }

    /// <summary>
    /// Recursively gives the anchor to every leaf under the group that lies in the area and has no
    /// anchor yet, so an anchor set earlier on a node is kept. Text nodes are tested with
    /// IsTextInArea and have their text appended to the builder when one is given; image nodes are
    /// tested by bounding-box intersection. Any hit sets linkAttached.
    /// </summary>
    private static void AttachAnchor(RectangleF a, NodeGroup b, Bounds c, StringBuilder d)
    {
        for (var i = 0; i < b.__n9d7342f3e0a87adfed5bdc0e(); ++i)
        {
            Annotation2 operation = b[i];
            if (operation is NodeGroup)
            {
                AttachAnchor(a, (NodeGroup)operation, c, d);
                continue;
            }

            if (operation is TextAnnotationNode textOperation)
            {
                if (IsTextInArea(a, textOperation) && textOperation.fdpl() == null)
                {
                    if (d != null)
                    {
                        d.Append(textOperation.__n81d8105b693622eeddac9f3b());
                    }

                    textOperation.fdpm(c);
                    linkAttached = true;
                }
            }
            else if (operation is ImageNode imageOperation)
            {
                var imageObject = imageOperation.djjc() as fve;
                // When the image object has a matrix, it is combined with a prepended scale of
                // 1/width and 1/height taken from gvse, and gvsg is mapped through the result;
                // without a matrix, gvsg is used as is. A 200 by 100 image gets scales of 0.005
                // and 0.01.
                eoe imageMatrix = null;
                if (imageObject.__n5005d4380e04f8ec47cf8a24() != null)
                {
                    imageMatrix = imageObject.__n5005d4380e04f8ec47cf8a24().bruz();
                    imageMatrix.brum(
                        new eoe(1f / imageOperation.gvse().Width, 0f,
                            0f,
                            1f / imageOperation.gvse().Height, 0f,
                            0f), MatrixOrder.Prepend);
                }

                RectangleF bbox = imageMatrix == null
                    ? imageOperation.gvsg()
                    : imageMatrix.bruj(imageOperation.gvsg());
                if (bbox.IntersectsWith(a) && imageOperation.gvsr() == null)
                {
                    imageOperation.gvss(c);
                    linkAttached = true;
                }
            }
        }
    }

    /// <summary>
    /// Same walk as AttachAnchor but for form-field data: only text nodes in the area without field
    /// data receive it, and image nodes are ignored.
    /// </summary>
    private static void AttachFieldInfo(RectangleF a, NodeGroup b, FormFieldInfo c)
    {
        for (var i = 0; i < b.__n9d7342f3e0a87adfed5bdc0e(); ++i)
        {
            Annotation2 operation = b[i];
            if (operation is NodeGroup)
            {
                AttachFieldInfo(a, (NodeGroup)operation, c);
                continue;
            }

            if (!(operation is TextAnnotationNode))
            {
                continue;
            }

            var textOperation = (TextAnnotationNode)operation;
            if (IsTextInArea(a, textOperation) && textOperation.fdpn() == null)
            {
                textOperation.fdpo(c);
            }
        }
    }

    /// <summary>
    /// Builds the text box horizontally from its bounding box and vertically from the location's Y
    /// minus cffb to Y plus cffa, mapped through the node's matrix when it has one. The text counts
    /// as inside only if the boxes intersect, overlap horizontally by at least one unit, the area's
    /// vertical centre falls within the text box, and the text is not blank. For an area with top
    /// 100 and height 20 the centre is 110, so text spanning 95 to 108 fails.
    /// </summary>
    private static bool IsTextInArea(RectangleF a, TextAnnotationNode b)
    {
        RectangleF bbox = b.__n1edd7beb6fab769ef6fe555f();
        PointF location = b.fdpf();
        RectangleF textBounds = RectangleF.FromLTRB(bbox.Left, location.Y - b.fdox().cffb(), bbox.Right,
                b.fdpf().Y + b.fdox().cffa());
        if (b.__n5005d4380e04f8ec47cf8a24() != null)
        {
            textBounds = b.__n5005d4380e04f8ec47cf8a24().bruj(textBounds);
        }

        double center = a.Top + a.Height * 0.5;
        return textBounds.IntersectsWith(a) &&
               a.Left <= textBounds.Right - 1 &&
               textBounds.Left <= a.Right - 1 &&
               textBounds.Top <= center &&
               textBounds.Bottom >= center &&
               !string.IsNullOrEmpty(b.__n81d8105b693622eeddac9f3b()) &&
               b.__n81d8105b693622eeddac9f3b().Trim() != string.Empty;
    }

    /// <summary>
    /// Fallback for URI links. It finds the first AnnotationBuilder under the group whose HitTester
    /// bounds intersect the area and that has no anchor yet, gives it the anchor and sets
    /// linkAttached. After that, builders are no longer tested, although nested groups are still
    /// walked.
    /// </summary>
    private static void AttachImageAnchor(RectangleF a, NodeGroup b, Bounds c)
    {
        for (var i = 0; i < b.__n9d7342f3e0a87adfed5bdc0e(); ++i)
        {
            Annotation2 operation = b[i];
            if (operation is AnnotationBuilder && !linkAttached)
            {
                var imageOperation = operation as AnnotationBuilder;
                var hitTester = new HitTester();
                if (hitTester.edfy(imageOperation).IntersectsWith(a) &&
                    imageOperation.__n9db3c17b5ccab031b5948247() == null)
                {
                    imageOperation.__n5a238b9d359d951ef98f3127(c);
                    linkAttached = true;
                    continue;
                }
            }

            if (operation is NodeGroup)
            {
                AttachImageAnchor(a, (NodeGroup)operation, c);
            }
        }
    }

    /// <summary>
    /// Anchors to a 10 by 10 box at the destination's left and top on its page; the FitR overload
    /// below uses only Left and Top in the same way.
    /// </summary>
    private static Bounds CreateAnchor(XYZExplicitDestination a)
    {
        var anchor = new Bounds(new RectangleF((float)a.Left, (float)a.Top, 10, 10), a.PageNumber);
        return anchor;
    }

    private static Bounds CreateAnchor(FitRExplicitDestination a)
    {
        var anchor = new Bounds(new RectangleF((float)a.Left, (float)a.Top, 10, 10), a.PageNumber);
        return anchor;
    }

    /// <summary>
    /// Only Html converts the script, through ParseScript with its kind discarded; every other
    /// format, listed or not, returns an empty string.
    /// </summary>
    private static string ConvertScript(string a, SaveFormat b)
    {
        var result = string.Empty;
        switch (b)
        {
            case SaveFormat.Html:
                result = ParseScript(a, out _);
                break;
            case SaveFormat.Pdf:
                break;
            case SaveFormat.Doc:
                break;
            case SaveFormat.Xps:
                break;
            case SaveFormat.Xml:
                break;
            case SaveFormat.TeX:
                break;
            case SaveFormat.DocX:
                break;
            case SaveFormat.Svg:
                break;
            case SaveFormat.MobiXml:
                break;
            case SaveFormat.Excel:
                break;
            case SaveFormat.Epub:
                break;
        }

        return result;
    }

    #endregion

    #region IDisposable Support

    /// <summary>
    /// Releases the render context of the last converted page.
    /// </summary>
    public void Dispose()
    {
        // Repeated calls do nothing. The context is released through afee only when afdn() reports
        // true.
        if (disposed)
        {
            return;
        }

        if (renderContext != null && renderContext.afdn())
        {
            renderContext.afee();
        }

        disposed = true;
    }



    #region Pdf-to-smth conversion

    /// <summary>
    /// Tries the phone, mail, submit and reset parsers in that order and returns the first non-null
    /// text, with b set by that parser. Failing all four, it splits the script into tokens and
    /// wraps the text of each phone or email match in a fixed prefix and suffix. The wrapped parts
    /// are joined after a leading marker, and b stays oNone. Any exception yields an empty string.
    /// </summary>
    private static string ParseScript(string a, out TargetKind b)
    {
        b = TargetKind.oNone;
        try
        {
            var result = ParsePhoneLink(a, ref b);
            if (result != null)
            {
                return result;
            }

            result = ParseMailLink(a, ref b);
            if (result != null)
            {
                return result;
            }

            result = ParseSubmitLink(a, ref b);
            if (result != null)
            {
                return result;
            }

            // Once the reset pattern is present and the script has at least two tokens, this
            // returns a string even when no pair was found, so the token pass below never runs for
            // such scripts.
            result = ParseResetForm(a, ref b);
            if (result != null)
            {
                return result;
            }

            var tokens = a.Split(new[] { StringTable2.GetString2(2122316243) }, StringSplitOptions.RemoveEmptyEntries);
            var regexPhoneNumbers = StringTable2.GetString2(2121731442);
            var regexEmails = StringTable2.GetString2(2121731512);

            var linkTokens = new List<string>();
            int index;
            foreach (var i in tokens)
            {
                var token = i.Replace(StringTable2.GetString2(2122307402), string.Empty);
                if (DraneZo.Text.RegexManager.hepb(token, regexPhoneNumbers).Count > 0)
                {
                    index = token.IndexOf(StringTable2.GetString2(2122311763)) + 1;
                    // The value lies between the first and second occurrences of the delimiter; if
                    // either is missing, Substring throws and the catch returns an empty string.
                    var phoneNumber = token.Substring(index, token.IndexOf(StringTable2.GetString2(2122311763), index + 1) - index);
                    linkTokens.Add(StringTable2.GetString2(2121731419) + phoneNumber + StringTable2.GetString2(2121731407));
                }
                else if (DraneZo.Text.RegexManager.hepb(token, regexEmails).Count > 0)
                {
                    index = token.IndexOf(StringTable2.GetString2(2122311763)) + 1;
                    var email = token.Substring(index, token.IndexOf(StringTable2.GetString2(2122311763), index + 1) - index);
                    linkTokens.Add(StringTable2.GetString2(2121731419) + email + StringTable2.GetString2(2121731407));
                }
            }

            result = StringTable2.GetString2(2121731458) + string.Join(StringTable2.GetString2(2122316243), linkTokens.ToArray());

            return result;
        }
        catch
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Reports a match as TargetKind.oPrint, with the returned text coming from BuildLink.
    /// </summary>
    private static string ParsePhoneLink(string a, ref TargetKind b)
    {
        var script = a;
        var phoneLinkResult = BuildLink(script, StringTable2.GetString2(2121483585), StringTable2.GetString2(2121483698));
        if (phoneLinkResult != null)
        {
            b = TargetKind.oPrint;
        }

        return phoneLinkResult;
    }

    /// <summary>
    /// Reports a match as TargetKind.oMail, with the returned text coming from BuildLink.
    /// </summary>
    private static string ParseMailLink(string a, ref TargetKind b)
    {
        var script = a;
        var emailLinkResult = BuildLink(script, StringTable2.GetString2(2121483687), StringTable2.GetString2(2121483670));
        if (emailLinkResult != null)
        {
            b = TargetKind.oMail;
        }

        return emailLinkResult;
    }

    /// <summary>
    /// Reports a match as TargetKind.oSubmit, with the returned text coming from BuildLink.
    /// </summary>
    private static string ParseSubmitLink(string a, ref TargetKind b)
    {
        var script = a;
        var webLinkResult = BuildLink(script, StringTable2.GetString2(2121483659), StringTable2.GetString2(2121483738));
        if (webLinkResult != null)
        {
            b = TargetKind.oSubmit;
        }

        return webLinkResult;
    }

    /// <summary>
    /// Pairs each field name listed in the first token with a numeric value found in a later token
    /// and joins the pairs with the separator ParseResetFields splits on. The search for each name
    /// starts after the previous match, and a token whose value fails the numeric test still moves
    /// the start. b becomes oReset only when at least one pair was added.
    /// </summary>
    private static string ParseResetForm(string a, ref TargetKind b)
    {
        var resetFormPattern = StringTable2.GetString2(2121484090);
        if (!a.Contains(resetFormPattern))
        {
            return null;
        }

        var tokens = a.Split(new[] { StringTable2.GetString2(2122316243) }, StringSplitOptions.RemoveEmptyEntries);
        if (tokens.Length < 2)
        {
            return null;
        }

        var linkNames = ParseFieldNames(tokens[0], resetFormPattern);
        var result = new List<string>(linkNames.Length * 2);
        var fieldPattern = StringTable2.GetString2(2121484036);
        var valuePattern = StringTable2.GetString2(2121484078);
        var start = 1;
        var ordinal = -1;
        for (var i = 0; i < linkNames.Length; i++)
        {
            var linkName = linkNames[i];
            for (var j = start; j < tokens.Length; j++)
            {
                var clearedValueToken = tokens[j].Replace(StringTable2.GetString2(2122307279), string.Empty);
                if (!clearedValueToken.Contains(fieldPattern) || !clearedValueToken.Contains(linkName))
                {
                    continue;
                }

                var nameAndValue = SplitAt(clearedValueToken, valuePattern);
                if (nameAndValue.Length == 2 && int.TryParse(nameAndValue[1], out ordinal))
                {
                    result.Add(linkName);
                    result.Add(nameAndValue[1]);
                }

                // Skips the token right after the match, so a match at token 1 moves the next
                // search to token 3.
                start = j + 2;
                break;
            }
        }

        if (result.Count > 1)
        {
            b = TargetKind.oReset;
        }

        return string.Join(StringTable2.GetString2(2121483623), result.ToArray());
    }

    /// <summary>
    /// The left part stops one character before the separator, dropping the character in front of
    /// it: "ab=c" split at "=" gives "a" and "c".
    /// </summary>
    private static string[] SplitAt(string a, string b)
    {
        var index = a.IndexOf(b);
        var result1 = a.Substring(0, index - 1);
        var result2 = a.Substring(index + b.Length);
        var result = new[] { result1, result2 };
        return result;
    }

    /// <summary>
    /// Takes the text after the first occurrence of b and splits it into names. It strips a prefix
    /// from the first name and a suffix from the last, and removes the first two characters of
    /// later names that start with a given prefix and are longer than two characters. It returns
    /// null when no names remain.
    /// </summary>
    private static string[] ParseFieldNames(string a, string b)
    {
        var index = a.IndexOf(b) + b.Length;
        var token = a.Substring(index);
        var result = token.Split(new[] { StringTable2.GetString2(2121484047) }, StringSplitOptions.RemoveEmptyEntries);
        if (result.Length == 0)
        {
            return null;
        }

        var firstNameToken = result[0];
        firstNameToken = firstNameToken.Replace(StringTable2.GetString2(2121484152), string.Empty);
        result[0] = firstNameToken;
        var lastNameToken = result[result.Length - 1];
        lastNameToken = lastNameToken.Replace(StringTable2.GetString2(2121976191), string.Empty);
        result[result.Length - 1] = lastNameToken;
        for (var i = 1; i < result.Length; i++)
        {
            if (result[i].StartsWith(StringTable2.GetString2(2121484129)) && result[i].Length > 2)
            {
                result[i] = result[i].Substring(2);
            }
        }

        return result;
    }

    /// <summary>
    /// Returns the fixed prefix followed by c whenever b occurs in the script after one substring
    /// is removed, and returns null otherwise; none of the script's own text goes into the result.
    /// </summary>
    private static string BuildLink(string a, string b, string c)
    {
        var script = a;
        var tokens = script.Replace(StringTable2.GetString2(2122307402), string.Empty);
        var pattern = b;
        if (!tokens.Contains(pattern))
        {
            return null;
        }

        var linkPattern = c;
        var linkPart = StringTable2.GetString2(2121731458) + linkPattern;
        return linkPart;
    }

    #endregion

    #endregion
}
