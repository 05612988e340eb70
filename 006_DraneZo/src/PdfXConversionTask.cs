/*
 * Converts a PDF document toward a print-oriented output profile, records each problem it finds in
 * an XML report and, when modification is allowed, repairs it. Convert opens an optional user ICC
 * profile through OnInitialized. ShouldRewriteContent then runs the checks in a fixed order:
 * document info, annotations and page boxes, page content, transparency groups, fonts, images,
 * metadata and output intent. Content rewriting turns RGB color operators into CMYK through
 * ConvertOperators. Font checks share a checkedFonts map across all pages and annotations so each
 * rendering state is inspected once. Before finalizing, an output-intent profile is applied, and
 * Convert disposes the user profile stream whether it succeeds or throws.
 */
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Operators;
using System;
using System.IO;
using System.Xml;

internal sealed class PdfXConversionTask : ConverterBase3
{
    /// <summary>
    /// User-supplied ICC profile stream, positioned at its start when opened. It is null when no
    /// file name was given or the file failed to load. Convert disposes it in its finally blocks.
    /// </summary>
    private Stream iccProfileStream;

    private readonly IDocumentSaver2 reportSaver;

    private readonly IPdfExporter exporter;

    /// <summary>
    /// Used as a set: each rendering state maps to itself, and CheckUsedFont adds a state only
    /// after checking it. A font used on many pages is therefore reported once per conversion.
    /// </summary>
    private ResourceMap<ITextRenderingState, ITextRenderingState> checkedFonts = new ResourceMap<ITextRenderingState, ITextRenderingState>();

    public PdfXConversionTask(IDocumentSaver2 reportSaver, IPdfExporter exporter)
    {
        this.reportSaver = reportSaver;
        this.exporter = exporter;
    }

    /// <summary>
    /// Reads the first three operands as red, green and blue, converts them through the profile
    /// into a four-element CMYK array, and builds the matching fill or stroke CMYK operator. Any
    /// other operator type throws.
    /// </summary>
    private Operator ConvertColorOperator(Operator colorOperator, RgbProfile profile)
    {
        ColorOperatorBase command = colorOperator.Get() as ColorOperatorBase;
        OperandValue red = command.GetOperands()[0];
        OperandValue green = command.GetOperands()[1];
        OperandValue blue = command.GetOperands()[2];
        double[] array = new double[3]
        {
            red.ToDouble(),
            green.ToDouble(),
            blue.ToDouble()
        };
        double[] array2 = new double[4];
        profile.ConvertToCmyk(array, array2);
        if (colorOperator is SetRGBColor)
        {
            return new SetCMYKColor(array2[0], array2[1], array2[2], array2[3]);
        }
        if (colorOperator is SetRGBColorStroke)
        {
            return new SetCMYKColorStroke(array2[0], array2[1], array2[2], array2[3]);
        }
        throw new Exception(StringTable5.Lookup(-844360326));
    }

    /// <summary>
    /// Applies the user profile when one was opened. Otherwise it applies a profile loaded from an
    /// embedded resource, and the using block disposes that stream here. The user stream is left
    /// for Convert to dispose.
    /// </summary>
    protected override void OnBeforeFinalize()
    {
        base.OnBeforeFinalize();
        if (iccProfileStream != null)
        {
            ApplyIccProfile(iccProfileStream);
        }
        else
        {
            using Stream iccStream = ConverterBase3.LoadEmbeddedResource(StringTable5.Lookup(-844112494));
            ApplyIccProfile(iccStream);
        }
        // The extra report pass runs only if applying the profile did not clear ReportSucceeded
        // and the document may be modified.
        if (ReportSucceeded && CanModify())
        {
            Destination report = new Destination();
            reportSaver.Save(SourceDocument, report);
            WritePendingIssues(report);
        }
    }

    /// <summary>
    /// Replaces each fill or stroke RGB color operator in place with its CMYK equivalent. It builds
    /// one RgbProfile from the given stream and reuses it for every operator in the collection.
    /// </summary>
    protected override bool ConvertOperators(OperatorCollection operators, Resources res, Stream stream)
    {
        RgbProfile profile = new RgbProfile(null, stream);
        // The collection is indexed from 1 to Count. Each replacement keeps the count unchanged,
        // so walking backward visits every operator once.
        for (int num = operators.Count; num >= 1; num--)
        {
            Operator @operator = operators[num];
            if (@operator is SetRGBColor || @operator is SetRGBColorStroke)
            {
                operators[num] = ConvertColorOperator(@operator, profile);
            }
        }
        return false;
    }

