/*
 * Turns loaded page content into output documents, files, archives and streams through shared
 * static helpers. Loading runs through ConvertPages. It applies the load options' output settings,
 * picks a load mode from the format, and draws each loaded element into the document with a
 * ContentWriter4. When the document has a pipeline, the loader and writer are added to it as
 * stages and the pipeline runs instead. Saving runs through RunConversion and ConvertToQueue,
 * which either build pipeline stages and return null or collect page batches directly.
 * ApplyOutputOptions and the Save helpers either add export, image and document stages to a given
 * runner or write their output at once.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Xsl;
using DraneZo;
using DraneZo.Annotations;
using Rectangle = DraneZo.Rectangle;

/// <summary>
/// Holds only static helpers plus nested helper types, so it is used through derived classes or its
/// internal members and never needs an instance.
/// </summary>
internal abstract class DocumentConverter2
{
    #region Fields

    /// <summary>
    /// Load formats reported as supported by IsLoadOptionsSupported; fixed in the static
    /// constructor.
    /// </summary>
    private static readonly List<LoadFormat> _supportedLoadFormats;
    /// <summary>
    /// Save formats reported as supported by IsSaveFormatSupported and IsSaveOptionsSupported.
    /// </summary>
    private static readonly List<SaveFormat> _supportedSaveFormats;
    /// <summary>
    /// Lock taken around export writes in ApplyOutputOptions, so concurrent conversions do not
    /// export at the same time.
    /// </summary>
    private static object _syncRoot;

    #endregion

    #region Constructors

    static DocumentConverter2()
    {
        // Only XPS and PCL count as supported here, although ToConvertApproach maps more formats
        // to a load mode.
        _supportedLoadFormats = new List<LoadFormat> { LoadFormat.XPS, LoadFormat.PCL };

        _supportedSaveFormats = new List<SaveFormat> {
            SaveFormat.Pdf,
            SaveFormat.Xps,
            SaveFormat.Html,
            SaveFormat.Doc
        };

        _syncRoot = new object();
    }

    #endregion

    /// <summary>
    /// A null options object counts as supported; otherwise the result depends only on whether the
    /// load format is in the supported list.
    /// </summary>
    internal static bool IsLoadOptionsSupported(LoadOptions options)
    {
        if (options == null)
            return true;

        return _supportedLoadFormats.Contains(options.LoadFormat);
    }

    internal static bool IsSaveFormatSupported(SaveFormat options)
    {
        return _supportedSaveFormats.Contains(options);
    }

    internal static bool IsSaveOptionsSupported(SaveOptions options)
    {
        return IsSaveFormatSupported(options.SaveFormat);
    }

    /// <summary>
    /// Each flag test needs every bit of the named flag to be present in driverFlags, not just an
    /// overlap.
    /// </summary>
    internal static bool IsOptionTwoSet(LoadSaveFlags driverFlags)
    {
        return (driverFlags & LoadSaveFlags.FixBrokenLinearGradients) == LoadSaveFlags.FixBrokenLinearGradients;
    }

    internal static bool IsOptionEightSet(LoadSaveFlags driverFlags)
    {
        return (driverFlags & LoadSaveFlags.AllowFontPacks) == LoadSaveFlags.AllowFontPacks;
    }

    internal static bool IsOptionSixteenSet(LoadSaveFlags driverFlags)
    {
        return (driverFlags & LoadSaveFlags.VectorGraphicsDisableClipping) == LoadSaveFlags.VectorGraphicsDisableClipping;
    }

    /// <summary>
    /// True only when neither AllowFontPacks nor VectorGraphicsDisableClipping is set.
    /// </summary>
    internal static bool IsEightAndSixteenUnset(LoadSaveFlags driverFlags)
    {
        if (IsOptionEightSet(driverFlags))
            return false;

        return !IsOptionSixteenSet(driverFlags);
    }

    /// <summary>
    /// True only when both FixBrokenLinearGradients and RemoveBackgroundImage are set; it returns
    /// early when the first is missing.
    /// </summary>
    internal static bool IsTwoAndFourSet(LoadSaveFlags driverFlags)
    {
        if (!IsOptionTwoSet(driverFlags))
            return false;

        return (driverFlags & LoadSaveFlags.RemoveBackgroundImage) == LoadSaveFlags.RemoveBackgroundImage;
    }

    /// <summary>
    /// Convenience overload that always passes false for noFontBeenEmbeded.
    /// </summary>
    internal static void ConvertPages(IList<ResizableBox> operators, Document document, LoadOptions options)
    {
        ConvertPages(operators, document, options, false);
    }

    /// <summary>
    /// Loads the page operators and draws them into the document, either by running the document's
    /// pipeline or by iterating directly. When it takes the pipeline route, the pipeline is
    /// consumed and cleared.
    /// </summary>
    protected static void ConvertPages(IList<ResizableBox> operators, Document document, LoadOptions options, bool noFontBeenEmbeded)
    {
        // Output options are applied first, so any export, image or document stages they create
        // are registered on the pipeline before the loader and writer stages.
        ApplyLoadOptions(operators, options, document.Pipeline);

        // ToConvertApproach throws PdfException for formats with no load mode, so an unsupported
        // format fails here before anything is drawn.
        PageLoader converter = new PageLoader(ToConvertApproach(options.LoadFormat));

        ContentWriter4 drawer = new ContentWriter4(document);
        drawer.SetInitialized(true);
        drawer.SetDrawingToBegin(noFontBeenEmbeded);
        drawer.SetDefaultColor(ObtainDrawingColor(options));
        drawer.LoadOptions = options;

        // With a pipeline, the loader and writer become stages and the run happens inside Run. The
        // pipeline is then disposed and set to null, so later calls on this document see no
        // pipeline.
        if (document.Pipeline != null)
        {
            document.Pipeline.AddStage(converter, 3, document.Pipeline.GetStageIndex());
            document.Pipeline.AddStage(drawer, 1, document.Pipeline.GetStageIndex());
            document.Pipeline.Run();
            document.Pipeline.Dispose();
            document.Pipeline = null;
            return;
        }

        // Without a pipeline, elements are loaded with no target page and drawn one at a time.
        // Each loaded item must be an Element4 or the cast throws.
        foreach (ResizableBox curOperator in converter.Load(operators, null, options))
            drawer.Process((Element4)curOperator);

        // Finish is called only after every element has been processed.
        drawer.Finish();
    }

    /// <summary>
    /// Draws the operators onto the given page through a render context of the given size. For each
    /// loaded element it appends one PageLayout6, carrying a size and a graphics-state snapshot, to
    /// settings.
    /// </summary>
    protected static void MeasurePages(IList<ResizableBox> operators, Document document, LoadOptions options, Page page, SizeF size, IList<PageLayout6> settings)
    {
        PageRenderContext context = new PageRenderContext(page, new RectangleF(0, 0, size.Width, size.Height), true, false);

        ContentWriter4 drawer = new ContentWriter4(context);
        drawer.SetInitialized(true);
        drawer.SetDrawingToBegin(false);
        drawer.SetDefaultColor(ObtainDrawingColor(options));

        // First pass: one layout per input operator, sized from its bounds before anything is
        // drawn.
        IList<PageLayout6> settingsTemp = new List<PageLayout6>();
        foreach (ResizableBox curOperator in operators)
        {
            RectangleF curBounds = new BoundsCalculator4().Calculate(curOperator);
            // The size runs from the origin to the right and bottom edges, so any offset is
            // included; bounds (10, 20, 100, 50) give a size of 110 by 70.
            curBounds = new RectangleF(0, 0, curBounds.Left + curBounds.Width, curBounds.Top + curBounds.Height);

            PageLayout6 curSetting = new PageLayout6();
            curSetting.SetSize(new PointF(curBounds.Width, curBounds.Height));

            settingsTemp.Add(curSetting);
        }

        // Second pass loads with the target page and no options. The result is indexed against
        // settingsTemp, so the loader must not return more elements than there were operators.
        List<ResizableBox> operatorsOfInterest = new PageLoader(ToConvertApproach(options.LoadFormat)).Load(operators, page, null);

        int index = 0;
        foreach (ResizableBox curOperator in operatorsOfInterest)
        {
            drawer.Process((Element4)curOperator);

            // Layouts are paired with loaded elements by position, not by identity.
            PageLayout6 curSetting = settingsTemp[index];
            // The graphics state is copied after drawing the element, so each layout records the
            // state that element left behind.
            curSetting.GetGraphicsState().CopyFrom(context.GetGraphicsState());
            page.EnsureResources();
            curSetting.SetPage(page);

            settings.Add(curSetting);

            index++;
        }

        drawer.Finish();
    }

    /// <summary>
    /// Maps a load format to a load mode: XPS and RTF load directly, a group of markup and print
    /// formats go through layout, and every other value throws PdfException.
    /// </summary>
    private static LoadMode ToConvertApproach(LoadFormat format)
    {
        switch (format)
        {
            case LoadFormat.XPS:
            case LoadFormat.RTF:
                return LoadMode.Direct;

            case LoadFormat.CGM:
            case LoadFormat.HTML:
            case LoadFormat.EPUB:
            case LoadFormat.XSLFO:
            case LoadFormat.PCL:
            case LoadFormat.TEX:
            case LoadFormat.SVG:
            case LoadFormat.GARMENIX:
                return LoadMode.Layout;

            case LoadFormat.XML:
            case LoadFormat.MHT:
            case LoadFormat.PS:
            case LoadFormat.MD:
            case LoadFormat.TXT:
            case LoadFormat.PDFXML:
            case LoadFormat.OFD:
            case LoadFormat.DJVU:
            case LoadFormat.CDR:
            default:
                throw new PdfException("Unsupported");
        }
    }

    /// <summary>
    /// Always returns dark blue; the options argument is not read.
    /// </summary>
    private static DraneZo.Color ObtainDrawingColor(LoadOptions loadOptions)
    {
        return DraneZo.Color.DarkBlue;
    }

    /// <summary>
    /// Returns the largest width over all operators, taking the operator's own width or its
    /// computed bounds widened by defaultHeight. The first child must be a GroupElement2.
    /// </summary>
    protected static double GetMaxPageWidth(List<ResizableBox> operators, double defaultHeight)
    {
        double result = 0;

        PathElement tree;

        foreach (ResizableBox curOperator in operators)
        {
            // The first child's parent is detached while bounds are calculated and reattached
            // afterwards, so the measurement ignores the parent and the tree is left as it was.
            tree = (curOperator[0] as GroupElement2).GetParent();
            (curOperator[0] as GroupElement2).SetParent(null);

            BoundsCalculator4 sizeCalculator = new BoundsCalculator4();
            RectangleF newBounds = sizeCalculator.Calculate(curOperator);

            result = Math.Max(result, curOperator.GetWidth());
            // When bounds start left of zero, width is measured from the origin. Left -5 with
            // width 100 and defaultHeight 10 gives 105; left 5 with the same values gives 110.
            result = Math.Max(result, newBounds.Left < 0 ? newBounds.Left + newBounds.Width + defaultHeight : newBounds.Width + defaultHeight);

            (curOperator[0] as GroupElement2).SetParent(tree);
        }

        return result;
    }

    /// <summary>
    /// Maps each kept 1-based source page number to its 1-based output position. With pages [2, 4]
    /// and a page count of 5, the result is {2→1, 4→2}. A null or empty page list keeps every page.
    /// </summary>
    protected static IDictionary<int, int> BuildPageMap(Document document, int pageCount, UnifiedSaveOptions options)
    {
        IPageSetOptions pageSetOptions = options as IPageSetOptions;
        var pageIds = ((pageSetOptions == null) || (pageSetOptions.ExplicitListOfSavedPages == null) ||
                      (pageSetOptions.ExplicitListOfSavedPages.Length == 0)) ? null : new List<int>(pageSetOptions.ExplicitListOfSavedPages);

        var savedPages = new Dictionary<int, int>();
        for (int index = 0; index < pageCount; index++)
        {
            // When the loop reaches the fifth page (index 4), a ScriptHost3 call on the document
            // decides whether to go on. A false result stops the map after the first four pages.
            if (index == 4)
            {
                if (!(bool)ScriptHost3.GetEngine().Invoke(ScriptHost3.GetResourceStream(), "L;:^D`PfgU", new object[] { document }))
                    break;
            }

            if (IsPageSkipped(index + 1, pageIds))
                continue;

            // The output position is the count of pages already kept plus one, so positions stay
            // dense even when pages are skipped.
            savedPages.Add(index + 1, savedPages.Count + 1);
        }

        return savedPages;
    }

    /// <summary>
    /// False when prepared pages already exist. True when there is no pipeline. Otherwise it asks
    /// the pipeline whether it is ready.
    /// </summary>
    internal static bool IsPipelineReady(Document document)
    {
        if (document.GetPreparedPages() != null)
            return false;

        if (document.Pipeline == null)
            return true;

        return document.Pipeline.IsReady();
    }

    /// <summary>
    /// Prepares pages for saving. It either sets up pipeline stages and returns null, or returns a
    /// PageBatch and, on the fresh path, fills pageCount and state. Glyph caching follows the
    /// options only for the duration of the call.
    /// </summary>
    internal static PageBatch RunConversion(Document document, ref GraphicsState4 state, UnifiedSaveOptions options, ref int pageCount, bool processPages)
    {
        // The previous cache setting is kept so the finally block can restore it.
        bool glyphCacheWasEnabled = GlyphCacheState.SetEnabled(options.CacheGlyphs);
        try
        {
            // Link destinations are collected only when AllowFontPacks is set.
            if (IsOptionEightSet(document.GetLoadSaveFlags()))
                document.CollectLinkDestinations(options);

            IPipelineOptions pipelineOptions = options as IPipelineOptions;

            // Batching needs all of the following: no multithreading, a supported save format,
            // AllowFontPacks set or FixBrokenLinearGradients clear, and a batch size from 1 up to
            // the page count. With 10 pages, a batch size of 3 qualifies and 12 does not.
            if (!options.IsMultiThreading && IsSaveOptionsSupported(options) &&
                (IsOptionEightSet(document.GetLoadSaveFlags()) || !IsOptionTwoSet(document.GetLoadSaveFlags())) &&
                pipelineOptions != null && pipelineOptions.BatchSize > 0 && pipelineOptions.BatchSize <= document.Pages.Count)
            {
                // Replaces any existing pipeline with a new batch controller whose first stage is
                // the page saver.
                document.Pipeline = new BatchController(true, pipelineOptions.BatchSize, document.Pages.Count);
                document.Pipeline.SetFirstStage(new PageSaver2(document, options), 1, document.Pipeline.GetStageIndex());
            }
            else if (document.Pipeline != null && options is IPageSetOptions)
            {
                document.Pipeline.AddStage(new PageSaver(document, options), 1, document.Pipeline.GetStageIndex());
            }

            if (document.Pipeline != null && processPages)
                document.Pipeline.AddStage(new ContentProcessor2(), 3, document.Pipeline.GetStageIndex());

            // Once a pipeline exists, no pages are returned; the caller must run the pipeline.
            // This null is what ConvertToQueue passes on.
            if (document.Pipeline != null)
                return null;

            PageBatch pages;

            // Prepared pages are collected as they are, and pageCount and state are left unchanged
            // on this path.
            if (document.GetPreparedPages() != null)
            {
                pages = new PageSaver(document, options).CollectPages();
                if (processPages)
                    ProcessEachPage(pages);

                return pages;
            }

            // Fresh conversion: the saver supplies the pages, the page count and the graphics
            // state together.
            PageSaver2 saver = new PageSaver2(document, options);
            pages = saver.GetPages();
            pageCount = saver.GetPageCount();
            state = saver.GetGraphicsState();
            if (processPages)
                ProcessEachPage(pages);

            return pages;
        }
        finally
        {
            // The cache is cleared only if it was off before this call and gained entries during
            // it, so entries cached by an enabled caller survive.
            if (!glyphCacheWasEnabled && GlyphCacheState.HasEntries())
                GlyphCacheState.Clear();

            GlyphCacheState.SetEnabled(glyphCacheWasEnabled);
        }
    }

    /// <summary>
    /// Replaces each page in place with its processed form, using a fresh processor per page that
    /// is disposed right after. A result that is not a ResizableBox leaves null in that slot.
    /// </summary>
    internal static void ProcessEachPage(IList<ResizableBox> pages)
    {
        for (int index = 0; index < pages.Count; index++)
        {
            using (ContentProcessor2 processor = new ContentProcessor2())
                pages[index] = processor.Process(new AncestorNode(new Element4[] { pages[index] }))[0] as ResizableBox;
        }
    }

    /// <summary>
    /// Attaches link data to the drawing from the page's link annotations, then optionally merges
    /// adjacent same-background images.
    /// </summary>
    private static void PurifyInputDrawingPage(UnifiedSaveOptions options, Page page, ResizableBox drawing)
    {
        PurifyInputDrawingPage(page, drawing, options.SaveFormat);

        if (options.TryMergeAdjacentSameBackgroundImages)
            ShapeGroupMerger.MergeAll(drawing);
    }

    /// <summary>
    /// Shifts the rectangle by the crop box's lower-left corner. With a crop corner at (50, 30), X
    /// 100 and Y 200 become 50 and 170. Only URI links use this shift; other branches use the raw
    /// annotation rectangle.
    /// </summary>
    private static RectangleF ComputePurifiedBounds(RectangleF bounds, Rectangle cropBox)
    {
        RectangleF boundsTemp = new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height);
        boundsTemp.Offset((float)(-cropBox.LowerLeftX), (float)(-cropBox.LowerLeftY));

        return boundsTemp;
    }

    /// <summary>
    /// For each link annotation, builds an ActionReader from its action or destination and attaches
    /// it to overlapping text and images. The branches are tried in order and only the first match
    /// applies.
    /// </summary>
    private static void PurifyInputDrawingPage(Page page, ResizableBox drawing, SaveFormat format)
    {
        page.SetRawAnnotationsRetrieval(true);
        foreach (Annotation annotation in page.Annotations)
        {
            if (!(annotation is LinkAnnotation))
                continue;

            LinkAnnotation link = (LinkAnnotation)annotation;
            PdfAction linkDestination = link.Action;
            IAppointment explicitDestination = link.Destination;

            if (linkDestination is GoToURIAction)
            {
                RectangleF annotationRect = ComputePurifiedBounds(link.Rect.ToRectF(), page.CropBox);
                string uri = ((GoToURIAction)linkDestination).URI ?? String.Empty;
                ActionReader pageLink = new ActionReader(RectangleF.Empty, uri);
                PurifyInputDrawingPageProcessLink(annotationRect, (Container3)drawing, pageLink);
            }

            else if (linkDestination is JavascriptAction)
            {
                RectangleF annotationRect = link.Rect.ToRectF();
                // JavaScript actions are rewritten into anchor markup only for HTML output; for
                // other formats the link text is empty.
                string script = PurifyInputDrawingPageProcessUriForNotExplicit(((JavascriptAction)linkDestination).Script, format) ?? String.Empty;
                ActionReader pageLink = new ActionReader(RectangleF.Empty, script);
                PurifyInputDrawingPageProcessLink(annotationRect, (Container3)drawing, pageLink);
            }

            else if (linkDestination == null && explicitDestination is XYZExplicitDestination)
            {
                RectangleF annotationRect = link.Rect.ToRectF();
                ActionReader pageLink = PurifyInputDrawingPageRetriveDataForLinkInside((XYZExplicitDestination)explicitDestination);
                PurifyInputDrawingPageProcessLink(annotationRect, (Container3)drawing, pageLink);
            }

            else if (linkDestination is GoToAction && ((GoToAction)linkDestination).Destination is XYZExplicitDestination)
            {
                RectangleF annotationRect = link.Rect.ToRectF();
                ActionReader pageLink = PurifyInputDrawingPageRetriveDataForLinkInside((XYZExplicitDestination)((GoToAction)linkDestination).Destination);
                PurifyInputDrawingPageProcessLink(annotationRect, (Container3)drawing, pageLink);
            }

            else if (linkDestination is GoToAction && ((GoToAction)linkDestination).Destination is FitRExplicitDestination)
            {
                // FitR destinations get a text buffer, so the text of every element linked by this
                // annotation is gathered into it.
                RectangleF annotationRect = link.Rect.ToRectF();
                ActionReader pageLink = PurifyInputDrawingPageRetriveDataForLinkInside((FitRExplicitDestination)((GoToAction)linkDestination).Destination);
                StringBuilder buffer = new StringBuilder();
                PurifyInputDrawingPageProcessLink(annotationRect, (Container3)drawing, pageLink, buffer);
            }

            else if (linkDestination is GoToAction && ((GoToAction)linkDestination).Destination is NamedDestination)
            {
                // Named destinations are resolved through a DestinationCollection built from this
                // page's number. Only XYZ results are attached; any other resolved kind is
                // ignored.
                DestinationCollection dest = new DestinationCollection(page.PageNumber);
                NamedDestination namedDestination = (NamedDestination)((GoToAction)linkDestination).Destination;
                ExplicitDestination explicitDestination2 = dest.GetExplicitDestination(namedDestination.Name, true);
                if (explicitDestination2 is XYZExplicitDestination)
                {
                    RectangleF annotationRect = link.Rect.ToRectF();
                    ActionReader pageLink = PurifyInputDrawingPageRetriveDataForLinkInside((XYZExplicitDestination)explicitDestination2);
                    PurifyInputDrawingPageProcessLink(annotationRect, (Container3)drawing, pageLink);
                }
            }

            else if (linkDestination == null && explicitDestination is NamedDestination)
            {
                DestinationCollection dest = new DestinationCollection(page.PageNumber);
                ExplicitDestination explicitDestination2 = dest.GetExplicitDestination(((NamedDestination)explicitDestination).Name, true);

                if (explicitDestination2 is XYZExplicitDestination)
                {
                    RectangleF annotationRect = link.Rect.ToRectF();
                    ActionReader pageLink = PurifyInputDrawingPageRetriveDataForLinkInside((XYZExplicitDestination)explicitDestination2);
                    PurifyInputDrawingPageProcessLink(annotationRect, (Container3)drawing, pageLink);
                }
            }
        }
    }

    /// <summary>
    /// The link target is a 10 by 10 box at the destination's left and top, on the destination's
    /// page.
    /// </summary>
    private static ActionReader PurifyInputDrawingPageRetriveDataForLinkInside(XYZExplicitDestination linkDestination)
    {
        return new ActionReader(new RectangleF((float)linkDestination.Left, (float)linkDestination.Top, 10, 10), linkDestination.PageNumber);
    }

    private static ActionReader PurifyInputDrawingPageRetriveDataForLinkInside(FitRExplicitDestination linkDestination)
    {
        return new ActionReader(new RectangleF((float)linkDestination.Left, (float)linkDestination.Top, 10, 10), linkDestination.PageNumber);
    }

    /// <summary>
    /// For HTML output, turns each script statement assigning an event or bookmark value into an
    /// anchor tag. The result is "[" followed by the tags joined with ";". Any exception gives an
    /// empty string, as does any non-HTML format.
    /// </summary>
    private static string PurifyInputDrawingPageProcessUriForNotExplicit(string uri, SaveFormat format)
    {
        List<string> cset;
        string temp = String.Empty;
        if (format == SaveFormat.Html)
        {
            try
            {
                // Statements are split on ";" with empty pieces dropped, and single quotes are
                // removed before matching.
                string[] lset = uri.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                cset = new List<string>();
                foreach (string curL in lset)
                {
                    string curLTemp = curL.Replace("'", String.Empty);

                    // A statement reading event = "12" produces <a href="12">. A statement
                    // matching both patterns adds two tags.
                    if (DraneZo.Text.RegexManager.FindAllMatches(curLTemp, @"event = ""([\d]*)""").Count > 0)
                    {
                        // The value is the text between the first double quote and the next one;
                        // the length is the closing quote's index minus the start.
                        int indexOfBeg = curLTemp.IndexOf('"') + 1;
                        string arg = curLTemp.Substring(indexOfBeg, curLTemp.IndexOf('"', indexOfBeg + 1) - indexOfBeg);
                        cset.Add(@"<a href=""" + arg + @""">");
                    }
                    if (DraneZo.Text.RegexManager.FindAllMatches(curLTemp, @"bookmark = ""([A-Z0-9,.:\-_/|  ""]*)""").Count > 0)
                    {
                        int indexOfBeg = curLTemp.IndexOf('"') + 1;
                        string arg = curLTemp.Substring(indexOfBeg, curLTemp.IndexOf('"', indexOfBeg + 1) - indexOfBeg);
                        cset.Add(@"<a href=""" + arg + @""">");
                    }
                }

                temp = "[" + String.Join(";", cset.ToArray());
            }
            catch
            {
                temp = String.Empty;
            }
        }

        return temp;
    }

    /// <summary>
    /// Overload for links that do not collect the linked text.
    /// </summary>
    private static void PurifyInputDrawingPageProcessLink(RectangleF annotationRect, Container3 drawing, ActionReader data)
    {
        PurifyInputDrawingPageProcessLink(annotationRect, drawing, data, null);
    }

    /// <summary>
    /// Walks the drawing tree recursively, giving the link to text and images whose bounds overlap
    /// the annotation. Elements that already carry a link or metadata keep it, so the first
    /// annotation to reach an element wins.
    /// </summary>
    private static void PurifyInputDrawingPageProcessLink(RectangleF annotationRect, Container3 drawing, ActionReader data, StringBuilder nearestText)
    {
        for (int index = 0; index < drawing.GetCount(); index++)
        {
            Element4 element = drawing[index];

            if (element is Container3)
            {
                PurifyInputDrawingPageProcessLink(annotationRect, element as Container3, data, nearestText);
                continue;
            }

            if (element is TextElement)
            {
                TextElement operator_Text = element as TextElement;
                RectangleF cstm = operator_Text.GetBounds();
                PointF operatorTextLocation = operator_Text.GetLocation();
                // The vertical extent is rebuilt from the baseline: ascent above the text location
                // and descent below, keeping the original left and right.
                cstm = RectangleF.FromLTRB(cstm.Left, operatorTextLocation.Y - operator_Text.GetFont().GetAscent(), cstm.Right, operatorTextLocation.Y + operator_Text.GetFont().GetDescent());

                if (operator_Text.GetMatrix() != null)
                    cstm = operator_Text.GetMatrix().TransformRect(cstm);

                // The font resource is released right after its metrics are read.
                operator_Text.GetFontResource().Release();

                // Text must overlap by more than 1 unit on every side. With the annotation's left
                // at 100 and the text's right at 100.5, 100 ≥ 99.5, so the text is skipped.
                if (!cstm.IntersectsWith(annotationRect) || annotationRect.Left >= cstm.Right - 1 || cstm.Left >= annotationRect.Right - 1 ||
                    cstm.Top >= annotationRect.Bottom - 1 || annotationRect.Top >= cstm.Bottom - 1)
                    continue;

                // Blank or whitespace-only text is never linked.
                if (!String.IsNullOrEmpty(operator_Text.GetText()) &&
                    operator_Text.GetText().Trim() != String.Empty && operator_Text.GetLink() == null)
                {
                    if (nearestText != null)
                        nearestText.Append(operator_Text.GetText());

                    operator_Text.SetLink(data);
                }
            }
            else if (element is ImageElement5)
            {
                ImageElement5 imageOnlyOperator = element as ImageElement5;
                // The image's owner must be a GroupElement2 for its matrix to be read.
                GroupElement2 owner = imageOnlyOperator.GetOwner() as GroupElement2;

                TransformMatrix2 matrix = null;

                // Prepending a scale of one over the image size means the image bounds are divided
                // by the image's width and height before the owner matrix applies.
                if (owner.GetMatrix() != null)
                {
                    matrix = owner.GetMatrix().Clone();
                    matrix.Multiply(new TransformMatrix2(1 / imageOnlyOperator.GetSize().Width, 0, 0, 1 / imageOnlyOperator.GetSize().Height, 0, 0),
                                  MatrixOrder.Prepend);
                }

                RectangleF imageBounds = matrix == null ? imageOnlyOperator.GetBounds() : matrix.TransformRect(imageOnlyOperator.GetBounds());

                // Any intersection is enough for an image, with no 1-unit margin, but an image
                // that already has metadata is left alone.
                if (!imageBounds.IntersectsWith(annotationRect) || imageOnlyOperator.GetMetadata() != null)
                    continue;

                imageOnlyOperator.SetMetadata(data);
            }
        }
    }

    /// <summary>
    /// Treats a color as gray when every pair of its red, green and blue channels differs by less
    /// than 10; (100, 105, 108) is gray and (100, 120, 100) is colored.
    /// </summary>
    private static bool IsColored(System.Drawing.Color color)
    {
        if (Math.Abs(color.B - color.R) < 10 && Math.Abs(color.B - color.G) < 10 && Math.Abs(color.G - color.R) < 10)
            return false;
        else
            return true;
    }

    /// <summary>
    /// With no page list, nothing is skipped; otherwise a page is skipped when its number is not in
    /// the list.
    /// </summary>
    private static bool IsPageSkipped(int pageNumber, IList<int> pageIds)
    {
        if (pageIds == null)
            return false;

        return !pageIds.Contains(pageNumber);
    }

    /// <summary>
    /// Wraps RunConversion's batch in a queue, or returns null when the work was handed to a
    /// pipeline.
    /// </summary>
    protected static Queue<ResizableBox> ConvertToQueue(Document document, ref GraphicsState4 state, UnifiedSaveOptions options, ref int pageCount, bool processPages)
    {
        PageBatch operatorToPerform = RunConversion(document, ref state, options, ref pageCount, processPages);

        if (operatorToPerform != null)
            return new Queue<ResizableBox>(operatorToPerform);

        return null;
    }

    protected static string ReadAllText(Stream stream, Encoding encoding)
    {
        return new StreamReader(stream, encoding).ReadToEnd();
    }

    /// <summary>
    /// The same value is stored as both author and creator.
    /// </summary>
    protected static void SetDocumentInfo(Document document, string author, DateTime creationDate)
    {
        document.Info.Author = author;
        document.Info.Creator = author;
        document.Info.CreationDate = creationDate;
    }

    /// <summary>
    /// With a runner, the export becomes a stage at the given index; otherwise the pages are
    /// written at once. This overload also passes an export path.
    /// </summary>
    internal static void SaveKmhOutput(IList<ResizableBox> pages, string path, bool overwrite, string exportPath, ChainRunner<ResizableBox> runner, int stage)
    {
        if (runner != null)
        {
            runner.AddStage(new FileExporter(path, overwrite, stage, exportPath), 1, stage);
            return;
        }

        FileExporter.Write(pages, path, overwrite, exportPath);
    }

    /// <summary>
    /// Same as above without an export path, registered with stage kind 3 instead of 1.
    /// </summary>
    internal static void SaveKmhOutput(IList<ResizableBox> pages, string path, bool overwrite, ChainRunner<ResizableBox> runner, int stage)
    {
        if (runner != null)
        {
            runner.AddStage(new FileExporter(path, overwrite, stage), 3, stage);
            return;
        }

        FileExporter.Write(pages, path, overwrite);
    }

    /// <summary>
    /// Advances the reader itemCount times from the start of the file, then returns its content as
    /// a memory stream; the file is closed before returning.
    /// </summary>
    internal static MemoryStream ReadFileToMemory(string path, int itemCount)
    {
        using (FileStream stream = File.OpenRead(path))
        {
            ItemReader reader = new ItemReader(stream);
            for (int index = 0; index < itemCount; index++)
                reader.MoveNext();

            return reader.ToMemoryStream();
        }
    }

    internal static string ReadTextFile(string path, int itemCount, Encoding encoding)
    {
        return encoding.GetString(ReadFileToMemory(path, itemCount).ToArray());
    }

    /// <summary>
    /// Null metadata fields become empty strings, and the creation date is the current time rather
    /// than the document's own date.
    /// </summary>
    internal static DocumentInfo3 BuildDocumentMetadata(Document document)
    {
        DocumentInfo3 info = new DocumentInfo3();
        info.SetAuthor(document.Info.Author ?? String.Empty);
        info.SetCreator(document.Info.Creator ?? String.Empty);
        info.SetSubject(document.Info.Subject ?? String.Empty);
        info.SetTitle(document.Info.Title ?? String.Empty);
        info.SetKeywords(document.Info.Keywords ?? String.Empty);
        info.SetCreationDate(DateTime.Now);
        return info;
    }

    /// <summary>
    /// A null input gives null rather than an empty list.
    /// </summary>
    protected static List<ResizableBox> ToList(Queue<ResizableBox> pages)
    {
        if (pages == null)
            return null;

        return new List<ResizableBox>(pages);
    }

    protected static List<ResizableBox> ToList(ResizableBox[] pages)
    {
        if (pages == null)
            return null;

        return new List<ResizableBox>(pages);
    }

    /// <summary>
    /// Writes entries either into one archive at archivePath or as separate files.
    /// </summary>
    protected static void WriteEntries(Queue<OutputEntry> entries, string archivePath, bool asArchive)
    {
        if (asArchive)
        {
            WriteEntriesToArchive(entries, archivePath);
            return;
        }

        WriteEntriesToFiles(entries);
    }

    /// <summary>
    /// Dequeues every entry, so the queue is empty afterwards. Each file path is normalized before
    /// writing.
    /// </summary>
    private static void WriteEntriesToFiles(Queue<OutputEntry> entries)
    {
        while (entries.Count > 0)
        {
            OutputEntry entry = entries.Dequeue();
            File.WriteAllBytes(SecureStringUtil.NormalizeFilePath(entry.GetFileName()), entry.GetData());
        }
    }

    /// <summary>
    /// Any existing archive is deleted first. Entries are stored under their file name only, so
    /// "out/a/p1.html" is stored as "p1.html".
    /// </summary>
    private static void WriteEntriesToArchive(Queue<OutputEntry> entries, string archivePath)
    {
        File.Delete(archivePath);
        using (FileStream stream = new FileStream(archivePath, FileMode.Create))
        {
            ArchiveWriter archive = new ArchiveWriter(stream);
            while (entries.Count > 0)
            {
                OutputEntry entry = entries.Dequeue();
                archive.AddBytes(Path.GetFileName(entry.GetFileName()), entry.GetData());
            }

            archive.Save();
        }
    }

    /// <summary>
    /// Uses an archive when one is requested or when there is more than one entry. A single entry
    /// is copied raw, and an empty queue with no archive requested writes nothing.
    /// </summary>
    protected static void StreamEntries(Queue<OutputEntry> entries, Stream stream, bool asArchive)
    {
        if (asArchive || entries.Count > 1)
        {
            WriteArchiveToStream(entries, stream);
            return;
        }

        CopyEntriesToStream(entries, stream);
    }

    private static void CopyEntriesToStream(Queue<OutputEntry> entries, Stream stream)
    {
        while (entries.Count > 0)
        {
            OutputEntry entry = entries.Dequeue();
            // Writes in 4096-byte chunks; 10000 bytes go out as 4096, 4096 and 1808.
            for (int offset = 0; offset < entry.GetData().Length; offset += 4096)
                stream.Write(entry.GetData(), offset, Math.Min(4096, entry.GetData().Length - offset));
        }
    }

    /// <summary>
    /// Entries are named by their 1-based position: "1", "2" and so on. The caller's stream
    /// receives the archive and is not closed here.
    /// </summary>
    private static void WriteArchiveToStream(Queue<OutputEntry> entries, Stream stream)
    {
        ArchiveWriter archive = new ArchiveWriter(stream);
        int index = 1;
        while (entries.Count > 0)
        {
            OutputEntry entry = entries.Dequeue();
            archive.AddBytes(String.Format("{0}", index), entry.GetData());
            index++;
        }

        archive.Save();
    }

    /// <summary>
    /// Save variant, passing the caller's font-embedding choice and the external resource settings.
    /// </summary>
    protected static void ApplySaveOptions(List<ResizableBox> pages, SaveOptions options, bool embedFonts, BatchController controller)
    {
        ApplyOutputOptions(pages, options.outputFolder, options.imageFolder, options.fontFolder, embedFonts, options.exportFolder, options.resourceSettings, options.externalResourceSettings, controller);
    }

    /// <summary>
    /// Load variant: fonts are always embedded and no document info is passed.
    /// </summary>
    protected static void ApplyLoadOptions(IList<ResizableBox> pages, LoadOptions options, BatchController controller)
    {
        ApplyOutputOptions(pages, options.outputFolder, options.imageFolder, options.fontFolder, true, options.exportFolder, options.resourceSettings, null, controller);
    }

    /// <summary>
    /// Each non-null path adds one output step, and they are added in a fixed order: export, shared
    /// export, images, then document. Without a controller the stage index is int.MaxValue, and
    /// each helper writes at once because its runner is null.
    /// </summary>
    internal static void ApplyOutputOptions(IList<ResizableBox> pages, string outputPath, string documentPath, string imagePath, bool embedFonts, string exportPath, OutputFormat format, DocumentInfo3 info, BatchController controller)
    {
        if (outputPath != null)
            SaveKmhOutput(pages, outputPath, true, exportPath, controller, controller != null ? controller.GetStageIndex() : int.MaxValue);

        if (exportPath != null)
        {
            lock (_syncRoot)
                SaveKmhOutput(pages, exportPath, true, controller, controller != null ? controller.GetStageIndex() : int.MaxValue);
        }

        if (imagePath != null)
            SaveWithNym(pages, imagePath, controller, controller != null ? controller.GetStageIndex() : int.MaxValue);

        if (documentPath != null)
            SaveDocument(pages, documentPath, info, format, embedFonts, controller, controller != null ? controller.GetStageIndex() : int.MaxValue);
    }

    /// <summary>
    /// Writes pages as a document in the standard or processed format; any other format throws
    /// PdfException. With a runner it adds stages; otherwise it renders and saves at once.
    /// </summary>
    protected static void SaveDocument(IList<ResizableBox> pages, string path, DocumentInfo3 info, OutputFormat format, bool embedFonts, ChainRunner<ResizableBox> runner, int stage)
    {
        DocumentInfo3 documentInfo = info ?? CreateDefaultDocumentInfo();
        LayoutState5 layoutState = new LayoutState5();

        switch (format)
        {
            case OutputFormat.Standard:
                // For standard output without embedding, both general and standard-font embedding
                // are turned off.
                if (!embedFonts)
                {
                    layoutState.GetInnerState().SetEmbedFonts(false);
                    layoutState.GetInnerState().SetEmbedStandardFonts(false);
                }
                break;
            case OutputFormat.Processed:
                break;
            default:
                throw new PdfException("Unsupported output format");
        }

        if (runner != null)
        {
            if (format == OutputFormat.Processed)
                runner.AddStage(new ContentProcessor2(), 3, stage);

            // The output file is created now and handed to the renderer stage, which keeps it for
            // the pipeline run.
            runner.AddStage(new PageRenderer(new FileStream(path, FileMode.Create), documentInfo, layoutState, true, false), 1, stage);
            return;
        }

        PageRenderer renderer = new PageRenderer(documentInfo, layoutState, false);
        using (ContentProcessor2 processor = new ContentProcessor2())
        {
            foreach (ResizableBox page in pages)
                renderer.EnqueueOperation(format == OutputFormat.Processed ? processor.Process(new AncestorNode(new Element4[] { page }))[0] as ResizableBox : page);

            // The renderer is flushed before its resources are saved, so every queued page is
            // included in the file.
            renderer.FlushRenderer();

            using (FileStream stream = new FileStream(path, FileMode.Create))
                renderer.GetResources().Save(stream);
        }
    }

    /// <summary>
    /// Fallback metadata when no document info is given: "Unknown" author and creator and the
    /// current time.
    /// </summary>
    private static DocumentInfo3 CreateDefaultDocumentInfo()
    {
        DocumentInfo3 info = new DocumentInfo3();
        info.SetAuthor("Unknown");
        info.SetCreator("Unknown");
        info.SetCreationDate(DateTime.Now);
        return info;
    }

    /// <summary>
    /// Image export becomes a stage when a runner is given; otherwise every page is exported at
    /// once.
    /// </summary>
    protected static void SaveWithNym(IList<ResizableBox> pages, string path, ChainRunner<ResizableBox> runner, int stage)
    {
        if (runner != null)
        {
            runner.AddStage(new ImageExporter2(path), 3, stage);
            return;
        }

        ImageExporter2.ExportAll(pages, path);
    }

    /// <summary>
    /// Returns the XSLT result as UTF-8 bytes and, when dumpPath is not empty, also writes the
    /// result text to that file.
    /// </summary>
    internal static MemoryStream TransformToMemory(Stream xml, Stream xslt, string dumpPath)
    {
        string result = ApplyXslt(xml, xslt, null);
        MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(result));

        if (!String.IsNullOrEmpty(dumpPath))
            File.WriteAllText(dumpPath, result);

        return stream;
    }

    /// <summary>
    /// Parses both inputs, transforms the XML with the stylesheet, and returns the output as a
    /// string.
    /// </summary>
    internal static string ApplyXslt(Stream xml, Stream xslt, XsltArgumentList arguments)
    {
        SafeXmlDocument inputDocument = new SafeXmlDocument();
        inputDocument.Load(xml);

        XmlReaderSettings readerSettings = new XmlReaderSettings();
        // The input is re-read from its serialized text with DTD processing prohibited, so a DTD
        // in that text makes the reader throw.
        readerSettings.DtdProcessing = DtdProcessing.Prohibit;
        XmlReader inputReader = XmlReader.Create(new StringReader(inputDocument.OuterXml), readerSettings);

        SafeXmlDocument stylesheetDocument = new SafeXmlDocument();
        stylesheetDocument.Load(xslt);

        XslCompiledTransform transform = new XslCompiledTransform();
        XmlReader stylesheetReader = XmlReader.Create(new StringReader(stylesheetDocument.OuterXml));
        transform.Load(stylesheetReader);

        StringBuilder output = new StringBuilder();
        XmlWriterSettings writerSettings = new XmlWriterSettings();
        // Auto conformance lets the transform emit fragments as well as whole documents.
        writerSettings.ConformanceLevel = ConformanceLevel.Auto;
        XmlWriter writer = XmlWriter.Create(output, writerSettings);

        if (arguments != null)
            transform.Transform(inputReader, arguments, writer);
        else
            transform.Transform(inputReader, writer);

        return output.ToString();
    }

    #region Nested classes

    /// <summary>
    /// Base with file-writing helpers that create the target directory before writing.
    /// </summary>
    internal class FileWriter
    {
        /// <summary>
        /// A relative path is resolved against the current directory, and the parent directory is
        /// created when it is missing.
        /// </summary>
        protected void EnsureDirectoryExists(string path)
        {
            if (!Path.IsPathRooted(path))
                path = Path.GetFullPath(path);

            string fullPathToDirectory = Path.GetFullPath(Path.GetDirectoryName(path));
            if (!Directory.Exists(fullPathToDirectory))
                Directory.CreateDirectory(fullPathToDirectory);
        }

        /// <summary>
        /// Copies the stream from its current position to the file in 1024-byte chunks, replacing
        /// any existing file.
        /// </summary>
        protected void WriteStreamToFile(Stream stream, string path)
        {
            EnsureDirectoryExists(path);
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                int readedCount;

                byte[] buffer = new byte[1024];
                while ((readedCount = stream.Read(buffer, 0, buffer.Length)) > 0)
                    fs.Write(buffer, 0, readedCount);
            }
        }

        protected void WriteBytesToFile(byte[] data, string path)
        {
            EnsureDirectoryExists(path);
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
                fs.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Returns dirTo relative to the directory pathFrom. The appended backslash makes pathFrom
        /// act as a directory, so from C:\a\b to C:\a\b\c\d.png the result is c\d.png with local
        /// separators. An empty argument throws.
        /// </summary>
        protected static string GetRelativePath(string pathFrom, string dirTo)
        {
            if (String.IsNullOrEmpty(pathFrom))
                throw new ArgumentNullException("pathFrom");

            if (String.IsNullOrEmpty(dirTo))
                throw new ArgumentNullException("dirTo");

            Uri urlFrom = new Uri(pathFrom + "\\");
            Uri urlTo = new Uri(dirTo);

            return Uri.UnescapeDataString(urlFrom.MakeRelativeUri(urlTo).ToString()).Replace('/', Path.DirectorySeparatorChar);
        }
    }

    /// <summary>
    /// A list of pages built once from an existing list.
    /// </summary>
    internal sealed class PageBatch : List<ResizableBox>
    {
        internal PageBatch(List<ResizableBox> aggregation)
        {
            AddRange(aggregation);
        }

        /// <summary>
        /// Releases the page two places behind the count given. A count of 5 releases index 3;
        /// counts that land outside the list do nothing.
        /// </summary>
        internal void ReleaseItem(int membersCounted)
        {
            int baseIndex = membersCounted - 2;
            if (baseIndex > -1 && baseIndex < Count)
                this[baseIndex].ReleaseResources();
        }
    }

    /// <summary>
    /// Resolves resources with optional credentials, a timeout and a custom loading delegate; local
    /// files can come from the delegate or be read from disk.
    /// </summary>
    internal class ResourceResolver : Aspose.Foundation.UriResolver.UriResolver
    {
        #region Fields

        private ICredentials _credentials;
        private LoadOptions.ResourceLoadingStrategy _strategy;
        /// <summary>
        /// Starts at -1, the lowest value SetTimeout accepts.
        /// </summary>
        private int _timeout = -1;

        #endregion

        #region Constructors

        /// <summary>
        /// Uses the default credentials and then validates the timeout, so an invalid value throws
        /// after construction has begun.
        /// </summary>
        internal ResourceResolver(int timeout)
            : this(CredentialCache.DefaultCredentials)
        {
            SetTimeout(timeout);
        }

        internal ResourceResolver(ICredentials credentials)
        {
            SetCredentials(credentials);
        }

        #endregion

        #region Internal methods

        internal int GetTimeout()
        {
            return _timeout;
        }

        internal void SetTimeout(int TimeOut)
        {
            if (TimeOut < -1)
                throw new ArgumentOutOfRangeException("Timeout is out of range");

            _timeout = TimeOut;
        }

        internal ICredentials GetCredentials()
        {
            return _credentials;
        }

        internal void SetCredentials(ICredentials credentials)
        {
            _credentials = credentials;
        }

        internal LoadOptions.ResourceLoadingStrategy GetLoadingStrategy()
        {
            return _strategy;
        }

        internal void SetLoadingStrategy(LoadOptions.ResourceLoadingStrategy value)
        {
            _strategy = value;
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Asks the custom strategy first. Its exception is rethrown, and missing data without a
        /// cancellation throws PdfException. A cancelled load falls through to reading the file
        /// from disk.
        /// </summary>
        protected override byte[] ReadLocalFileResource(Uri url, ref string MIMEType)
        {
            if (GetLoadingStrategy() != null)
            {
                LoadOptions.ResourceLoadingResult loadingResult = GetLoadingStrategy()(url.OriginalString);

                if (loadingResult.ExceptionOfLoadingIfAny != null)
                    throw loadingResult.ExceptionOfLoadingIfAny;

                if (loadingResult.Data == null && !loadingResult.LoadingCancelled)
                    throw new PdfException("Custom resource loader specifies no exception, data and doesn't cancel loading");

                if (!loadingResult.LoadingCancelled)
                {
                    MIMEType = loadingResult.MIMETypeIfKnown;

                    return loadingResult.Data;
                }
            }

            byte[] buffer = null;

            // Escaped backslashes and spaces in the local path are turned back into their literal
            // characters before the file is opened.
            using (FileStream fs = new FileStream(url.LocalPath.Replace("%5C", "\\").Replace("%20", " "), FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                buffer = new byte[fs.Length];
                fs.Read(buffer, 0, (int)fs.Length);
            }

            return buffer;
        }

        #endregion
    }

    /// <summary>
    /// A named block of output bytes that will be written to a file, an archive or a stream.
    /// </summary>
    protected sealed class OutputEntry
    {
        private Byte[] _data;
        private string _name = String.Empty;

        internal OutputEntry(string name, Byte[] data)
        {
            _name = name;
            // The constructor stores a copy of the data, but SetData and GetData pass the array
            // through without copying.
            _data = data == null ? null : (Byte[])data.Clone();
        }

        internal String GetFileName()
        {
            return _name;
        }

        internal void SetFileName(string value)
        {
            _name = value;
        }

        internal Byte[] GetData()
        {
            return _data;
        }

        internal void SetData(Byte[] value)
        {
            _data = value;
        }
    }

    #endregion
}
