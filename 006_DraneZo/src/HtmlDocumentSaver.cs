/*
 * Converts a Document into HTML, written either to a file path or to a single caller-supplied
 * stream. Save checks the options, applies font settings, creates a SaveProgress, runs the
 * conversion, and then calls SavePages. SavePages builds a layout writer from the options and
 * hands it, together with an HtmlResourceSaver, either to a ConcurrentRunner (when document.hdpe
 * is set) or to HtmlDocumentWriter.WriteDocument. The nested HtmlResourceSaver decides, based on
 * the embedding mode and any user strategy delegates, whether each image, font, CSS unit and page
 * goes inline as a data URL, to a callback, or to a file next to the output. It keeps state across
 * calls: the current page number, queues of page markup and paths waiting for shared CSS, a
 * per-font result cache and a URL cache.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DraneZo;
using DraneZo.Text;

internal partial class HtmlDocumentSaver : DocumentConverter2
{
    internal static void Save(Document document, string outPath, Stream outStream, HtmlSaveOptions outOptions)
    {
        // Options are required, and a path combined with a stream is rejected. Either one on its
        // own gets through these checks, and the choice of stream or path then steers every later
        // branch.
        if (outOptions == null)
            throw new PdfException(StringTable5.Lookup(-845051557));
        if (!string.IsNullOrEmpty(outPath) && outStream != null)
            throw new PdfException(StringTable5.Lookup(-844471663));

        // ignoreFonts holds the value fysw() returned before fysx is given
        // IgnoreResourceFontErrors, so the finally block can pass that earlier value back once the
        // save ends, even if it fails.
        FontNameNormalizer.fysq().fysv(outOptions.DefaultFontName);
        bool ignoreFonts = FontNameNormalizer.fysq().fysw();
        FontNameNormalizer.fysq().fysx(outOptions.IgnoreResourceFontErrors);

        // True only when at least one font source is supplied. The same flag decides both font
        // registration here and the forced garbage collection in the finally block.
        bool isCompressionSet = outOptions.FontSources != null && outOptions.FontSources.Count > 0;
        if (isCompressionSet)
            RegisterFontSources(outOptions.FontSources, document);

        // Only a non-default strategy is pushed to the document. With Default, the document keeps
        // whatever it had.
        if (outOptions.FontEncodingStrategy != HtmlSaveOptions.FontEncodingRules.Default)
            document.hdru(outOptions.FontEncodingStrategy);

        // hgps is told whether output goes to a stream. Its counterpart hgpx runs in the finally
        // block on every exit path.
        outOptions.hgps(outStream != null);

        // The two progress configurations differ only in their three numeric arguments (25/65/10
        // versus 0/87/13). Each triple sums to 100. The choice depends on the same IsPipelineReady
        // test that is passed to RunConversion and SavePages.
        if (IsPipelineReady(document))
            outOptions.hksm = new SaveProgress((UnifiedSaveOptions)outOptions, outOptions.hkso(document), 25, 65, 10, outOptions.CustomProgressHandler, outOptions.SaveFormat, document.hdqr());
        else
            outOptions.hksm = new SaveProgress((UnifiedSaveOptions)outOptions, outOptions.hkso(document), 0, 87, 13, outOptions.CustomProgressHandler, outOptions.SaveFormat, document.hdqr());

        // RunConversion may assign tempData through its ref parameter. It starts as null so the
        // finally block can tell whether there is anything to release.
        GraphicsState4 tempData = null;

        try
        {
            int imageCounter = 0;
            // imageCounter starts at zero and is passed by ref, so the conversion can advance it.
            // The pipeline flag is evaluated again here rather than reused from the progress
            // setup.
            var addPagesData = RunConversion(document, ref tempData, outOptions, ref imageCounter, IsPipelineReady(document));

            // Writing runs inside the try, so a failure while saving pages still reaches the
            // cleanup below.
            SavePages(document, addPagesData, outPath, outStream, outOptions);
        }
        finally
        {
            outOptions.hgpx();
            // hdpe is disposed and then nulled. SavePages branches on whether it is null, so
            // leaving a disposed instance in place would send a later save down the concurrent
            // path.
            document.hdpe?.Dispose();
            document.hdpe = null;
            // ebwe is called only when tempData exists and ebvn reports true.
            if (tempData != null && tempData.ebvn())
                tempData.ebwe();
            // The text run caches are cleared on every exit from Save, successful or not.
            TextRunElement.ClearCaches();
            FontNameNormalizer.fysq().fysx(ignoreFonts);

            // A full collection is forced only when font sources were registered for this save.
            if (isCompressionSet)
                System.GC.Collect();
        }
    }
    /// <summary>
    /// Adds every font file from the supplied sources to the document's font dictionaries. Each
    /// face is keyed by its name-table Description entry, so a later face with the same description
    /// goes through the same registration call with that key.
    /// </summary>
    protected static void RegisterFontSources(FontSourceCollection fontSources, Document document)
    {
        Dictionaries fontMap = document.coreDocument.__ncbd6926d3dff3920e619abe1().__n1374713867e8e3372998cc0d().__n553c0e6e4125b10da179cb23();
        // Both capacities are raised to at least the source count and never lowered. For example,
        // 10 with 3 sources stays 10, while 2 with 5 sources becomes 5.
        fontMap.ezmr().epar(System.Math.Max(fontMap.ezmr().epaq(), fontSources.Count));
        fontMap.ezmp().cerl(System.Math.Max(fontMap.ezmp().cerk(), fontSources.Count));
        foreach (FontSource fs in fontSources)
        {
            FontFile3[] fontFiles = fs.__nbbe7a3911920c6f56e7fb302();
            foreach (FontFile3 fontFile in fontFiles)
            {
                // The `as` cast yields null for anything that is not a FontFile2, and such files
                // are skipped silently.
                var fileUsage = ElementBase5.Create(fontFile) as FontFile2;
                if (fileUsage != null)
                {
                    fontMap.ezmr().__n19895a12ee4e46facaf22927(fileUsage.__n0b73f6506d65c31e0cda82bf().flzj().ftaf(NameTable5.NameId.Description), fileUsage);
                }
            }
        }
    }
    /// <summary>
    /// Both branches first apply the save options and build a layout writer, then differ in how
    /// pages are produced. With document.hdpe set, pages go through a ConcurrentRunner and the
    /// method returns early. Otherwise HtmlDocumentWriter writes them using addPagesData.
    /// </summary>
    private static void SavePages(Document document, DocumentConverter2.PageBatch addPagesData, string outPath, Stream outStream, HtmlSaveOptions outOptions)
    {
        ApplySaveOptions(addPagesData, outOptions, true, document.hdpe);
        BaseElement outDoc = CreateLayoutOptions(outOptions);
        // The writer receives the document's hdrw value and the same pipeline flag Save used for
        // its progress setup.
        outDoc.bqfi(document.hdrw());
        outDoc.bqfk(IsPipelineReady(document));

        if (document.hdpe != null)
        {
            // In the concurrent branch the page map comes from hdpe.ggrg() instead of the
            // document's page collection.
            outDoc.bqfg(BuildPageMap(document, document.hdpe.ggrg(), outOptions));
            // This resource saver gets a new, empty PageBatch, so the ReleaseItem callback
            // registered for it refers to that empty batch and not to addPagesData.
            var emitter = outStream != null ? CreateResourceSaver(outStream, outOptions, new DocumentConverter2.PageBatch()) : CreateResourceSaver(outPath, outOptions, new DocumentConverter2.PageBatch());
            // For stream output, the runner is named with a fixed lookup string instead of a path.
            // The writer's bqff() count is passed alongside hdpe.ggrf().
            document.hdpe.ecdi(new ConcurrentRunner(outStream != null ? StringTable5.Lookup(-844470343) : outPath, outDoc, emitter, outOptions.hksm, outDoc.bqff().Count, true), 1, document.hdpe.ggrf());
            // ecdj is called only after ecdi has been handed the runner.
            document.hdpe.ecdj();
            return;
        }
        // The page count is hdqu().Count when hdqu() returns a collection, and the full
        // Pages.Count otherwise.
        outDoc.bqfg(BuildPageMap(document, document.hdqu() == null ? document.Pages.Count : document.hdqu().Count, outOptions));
        var emitter2 = outStream != null ? CreateResourceSaver(outStream, outOptions, addPagesData) : CreateResourceSaver(outPath, outOptions, addPagesData);
        // The same fixed name replaces the path for stream output, matching the concurrent branch.
        HtmlDocumentWriter.WriteDocument(outStream != null ? StringTable5.Lookup(-844470343) : outPath, outDoc, addPagesData, emitter2, outOptions.hksm);

    }

    /// <summary>
    /// Registers two callbacks on the progress object so it can release batch items and clear the
    /// saver's URL cache. This is shared by both factory overloads and runs after each has set its
    /// own fields.
    /// </summary>
    private static void ConfigureResourceSaver(HtmlSaveOptions outInfo, HtmlDocumentSaver.HtmlResourceSaver obj, DocumentConverter2.PageBatch addPagesData)
    {
        obj.markupMode = outInfo.HtmlMarkupGenerationMode;
        // ReleaseItem is bound to whichever PageBatch the caller passed. In the concurrent branch
        // that is the fresh, empty batch.
        outInfo.hksm.efdp(new UnifiedSaveOptions.abza(addPagesData.ReleaseItem));
        outInfo.hksm.efdp(new UnifiedSaveOptions.abza(obj.ClearUrlCache));

    }

    private static HtmlDocumentSaver.HtmlResourceSaver CreateResourceSaver(string outPath, HtmlSaveOptions outInfo, DocumentConverter2.PageBatch addPagesData)
    {
        // The path overload copies each setting into a field after construction. The folder fields
        // are set only here, so image folder redirection happens only when writing to a path.
        HtmlDocumentSaver.HtmlResourceSaver obj = new HtmlDocumentSaver.HtmlResourceSaver(outPath, outInfo.CustomStrategyOfCssUrlCreation);
        obj.svgImageFolder = outInfo.SpecialFolderForSvgImages;
        obj.allImagesFolder = outInfo.SpecialFolderForAllImages;
        obj.resourceSavingStrategy = outInfo.CustomResourceSavingStrategy;
        obj.cssSavingStrategy = outInfo.CustomCssSavingStrategy;
        obj.cssUrlStrategy = outInfo.CustomStrategyOfCssUrlCreation;
        obj.htmlSavingStrategy = outInfo.CustomHtmlSavingStrategy;
        obj.splitCssIntoPages = outInfo.SplitCssIntoPages;
        obj.embeddingMode = outInfo.PartsEmbeddingMode;
        obj.cssSplitMode = getPageOutputMode(outInfo);
        if (outInfo.ExplicitListOfSavedPages != null)
        {
            // The page list is copied, so later changes to the options array do not alter the
            // HTML-to-PDF page mapping used by GetPdfPageNumber.
            obj.pageNumbers = (int[])outInfo.ExplicitListOfSavedPages.Clone();
        }

        ConfigureResourceSaver(outInfo, obj, addPagesData);
        return obj;
    }

    private static HtmlDocumentSaver.HtmlResourceSaver CreateResourceSaver(Stream outStream, HtmlSaveOptions outInfo, DocumentConverter2.PageBatch addPagesData)
    {
        // The stream overload passes most settings through the constructor. svgImageFolder,
        // allImagesFolder and pageNumbers are left null, so GetPdfPageNumber returns the HTML page
        // number unchanged.
        HtmlDocumentSaver.HtmlResourceSaver obj = new HtmlDocumentSaver.HtmlResourceSaver(outStream, outInfo.CustomStrategyOfCssUrlCreation, outInfo.CustomCssSavingStrategy, outInfo.CustomResourceSavingStrategy, outInfo.CustomHtmlSavingStrategy, outInfo.PartsEmbeddingMode, getPageOutputMode(outInfo));
        obj.splitCssIntoPages = outInfo.SplitCssIntoPages;

        ConfigureResourceSaver(outInfo, obj, addPagesData);
        return obj;
    }

    private static HtmlDocumentSaver.HtmlResourceSaver.CssSplitMode getPageOutputMode(HtmlSaveOptions outInfo)
    {
        // SplitCssIntoPages set gives PerPage CSS handling, and anything else gives Shared, where
        // pages wait for the single CSS unit.
        return outInfo.SplitCssIntoPages ? HtmlDocumentSaver.HtmlResourceSaver.CssSplitMode.PerPage : HtmlDocumentSaver.HtmlResourceSaver.CssSplitMode.Shared;
    }

    protected static BaseElement CreateLayoutOptions(HtmlSaveOptions outInfo)
    {
        // Any document type other than Xhtml gets a FlowLayoutWriter. Xhtml gets a
        // FixedLayoutWriter. Both are then configured by the overload below.
        if (outInfo.DocumentType != HtmlDocumentType.Xhtml)
        {
            BaseElement doc = new FlowLayoutWriter();
            return CreateLayoutOptions(outInfo, doc);
        }
        return CreateLayoutOptions(outInfo, new FixedLayoutWriter());
    }

    /// <summary>
    /// Copies the HTML options onto the layout writer one setting at a time and returns the same
    /// instance. Some setters receive derived booleans rather than the raw option.
    /// </summary>
    protected static BaseElement CreateLayoutOptions(HtmlSaveOptions outInfo, BaseElement outDoc)
    {
        outDoc.bqfq(outInfo.FlowLayoutParagraphFullWidth);
        // Receives true only when fixed layout and simple textbox grouping are both enabled.
        outDoc.bqfo(outInfo.FixedLayout && outInfo.SimpleTextboxModeGrouping);

        outDoc.bqdo(outInfo.UseZOrder);
        // bqel is always set to true, whatever the options say.
        outDoc.bqel(true);
        outDoc.bqdm(outInfo.MinimalLineWidth);
        outDoc.bqew(outInfo.PreventGlyphsGrouping);
        outDoc.bqdz(outInfo.FixedLayout);
        outDoc.bqfa(outInfo.ImageResolution);
        outDoc.bqdv(outInfo.RemoveEmptyAreasOnTopAndBottom);
        // getImageMode maps both PNG-via-SVG modes to PngInSvg. Whether the PNGs are external is
        // carried separately by the cnhh flag two lines below.
        outDoc.bqep(getImageMode(outInfo.RasterImagesSavingMode));

        outDoc.bqem().cnhh(hasExternalReferencedImage(outInfo));
        // cnhj is true only for EmbedAllIntoHtml. EmbedCssOnly and NoEmbedding both give false.
        outDoc.bqem().cnhj(outInfo.PartsEmbeddingMode == HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml);

        // An empty or null prefix leaves the writer's current class prefix untouched.
        if (!string.IsNullOrEmpty(outInfo.CssClassNamesPrefix))
            outDoc.bqeq().ajwb(outInfo.CssClassNamesPrefix);
        outDoc.bqeb(outInfo.CompressSvgGraphicsIfAny);
        outDoc.bqed(outInfo.SplitIntoPages);
        outDoc.bqem().cnhl(outInfo.SplitCssIntoPages);
        // True only for the em-units-with-rounding-compensation method. Every other positioning
        // method gives false.
        outDoc.bqds(outInfo.LettersPositioningMethod == HtmlSaveOptions.LettersPositioningMethods.UseEmUnitsAndCompensationOfRoundingErrorsInCss);
        // bqdx is true only for WOFF, while bqdq below receives the full format mapping, including
        // All for SaveInAllFormats.
        outDoc.bqdx(outInfo.FontSavingMode == HtmlSaveOptions.FontSavingModes.AlwaysSaveAsWOFF);
        outDoc.bqdq(getSavingModeFlags(outInfo.FontSavingMode));
        outDoc.bqfc(outInfo.DefaultFontName);
        outDoc.bqfm(outInfo.ExcludeFontNameList);
        outDoc.bqej(outInfo.TrySaveTextUnderliningAndStrikeoutingInCss);
        // Right-to-left is signalled only when hgpv() returns Direction.R2L.
        outDoc.bqfe(outInfo.hgpv() == Direction.R2L);
        outDoc.bqdk(outInfo.Title);
        outDoc.bqfs(outInfo.IgnoredTextFontSize);
        outDoc.bqfu(outInfo.TryMergeFragments);

        processPageMargins(outInfo, outDoc.bqeg());
        processPageBorders(outInfo.PageBorderIfAny, outDoc);
        outDoc.bqes(outInfo.SaveShadowedTextsAsTransparentTexts);
        // bqeu is only ever turned on here. For other antialiasing settings the writer keeps its
        // current value.
        if (outInfo.AntialiasingProcessing == HtmlSaveOptions.AntialiasingProcessingType.TryCorrectResultHtml)
            outDoc.bqeu(true);

        return outDoc;
    }

    /// <summary>
    /// Maps the five supported font saving modes to writer formats. Any other enum value, such as
    /// an undefined cast integer, throws a PdfException.
    /// </summary>
    private static BaseElement.FontFormat2 getSavingModeFlags(HtmlSaveOptions.FontSavingModes savingMode)
    {
        switch (savingMode)
        {
            case HtmlSaveOptions.FontSavingModes.AlwaysSaveAsWOFF: return BaseElement.FontFormat2.Woff;
            case HtmlSaveOptions.FontSavingModes.AlwaysSaveAsTTF: return BaseElement.FontFormat2.Ttf;
            case HtmlSaveOptions.FontSavingModes.AlwaysSaveAsEOT: return BaseElement.FontFormat2.Eot;
            case HtmlSaveOptions.FontSavingModes.SaveInAllFormats: return BaseElement.FontFormat2.All;
            case HtmlSaveOptions.FontSavingModes.DontSave: return BaseElement.FontFormat2.DontSave;
        }

        throw new PdfException(StringTable5.Lookup(-844471440));
    }

    /// <summary>
    /// Embedded and external PNG-in-SVG both become PngInSvg. Page-background parts and DontSave
    /// map one-to-one, and any other value throws.
    /// </summary>
    private static RasterImageMode getImageMode(HtmlSaveOptions.RasterImagesSavingModes mode)
    {
        switch (mode)
        {
            case HtmlSaveOptions.RasterImagesSavingModes.AsPngImagesEmbeddedIntoSvg: return RasterImageMode.PngInSvg;
            case HtmlSaveOptions.RasterImagesSavingModes.AsExternalPngFilesReferencedViaSvg: return RasterImageMode.PngInSvg;
            case HtmlSaveOptions.RasterImagesSavingModes.AsEmbeddedPartsOfPngPageBackground: return RasterImageMode.PageBackground;
            case HtmlSaveOptions.RasterImagesSavingModes.DontSave: return RasterImageMode.DontSave;
        }

        throw new PdfException(StringTable5.Lookup(-844471514));
    }

    private static bool hasExternalReferencedImage(HtmlSaveOptions outInfo)
    {
        return outInfo.RasterImagesSavingMode == HtmlSaveOptions.RasterImagesSavingModes.AsExternalPngFilesReferencedViaSvg;
    }

    /// <summary>
    /// The extra margin width is converted from the options' numeric value to a float in points
    /// before being stored.
    /// </summary>
    private static void processPageMargins(HtmlSaveOptions outInfo, PageStyle outDocStyle)
    {
        outDocStyle.eprr(outInfo.PagesFlowTypeDependsOnViewersScreenSize);
        outDocStyle.eprt(new LengthValue((float)outInfo.AdditionalMarginWidthInPoints, LengthUnit.Pt));
        processMarginInfo(outDocStyle, outInfo.PageMarginIfAny);
    }

    /// <summary>
    /// A missing margin side becomes zero em, not auto. A present side keeps its point value and
    /// its IsAuto flag.
    /// </summary>
    private static LengthValue processPartMargin(DraneZo.SaveOptions.MarginPartStyle margin)
    {
        return margin != null ? new LengthValue(margin.ValueInPoints, LengthUnit.Pt, margin.IsAuto, false) : new LengthValue(0f, LengthUnit.Em, false, false);
    }

    /// <summary>
    /// A null MarginInfo leaves all four target margins as they were. A non-null one sets every
    /// side, using zero em for any side that is null.
    /// </summary>
    private static void processMarginInfo(PageStyle target, SaveOptions.MarginInfo margins)
    {
        if (margins == null)
            return;
        target.eprv(processPartMargin(margins.TopMarginIfAny));
        target.eprx(processPartMargin(margins.RightMarginIfAny));
        target.eprz(processPartMargin(margins.BottomMarginIfAny));
        target.epsb(processPartMargin(margins.LeftMarginIfAny));
    }

    /// <summary>
    /// When any border style is given, border output is enabled and all four sides are replaced,
    /// with null sides becoming None through processPartBorder. Otherwise, including a null
    /// BorderInfo, the existing side objects are only set to style None and bqef is not touched.
    /// </summary>
    private static void processPageBorders(SaveOptions.BorderInfo borders, BaseElement outDoc)
    {
        PageStyle outDocStyle = outDoc.bqeg();

        var hasAnyBorder = false;
        if (borders != null)
        {
            if (borders.HasAnyStyle())
            {
                hasAnyBorder = true;
                outDoc.bqef(true);
                outDocStyle.eprn(processPartBorder(borders.BottomStyleIfAny));
                outDocStyle.eprp(processPartBorder(borders.LeftStyleIfAny));
                outDocStyle.eprj(processPartBorder(borders.TopStyleIfAny));
                outDocStyle.eprl(processPartBorder(borders.RightStyleIfAny));
            }
        }

        if (!hasAnyBorder)
        {
            outDocStyle.eprm().SetStyle(BorderKind.None);
            outDocStyle.epro().SetStyle(BorderKind.None);
            outDocStyle.eprk().SetStyle(BorderKind.None);
            outDocStyle.epri().SetStyle(BorderKind.None);
        }

    }

    /// <summary>
    /// Builds a fresh LineStyle for one side. A null side yields style None with no colour or width
    /// set. A present side copies its colour, line kind and width, converted to a float in points.
    /// </summary>
    private static LineStyle processPartBorder(DraneZo.SaveOptions.BorderPartStyle border)
    {
        LineStyle partStyle = new LineStyle();
        if (border == null)
        {
            partStyle.SetStyle(BorderKind.None);
            return partStyle;
        }

        partStyle.SetColor(border.Color);
        partStyle.SetStyle(processLineStyle(border.LineType));
        partStyle.SetWidth(new LengthValue((float)border.WidthInPoints, LengthUnit.Pt));

        return partStyle;
    }

    /// <summary>
    /// Maps each of the nine HTML border line types to the matching BorderKind. An unknown value
    /// throws, with the type's name formatted into the message.
    /// </summary>
    private static BorderKind processLineStyle(DraneZo.SaveOptions.HtmlBorderLineType type)
    {
        switch (type)
        {
            case DraneZo.SaveOptions.HtmlBorderLineType.None: return BorderKind.None;
            case DraneZo.SaveOptions.HtmlBorderLineType.Dotted: return BorderKind.Dotted;
            case DraneZo.SaveOptions.HtmlBorderLineType.Dashed: return BorderKind.Dashed;
            case DraneZo.SaveOptions.HtmlBorderLineType.Solid: return BorderKind.Solid;
            case DraneZo.SaveOptions.HtmlBorderLineType.Double: return BorderKind.Double;
            case DraneZo.SaveOptions.HtmlBorderLineType.Groove: return BorderKind.Groove;
            case DraneZo.SaveOptions.HtmlBorderLineType.Ridge: return BorderKind.Ridge;
            case DraneZo.SaveOptions.HtmlBorderLineType.Inset: return BorderKind.Inset;
            case DraneZo.SaveOptions.HtmlBorderLineType.Outset: return BorderKind.Outset;
        }

        throw new DraneZo.PdfException(string.Format(StringTable5.Lookup(-844471337), type.ToString()));
    }

    internal sealed partial class HtmlResourceSaver : DocumentConverter2.FileWriter, IStreamTextCodec
    {
        // can be used as a destination folder to forced images saving in it
        public string svgImageFolder;
        /// <summary>
        /// Like svgImageFolder, this only takes effect when Directory.Exists reports the folder
        /// exists. It is checked after the SVG folder, so SVG images prefer svgImageFolder.
        /// </summary>
        public string allImagesFolder;

        /// <summary>
        /// Non-null only when built by the stream constructor. WritePage uses it to decide between
        /// writing to the stream and saving a page file.
        /// </summary>
        protected System.IO.Stream outputStream;

        /// <summary>
        /// Null in stream mode. SaveImage uses its directory as the base for relative image paths.
        /// </summary>
        private readonly string mainFilePath;
        private readonly ConfigNode4 outputLocation;
        /// <summary>
        /// Initialised from a lookup string. In PerPage CSS mode, SaveCssFile replaces it, and
        /// PreparePageMarkup wraps it into every page prepared afterwards.
        /// </summary>
        private string embeddedCss = StringTable5.Lookup(-844955915);
        /// <summary>
        /// Holds prepared page markup in arrival order. It is drained only by SaveCssFile in Shared
        /// embedded mode, in step with pendingPagePaths, so both queues must grow by one item per
        /// page.
        /// </summary>
        private System.Collections.Generic.Queue<string> pendingPages = new System.Collections.Generic.Queue<string>();
        private System.Collections.Generic.Queue<string> pendingPagePaths = new System.Collections.Generic.Queue<string>();
        /// <summary>
        /// The 1-based HTML page currently being produced. It is used in strategy infos and
        /// advanced only by WritePage.
        /// </summary>
        private int currentPageNumber = 1;
        /// <summary>
        /// Caches the strategy's result per font file name, including null when the strategy
        /// cancelled, so the strategy is asked once per name.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> savedFonts = new System.Collections.Generic.Dictionary<string, string>();

        /// <summary>
        /// Key-to-URL pairs exposed through IStreamTextCodec lookups. The first value stored for a
        /// key wins, and the whole cache is emptied by ClearUrlCache.
        /// </summary>
        protected System.Collections.Generic.Dictionary<string, string> urlCache = new System.Collections.Generic.Dictionary<string, string>();
        /// <summary>
        /// Incremented on every SaveCssFile call, embedded or not. The first CSS unit reported to a
        /// strategy therefore gets number 1.
        /// </summary>
        private int cssCounter = 0;
        internal HtmlResourceSaver.CssSplitMode cssSplitMode;
        internal HtmlSaveOptions.ResourceSavingStrategy resourceSavingStrategy;
        internal HtmlSaveOptions.CssSavingStrategy cssSavingStrategy;
        internal HtmlSaveOptions.CssUrlMakingStrategy cssUrlStrategy;
        internal HtmlSaveOptions.HtmlPageMarkupSavingStrategy htmlSavingStrategy;
        /// <summary>
        /// Optional list mapping a 1-based HTML page index to a PDF page number. A null or empty
        /// list means the two numbers are equal.
        /// </summary>
        internal int[] pageNumbers;

        internal HtmlSaveOptions.HtmlMarkupGenerationModes markupMode;

        internal HtmlSaveOptions.PartsEmbeddingModes embeddingMode;

        internal bool splitCssIntoPages;

        /// <summary>
        /// Leaves mainFilePath and outputLocation unassigned.
        /// </summary>
        protected internal HtmlResourceSaver() { }

        /// <summary>
        /// Path mode: outputLocation is built from the main file path, and a null path throws
        /// ArgumentNullException. The gxlk and eiqs call with a fresh request is repeated in the
        /// stream constructor, FormatRange and GetSeparator.
        /// </summary>
        public HtmlResourceSaver(string mainFilePath, HtmlSaveOptions.CssUrlMakingStrategy cssStrategy)
        {
            if (mainFilePath == null)
                throw new ArgumentNullException(StringTable5.Lookup(-844738599));

            this.mainFilePath = mainFilePath;
            outputLocation = new ConfigNode4(this.mainFilePath);
            cssUrlStrategy = cssStrategy;
            HtmlSaveOptions.CssUrlRequestInfo request = new HtmlSaveOptions.CssUrlRequestInfo();
            string url = gxlk(request, true);
            outputLocation.eiqs(url != null ? (StringTable5.Lookup(-844740420)) : null);
        }

        /// <summary>
        /// The constructor to save the html into a stream.
        /// </summary>
        /// <param name="outStream">Output stream to write the result to.</param>
        public HtmlResourceSaver(System.IO.Stream outStream, HtmlSaveOptions.CssUrlMakingStrategy cssStrategy, HtmlSaveOptions.CssSavingStrategy cssSavingStrategy,
                                            HtmlSaveOptions.ResourceSavingStrategy resourceSavingStrategy, HtmlSaveOptions.HtmlPageMarkupSavingStrategy htmlSavingStrategy,
                                            HtmlSaveOptions.PartsEmbeddingModes partsEmbeddingMode, HtmlDocumentSaver.HtmlResourceSaver.CssSplitMode pageMode)
        {
            // The stream must be non-null and writable, and each failure throws its own
            // PdfException. Page markup is written straight into this stream, while images and
            // fonts still go through outputLocation.
            if (outStream == null)
                throw new PdfException(StringTable5.Lookup(-844470285));
            if (!outStream.CanWrite)
                throw new PdfException(StringTable5.Lookup(-844470369));

            outputStream = outStream;
            mainFilePath = null;
            // With no file path, outputLocation is built from the same fixed lookup string used as
            // the page name in stream mode.
            outputLocation = new ConfigNode4(StringTable5.Lookup(-844470343));
            cssUrlStrategy = cssStrategy;
            this.cssSavingStrategy = cssSavingStrategy;
            this.resourceSavingStrategy = resourceSavingStrategy;
            this.htmlSavingStrategy = htmlSavingStrategy;
            embeddingMode = partsEmbeddingMode;
            cssSplitMode = pageMode;

            HtmlSaveOptions.CssUrlRequestInfo request = new HtmlSaveOptions.CssUrlRequestInfo();
            string url = gxlk(request, true);
            outputLocation.eiqs(url != null ? (StringTable5.Lookup(-844740420)) : null);
        }

        /// <summary>
        /// The page number is ignored, and every cached URL is dropped at once.
        /// </summary>
        internal void ClearUrlCache(int pageNumber)
        {
            urlCache.Clear();
        }

        /// <summary>
        /// Hands out a copy instead of the shared field, so callers get their own object.
        /// </summary>
        private ConfigNode4 CloneOutputLocation()
        {
            return (ConfigNode4)outputLocation.Clone();
        }

        /// <summary>
        /// Decides where an image goes and returns the reference to write into the markup.
        /// EmbedAllIntoHtml returns a data URL. A user strategy result is used unless the strategy
        /// cancels. Otherwise the bytes are written to the SVG folder, the all-images folder or
        /// beside the output, and the returned path depends on the folder used and on parentType.
        /// </summary>
        public string SaveImage(byte[] imageContent, ImageFormat2 type, HtmlSaveOptions.ImageParentTypes parentType, string imageFileNameWithoutPath)
        {
            if (IsImageEmbedded(embeddingMode))
            {
                return ToDataUrl(new System.IO.MemoryStream(imageContent), GetImageExtension(type));
            }


            if (resourceSavingStrategy != null)
            {
                // The cast succeeds because CreateResourceSavingInfo builds an HtmlImageSavingInfo
                // for the Image type.
                DraneZo.HtmlSaveOptions.HtmlImageSavingInfo info = (HtmlSaveOptions.HtmlImageSavingInfo)CreateResourceSavingInfo(new System.IO.MemoryStream(imageContent),
                    DraneZo.SaveOptions.NodeLevelResourceType.Image, imageFileNameWithoutPath);
                info.ImageType = GetHtmlImageType(type);
                info.ParentType = parentType;

                info.HtmlHostPageNumber = currentPageNumber;
                // The HTML page number is mapped through pageNumbers. For example, {3,7,9} with
                // current page 2 reports PDF page 7.
                info.PdfHostPageNumber = GetPdfPageNumber(currentPageNumber);

                string path;
                // A cancelled strategy call falls through to the default file saving below, and
                // the path it returned is discarded.
                if (InvokeResourceStrategy(info, out path) == DocumentConverter2.FileWriter.ResourceSaveResult.Saved)
                {
                    if (parentType == DraneZo.HtmlSaveOptions.ImageParentTypes.SvgImage)
                        path = NormalizeSvgImagePath(path);
                    return path;
                }
            }

            string savedImageFileNameWithPath;
            bool hasSavedImageFileNameWithPath = false;
            bool isSvgImage = type == ImageFormat2.Svg || type == ImageFormat2.ZippedSvg;
            // Directory.Exists returns false for a null or missing folder, so an unset
            // svgImageFolder simply disables this branch.
            bool isSpecialFolderDefined = System.IO.Directory.Exists(svgImageFolder);

            if (isSvgImage && isSpecialFolderDefined)
            {
                savedImageFileNameWithPath = getWholeFileName(imageFileNameWithoutPath, svgImageFolder);
                hasSavedImageFileNameWithPath = true;
            }
            else if (allImagesFolder != null && System.IO.Directory.Exists(allImagesFolder))
            {
                savedImageFileNameWithPath = getWholeFileName(imageFileNameWithoutPath, allImagesFolder);
                hasSavedImageFileNameWithPath = true;
            }
            else
            {
                savedImageFileNameWithPath = getWholeFileNameByOutHtmlfile(imageFileNameWithoutPath);
                // Only the default location creates its directory. The special folders are used
                // only when they already exist.
                EnsureDirectoryExists(savedImageFileNameWithPath);
            }

            // FileMode.Create overwrites an existing file with the same name.
            using (var fs = new FileStream(savedImageFileNameWithPath, FileMode.Create, FileAccess.Write))
            {
                fs.Write(imageContent, 0, imageContent.Length);
            }

            if (hasSavedImageFileNameWithPath)
            {
                try
                {
                    switch (parentType)
                    {
                        // Relative to the main file's directory. If building the relative path
                        // throws, the catch returns the absolute path instead.
                        case DraneZo.HtmlSaveOptions.ImageParentTypes.HtmlPage: return DocumentConverter2.FileWriter.GetRelativePath(Path.GetDirectoryName(mainFilePath), savedImageFileNameWithPath);
                        // An SVG parent gets a path relative to svgImageFolder when that folder
                        // exists, and otherwise just the bare file name.
                        case DraneZo.HtmlSaveOptions.ImageParentTypes.SvgImage: return isSpecialFolderDefined ? DocumentConverter2.FileWriter.GetRelativePath(svgImageFolder, savedImageFileNameWithPath) : imageFileNameWithoutPath;
                    }
                }
                catch
                {
                    //we can create full path but not create relative path. For example because root is wrong, or output path changed to another drive.
                    return savedImageFileNameWithPath;
                }
            }

            // A parent type other than these two throws here, including after the special-folder
            // branch above, which handles only the same two types.
            switch (parentType)
            {
                case DraneZo.HtmlSaveOptions.ImageParentTypes.HtmlPage: return outputLocation.eira(imageFileNameWithoutPath);
                case DraneZo.HtmlSaveOptions.ImageParentTypes.SvgImage: return imageFileNameWithoutPath;
                default: throw new PdfException(StringTable5.Lookup(-844472236));
            }
        }

        /// <summary>
        /// Returns the extension string for each known format, including Unknown. Any other enum
        /// value throws.
        /// </summary>
        internal static string GetImageExtension(ImageFormat2 type)
        {
            switch (type)
            {
                case ImageFormat2.Jpeg: return StringTable5.Lookup(-844738684);
                case ImageFormat2.Png: return StringTable5.Lookup(-844738572);
                case ImageFormat2.Bmp: return StringTable5.Lookup(-844738653);
                case ImageFormat2.Gif: return StringTable5.Lookup(-844738669);
                case ImageFormat2.Tiff: return StringTable5.Lookup(-844738637);
                case ImageFormat2.Svg: return StringTable5.Lookup(-845050949);
                case ImageFormat2.ZippedSvg: return StringTable5.Lookup(-845048757);
                case ImageFormat2.Unknown: return StringTable5.Lookup(-844764385);
            }

            throw new PdfException(StringTable5.Lookup(-845048742));
        }

        /// <summary>
        /// If the path contains the first lookup string but not the second, every occurrence of the
        /// first is replaced by the second. Otherwise the path is returned unchanged.
        /// </summary>
        private static string NormalizeSvgImagePath(string imagePath)
        {
            if (imagePath.Contains(StringTable5.Lookup(-844755696)))
            {
                if (imagePath.Contains(StringTable5.Lookup(-844711639)))
                    return imagePath;
                return imagePath.Replace(StringTable5.Lookup(-844755696), StringTable5.Lookup(-844711639));
            }
            return imagePath;
        }

        /// <summary>
        /// Calls the user delegate, then checks its cancellation flag. Only a non-cancelled result
        /// is passed through babs by reference and reported as Saved.
        /// </summary>
        private DocumentConverter2.FileWriter.ResourceSaveResult InvokeResourceStrategy(DraneZo.SaveOptions.ResourceSavingInfo info, out string path)
        {
            path = resourceSavingStrategy(info);
            if (info.CustomProcessingCancelled)
                return DocumentConverter2.FileWriter.ResourceSaveResult.Cancelled;
            DocumentConverter2.FileWriter.babs(ref path);
            return DocumentConverter2.FileWriter.ResourceSaveResult.Saved;
        }

        private DraneZo.SaveOptions.ResourceSavingInfo CreateResourceSavingInfo(System.IO.Stream imageStream, DraneZo.SaveOptions.NodeLevelResourceType nodeName, string file)
        {
            // Image requests get the HTML-specific info type so callers can set image fields.
            // Every other resource type gets a plain ResourceSavingInfo.
            var info = (nodeName == DraneZo.SaveOptions.NodeLevelResourceType.Image)
                ? new DraneZo.HtmlSaveOptions.HtmlImageSavingInfo()
                : new DraneZo.SaveOptions.ResourceSavingInfo(nodeName);

            info.ContentStream = imageStream;
            info.SupposedFileName = file;
            return info;
        }

        private DraneZo.HtmlSaveOptions.HtmlImageType GetHtmlImageType(ImageFormat2 type)
        {
            switch (type)
            {
                case ImageFormat2.Bmp: return DraneZo.HtmlSaveOptions.HtmlImageType.Bmp;
                case ImageFormat2.Gif: return DraneZo.HtmlSaveOptions.HtmlImageType.Gif;
                case ImageFormat2.Jpeg: return DraneZo.HtmlSaveOptions.HtmlImageType.Jpeg;
                case ImageFormat2.Png: return DraneZo.HtmlSaveOptions.HtmlImageType.Png;
                case ImageFormat2.Svg: return DraneZo.HtmlSaveOptions.HtmlImageType.Svg;
                case ImageFormat2.ZippedSvg: return DraneZo.HtmlSaveOptions.HtmlImageType.ZippedSvg;
                case ImageFormat2.Tiff: return DraneZo.HtmlSaveOptions.HtmlImageType.Tiff;
                case ImageFormat2.Unknown: return DraneZo.HtmlSaveOptions.HtmlImageType.Unknown;
            }

            throw new PdfException(StringTable5.Lookup(-844472313));
        }

        /// <summary>
        /// Returns path of image from base destination dir which is specified by user.
        /// </summary>
        /// <param name="imageFileNameWithoutPath">file of image without any directories in path.</param>
        private string getWholeFileName(string imageFileNameWithoutPath, string basePath)
        {
            return Path.Combine(basePath, imageFileNameWithoutPath);
        }

        /// <summary>
        /// Returns path of a file from base destination dir which is set by parent Out file.
        /// </summary>
        /// <param name="imageFileNameWithoutPath">file without any directories in path.</param>
        private string getWholeFileNameByOutHtmlfile(string imageFileNameWithoutPath)
        {
            return outputLocation.eiqx(imageFileNameWithoutPath);
        }

        /// <summary>
        /// Stream mode appends the bytes to the output stream and returns the fixed stream name.
        /// Path mode hands the bytes to SaveHtmlPage. The page counter is advanced afterwards, so
        /// SaveHtmlPage still sees the number of the page being written.
        /// </summary>
        private string WritePage(string path, byte[] content)
        {
            if (outputStream != null)
            {
                outputStream.Write(content, 0, content.Length);
            }

            string url = outputStream != null ? (StringTable5.Lookup(-844470343))
                    : SaveHtmlPage(new System.IO.MemoryStream(content), path);

            currentPageNumber++;

            return url;
        }

        /// <summary>
        /// EmbedAllIntoHtml returns a data URL. With a strategy, a non-empty cached or new result
        /// is returned. Otherwise the font is written beside the output. In that case EmbedCssOnly
        /// returns outputLocation.eira(fontFile), because EmbedAllIntoHtml has already returned,
        /// and NoEmbedding returns the bare name.
        /// </summary>
        public string SaveFontFile(System.IO.Stream xmlContent, string fontFile)
        {
            if (IsFontEmbedded(embeddingMode))
            {
                return ToDataUrl(xmlContent, StringTable5.Lookup(-844941431));
            }


            if (resourceSavingStrategy != null)
            {
                string savedPath;
                if (savedFonts.ContainsKey(fontFile))
                {
                    savedPath = savedFonts[fontFile];
                }
                else
                {
                    DraneZo.SaveOptions.ResourceSavingInfo info = CreateResourceSavingInfo(xmlContent, DraneZo.SaveOptions.NodeLevelResourceType.Font, fontFile);
                    // A cancelled call is cached as null, so later requests for the same font skip
                    // the strategy and fall through to writing the file.
                    if (InvokeResourceStrategy(info, out savedPath) != DocumentConverter2.FileWriter.ResourceSaveResult.Saved)
                        savedPath = null;
                    savedFonts.Add(fontFile, savedPath);
                }
                if (!string.IsNullOrEmpty(savedPath))
                    return savedPath;
            }

            WriteStreamToFile(xmlContent, getWholeFileNameByOutHtmlfile(fontFile));

            if (IsCssEmbedded(embeddingMode))
                return outputLocation.eira(fontFile);
            return fontFile;
        }

        /// <summary>
        /// Reads the whole stream from its start, Base64-encodes it, and joins it with a fixed
        /// prefix, the type string and a fixed separator.
        /// </summary>
        private static string ToDataUrl(System.IO.Stream imageContent, string type)
        {
            byte[] content = PdfUtilities.ReadAllBytesFromStart(imageContent);
            return StringTable5.Lookup(-844768866) + type + StringTable5.Lookup(-844706312) + System.Convert.ToBase64String(content);
        }

        /// <summary>
        /// With embedded CSS in PerPage mode, the text is stored for pages prepared afterwards, so
        /// CSS must arrive before the markup that embeds it. In Shared mode, every queued page gets
        /// the styles substituted and is written. Without embedding, the CSS goes to a file or to
        /// the strategy, which then owns it.
        /// </summary>
        public void SaveCssFile(Stream cssContent, string fileNameWithoutPath)
        {
            cssCounter++;
            if (IsCssEmbedded(embeddingMode))
            {
                var allStyles = PdfUtilities.ReadStreamAsText(cssContent, System.Text.Encoding.UTF8);
                if (cssSplitMode == CssSplitMode.PerPage)
                {
                    embeddedCss = allStyles;
                    return;
                }

                // html markup has replace links to individual css units to embed code (so it sould be processed as a queue also).
                while (pendingPages.Count > 0)
                {
                    // Each dequeued page is paired with the path dequeued alongside it, which
                    // relies on both queues staying the same length.
                    string html = pendingPages.Dequeue().Replace(StringTable5.Lookup(-845050971), allStyles);
                    WritePage(pendingPagePaths.Dequeue(), System.Text.Encoding.UTF8.GetBytes(html));
                }

                return;
            }

            if (cssSavingStrategy == null)
            {
                WriteStreamToFile(cssContent, getWholeFileNameByOutHtmlfile(fileNameWithoutPath));
                return;
            }
            HtmlSaveOptions.CssSavingInfo info = new HtmlSaveOptions.CssSavingInfo();
            info.ContentStream = cssContent;
            info.CssNumber = cssCounter;
            info.SupposedURL = fileNameWithoutPath;
            // When a strategy is set, nothing is written here. The delegate receives the stream,
            // the running counter and the suggested URL.
            cssSavingStrategy(info);
        }

        /// <summary>
        /// EmbedAllIntoHtml embeds CSS, fonts and images. EmbedCssOnly embeds only CSS. NoEmbedding
        /// embeds nothing. An unknown mode throws in each of these three checks.
        /// </summary>
        private bool IsCssEmbedded(HtmlSaveOptions.PartsEmbeddingModes mode)
        {
            switch (mode)
            {
                case HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml: return true;
                case HtmlSaveOptions.PartsEmbeddingModes.EmbedCssOnly: return true;
                case HtmlSaveOptions.PartsEmbeddingModes.NoEmbedding: return false;
            }
            throw new PdfException(StringTable5.Lookup(-845048252));
        }

        private bool IsFontEmbedded(HtmlSaveOptions.PartsEmbeddingModes mode)
        {
            switch (mode)
            {
                case HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml: return true;
                case HtmlSaveOptions.PartsEmbeddingModes.EmbedCssOnly: return false;
                case HtmlSaveOptions.PartsEmbeddingModes.NoEmbedding: return false;
            }
            throw new PdfException(StringTable5.Lookup(-845048252));
        }

        private bool IsImageEmbedded(HtmlSaveOptions.PartsEmbeddingModes mode)
        {
            switch (mode)
            {
                case HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml: return true;
                case HtmlSaveOptions.PartsEmbeddingModes.EmbedCssOnly: return false;
                case HtmlSaveOptions.PartsEmbeddingModes.NoEmbedding: return false;
            }
            throw new PdfException(StringTable5.Lookup(-845048252));
        }

        /// <summary>
        /// A strategy that does not cancel takes over the page, and nothing is written here.
        /// Otherwise the page is written into the directory from outputLocation.eiqo(). The
        /// suggested name is returned in both cases.
        /// </summary>
        public string SaveHtmlPage(System.IO.Stream fileContent, string fileNameWithoutPath)
        {
            if (htmlSavingStrategy != null)
            {
                DraneZo.HtmlSaveOptions.HtmlPageMarkupSavingInfo info = new HtmlSaveOptions.HtmlPageMarkupSavingInfo();
                info.ContentStream = fileContent;
                info.HtmlHostPageNumber = currentPageNumber;
                info.PdfHostPageNumber = GetPdfPageNumber(currentPageNumber);
                info.SupposedFileName = fileNameWithoutPath;
                htmlSavingStrategy(info);
                if (!info.CustomProcessingCancelled)
                    return fileNameWithoutPath;
            }

            WriteStreamToFile(fileContent, System.IO.Path.Combine(outputLocation.eiqo(), fileNameWithoutPath));
            return fileNameWithoutPath;
        }


        /// <summary>
        /// Returns false and leaves value untouched when the key is absent.
        /// </summary>
        bool IStreamTextCodec.TryLookup(string key, ref string value)
        {
            if (!urlCache.ContainsKey(key))
                return false;
            value = urlCache[key];
            return true;
        }

        /// <summary>
        /// An existing key keeps its first value, and later values are ignored without an error.
        /// </summary>
        void IStreamTextCodec.__nbae1d3bdab74ccc113f5d8ab(string key, string value)
        {
            if (!urlCache.ContainsKey(key))
                urlCache.Add(key, value);
        }

        string IStreamTextCodec.ReadText(System.IO.Stream content, string fontNameWithoutPath)
        {
            return SaveFontFile(content, fontNameWithoutPath);
        }

        /// <summary>
        /// Prepares the markup and always queues the path. The page is written at once unless CSS
        /// is embedded in Shared mode. In that case writing waits for SaveCssFile, and the path is
        /// returned immediately.
        /// </summary>
        string IStreamTextCodec.ReadToken(System.IO.Stream content, string path)
        {
            byte[] contentArr = PreparePageMarkup(content);

            pendingPagePaths.Enqueue(path);
            if (!IsCssEmbedded(embeddingMode) || cssSplitMode != CssSplitMode.Shared)
                return WritePage(path, contentArr);
            return path;
        }

        /// <summary>
        /// Decodes the page as UTF-8 and, for body-only output, cuts the text between two markers,
        /// found case-insensitively, then trims it. Any other markup mode throws. With embedded CSS
        /// it builds replacement pairs and applies them. The result is queued for SaveCssFile and
        /// returned as UTF-8 bytes.
        /// </summary>
        private byte[] PreparePageMarkup(Stream content)
        {
            string result = PdfUtilities.ReadStreamAsText(content, new System.Text.UTF8Encoding());

            bool wholeHtml = true;
            switch (markupMode)
            {
                default:
                throw new PdfException(StringTable5.Lookup(-844472266));
                case DraneZo.HtmlSaveOptions.HtmlMarkupGenerationModes.WriteOnlyBodyContent:
                    var indBeg = result.IndexOf(StringTable5.Lookup(-845048511), System.StringComparison.CurrentCultureIgnoreCase) + StringTable5.Lookup(-845048511).Length;
                    var indEnd = result.IndexOf(StringTable5.Lookup(-845092357), indBeg + 1, System.StringComparison.CurrentCultureIgnoreCase);
                    result = result.Substring(indBeg, indEnd - indBeg);
                    result = result.Trim();
                    wholeHtml = false;
                    break;
                case DraneZo.HtmlSaveOptions.HtmlMarkupGenerationModes.WriteAllHtml:
                    break;
            }

            var embeddingMap = new System.Collections.Generic.Dictionary<string, string>();
            if (IsCssEmbedded(embeddingMode))
            {
                // when styles isn't linked but embedded
                if (wholeHtml)
                {
                    // Only whole documents carry the style link to remove. The span from the start
                    // token through the end token that follows it is mapped to an empty string,
                    // and a missing token throws.
                    var styleStartIndex = result.IndexOf(StringTable5.Lookup(-845048806));
                    if (styleStartIndex == -1)
                        throw new PdfException(StringTable5.Lookup(-845048627));

                    var styleEndText = StringTable5.Lookup(-844706391);
                    var styleStartEndIndex = result.IndexOf(styleEndText, styleStartIndex);
                    if (styleStartEndIndex == -1)
                        throw new PdfException(StringTable5.Lookup(-845048690));
                    styleStartEndIndex += styleEndText.Length;

                    embeddingMap.Add(result.Substring(styleStartIndex, styleStartEndIndex - styleStartIndex), string.Empty);
                }

                // PerPage mode inlines the current embeddedCss between fixed wrappers. Shared mode
                // inserts a fixed string instead, and SaveCssFile substitutes the real styles into
                // queued pages later.
                embeddingMap.Add(StringTable5.Lookup(-844173293), cssSplitMode == CssSplitMode.PerPage ? StringTable5.Lookup(-844472173) + embeddedCss + StringTable5.Lookup(-844472156) : StringTable5.Lookup(-844472090));
            }

            if (embeddingMap.Count == 0)
            {
                pendingPages.Enqueue(result);
                return System.Text.Encoding.UTF8.GetBytes(result);
            }

            // Replacements are applied one line at a time. StringWriter.WriteLine rejoins the
            // lines with Environment.NewLine and adds a final line break.
            var output = new System.Text.StringBuilder();
            using (var inReader = new System.IO.StringReader(result))
            {
                using (var writer = new System.IO.StringWriter(output))
                {
                    string line;
                    while ((line = inReader.ReadLine()) != null)
                    {
                        foreach (var pair in embeddingMap)
                            line = line.Replace(pair.Key, pair.Value);
                        writer.WriteLine(line);
                    }
                }
            }

            string res = output.ToString();
            pendingPages.Enqueue(res);
            return System.Text.Encoding.UTF8.GetBytes(res);
        }

        /// <summary>
        /// Images referenced from HTML pages take the HtmlPage parent type. Decode below uses
        /// SvgImage, which changes both folder choice and the returned path form in SaveImage.
        /// </summary>
        string IStreamTextCodec.Encode(byte[] content, ImageFormat2 type, string imageNameWithoutPath)
        {
            return SaveImage(content, type, DraneZo.HtmlSaveOptions.ImageParentTypes.HtmlPage, imageNameWithoutPath);
        }

        string IStreamTextCodec.Decode(byte[] content, ImageFormat2 type, string imageNameWithoutPath)
        {
            return SaveImage(content, type, DraneZo.HtmlSaveOptions.ImageParentTypes.SvgImage, imageNameWithoutPath);
        }

        ConfigNode4 IStreamTextCodec.GetEncoder()
        {
            return CloneOutputLocation();
        }

        /// <summary>
        /// Re-queries gxlk without page embedding and refreshes outputLocation, then builds a
        /// per-range CSS URL. If the URL contains a format placeholder, string.Format fills it.
        /// Otherwise a URL ending with the fixed suffix has its last four characters dropped, the
        /// range text inserted and the suffix re-appended. Anything else throws.
        /// </summary>
        string IStreamTextCodec.FormatRange(int currentIndex, int localCount)
        {
            HtmlSaveOptions.CssUrlRequestInfo request = new HtmlSaveOptions.CssUrlRequestInfo();
            string url = gxlk(request, false);
            outputLocation.eiqs(url != null ? (StringTable5.Lookup(-844740420)) : null);
            if (url == null)
                return null;

            string sflx = string.Format(StringTable5.Lookup(-845048430), currentIndex.ToString(), localCount.ToString());
            var res = string.Format(url, sflx);
            // A changed string means the URL had a placeholder. string.Format throws
            // FormatException on malformed braces before this check is reached.
            if (url != res)
                return res;
            if (url.EndsWith(StringTable5.Lookup(-844768836)))
            {
                string left = url.Substring(0, url.Length - 4);
                return left + sflx + StringTable5.Lookup(-844768836);
            }
            throw new PdfException(string.Format(StringTable5.Lookup(-844472132), url));
        }

        void IStreamTextCodec.WriteStream(Stream content, string path)
        {
            SaveCssFile(content, path);
        }

        /// <summary>
        /// Shared CSS requests gxlk with page embedding enabled, the opposite of splitCssIntoPages.
        /// outputLocation is refreshed from the result before the URL is returned.
        /// </summary>
        string IStreamTextCodec.GetSeparator()
        {
            var request = new HtmlSaveOptions.CssUrlRequestInfo();
            var pagesCssEmbedding = !splitCssIntoPages;
            var url = gxlk(request, pagesCssEmbedding);
            outputLocation.eiqs(url != null ? (StringTable5.Lookup(-844740420)) : null);
            return url;
        }

        /// <summary>
        /// HTML page numbers are 1-based, so page 1 reads index 0. An index beyond the list throws
        /// IndexOutOfRangeException.
        /// </summary>
        private int GetPdfPageNumber(int relIndex)
        {
            if (pageNumbers == null)
                return relIndex;
            if (pageNumbers.Length == 0)
                return relIndex;
            return pageNumbers[relIndex - 1];
        }
    }
}
