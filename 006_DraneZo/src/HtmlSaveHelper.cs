/*
 * Converts a loaded document to HTML, written either under a file path or into a caller's stream,
 * as directed by HtmlSaveOptions. SaveDocument checks the arguments and pushes font settings into
 * the shared FontCatalog singleton. It then builds a progress tracker, renders pages through
 * ProcessDocument and passes them to SavePages, which configures a TextStyleBase layout from the
 * options and drives either the document's page renderer pipeline or DocumentFactory.Export.
 * ResourceSaveContext is the ITextCodec sink those exporters call back into: it places images,
 * fonts, CSS and HTML pages on disk, into the stream or inline as base64, and asks optional caller
 * strategies first. Queues in that context pair buffered page markup with page names, so CSS can
 * be embedded once it is known.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DraneZo;
using DraneZo.Text;

/// <summary>
/// HTML saving processor.
/// </summary>
internal partial class HtmlSaveHelper : PdfConversionHelper
{
    /// <summary>
    /// Static entry for doing the work.
    /// </summary>
    internal static void SaveDocument(Document document, string path, Stream stream, HtmlSaveOptions options)
    {
        // The options object is read on almost every following line, so it is checked before
        // anything else touches it.
        if (options == null)
        {
            throw new PdfException(StringDecoder2.GetString(1580218327));
        }

        // A path and a stream are mutually exclusive targets; the case where both are null or
        // empty is not rejected here.
        if (!String.IsNullOrEmpty(path) && stream != null)
        {
            throw new PdfException(StringDecoder2.GetString(1580936597));
        }

        // This writes to the process-wide font catalog. Unlike the ignore-errors flag, which the
        // finally block puts back, the default font name stays set after the save.
        FontCatalog.GetInstance().SetDefaultFontName(options.DefaultFontName);

        // Declared outside the try so the finally block can still inspect it when processing
        // throws part way.
        PageRenderer2 renderer;

        //checking resource and font errors
        bool defaultFontHandling = FontCatalog.GetInstance().IsIgnoreResourceFontErrors();

        //checking resource and font errors
        FontCatalog.GetInstance().SetIgnoreResourceFontErrors(options.IgnoreResourceFontErrors);

        // Remembers whether caller font sources were loaded into the document registry, so that
        // the finally block knows whether to force a garbage collection.
        bool isFontSoursePreparationOk = options.FontSources != null && options.FontSources.Count > 0;
        if (isFontSoursePreparationOk)
        {
            // Fonts must be registered before ProcessDocument runs, so that page rendering can
            // resolve them.
            AddFontSources(options.FontSources, document);
        }

        //setting encoding strategy from option
        if (options.FontEncodingStrategy != HtmlSaveOptions.FontEncodingRules.Default)
            document.SetFontEncodingStrategy(options.FontEncodingStrategy);

        // Switches the options into stream mode when a stream target was given. The progress
        // tracker built next splits its steps with one of two weight triples, chosen by
        // IsDocumentSaveable; each triple adds up to 100.
        options.SetPerformFilesSavingMode(stream != null);

        //calculate summary steps number and assign messaging to progress
        if (IsDocumentSaveable(document))
            options.SummaryProgress = new ConversionProgressTracker(options, options.GetProgressStepsCount(document), 25, 65, 10, options.CustomProgressHandler, options.SaveFormat, document.GetDefaultBackgroundColor());
        else
            options.SummaryProgress = new ConversionProgressTracker(options, options.GetProgressStepsCount(document), 0, 87, 13, options.CustomProgressHandler, options.SaveFormat, document.GetDefaultBackgroundColor());

        // Must hold a definite value because it is passed by ref; ProcessDocument may replace it
        // with a live renderer.
        renderer = null;
        try
        {
            int headerLenght = 0;
            // ProcessDocument renders the pages into a batch and may create the renderer; the
            // saveable check is evaluated again here rather than cached.
            PageBatch batch = ProcessDocument(document, ref renderer, options, ref headerLenght, IsDocumentSaveable(document));
            SavePages(document, batch, path, stream, options);
        }
        finally
        {
            // Everything in this finally block runs even when processing or saving throws, so
            // option state and resources are released on every path.
            options.EndSavingProcess();

            // Freeing of the resources which is not used more (all pages are already converted)
            if (document.pagesRenderer != null)
            {
                // The page renderer is disposed and then cleared, so the document does not keep a
                // disposed pipeline after the save.
                document.pagesRenderer.Dispose();
            }

            document.pagesRenderer = null;

            // Font substitution runs only when a renderer was created and has been marked.
            if (renderer != null && renderer.IsMarked())
            {
                renderer.SubstituteFonts();
            }

            // Clears the font cache after every save, whether it succeeded or failed.
            FontCacheCleaner.Clean();

            //restore default option for resource and font
            FontCatalog.GetInstance().SetIgnoreResourceFontErrors(defaultFontHandling);

            //when we loading resource files, after finish saving user need to release resource files to release memory. 
            if (isFontSoursePreparationOk)
            {
                // A forced collection runs only when caller font sources were loaded, so the
                // loaded font data can be released.
                GC.Collect();
            }
        }
    }

    /// <summary>
    /// Loads every OpenType font found in the caller's font sources into the document's resource
    /// registry, where page rendering can find them later.
    /// </summary>
    protected static void AddFontSources(FontSourceCollection fontSources, Document document)
    {
        // Both font lists live in the registry reached through the raw document core; they are
        // grown in place, not replaced.
        ResourceRegistry registry = document.rawDocument.GetCore().GetResources().GetRegistry();

        //Ensure I have place for new entities
        registry.GetPreSavedNewTtfFonts().Resize(Math.Max(registry.GetPreSavedNewTtfFonts().GetCount(), fontSources.Count));
        // The size is raised to at least the number of sources, never shrunk. For example, a
        // current count of 3 with 5 sources resizes to 5, while a count of 8 stays at 8.
        registry.GetNewTtfFonts().Resize(Math.Max(registry.GetNewTtfFonts().GetCount(), fontSources.Count));

        foreach (FontSource fontSource in fontSources)
        {
            foreach (FontFile2 fontFile in fontSource.GetFontFiles())
            {
                // The cast with as yields null for files that are not OpenType fonts, and those
                // files are skipped silently.
                OpenTypeFont font = PdfElement.FromSource(fontFile) as OpenTypeFont;

                if (font != null)
                {
                    // Each font is keyed by the font name text from its own resource table, not by
                    // its file name.
                    registry.GetPreSavedNewTtfFonts().Add(font.GetTables().GetResourceTable().GetResourceText(ResourceTable3.ResourceId.Font), font);
                }
            }
        }
    }

    /// <summary>
    /// Writes the rendered pages through one of two routes: the document's staged page renderer
    /// when it exists, otherwise a direct export of the batch.
    /// </summary>
    private static void SavePages(Document document, PageBatch batch, string path, Stream stream, HtmlSaveOptions options)
    {
        // Letter spacing is adjusted across the whole batch before layout, because the layout
        // reads the glyph positions it produces.
        UpdateLettersSpacingMethodForCharsInListOfPages(batch, options, true, document.pagesRenderer);

        // The layout gets its settings from the options, glyph bounds from the document, and text
        // wrapping only when the document is saveable.
        TextStyleBase layout = CreateLayoutBuilder(options);
        layout.SetGlyphBounds(document.GetGlyphBounds());
        layout.SetWrapText(IsDocumentSaveable(document));

        ResourceSaveContext context;
        // Pipeline route: the context is bound to a new empty PageBatch, so its page-created
        // handlers never touch the batch produced earlier.
        if (document.pagesRenderer != null)
        {
            layout.SetCharacterMap(BuildPageMap(document, document.pagesRenderer.GetStep(), options));
            context = stream != null ? CreateContext(stream, options, new PageBatch()) : CreateContext(path, options, new PageBatch());

            // In stream mode a fixed marker string stands in for the path, because there is no
            // file name.
            string target = stream != null ? StringDecoder2.GetString(1580933965) : path;
            // The pump stage is registered for the range from 1 to the renderer's maximum and runs
            // inside Execute; the method returns at once, so the export route below is skipped.
            document.pagesRenderer.AddStage(new ItemPump(target, layout, context, options.SummaryProgress, layout.GetCharacterMap().Count, true), 1, document.pagesRenderer.GetMaxCount());
            document.pagesRenderer.Execute();
            return;
        }

        // The page map covers the selected pages when a selection exists, otherwise every page of
        // the document.
        layout.SetCharacterMap(BuildPageMap(document, document.GetSelectedPages() == null ? document.Pages.Count : document.GetSelectedPages().Count, options));
        context = stream != null ? CreateContext(stream, options, batch) : CreateContext(path, options, batch);
        // The same target rule applies as in the pipeline route: the stream marker string when
        // writing to a stream, otherwise the path.
        DocumentFactory.Export(stream != null ? StringDecoder2.GetString(1580933965) : path, layout, batch, context, options.SummaryProgress);
    }

    /// <summary>
    /// Copies the markup mode into the context and hooks two callbacks onto the tracker. Each time
    /// a result page is created, the batch processes that page and then the context clears its CSS
    /// URL cache, in the order they were registered.
    /// </summary>
    private static void RegisterProgressHandlers(HtmlSaveOptions options, ResourceSaveContext context, PageBatch batch)
    {
        context.markupMode = options.HtmlMarkupGenerationMode;
        options.SummaryProgress.AddResultPageCreated(batch.ProcessPageAt);
        options.SummaryProgress.AddResultPageCreated(context.ResetCssCache);
    }

    /// <summary>
    /// Builds the context for file output, copying each folder, strategy and embedding setting from
    /// the options one field at a time.
    /// </summary>
    private static ResourceSaveContext CreateContext(string path, HtmlSaveOptions options, PageBatch batch)
    {
        ResourceSaveContext context = new ResourceSaveContext(path, options.CustomStrategyOfCssUrlCreation);
        context.SvgFolder = options.SpecialFolderForSvgImages;
        context.SpecialHtmlExternalFolderForAllImages = options.SpecialFolderForAllImages;
        context.resourceSavingStrategy = options.CustomResourceSavingStrategy;
        context.cssSavingStrategy = options.CustomCssSavingStrategy;
        context._cssUrlMakingStrategy = options.CustomStrategyOfCssUrlCreation;
        context.htmlPageStrategy = options.CustomHtmlSavingStrategy;
        context.splitCssIntoPages = options.SplitCssIntoPages;
        context.PartsEmbeddingMode = options.PartsEmbeddingMode;
        context.cssSplitMode = GetCssSplitMode(options);
        if (options.ExplicitListOfSavedPages != null)
        {
            // The page list is cloned, so later edits to the options array do not change the page
            // mapping during the save.
            context.explicitPages = (int[])options.ExplicitListOfSavedPages.Clone();
        }

        RegisterProgressHandlers(options, context, batch);
        return context;
    }

    /// <summary>
    /// Builds the context for stream output. The strategies go through the constructor, but
    /// SvgFolder and the all-images folder stay null, so SaveImage never uses special folders in
    /// this mode.
    /// </summary>
    private static ResourceSaveContext CreateContext(Stream stream, HtmlSaveOptions options, PageBatch batch)
    {
        ResourceSaveContext context = new ResourceSaveContext(stream, options.CustomStrategyOfCssUrlCreation, options.CustomCssSavingStrategy,
            options.CustomResourceSavingStrategy, options.CustomHtmlSavingStrategy, options.PartsEmbeddingMode, GetCssSplitMode(options));
        context.splitCssIntoPages = options.SplitCssIntoPages;
        if (options.ExplicitListOfSavedPages != null)
        {
            context.explicitPages = (int[])options.ExplicitListOfSavedPages.Clone();
        }

        RegisterProgressHandlers(options, context, batch);
        return context;
    }

    /// <summary>
    /// Splitting CSS into pages makes CSS embedding Immediate; otherwise it is Deferred until
    /// SaveCss supplies the stylesheet.
    /// </summary>
    private static ResourceSaveContext.CssSplitMode GetCssSplitMode(HtmlSaveOptions options)
    {
        if (options.SplitCssIntoPages)
            return ResourceSaveContext.CssSplitMode.Immediate;

        return ResourceSaveContext.CssSplitMode.Deferred;
    }

    /// <summary>
    /// XHTML output uses DefaultDocumentOptions and every other document type uses
    /// FlowLayoutBuilder; both then receive identical settings from ConfigureLayout.
    /// </summary>
    protected static TextStyleBase CreateLayoutBuilder(HtmlSaveOptions options)
    {
        TextStyleBase layout;
        if (options.DocumentType == HtmlDocumentType.Xhtml)
            layout = new DefaultDocumentOptions();
        else
            layout = new FlowLayoutBuilder();

        return ConfigureLayout(options, layout);
    }

    /// <summary>
    /// Maps options onto layout setters one by one. The setter names do not describe the option
    /// they carry, so trace each setting by its argument; for example, SetScale receives
    /// MinimalLineWidth and SetIsItalic receives the right-to-left check.
    /// </summary>
    protected static TextStyleBase ConfigureLayout(HtmlSaveOptions options, TextStyleBase layout)
    {
        layout.SetIsJustified(options.FlowLayoutParagraphFullWidth);
        // This flag is set only when fixed layout and simple textbox grouping are both enabled.
        layout.SetIsWrapped(options.FixedLayout && options.SimpleTextboxModeGrouping);
        layout.SetIsHidden(options.UseZOrder);
        // Kerning is switched on unconditionally, whatever the options say.
        layout.SetIsKerned(true);
        layout.SetScale(options.MinimalLineWidth);
        layout.SetIsStruck(options.PreventGlyphsGrouping);
        layout.SetIsEnabled(options.FixedLayout);
        layout.SetDpi(options.ImageResolution);
        layout.SetIsModified(options.RemoveEmptyAreasOnTopAndBottom);
        // The raster mode is translated to the API enumeration; an unmapped value throws there.
        layout.SetMode(GetRasterImagesSavingModeForApi(options.RasterImagesSavingMode));
        // External SVG image handling is signalled separately here, because the raster mapping
        // gives both SVG-based modes the same value.
        layout.GetMetrics().SetExternalSvgMode(IsExternalSvgMode(options));
        layout.GetMetrics().SetEmbedAllIntoHtml(options.PartsEmbeddingMode == HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml);
        // The class-name prefix is applied only when it is non-empty; otherwise the cache keeps
        // its own default.
        if (!string.IsNullOrEmpty(options.CssClassNamesPrefix))
            layout.GetCache().SetClassNamesPrefix(options.CssClassNamesPrefix);
        layout.SetIsLocked(options.CompressSvgGraphicsIfAny);
        layout.SetIsExpanded(options.SplitIntoPages);
        layout.GetMetrics().SetSplitCssIntoPages(options.SplitCssIntoPages);
        layout.SetIsPrinting(options.LettersPositioningMethod == HtmlSaveOptions.LettersPositioningMethods.UseEmUnitsAndCompensationOfRoundingErrorsInCss);

        //preferred format
        layout.SetIsInitialized(options.FontSavingMode == HtmlSaveOptions.FontSavingModes.AlwaysSaveAsWOFF);
        // The font format set is mapped from the saving mode; the flag on the previous line is
        // true only for the WOFF-only mode.
        layout.SetAlignment(GetBestFontDataFormatType(options.FontSavingMode));

        layout.SetFontName(options.DefaultFontName);
        layout.SetLines(options.ExcludeFontNameList);
        layout.SetIsSelected(options.TrySaveTextUnderliningAndStrikeoutingInCss);
        layout.SetIsItalic(options.GetDirection() == Direction.R2L);
        layout.SetText(options.Title);
        layout.SetMaxWidth(options.IgnoredTextFontSize);
        layout.SetIsRightToLeft(options.TryMergeFragments);

        //Flow settings
        FillFlowSettingsFromOptions(options, layout.GetOptions());

        // Border styles are set after the flow settings; both write to the bundle returned by
        // GetOptions.
        BewareOfPageBordersAndLineWidth(options.PageBorderIfAny, layout);

        // Shadowed texts are handled according to the caller's option.
        layout.SetIsEditable(options.SaveShadowedTextsAsTransparentTexts);

        // The flag is only ever set to true; for other antialiasing modes the layout keeps its
        // default.
        if (options.AntialiasingProcessing == HtmlSaveOptions.AntialiasingProcessingType.TryCorrectResultHtml)
            layout.SetIsFlipped(true);

        return layout;
    }

    /// <summary>
    /// Maps each font saving mode to a font format set, with SaveInAllFormats giving all three
    /// formats at once; any other enumeration value throws.
    /// </summary>
    private static TextStyleBase.TextAlignment GetBestFontDataFormatType(HtmlSaveOptions.FontSavingModes fontSavingMode)
    {
        switch (fontSavingMode)
        {
            case HtmlSaveOptions.FontSavingModes.AlwaysSaveAsWOFF:
                return TextStyleBase.TextAlignment.Woff;

            case HtmlSaveOptions.FontSavingModes.AlwaysSaveAsTTF:
                return TextStyleBase.TextAlignment.Truetype;

            case HtmlSaveOptions.FontSavingModes.AlwaysSaveAsEOT:
                return TextStyleBase.TextAlignment.Eot;

            case HtmlSaveOptions.FontSavingModes.SaveInAllFormats:
                return TextStyleBase.TextAlignment.TruetypeWoffEot;

            case HtmlSaveOptions.FontSavingModes.DontSave:
                return TextStyleBase.TextAlignment.None;
        }

        throw new PdfException(StringDecoder2.GetString(1580936308));
    }

    /// <summary>
    /// Translates the raster images mode for the layout API. Both SVG-related modes return the same
    /// value, and any value not listed throws.
    /// </summary>
    private static RasterImagesSavingModeApi GetRasterImagesSavingModeForApi(HtmlSaveOptions.RasterImagesSavingModes mode)
    {
        switch (mode)
        {
            case HtmlSaveOptions.RasterImagesSavingModes.AsPngImagesEmbeddedIntoSvg:
                return RasterImagesSavingModeApi.EmbedPngImagesAsBase64encodedBytesIntoSvgCode;

            case HtmlSaveOptions.RasterImagesSavingModes.AsExternalPngFilesReferencedViaSvg:
                return RasterImagesSavingModeApi.EmbedPngImagesAsBase64encodedBytesIntoSvgCode;
            
            case HtmlSaveOptions.RasterImagesSavingModes.AsEmbeddedPartsOfPngPageBackground:
                return RasterImagesSavingModeApi.AsEmbeddedPartsOfPngPageBackground;

            case HtmlSaveOptions.RasterImagesSavingModes.DontSave:
                return RasterImagesSavingModeApi.DontSave;
        }

        throw new PdfException(StringDecoder2.GetString(1580936238));
    }

    /// <summary>
    /// True only for external PNG files referenced from SVG; ConfigureLayout passes it to the
    /// layout metrics.
    /// </summary>
    private static bool IsExternalSvgMode(HtmlSaveOptions options)
    {
        return options.RasterImagesSavingMode == HtmlSaveOptions.RasterImagesSavingModes.AsExternalPngFilesReferencedViaSvg;
    }

    /// <summary>
    /// Sets the flow flag and the additional margin, converted from double to float in points, and
    /// then the four page margins.
    /// </summary>
    private static void FillFlowSettingsFromOptions(HtmlSaveOptions options, StyleBundle settings)
    {
        settings.SetEnabled(options.PagesFlowTypeDependsOnViewersScreenSize);
        settings.SetBounds(new CssLength4((float)options.AdditionalMarginWidthInPoints, LengthUnit.Points));

        FillMargins(settings, options.PageMarginIfAny);
    }

    /// <summary>
    /// A missing margin side becomes a zero, non-auto length in ems. A present side keeps its
    /// points value and auto flag, but takes the zero value of LengthUnit as its unit rather than
    /// Points.
    /// </summary>
    private static CssLength4 CreateMarginLength(SaveOptions.MarginPartStyle margin)
    {
        if (margin == null)
        {
            return new CssLength4(0f, LengthUnit.Ems, false, false);
        }

        return new CssLength4(margin.ValueInPoints, default(LengthUnit), margin.IsAuto, false);
    }

    /// <summary>
    /// A null margin set leaves the bundle untouched. Otherwise top goes to the padded bounds,
    /// right to margin, bottom to border and left to content.
    /// </summary>
    private static void FillMargins(StyleBundle settings, SaveOptions.MarginInfo margin)
    {
        if (margin == null)
        {
            return;
        }

        settings.SetPaddedBounds(CreateMarginLength(margin.TopMarginIfAny));
        settings.SetMarginBounds(CreateMarginLength(margin.RightMarginIfAny));
        settings.SetBorderBounds(CreateMarginLength(margin.BottomMarginIfAny));
        settings.SetContentBounds(CreateMarginLength(margin.LeftMarginIfAny));
    }

    /// <summary>
    /// A border counts as defined only when it is non-null and reports itself available. In that
    /// case the layout is flagged and each side becomes a style: bottom to pressed, left to
    /// disabled, top to base and right to hover.
    /// </summary>
    private static void BewareOfPageBordersAndLineWidth(SaveOptions.BorderInfo pageBorder, TextStyleBase layout)
    {
        StyleBundle styles = layout.GetOptions();

        bool isBordersDefined = false;
        if (pageBorder != null)
        {
            if (pageBorder.IsAvailable())
            {
                isBordersDefined = true;

                layout.SetIsCompressed(true);

                styles.SetPressedStyle(CreatePencilByBorderPartStile(pageBorder.BottomStyleIfAny));
                styles.SetDisabledStyle(CreatePencilByBorderPartStile(pageBorder.LeftStyleIfAny));
                styles.SetBaseStyle(CreatePencilByBorderPartStile(pageBorder.TopStyleIfAny));
                styles.SetHoverStyle(CreatePencilByBorderPartStile(pageBorder.RightStyleIfAny));
            }
        }

        // With no usable border, the bundle's existing four styles are set to no line, so the code
        // relies on those getters returning objects.
        if (!isBordersDefined)
        {
            styles.GetPressedStyle().SetLineStyle(BorderLineKind.None);
            styles.GetDisabledStyle().SetLineStyle(BorderLineKind.None);
            styles.GetHoverStyle().SetLineStyle(BorderLineKind.None);
            styles.GetBaseStyle().SetLineStyle(BorderLineKind.None);
        }
    }
    
    /// <summary>
    /// Builds one side's border settings. A null side gives a style with no line; otherwise the
    /// color, line kind and width in points are copied across.
    /// </summary>
    private static BorderSettings CreatePencilByBorderPartStile(SaveOptions.BorderPartStyle border)
    {
        BorderSettings result = new BorderSettings();
        if (border == null)
        {
            result.SetLineStyle(BorderLineKind.None);
            return result;
        }

        result.SetColor(border.Color);
        result.SetLineStyle(GetLineTypeByHtmlBorderLineType(border.LineType));
        result.SetWidth(new CssLength4((float)border.WidthInPoints, LengthUnit.Points));
        return result;
    }

    /// <summary>
    /// Maps the nine HTML border line kinds one to one; any other value throws with that value
    /// written into the message.
    /// </summary>
    private static BorderLineKind GetLineTypeByHtmlBorderLineType(SaveOptions.HtmlBorderLineType lineType)
    {
        switch (lineType)
        {
            case SaveOptions.HtmlBorderLineType.None:
                return BorderLineKind.None;
            case SaveOptions.HtmlBorderLineType.Dotted:
                return BorderLineKind.Dotted;
            case SaveOptions.HtmlBorderLineType.Dashed:
                return BorderLineKind.Dashed;
            case SaveOptions.HtmlBorderLineType.Solid:
                return BorderLineKind.Solid;
            case SaveOptions.HtmlBorderLineType.Double:
                return BorderLineKind.Double;
            case SaveOptions.HtmlBorderLineType.Groove:
                return BorderLineKind.Groove;
            case SaveOptions.HtmlBorderLineType.Ridge:
                return BorderLineKind.Ridge;
            case SaveOptions.HtmlBorderLineType.Inset:
                return BorderLineKind.Inset;
            case SaveOptions.HtmlBorderLineType.Outset:
                return BorderLineKind.Outset;
            default:
                break;
        }

        throw new PdfException(String.Format(StringDecoder2.GetString(1580936415), lineType.ToString()));
    }

    /// <summary>
    /// Realisation of ITextCodec interface for HTML output
    /// </summary>
    internal sealed partial class ResourceSaveContext : PdfConversionHelper.FileWriterBase, ITextCodec
    {
        /// <summary>
        /// Stays null in stream mode, where only the output stream is known.
        /// </summary>
        private readonly string _path;
        /// <summary>
        /// Resolves resource names against the target path, or against a fixed marker string in
        /// stream mode, and holds the compound CSS URL template.
        /// </summary>
        private readonly PathParts _uriBuilder;
        /// <summary>
        /// Incremented on every SaveCss call, embedded or not, and reported to the CSS strategy as
        /// the file number.
        /// </summary>
        private int _cssFilesCounter;
        /// <summary>
        /// Non-null only when the stream constructor was used; its presence decides whether
        /// finished pages go to the stream or to files.
        /// </summary>
        protected Stream outputStream;

        /// <summary>
        /// Immediate stores the CSS for insertion into later pages; Deferred buffers the pages
        /// until SaveCss delivers the stylesheet.
        /// </summary>
        internal CssSplitMode cssSplitMode;

        /// <summary>
        /// Strategy for the saving of resources
        /// </summary>
        internal HtmlSaveOptions.ResourceSavingStrategy resourceSavingStrategy;

        /// <summary>
        /// Strategy of CSS savings.
        /// </summary>
        internal HtmlSaveOptions.CssSavingStrategy cssSavingStrategy;

        /// <summary>
        /// Strategy of the URLs creating for the CSS-files.
        /// </summary>
        internal HtmlSaveOptions.CssUrlMakingStrategy _cssUrlMakingStrategy;

        /// <summary>
        /// Custom strategy if the HTML pages saving
        /// </summary>
        internal HtmlSaveOptions.HtmlPageMarkupSavingStrategy htmlPageStrategy;

        /// <summary>
        /// Maps HTML page numbers, starting at 1, to source page numbers; see
        /// GetOriginalNumberOfHtmlPage.
        /// </summary>
        internal int[] explicitPages;

        internal HtmlSaveOptions.HtmlMarkupGenerationModes markupMode;
        internal HtmlSaveOptions.PartsEmbeddingModes PartsEmbeddingMode;
        internal bool splitCssIntoPages;

        public string SvgFolder;
        public string SpecialHtmlExternalFolderForAllImages;

        /// <summary>
        /// In Immediate embedded mode this is replaced with the stylesheet text, and it is inserted
        /// into each page processed afterwards.
        /// </summary>
        private string _htmlPageFirstPartContent = StringDecoder2.GetString(1580423844);

        /// <summary>
        /// Holds processed page markup in arrival order; the Deferred embedded SaveCss drains it
        /// together with the names queue.
        /// </summary>
        private Queue<string> _taggedPageString = new Queue<string>();
        /// <summary>
        /// Page names, queued in step with the markup queue, so each dequeued page is saved under
        /// its own name.
        /// </summary>
        private Queue<string> _forCssHrefCalculation = new Queue<string>();
        
        /// <summary>
        /// Current HTML page number (started from 1).
        /// </summary>
        private int _htmlPageCurrentNumber = 1;

        /// <summary>
        /// Caches the font strategy's answer per supposed name, including a null answer, so the
        /// strategy is asked at most once per name.
        /// </summary>
        private Dictionary<string, string> _fontSavingStrategyExtraData = new Dictionary<string, string>();

        /// <summary>
        /// Caches CSS URLs by supposed name; every result page clears it through ResetCssCache.
        /// </summary>
        protected Dictionary<string, string> cssUrlMap = new Dictionary<string, string>();

        /// <summary>
        /// Leaves every field at its default, with no path, stream or URL builder.
        /// </summary>
        protected internal ResourceSaveContext()
        {
        }

        /// <summary>
        /// Constructor for saving of output in file system usage.
        /// </summary>
        public ResourceSaveContext(string path, HtmlSaveOptions.CssUrlMakingStrategy cssUrlMaker)
        {
            // Only null is rejected; an empty path passes through to PathParts.
            if (path == null)
            {
                throw new ArgumentNullException(StringDecoder2.GetString(1580723962));
            }

            _path = path;
            _uriBuilder = new PathParts(_path);
            _cssUrlMakingStrategy = cssUrlMaker;
            HtmlSaveOptions.CssUrlRequestInfo info = new HtmlSaveOptions.CssUrlRequestInfo();
            // The URL strategy is asked once with a fresh request only to find out whether it
            // supplies a template; the returned text is not kept, only whether it was null.
            string urlTemplate = DoCssUrlMaking(info, true);

            if (urlTemplate != null)
                _uriBuilder.SetCompoundUrlTemplate(StringDecoder2.GetString(1580722265));
            else
                _uriBuilder.SetCompoundUrlTemplate(null);
        }

        /// <summary>
        /// Constructor for the writing in passed in stream.
        /// </summary>
        public ResourceSaveContext(Stream stream, HtmlSaveOptions.CssUrlMakingStrategy cssUrlMaker, HtmlSaveOptions.CssSavingStrategy cssSavingStrategy,
            HtmlSaveOptions.ResourceSavingStrategy resourceSavingStrategy, HtmlSaveOptions.HtmlPageMarkupSavingStrategy htmlPageSavingStrategy,
            HtmlSaveOptions.PartsEmbeddingModes partsEmbeddigMode, CssSplitMode splitMode)
        {
            // A null stream or one that cannot be written is rejected before any field is set.
            if (stream == null)
            {
                throw new PdfException(StringDecoder2.GetString(1580933371));
            }

            if (!stream.CanWrite)
            {
                throw new PdfException(StringDecoder2.GetString(1580933271));
            }
            
            outputStream = stream;
            _path = null;
            // No file path exists in stream mode, so a fixed marker string is used as the base for
            // resolving names.
            _uriBuilder = new PathParts(StringDecoder2.GetString(1580933965));

            _cssUrlMakingStrategy = cssUrlMaker;

            this.cssSavingStrategy = cssSavingStrategy;

            this.resourceSavingStrategy = resourceSavingStrategy;

            htmlPageStrategy = htmlPageSavingStrategy;

            PartsEmbeddingMode = partsEmbeddigMode;
            
            cssSplitMode = splitMode;

            HtmlSaveOptions.CssUrlRequestInfo info = new HtmlSaveOptions.CssUrlRequestInfo();
            // As in the path constructor, only whether the result is null matters here.
            string urlTemplate = DoCssUrlMaking(info, true);

            if (urlTemplate != null)
                _uriBuilder.SetCompoundUrlTemplate(StringDecoder2.GetString(1580722265));
            else
                _uriBuilder.SetCompoundUrlTemplate(null);
        }

        /// <summary>
        /// The page number is ignored; clearing the map keeps CSS names cached for one page from
        /// being reused on the next.
        /// </summary>
        internal void ResetCssCache(int pageNumber)
        {
            cssUrlMap.Clear();
        }

        /// <summary>
        /// Returns a copy so callers can change the builder without affecting the shared one.
        /// </summary>
        private PathParts CloneUriBuilder()
        {
            PathParts clone = (PathParts)_uriBuilder.Clone();
            return clone;
        }

        /// <summary>
        /// Private method for receiving public name by request name in strategy
        /// </summary>
        /// <param name="imageBytes">Bytes of image.</param>
        /// <param name="imageFormat">Description of the picture type.</param>
        /// <param name="imgParent">Parent of the image (HTML page or SVG).</param>
        /// <param name="name">Name that is proposed by strategy.</param>
        /// <returns>Proper name for the image.</returns>
        public string SaveImage(byte[] imageBytes, ImageFormat5 imageFormat,
            HtmlSaveOptions.ImageParentTypes imgParent, string name)
        {
            // Images are placed in three steps: inline base64 when everything is embedded, then
            // the caller's strategy, then a file on disk.
            if (IsResultFormatSvgBase64(PartsEmbeddingMode))
            {
                return ConvertPlaceholderImagineToBase64StringInHtml(new MemoryStream(imageBytes), GetImageTypeName(imageFormat));
            }

            if (resourceSavingStrategy != null)
            {
                // The cast holds because CreateResourceSavingInfo builds an HtmlImageSavingInfo
                // for the Image type.
                HtmlSaveOptions.HtmlImageSavingInfo hisInfo = (HtmlSaveOptions.HtmlImageSavingInfo)CreateResourceSavingInfo(new MemoryStream(imageBytes), SaveOptions.NodeLevelResourceType.Image, name);
                hisInfo.ImageType = GetImageType(imageFormat);
                hisInfo.ParentType = imgParent;
                hisInfo.HtmlHostPageNumber = _htmlPageCurrentNumber;
                // The source page number is found through the explicit page list, if one was
                // given.
                hisInfo.PdfHostPageNumber = GetOriginalNumberOfHtmlPage(_htmlPageCurrentNumber);

                string imageName;
                // When the strategy cancels custom processing, the code falls through and saves
                // the image itself.
                if (DoCallResourceSavingStrategy(hisInfo, out imageName) == ResourceResult.Replace)
                {
                    if (imgParent == HtmlSaveOptions.ImageParentTypes.SvgImage)
                    {
                        // Slash normalisation is applied only to names used inside SVG images.
                        imageName = CropExcessSlashes(imageName);
                    }

                    return imageName;
                }
            }

            bool isNeedToSaveExtraFile = imageFormat == ImageFormat5.Svg || imageFormat == ImageFormat5.ZippedSvg;
            bool useExternalSpecialFolder = false;
            // Directory.Exists returns false for null, so a missing SVG folder simply disables
            // that route.
            bool isSpecialHtmlExternalFolderForSvgImages = System.IO.Directory.Exists(SvgFolder);
            string imgPath;
            // Folder priority: SVG images go to the SVG folder when it exists; otherwise any image
            // goes to the all-images folder when it exists; otherwise it goes beside the HTML.
            if (isNeedToSaveExtraFile && isSpecialHtmlExternalFolderForSvgImages)
            {
                imgPath = GetPathToExtraFileInSpecialExternalFolder(name, SvgFolder);
                useExternalSpecialFolder = true;
            }
            else if(SpecialHtmlExternalFolderForAllImages != null && System.IO.Directory.Exists(SpecialHtmlExternalFolderForAllImages))
            {
                imgPath = GetPathToExtraFileInSpecialExternalFolder(name, SpecialHtmlExternalFolderForAllImages);
                useExternalSpecialFolder = true;
            }
            else
            {
                imgPath = GetPathToExtraFileInHtmlFolder(name);
                // Only the default route creates its directory; the special folders must already
                // exist, as checked above.
                EnsureDirectoryExists(imgPath);
            }

            // FileMode.Create overwrites any existing file with the same name.
            using (FileStream stream = new FileStream(imgPath, FileMode.Create, FileAccess.Write))
            {
                stream.Write(imageBytes, 0, imageBytes.Length);
            }

            // For special folders the reference is made relative: to the HTML file's directory for
            // pages, or to the SVG folder for SVG images. If computing the relative path throws,
            // the absolute path is returned instead.
            if (useExternalSpecialFolder)
            {
                try
                {
                    if (imgParent == HtmlSaveOptions.ImageParentTypes.HtmlPage)
                    {
                        return PdfConversionHelper.FileWriterBase.MakeRelativePath(Path.GetDirectoryName(_path), imgPath);
                    }

                    if (imgParent == HtmlSaveOptions.ImageParentTypes.SvgImage)
                    {
                        if (isSpecialHtmlExternalFolderForSvgImages)
                            return PdfConversionHelper.FileWriterBase.MakeRelativePath(SvgFolder, imgPath);

                        return name;
                    }
                }
                catch
                {
                    return imgPath;
                }
            }

            // Other parent types, even after a special-folder save, end here and throw.
            switch (imgParent)
            {
                case HtmlSaveOptions.ImageParentTypes.HtmlPage:
                    // Page images are referenced through the builder's stem, while SVG images keep
                    // the bare name.
                    return _uriBuilder.ResolveFromStem(name);
                case HtmlSaveOptions.ImageParentTypes.SvgImage:
                    return name;
                default:
                    throw new PdfException(StringDecoder2.GetString(1580933976));
            }
        }

        /// <summary>
        /// Returns the type name used in inline base64 data strings; Unknown has its own name, and
        /// values not listed throw.
        /// </summary>
        internal static string GetImageTypeName(ImageFormat5 imageFormat)
        {
            switch (imageFormat)
            {
                case ImageFormat5.Jpeg:
                    return StringDecoder2.GetString(1580723857);
                case ImageFormat5.Png:
                    return StringDecoder2.GetString(1580723841);
                case ImageFormat5.Bmp:
                    return StringDecoder2.GetString(1580723888);
                case ImageFormat5.Gif:
                    return StringDecoder2.GetString(1580723872);
                case ImageFormat5.Tiff:
                    return StringDecoder2.GetString(1580722496);
                case ImageFormat5.Svg:
                    return StringDecoder2.GetString(1580216375);
                case ImageFormat5.ZippedSvg:
                    return StringDecoder2.GetString(1580216519);
                case ImageFormat5.Unknown:
                    return StringDecoder2.GetString(1580688911);
                default:
                    break;
            }

            throw new PdfException(StringDecoder2.GetString(1580216534));
        }

        /// <summary>
        /// Swaps one separator form for another only when the string contains the first and none of
        /// the second; otherwise the input comes back unchanged.
        /// </summary>
        private static string CropExcessSlashes(string src)
        {
            if(src.Contains(StringDecoder2.GetString(1580707030)))
                if (!src.Contains(StringDecoder2.GetString(1580669167)))
                    return src.Replace(StringDecoder2.GetString(1580707030), StringDecoder2.GetString(1580669167));
            return src;
        }

        /// <summary>
        /// The strategy's returned path is always stored in the out parameter, even on cancel, but
        /// the result tells callers to ignore it. Backslashes are fixed only on the Replace path.
        /// </summary>
        private ResourceResult DoCallResourceSavingStrategy(SaveOptions.ResourceSavingInfo info, out string imagePath)
        {
            imagePath = resourceSavingStrategy(info);
            if (info.CustomProcessingCancelled)
            {
                return ResourceResult.DoBuiltInProcessing;
            }

            PdfConversionHelper.FileWriterBase.FixBackSlashesIfAny(ref imagePath);
            return ResourceResult.Replace;
        }

        /// <summary>
        /// Gets HTML STREAM creating info class as required by API to save stream
        /// </summary>
        /// <param name="stream">Stream that contains info.</param>
        /// <param name="type">Resource type (font or image).</param>
        /// <param name="minimalInfo">Only stream, type and future supposed name set for class</param>
        /// <returns>Filled with maximum info about the resource</returns>
        private SaveOptions.ResourceSavingInfo CreateResourceSavingInfo(Stream stream, SaveOptions.NodeLevelResourceType type, String minimalInfo)
        {
            // Images get the HTML-specific info subclass, which SaveImage casts back to; other
            // resource types get the base class.
            SaveOptions.ResourceSavingInfo result = type == SaveOptions.NodeLevelResourceType.Image ? new HtmlSaveOptions.HtmlImageSavingInfo() : new SaveOptions.ResourceSavingInfo(type);
            result.ContentStream = stream;
            result.SupposedFileName = minimalInfo;
            return result;
        }

        /// <summary>
        /// Maps the internal image format to the public image type; values not listed throw.
        /// </summary>
        private HtmlSaveOptions.HtmlImageType GetImageType(ImageFormat5 imageType)
        {
            switch (imageType)
            {
                case ImageFormat5.Bmp:
                    return HtmlSaveOptions.HtmlImageType.Bmp;
                case ImageFormat5.Gif:
                    return HtmlSaveOptions.HtmlImageType.Gif;
                case ImageFormat5.Jpeg:
                    return HtmlSaveOptions.HtmlImageType.Jpeg;
                case ImageFormat5.Png:
                    return HtmlSaveOptions.HtmlImageType.Png;
                case ImageFormat5.Svg:
                    return HtmlSaveOptions.HtmlImageType.Svg;
                case ImageFormat5.ZippedSvg:
                    return HtmlSaveOptions.HtmlImageType.ZippedSvg;
                case ImageFormat5.Tiff:
                    return HtmlSaveOptions.HtmlImageType.Tiff;
                case ImageFormat5.Unknown:
                    return HtmlSaveOptions.HtmlImageType.Unknown;
                default:
                    break;
            }

            throw new PdfException(StringDecoder2.GetString(1580933903));
        }

        /// <summary>
        /// Gets path to save an extra file in the specified folder.
        /// </summary>
        /// <param name="fileName">Supposed file name.</param>
        /// <param name="targetRootFolder">Specialized external folder that contains an extra file.</param>
        /// <returns>Absolute path.</returns>
        private string GetPathToExtraFileInSpecialExternalFolder(string fileName, string targetRootFolder)
        {
            // Path.Combine returns the file name alone when it is already rooted.
            return System.IO.Path.Combine(targetRootFolder, fileName);                
        }

        private string GetPathToExtraFileInHtmlFolder(string name)
        {
            // Resolves the name in the directory held by the URL builder, which is the HTML output
            // folder.
            string imgPath = _uriBuilder.ResolveInDirectory(name);
            return imgPath;
        }

        /// <summary>
        /// Public name for the resourse by request name in strategy
        /// </summary>
        /// <param name="data">Resourse info.</param>
        /// <param name="minimalInfo">Name that is proposed by strategy.</param>
        /// <returns>Proper name for the font.</returns>
        public string SaveFont(Stream data, string minimalInfo)
        {
            // Despite its name, this check is true only in the embed-everything mode, where fonts
            // become inline base64 data.
            if (IsRasterImagesAremEmbeddedWithBase64(PartsEmbeddingMode))
            {
                return ConvertPlaceholderImagineToBase64StringInHtml(data, StringDecoder2.GetString(1580375112));
            }

            if (resourceSavingStrategy != null)
            {
                string result;
                // A name seen before reuses the cached answer, even when that answer was null.
                if (_fontSavingStrategyExtraData.ContainsKey(minimalInfo))
                {
                    result = _fontSavingStrategyExtraData[minimalInfo];
                }
                else
                {
                    SaveOptions.ResourceSavingInfo info = CreateResourceSavingInfo(data, SaveOptions.NodeLevelResourceType.Font, minimalInfo);
                    ResourceResult res = DoCallResourceSavingStrategy(info, out result);
                    // A cancelled call is cached as null, so later requests for this font go
                    // straight to the file write without asking again.
                    if (res != ResourceResult.Replace)
                        result = null;
                    _fontSavingStrategyExtraData.Add(minimalInfo, result);
                }

                if (!String.IsNullOrEmpty(result))
                    return result;
            }

            // The font file is always written beside the HTML when no strategy answer is
            // available.
            WriteStreamToFile(data, GetPathToExtraFileInHtmlFolder(minimalInfo)); //saving like file
            // In the two embedding modes the reference is resolved through the builder's stem;
            // with no embedding the bare name is returned.
            if (IsPartsAreEmbeddedIntoHtml(PartsEmbeddingMode))
            {
                return _uriBuilder.ResolveFromStem(minimalInfo);
            }

            return minimalInfo;
        }

        /// <summary>
        /// Reads the whole stream from its start and builds an inline data string: a fixed prefix,
        /// the type name, a separator and the base64 bytes.
        /// </summary>
        private static string ConvertPlaceholderImagineToBase64StringInHtml(Stream stream, string minimalInfo)
        {
            byte[] bytes = CommonHelpers.ReadAllBytesFromStart(stream);
            return StringDecoder2.GetString(1580484351) + minimalInfo + StringDecoder2.GetString(1580690217) + Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// Save CSS.
        /// </summary>
        public void SaveCss(Stream data, string minimalInfo)
        {
            // The count rises before any branch, so embedded calls also advance the number later
            // reported to the strategy.
            _cssFilesCounter++;

            if (IsPartsAreEmbeddedIntoHtml(PartsEmbeddingMode)) //embedded 
            {
                string strData = CommonHelpers.ReadStreamAsText(data, Encoding.UTF8);
                // Immediate mode only stores the text; pages processed afterwards pick it up in
                // SaveProcessingAndGetBytesOfCroppedHtml.
                if (cssSplitMode == CssSplitMode.Immediate)
                {
                    _htmlPageFirstPartContent = strData;
                    return;
                }

                // Deferred mode completes every buffered page in arrival order by replacing its
                // placeholder with the stylesheet text, then writes it. The HTML pages must have
                // been added before this call.
                while (_taggedPageString.Count > 0)
                {
                    string textCSS = _taggedPageString.Dequeue().Replace(StringDecoder2.GetString(1580216365), strData);
                    SaveCssInHtmlPageEmbedMode(_forCssHrefCalculation.Dequeue(), Encoding.UTF8.GetBytes(textCSS));
                }

                return;
            }

            // Without a CSS strategy the stylesheet is written to a file beside the HTML under the
            // supposed name.
            if (cssSavingStrategy == null)
            {
                WriteStreamToFile(data, GetPathToExtraFileInHtmlFolder(minimalInfo));
                return;
            }

            HtmlSaveOptions.CssSavingInfo info = new HtmlSaveOptions.CssSavingInfo();

            info.ContentStream = data;
            info.CssNumber = _cssFilesCounter;
            info.SupposedURL = minimalInfo;

            // With a strategy, this code writes nothing; the strategy receives the stream, the
            // running file number and the supposed URL.
            cssSavingStrategy(info);
        }

        /// <summary>
        /// Both embedding modes count as embedded; any other value throws.
        /// </summary>
        private bool IsPartsAreEmbeddedIntoHtml(HtmlSaveOptions.PartsEmbeddingModes mode)
        {
            switch (mode)
            {
                case HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml: return true;
                case HtmlSaveOptions.PartsEmbeddingModes.EmbedCssOnly: return true;
                case HtmlSaveOptions.PartsEmbeddingModes.NoEmbedding: return false;
            }

            throw new PdfException(StringDecoder2.GetString(1580217036));
        }

        /// <summary>
        /// True only for the embed-everything mode, so fonts are inlined as base64 only there.
        /// </summary>
        private bool IsRasterImagesAremEmbeddedWithBase64(HtmlSaveOptions.PartsEmbeddingModes mode)
        {
            switch (mode)
            {
                case HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml: return true;
                case HtmlSaveOptions.PartsEmbeddingModes.EmbedCssOnly: return false;
                case HtmlSaveOptions.PartsEmbeddingModes.NoEmbedding: return false;
            }

            throw new PdfException(StringDecoder2.GetString(1580217036));
        }

        /// <summary>
        /// Gives the same answers as the previous check; it decides whether images are inlined as
        /// base64.
        /// </summary>
        private bool IsResultFormatSvgBase64(HtmlSaveOptions.PartsEmbeddingModes mode)
        {
            switch (mode)
            {
                case HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml: return true;
                case HtmlSaveOptions.PartsEmbeddingModes.EmbedCssOnly: return false;
                case HtmlSaveOptions.PartsEmbeddingModes.NoEmbedding: return false;
            }

            throw new PdfException(StringDecoder2.GetString(1580217036));
        }

        /// <summary>
        /// Save html page content
        /// </summary>
        public string SaveHtmlPage(Stream data, string supposedName)
        {
            // When the page strategy accepts the page, it handles the content itself and the
            // supposed name is returned without writing a file.
            if (htmlPageStrategy != null)
            {
                HtmlSaveOptions.HtmlPageMarkupSavingInfo info = new HtmlSaveOptions.HtmlPageMarkupSavingInfo();
                info.ContentStream = data;
                info.HtmlHostPageNumber = _htmlPageCurrentNumber;
                info.PdfHostPageNumber = GetOriginalNumberOfHtmlPage(_htmlPageCurrentNumber);
                info.SupposedFileName = supposedName;

                htmlPageStrategy(info);
                if (!info.CustomProcessingCancelled)
                {
                    return supposedName;
                }
            }

            // The built-in save writes into the builder's directory under the supposed name.
            WriteStreamToFile(data, System.IO.Path.Combine(_uriBuilder.Directory(), supposedName));
            return supposedName;
        }

        /// <summary>
        /// Reports a cached name only when one exists; otherwise the ref argument is left
        /// unchanged.
        /// </summary>
        bool ITextCodec.IsCacheReferencedToFileName(string supposedFileName, ref string cachedFileName)
        {
            if (!cssUrlMap.ContainsKey(supposedFileName))
            {
                return false;
            }

            cachedFileName = cssUrlMap[supposedFileName];
            return true;
        }

        /// <summary>
        /// The first mapping stored for a name wins; later adds for the same name are ignored.
        /// </summary>
        void ITextCodec.CacheReferencedToFileName(string supposedFileName, string cachedFileName)
        {
            if (!cssUrlMap.ContainsKey(supposedFileName))
            {
                cssUrlMap.Add(supposedFileName, cachedFileName);
            }
        }

        /// <summary>
        /// Every generic stream file is routed through the font saving rules.
        /// </summary>
        string ITextCodec.AddStreamFile(Stream data, string minimalInfo)
        {
            return SaveFont(data, minimalInfo);
        }

        /// <summary>
        /// Processes the markup, which also queues the page text, and queues its name. The page is
        /// written now unless CSS is embedded in Deferred mode, in which case SaveCss writes it
        /// later.
        /// </summary>
        string ITextCodec.AddHtmlPage(Stream data, string supposedName)
        {
            byte[] bytes = SaveProcessingAndGetBytesOfCroppedHtml(data);
            _forCssHrefCalculation.Enqueue(supposedName);
            if (!(IsPartsAreEmbeddedIntoHtml(PartsEmbeddingMode) && cssSplitMode == CssSplitMode.Deferred))
            {
                return SaveCssInHtmlPageEmbedMode(supposedName, bytes);
            }

            return supposedName;
        }

        /// <summary>
        /// In stream mode the bytes go straight to the output stream and the fixed marker string is
        /// returned; in file mode the page goes through SaveHtmlPage.
        /// </summary>
        private string SaveCssInHtmlPageEmbedMode(string supposedName, byte[] bytes)
        {
            if (outputStream != null)
            {
                outputStream.Write(bytes, 0, bytes.Length);
            }

            string result = outputStream == null ? SaveHtmlPage(new MemoryStream(bytes), supposedName) : StringDecoder2.GetString(1580933965);
            // Counts pages actually written, so images and page strategies see the number of the
            // page being built.
            _htmlPageCurrentNumber++;
            return result;
        }

        /// <summary>
        /// Crops HTML markup opening and closing fragments if necessary.
        /// </summary>
        /// <param name="htmlContent">Stream with HTML.</param>
        /// <returns>Bytes of the processed page.</returns>
        private byte[] SaveProcessingAndGetBytesOfCroppedHtml(Stream htmlContent)
        {
            string endLineOfHeadWithProlog = StringDecoder2.GetString(1580217289);
            string contentStr;

            // WriteAllHtml keeps the whole markup; WriteOnlyBodyContent keeps the trimmed text
            // between two markers; any other mode throws.
            contentStr = CommonHelpers.ReadStreamAsText(htmlContent, new UTF8Encoding());

            bool performCuttingExcessHtml = true;
            switch (markupMode)
            {
                case HtmlSaveOptions.HtmlMarkupGenerationModes.WriteAllHtml:
                    break;

                case HtmlSaveOptions.HtmlMarkupGenerationModes.WriteOnlyBodyContent:
                    // The search starts after the opening marker. For example, a marker of length
                    // 20 found at index 100 gives a start of 120, and the closing marker is
                    // searched from 121 onward.
                    int startIndex = contentStr.IndexOf(endLineOfHeadWithProlog, StringComparison.CurrentCultureIgnoreCase) + endLineOfHeadWithProlog.Length ;
                    int endIndex = contentStr.IndexOf(StringDecoder2.GetString(1580291998), startIndex + 1, StringComparison.CurrentCultureIgnoreCase);
                    contentStr = contentStr.Substring(startIndex, endIndex - startIndex);
                    contentStr = contentStr.Trim();
                    performCuttingExcessHtml = false;
                    break;

                default:
                    throw new PdfException(StringDecoder2.GetString(1580933950));
            }
            
            
            // Literal pattern-to-replacement pairs, applied to every line below.
            Dictionary<string, string> patternsAndReplacements = new Dictionary<string, string>();
            
            if (IsPartsAreEmbeddedIntoHtml(PartsEmbeddingMode))
            {
                if (performCuttingExcessHtml)
                {
                    // With full HTML and embedded parts, the span from the head start marker
                    // through the end of its closing marker is registered for removal; a missing
                    // marker throws.
                    int indexOfHeadTag = contentStr.IndexOf(StringDecoder2.GetString(1580216470));
                    if (indexOfHeadTag == -1)
                    {
                        throw new PdfException(StringDecoder2.GetString(1580217157));
                    }

                    string etalon = StringDecoder2.GetString(1580690398);
                    int indexOfEndHeadTag = contentStr.IndexOf(etalon, indexOfHeadTag);
                    if (indexOfEndHeadTag == -1)
                    {
                        throw new PdfException(StringDecoder2.GetString(1580217098));
                    }

                    indexOfEndHeadTag += etalon.Length;
                    patternsAndReplacements.Add(contentStr.Substring(indexOfHeadTag, indexOfEndHeadTag - indexOfHeadTag), string.Empty);
                }

                // The placeholder gets the stored CSS wrapped in tags in Immediate mode, or a
                // different marker in Deferred mode.
                patternsAndReplacements.Add(StringDecoder2.GetString(1581170686), (cssSplitMode == CssSplitMode.Immediate) ? StringDecoder2.GetString(1580934043) + _htmlPageFirstPartContent + StringDecoder2.GetString(1580934056) : StringDecoder2.GetString(1580934126));

            }

            // With no embedding, no replacements exist, so the text is queued and returned
            // unchanged.
            if(patternsAndReplacements.Count == 0)
            {
                _taggedPageString.Enqueue(contentStr);
                return Encoding.UTF8.GetBytes(contentStr);
            }
            
            StringBuilder stringBuilder = new StringBuilder();

            // Rewriting line by line also ends every line, the last included, with
            // Environment.NewLine.
            using (StringReader stringReader = new StringReader(contentStr))
            {
                using (StringWriter stringWriter = new StringWriter(stringBuilder))
                {
                    string currentLine;
                    while ((currentLine = stringReader.ReadLine()) != null)
                    {
                        foreach(var currentKeyValue in patternsAndReplacements)
                        {
                            currentLine = currentLine.Replace(currentKeyValue.Key, currentKeyValue.Value);
                        }
                        stringWriter.WriteLine(currentLine);
                    }
                    string resultString = stringBuilder.ToString();

                    // The processed text is queued so that Deferred SaveCss can finish it later.
                    _taggedPageString.Enqueue(resultString);
                    return Encoding.UTF8.GetBytes(resultString);
                }
            }
        }

        /// <summary>
        /// Images added through the codec are referenced from the HTML page.
        /// </summary>
        string ITextCodec.AddImageBytes(byte[] imageBytes, ImageFormat5 imageFormat, string supposedFileName)
        {
            return SaveImage(imageBytes, imageFormat, HtmlSaveOptions.ImageParentTypes.HtmlPage, supposedFileName);
        }

        /// <summary>
        /// Same save path, but referenced from an SVG image, which changes the returned name and
        /// the slash handling.
        /// </summary>
        string ITextCodec.SaveImageAsSvgExternalImage(byte[] imageBytes, ImageFormat5 imageFormat, string supposedFileName)
        {
            return SaveImage(imageBytes, imageFormat, HtmlSaveOptions.ImageParentTypes.SvgImage, supposedFileName);
        }

        /// <summary>
        /// Each caller receives its own copy of the URL builder.
        /// </summary>
        PathParts ITextCodec.CreateHeader()
        {
            return CloneUriBuilder();
        }

        /// <summary>
        /// Builds the stylesheet URL for a range of pages.
        /// </summary>
        /// <param name="firstPageNumber">Number of the first PDF page for the CSS.</param>
        /// <param name="lastPageNumber">Number of the last PDF page for the CSS.</param>
        /// <returns>Required URL.</returns>
        string ITextCodec.FormatCellRef(int firstPageNumber, int lastPageNumber)
        {
            // The strategy is asked again on each call, and the builder's compound template is
            // switched on or off to match the answer.
            HtmlSaveOptions.CssUrlRequestInfo info = new HtmlSaveOptions.CssUrlRequestInfo();
            string cssUrlRequest = DoCssUrlMaking(info, false);
            _uriBuilder.SetCompoundUrlTemplate(cssUrlRequest != null ? StringDecoder2.GetString(1580722265) : null);

            if (cssUrlRequest == null)
            {
                return null;
            }

            // A range name is built from the first and last page numbers, then inserted into the
            // template's placeholder.
            string fileName = string.Format(StringDecoder2.GetString(1580216862), firstPageNumber.ToString(), lastPageNumber.ToString());

            string cssFileName = string.Format(cssUrlRequest, fileName);

            // A changed result means the template had a placeholder, so the filled URL is
            // returned.
            if (cssFileName != cssUrlRequest)
            {
                return cssFileName;
            }

            // it DOESN'T CONTAINS the place holder for the html page
            if (cssUrlRequest.EndsWith(StringDecoder2.GetString(1580484249)))
            {
                // Without a placeholder but with the known suffix, the last four characters are
                // cut off and the suffix is appended again after the range name; any other
                // template throws.
                return cssUrlRequest.Substring(0, cssUrlRequest.Length - 4) + fileName + StringDecoder2.GetString(1580484249);
            }

            throw new PdfException(String.Format(StringDecoder2.GetString(1580934064), cssUrlRequest));
        }

        void ITextCodec.AddStreamMedia(Stream data, string minimalInfo)
        {
            // Generic media streams are saved through the CSS rules.
            SaveCss(data, minimalInfo);
        }

        string ITextCodec.GetBaseUrl()
        {
            // The template is requested only when CSS is not split into pages, and the builder's
            // compound template is updated to match.
            HtmlSaveOptions.CssUrlRequestInfo info = new HtmlSaveOptions.CssUrlRequestInfo();
            bool needToReturnTemplateForSplittedPage = !splitCssIntoPages;
            string cssUrlRequest = DoCssUrlMaking(info, needToReturnTemplateForSplittedPage);
            _uriBuilder.SetCompoundUrlTemplate(cssUrlRequest != null ? StringDecoder2.GetString(1580722265) : null);

            return cssUrlRequest;
        }

        /// <summary>
        /// Without a page list, or with an empty one, the number is returned as is. Otherwise it is
        /// looked up one-based: with the list {3, 7}, HTML page 2 maps to 7, and a number past the
        /// list's end makes the index access throw.
        /// </summary>
        private int GetOriginalNumberOfHtmlPage(int htmlPageNumber)
        {
            if (explicitPages == null)
            {
                return htmlPageNumber;
            }

            if (explicitPages.Length == 0)
            {
                return htmlPageNumber;
            }

            return explicitPages[htmlPageNumber - 1];
        }
    }
}