    /// <summary>
    /// Checks fonts in page content and in annotation appearances for pages 1 to count. All issues
    /// go into one shared Destination that is written inside a single report element after the last
    /// page.
    /// </summary>
    private void CheckPageFonts()
    {
        ReportWriter.WriteStartElement(StringTable5.Lookup(-844997559));
        Destination report = new Destination();
        int count = DocumentAdapter.GetPages().GetCount().ToInt();
        for (int i = 1; i <= count; i++)
        {
            // An exception while processing one page skips the rest of that page, and the loop
            // continues with the next page number.
            try
            {
                Page page = SourceDocument.Pages.GetPage(i);
                CheckFonts(page, page.Contents, page.Resources, i, report);
                CheckAnnotationFonts(page, i, report);
            }
            catch (Exception)
            {
            }
        }
        WritePendingIssues(report);
        ReportWriter.WriteEndElement();
    }

    /// <summary>
    /// Runs the font checks over annotation appearance streams. Annotations without the looked-up
    /// key are skipped, and so are those whose appearance node is neither a stream nor a reference
    /// whose target's parent is a stream. Appearances without a resources dictionary are skipped as
    /// well.
    /// </summary>
    private void CheckAnnotationFonts(Page page, int pageNumber, Destination report)
    {
        if (page.PageObject.GetPageInfo().GetAnnotations() == null || page.PageObject.GetPageInfo().GetAnnotations().GetCount() == 0)
        {
            return;
        }
        foreach (PdfObject annotation in page.PageObject.GetPageInfo().GetAnnotations())
        {
            try
            {
                INamedNodeCollection dictionary = annotation.AsDictionary();
                if (!dictionary.Contains(StringTable5.Lookup(-844715414)))
                {
                    continue;
                }
                IFlowNode node = ContentProcessor.GetAppearanceNode(dictionary);
                if (node == null || (!node.IsStream() && (!node.IsReference() || !node.GetTarget().GetParent().IsStream())))
                {
                    continue;
                }
                Appearance appearance = node.GetAppearance();
                PdfObject resourcesObject = ((INamedNodeCollection)appearance).Get(StringTable5.Lookup(-845047438));
                IDictionaryMap resources = null;
                if (resourcesObject != null)
                {
                    resources = PdfObjectFactory.CreateDictionaryMap(resourcesObject.AsDictionary());
                }
                if (resources != null)
                {
                    // The operator collection is parsed from the appearance itself with no content
                    // context. The using block disposes it once the fonts are checked.
                    using (OperatorCollection operatorCollection = new OperatorCollection((PdfObject)appearance, (ContentContext2)null))
                    {
                        CheckFonts(page, operatorCollection, Resources.Create(page.OwnerDocument, resources), pageNumber, report);
                    }
                }
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Lays out the text of the operator list and checks every text element's font. For glyph
    /// operand lists, only string operands are passed on; any other sink is treated as a builder
    /// chain carrying a single text run.
    /// </summary>
    private void CheckFonts(Page page, OperatorCollection operators, Resources resources, int pageNumber, Destination report)
    {
        ContentProcessor3 processor = new ContentProcessor3(page, resources, operators);
        // The processor is built before this check. Null or empty content returns before any
        // graphics state is saved.
        if (operators == null || operators.IsContentEmpty())
        {
            return;
        }
        LayoutSlot[] array = processor.GetSlots(string.Empty, false);
        // Save and Restore are paired through finally, so the graphics state stays balanced even
        // when a check throws.
        try
        {
            processor.GetGraphicsState().Save();
            foreach (LayoutSlot slot in array)
            {
                foreach (TextElement2 item in slot.Elements)
                {
                    ITextRenderingState state = item.GetTextState().GetRenderingState();
                    // The state returned here may come from a replaced font. The following checks
                    // then run against the replacement rather than the original.
                    state = CheckFontReplacement(item, state, pageNumber, report);
                    IOperatorSink sink = item.Segment.Operator.Get();
                    if (sink is GlyphOperandList)
                    {
                        foreach (OperandValue operand in ((GlyphOperandList)sink).GetItems())
                        {
                            if (operand.Kind == DashElementKind.String)
                            {
                                CheckUsedFont(operand.GetTextRun(), state, pageNumber, report);
                            }
                        }
                    }
                    else
                    {
                        CheckUsedFont(((IBuilderChain)sink).GetTextRun(), state, pageNumber, report);
                    }
                }
            }
        }
        finally
        {
            processor.GetGraphicsState().Restore();
        }
    }

    /// <summary>
    /// When IsEmbedded reports true, writes an error entry and, if modification is allowed,
    /// replaces the element's font with one created from the font name found by FontLookup2. The
    /// element's font size is kept. It then re-reads the rendering state so callers see the new
    /// font.
    /// </summary>
    private ITextRenderingState CheckFontReplacement(TextElement2 element, ITextRenderingState state, int pageNumber, Destination report)
    {
        if (state.IsEmbedded())
        {
            report.Add(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844115211), state.GetDepth(), pageNumber, string.Format(StringTable5.Lookup(-844108583), state.GetFontFile()), true);
            if (CanModify())
            {
                element.ReplaceFont(PdfObjectFactory.CreateFont(state.GetOwner(), FontLookup2.Find(state).GetFontName()), true, true, element.GetTextSegment().GetFontSize(), FontFlags.Embedded, state, (DraneZo.Text.Font)null);
                state = element.GetTextState().GetRenderingState();
            }
        }
        return state;
    }

    /// <summary>
    /// Checks a state only when its run has non-empty text and the state is not yet in
    /// checkedFonts. For example, three runs sharing one state on pages 1, 4 and 9 produce a single
    /// check, for page 1.
    /// </summary>
    private void CheckUsedFont(TextRunInfo run, ITextRenderingState state, int pageNumber, Destination report)
    {
        if (run != null && !string.IsNullOrEmpty(run.Text) && !checkedFonts.ContainsKey(state))
        {
            CheckFontEncoding(state, state.GetDepth(), pageNumber, report);
            checkedFonts.Add(state, state);
        }
    }

    /// <summary>
    /// When the base font subtype name matches the looked-up value, overwrites one entry of the
    /// font dictionary with a fixed name. The embedding check then runs in every case.
    /// </summary>
    private void CheckFontEncoding(ITextRenderingState state, int objectNumber, int pageNumber, Destination report)
    {
        if (state.GetBaseFont().GetSubtype().GetName() == StringTable5.Lookup(-844111023))
        {
            state.AsDictionary().Set(StringTable5.Lookup(-845039016), PdfObjectFactory.CreateName(StringTable5.Lookup(-844715431)));
        }
        CheckFontEmbedding((AnnotationItem)state, objectNumber, pageNumber, report);
    }

    /// <summary>
    /// Skipped entirely when IsItalic is true. Otherwise a report entry is always written, but it
    /// is flagged as an error only when the font requires embedding and is not embedded.
    /// </summary>
    private void CheckFontEmbedding(AnnotationItem font, int objectNumber, int pageNumber, Destination report)
    {
        if (!font.IsItalic())
        {
            bool is_error = font.RequiresEmbedding() && !font.IsEmbedded();
            report.Add(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844115005), objectNumber, pageNumber, string.Format(StringTable5.Lookup(-844108583), font.GetFontFile()), is_error);
            if (CanModify() && is_error)
            {
                GetFontObjectNumber((ITextRenderingState)font);
            }
        }
    }

    /// <summary>
    /// Reports an error when the page dictionary lacks the named box. When modification is allowed,
    /// it adds a CmykColor built from the page object with the rectangle 0, 0, width, height of the
    /// page.
    /// </summary>
    private void CheckPageBox(Page page, string boxName)
    {
        if (!page.PageObject.AsDictionary().Contains(boxName))
        {
            string id_ = StringTable5.Lookup(-844762103);
            string category_ = StringTable5.Lookup(-844360432);
            string name_ = null;
            int number = page.Number;
            string details_ = number.ToString();
            string message_ = string.Format(StringTable5.Lookup(-844360411), boxName);
            bool is_error_ = true;
            string value_ = null;
            WriteReportEntry(id_, category_, name_, details_, message_, is_error_, value_);
            if (CanModify())
            {
                page.PageObject.AsDictionary().Set(boxName, new CmykColor(page.PageObject, 0d, 0d, page.Rect.Width, page.Rect.Height));
            }
        }
    }

    /// <summary>
    /// Chooses one reference rectangle for the page's annotations. Each later non-null box
    /// overrides the earlier ones, so the priority is BleedBox, then ArtBox, then TrimBox, then
    /// MediaBox. For example, a page with a TrimBox and an ArtBox uses the ArtBox.
    /// </summary>
    private void CheckAnnotations(Page page)
    {
        if (page.Annotations == null)
        {
            return;
        }
        Rectangle rectangle = page.MediaBox;
        if (page.TrimBox != null)
        {
            rectangle = page.TrimBox;
        }
        if (page.ArtBox != null)
        {
            rectangle = page.ArtBox;
        }
        if (page.BleedBox != null)
        {
            rectangle = page.BleedBox;
        }
        foreach (Annotation annotation in page.Annotations)
        {
            // Printer-mark and trap-network annotations are exempt from the overlap test. The key
            // check below still applies to them.
            if (annotation.AnnotationType != AnnotationType.PrinterMark && annotation.AnnotationType != AnnotationType.TrapNet)
            {
                Rectangle rectangle2 = annotation.Rect.Intersect(rectangle);
                // Only a non-null, non-trivial intersection counts as overlap. When modifying, the
                // annotation rectangle is replaced with the values passed as -1, -1, -1, -1 and
                // true.
                if (rectangle2 != null && !rectangle2.IsTrivial)
                {
                    WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844360253), null, page.Number.ToString(), StringTable5.Lookup(-844360248), true, null);
                    if (CanModify())
                    {
                        annotation.Rect = new Rectangle(-1.0, -1.0, -1.0, -1.0, true);
                    }
                }
            }
            // Every annotation containing this key is reported, and the key is removed from its
            // dictionary when modifying.
            if (annotation.GetDictionary().Contains(StringTable5.Lookup(-844735328)))
            {
                WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844360298), null, page.Number.ToString(), StringTable5.Lookup(-844360293), true, null);
                if (CanModify())
                {
                    annotation.GetDictionary().Remove(StringTable5.Lookup(-844735328));
                }
            }
        }
    }

    /// <summary>
    /// Checks document information and catalog entries inside one report element. A missing Trapped
    /// value, a missing or empty text entry, and missing modification or creation dates are filled
    /// in when modification is allowed. Two catalog keys are removed when present. Every finding is
    /// reported whether or not it is repaired.
    /// </summary>
    private void CheckDocumentInfo()
    {
        ReportWriter.WriteStartElement(StringTable5.Lookup(-845047672));
        if (SourceDocument.Info.Trapped == null)
        {
            if (CanModify())
            {
                DocumentAdapter.GetInfo().AsDictionary().Add(StringTable5.Lookup(-845039018), new PdfName(StringTable5.Lookup(-845047676)));
            }
            WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844115198), null, null, StringTable5.Lookup(-844360261), true, null);
        }
        if (SourceDocument.Info[StringTable5.Lookup(-844739652)] == null || SourceDocument.Info[StringTable5.Lookup(-844739652)].ToString() == string.Empty)
        {
            if (CanModify())
            {
                SourceDocument.Info.Add(StringTable5.Lookup(-844739652), StringTable5.Lookup(-844360087));
            }
            WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844360189), null, null, string.Format(StringTable5.Lookup(-844360184), StringTable5.Lookup(-844739652)), true, null);
        }
        if (SourceDocument.Info[StringTable5.Lookup(-845039036)] == null)
        {
            if (CanModify())
            {
                // Both dates use the local clock at the moment of conversion.
                SourceDocument.Info.ModDate = DateTime.Now;
            }
            WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844360189), null, null, string.Format(StringTable5.Lookup(-844360184), StringTable5.Lookup(-845039036)), true, null);
        }
        if (SourceDocument.Info[StringTable5.Lookup(-845039177)] == null)
        {
            if (CanModify())
            {
                SourceDocument.Info.CreationDate = DateTime.Now;
            }
            WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844360189), null, null, string.Format(StringTable5.Lookup(-844360184), StringTable5.Lookup(-845039177)), true, null);
        }
        if (SourceDocument.coreDocument.GetCatalog().AsDictionary().Contains(StringTable5.Lookup(-845039273)))
        {
            WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844360189), null, null, string.Format(StringTable5.Lookup(-844360184), StringTable5.Lookup(-845039273)), true, null);
            if (CanModify())
            {
                SourceDocument.coreDocument.GetCatalog().AsDictionary().Remove(StringTable5.Lookup(-845039273));
            }
        }
        if (SourceDocument.coreDocument.GetCatalog().AsDictionary().Contains(StringTable5.Lookup(-845015808)))
        {
            WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844360189), null, null, string.Format(StringTable5.Lookup(-844360184), StringTable5.Lookup(-845015808)), true, null);
            if (CanModify())
            {
                SourceDocument.coreDocument.GetCatalog().AsDictionary().Remove(StringTable5.Lookup(-845015808));
            }
        }
        ReportWriter.WriteEndElement();
    }

    protected override string GetOutputSubtype()
    {
        return StringTable5.Lookup(-844359993);
    }

    /// <summary>
    /// Each overload runs the base conversion and then finishes the report. The finally block
    /// disposes the user profile stream even when the base conversion or reporting throws.
    /// </summary>
    public override bool Convert(XmlTextWriter writer, PdfFormat destinationFormat, Document document, bool enableCompression, ConvertErrorAction convertErrorAction)
    {
        try
        {
            base.Convert(writer, destinationFormat, document, enableCompression, convertErrorAction);
            return WriteReportAndFinish();
        }
        finally
        {
            if (iccProfileStream != null)
            {
                iccProfileStream.Dispose();
            }
        }
    }

    public override bool Convert(PdfFormatConversionOptions options)
    {
        try
        {
            base.Convert(options);
            return WriteReportAndFinish();
        }
        finally
        {
            if (iccProfileStream != null)
            {
                iccProfileStream.Dispose();
            }
        }
    }

    /// <summary>
    /// Locates the existing output intent before opening the user profile stream, and the stream is
    /// stored for the later steps that read it.
    /// </summary>
    protected override void OnInitialized(PdfFormatConversionOptions options)
    {
        base.OnInitialized(options);
        FindOutputIntent();
        iccProfileStream = OpenIccProfile();
    }

    /// <summary>
    /// Returns the report saver's file name whatever the destination format is.
    /// </summary>
    protected override string GetFormatVersionName(PdfFormat destinationFormat)
    {
        return reportSaver.GetFileName();
    }

    /// <summary>
    /// Runs the checks and rewrites in a fixed order and always returns true. Document info and
    /// per-page annotations and boxes come first. Content conversion, annotation flattening and
    /// transparency group removal follow, then fonts, images, matching objects and metadata. The
    /// output intent is checked last.
    /// </summary>
    protected override bool ShouldRewriteContent()
    {
        CheckDocumentInfo();
        foreach (Page page in SourceDocument.Pages)
        {
            CheckAnnotations(page);
            CheckPageBox(page, StringTable5.Lookup(-845035635));
            CheckPageBox(page, StringTable5.Lookup(-845035675));
        }
        ProcessPagesContent(iccProfileStream);
        FlattenHighlightAnnotations();
        RemoveTransparencyGroups();
        CheckPageFonts();
        ProcessDocumentImages(StringTable5.Lookup(-844685064), StringTable5.Lookup(-844685094), iccProfileStream);
        CollectMatchingObjects(DocumentAdapter.GetStyle(), StringTable5.Lookup(-844118097));
        UpdateMetadata();
        CheckOutputIntent();
        return true;
    }

    /// <summary>
    /// Returns the opened stream rewound to position 0 after validation, so later readers start at
    /// the beginning. It returns null when no file name is set or when opening, loading or
    /// validation throws. The invalid-profile exception is caught here too, and the file is
    /// disposed on every failure.
    /// </summary>
    private Stream OpenIccProfile()
    {
        if (!string.IsNullOrEmpty(ConversionOptions.IccProfileFileName))
        {
            FileStream fileStream = null;
            try
            {
                fileStream = File.OpenRead(ConversionOptions.IccProfileFileName);
                IccProfileData profileData = new IccProfileData();
                profileData.Load(fileStream);
                if (!profileData.IsValid())
                {
                    throw new ConvertException(StringTable5.Lookup(-844359992));
                }
                fileStream.Seek(0L, SeekOrigin.Begin);
                return fileStream;
            }
            catch (Exception)
            {
                if (fileStream != null)
                {
                    fileStream.Dispose();
                }
            }
        }
        return null;
    }

    /// <summary>
    /// The stream is rewound first because earlier steps may have read it. Without an existing
    /// profile, an output intent is embedded when modifying; otherwise ReportSucceeded is cleared.
    /// With an existing profile, the ICC data is replaced only when a user stream was opened. The
    /// configured output intent details are written when present.
    /// </summary>
    private void ApplyIccProfile(Stream profileStream)
    {
        profileStream.Seek(0L, SeekOrigin.Begin);
        if (!HasProfile())
        {
            if (CanModify())
            {
                EmbedOutputIntent(StringTable5.Lookup(-844359993), StringTable5.Lookup(-844106128), profileStream, 4, false);
                return;
            }
            ReportSucceeded = false;
            return;
        }
        if (CanModify())
        {
            if (iccProfileStream != null)
            {
                EmbedIccProfile(OutputIntentDictionary, profileStream, 4);
            }
            if (ConversionOptions.OutputIntent != null)
            {
                WriteOutputIntentDetails(OutputIntentDictionary, ConversionOptions.OutputIntent);
            }
        }
    }

    /// <summary>
    /// Runs only when errors are to be deleted. It removes the group from each non-null page whose
    /// group is a transparency group.
    /// </summary>
    private void RemoveTransparencyGroups()
    {
        if (!ShouldDeleteErrors())
        {
            return;
        }
        foreach (Page page in SourceDocument.Pages)
        {
            if (page == null)
            {
                continue;
            }
            if (page.Group != null && page.Group.IsTransparency())
            {
                page.RemoveGroup();
            }
        }
    }

    /// <summary>
    /// Does nothing without an exporter. When the catalog has no attributes or no output intents,
    /// it reports an error. It then adds an output intent when modifying; otherwise it closes the
    /// report element and returns, so the export step is not run.
    /// </summary>
    private void CheckOutputIntent()
    {
        if (exporter == null)
        {
            return;
        }
        ReportWriter.WriteStartElement(StringTable5.Lookup(-844168768));
        CatalogObject catalog = DocumentAdapter.GetCatalog();
        if (catalog.Attributes() == null || catalog.GetOutputIntents().GetLength() == 0)
        {
            WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844360045), null, null, StringTable5.Lookup(-844111711), true, null);
            if (CanModify())
            {
                TitleWriter.AddOutputIntent(DocumentAdapter, PdfFormat.PDF_X_4);
            }
            else
            {
                ReportWriter.WriteEndElement();
                return;
            }
        }
        Destination report = new Destination();
        // Strict mode calls Export, and other modes call ExportToFile, with the same looked-up
        // argument. The issues collected either way are written below.
        if (IsStrict)
        {
            exporter.Export(SourceDocument, report, StringTable5.Lookup(-844360026));
        }
        else
        {
            exporter.ExportToFile(SourceDocument, report, StringTable5.Lookup(-844360026));
        }
        WritePendingIssues(report);
        ReportWriter.WriteEndElement();
    }

    /// <summary>
    /// Copies collected issues into the report. Object and page numbers of zero or less become
    /// null, so the entry omits them. For example, ObjectNumber 0 and PageNumber 3 are written as
    /// null and "3".
    /// </summary>
    private void WritePendingIssues(Destination report)
    {
        foreach (PendingIssue issue in report.Issues.Values)
        {
            WriteReportEntry(issue.Id, issue.Category, (issue.ObjectNumber > 0) ? issue.ObjectNumber.ToString() : null, (issue.PageNumber > 0) ? issue.PageNumber.ToString() : null, issue.Message, issue.IsError, null);
        }
    }
}
