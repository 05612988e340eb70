/*
 * Checks a PDF against print-exchange rules and, where allowed, repairs it, writing each finding
 * to an XML report; the same file also holds a font-table residual encoder, a single-keyword style
 * property resolver and an image element node built from parsed attributes. In PdfxConverter,
 * Initialize runs base setup and then ExecuteConversion. The OnInitialized hook locates the output
 * intent and opens a user CMYK ICC profile into iccStream. RequiresContentPass runs the metadata,
 * page-box, annotation, font, image, resource and XMP checks in a fixed order, and ConvertBody
 * later attaches a CMYK profile. ProcessContents swaps RGB color operators for CMYK ones. Repairs
 * sit behind CanModify, while findings are reported either way.
 */
using System;
using System.IO;
using System.Xml;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Operators;
using DraneZo.Text;

internal sealed class PdfxConverter : PdfConverter2
{
    /// <summary>
    /// CMYK ICC profile opened from the user's file in OnInitialized. It is null when no file name
    /// was given, or when the file failed to open, failed to load or was not CMYK. Both Initialize
    /// overloads dispose it in their finally block, so it is usable only during one run. When it is
    /// null, ConvertBody falls back to an embedded resource.
    /// </summary>
    Stream iccStream = null;
    /// <summary>
    /// Supplies the version name reported by GetVersionName and the entries written at the end of
    /// ConvertBody.
    /// </summary>
    private readonly InfoWriterBase infoWriter;
    /// <summary>
    /// When null, ValidateMetadata returns before writing anything, so XMP is neither validated nor
    /// updated.
    /// </summary>
    private readonly IPdfExporter exporter;
    /// <summary>
    /// Used as a set of fonts already checked by this converter instance. A font used on many pages
    /// is checked once and reported with the page of its first checked use.
    /// </summary>
    private DefaultValueDictionary<IFontHost, IFontHost> processedFonts = new DefaultValueDictionary<IFontHost, IFontHost>();

    public PdfxConverter(InfoWriterBase infoWriter, IPdfExporter exporter)
    {
        this.infoWriter = infoWriter;
        this.exporter = exporter;
    }

    /// <summary>
    /// Replaces SetRGBColor operator with SetCMYKColor analog.
    /// </summary>
    /// <param name="operator">Operator to replace.</param>
    /// <param name="colorConverter">Converter from RGB to CMYK values.</param>
    /// <returns>Replacing operator.</returns>
    private Operator ReplaceColorOperator(Operator @operator, GrayscaleConverter colorConverter)
    {
        // Callers pass only SetRGBColor or SetRGBColorStroke, whose operand list holds the red,
        // green and blue components as its first three values.
        ValueListBase operands = @operator.GetOperand() as ValueListBase;

        double[] rgb = new double[3];
        rgb[0] = operands.GetValues()[0].GetDouble();
        rgb[1] = operands.GetValues()[1].GetDouble();
        rgb[2] = operands.GetValues()[2].GetDouble();

        double[] cmyk = new double[4];
        // Transform fills all four CMYK slots from the three RGB values, using the converter that
        // ProcessContents creates for the current content stream.
        colorConverter.Transform(rgb, cmyk);

        // The paint target is preserved: a fill color becomes SetCMYKColor and a stroke color
        // becomes SetCMYKColorStroke.
        if (@operator is SetRGBColor)
            return new SetCMYKColor(cmyk[0], cmyk[1], cmyk[2], cmyk[3]);
        if (@operator is SetRGBColorStroke)
            return new SetCMYKColorStroke(cmyk[0], cmyk[1], cmyk[2], cmyk[3]);

        // Reached only for other operator types, which ProcessContents never passes here.
        throw new Exception(StringDecoder2.GetString(1581093623));
    }

    #region Configure

    /// <summary>
    /// Attaches a CMYK profile after the base body conversion: the user's profile when one was
    /// opened, otherwise an embedded resource. Info-writer entries are reported only if the run
    /// still counts as succeeded and modification is allowed.
    /// </summary>
    protected override void ConvertBody()
    {
        base.ConvertBody();

        if (iccStream != null)
            ApplyIccProfile(iccStream);
        else
        {
            // The embedded profile is opened for this call only and disposed by the using block,
            // so ApplyIccProfile must not keep a reference to it.
            using (Stream iccProfile = PdfConverter2.LoadEmbeddedResource(StringDecoder2.GetString(1581098271)))
            {
                ApplyIccProfile(iccProfile);
            }
        }

        // Succeeded can be cleared by ApplyIccProfile when there is no output intent and changes
        // are not allowed; in that case the info-writer entries are skipped.
        if (Succeeded && CanModify())
        {
            EntryCache options = new EntryCache();
            infoWriter.CollectEntries(SourceDocument, options);
            WriteEntries(options);
        }
    }

    /// <summary>
    /// Walks the collection from index Count down to 1 and replaces each RGB fill or stroke color
    /// operator in place with its CMYK equivalent. Other operators are left untouched.
    /// </summary>
    protected override bool ProcessContents(OperatorCollection operators, Resources resources, Stream outputStream)
    {
        // One converter is created per content stream and is bound to that stream's output.
        GrayscaleConverter converter = new GrayscaleConverter(null, outputStream);

        for (int i = operators.Count; i >= 1; i--)
        {
            Operator op = operators[i];

            if ((op is SetRGBColor) ||
                (op is SetRGBColorStroke))
                operators[i] = ReplaceColorOperator(op, converter);
        }

        return false;
    }

    #endregion

    #region Fonts

    /// <summary>
    /// Wraps all font findings in one report element. Each page is checked through its content
    /// stream and then its annotation appearances. An exception on one page abandons only the rest
    /// of that page. Entries are gathered in one cache and written once at the end.
    /// </summary>
    private void CheckPageFonts()
    {
        ReportWriter.WriteStartElement(StringDecoder2.GetString(1580464254));

        EntryCache entries = new EntryCache();

        // Pages are requested by number from 1 through the catalog's page count, inclusive.
        int pageCount = Catalog.GetContext().GetCount().IntValue();
        for (int i = 1; i <= pageCount; i++)
        {
            try
            {
                Page page = SourceDocument.Pages.GetPage(i);
                CheckFonts(page, page.Contents, page.Resources, i, entries);
                CheckAnnotationFonts(page, i, entries);
            }
            catch (Exception)
            {
            }
        }

        WriteEntries(entries);
        ReportWriter.WriteEndElement();
    }

    /// <summary>
    /// Checks fonts used by the normal appearance streams of annotations. It returns at once when
    /// the page has no annotation items or the collection is empty.
    /// </summary>
    private void CheckAnnotationFonts(Page page, int pageNumber, EntryCache entries)
    {
        if (page.PageNode.GetAnnotationData().GetItems() == null ||
            page.PageNode.GetAnnotationData().GetItems().GetCount() == 0)
            return;

        foreach (IStreamObject annotation in page.PageNode.GetAnnotationData().GetItems())
        {
            try
            {
                INamedValueMap annotationDictionary = annotation.AsDictionary();
                if (!annotationDictionary.ContainsKey(StringDecoder2.GetString(1580665644)))
                    continue;

                IChannelState appearance = AnnotationRendererBase.ResolveNormalAppearance(annotationDictionary);
                // Skips the annotation when there is no appearance, or when the appearance has no
                // direct Abma and its Wav is either missing or lacks Abma.
                if (appearance == null ||
                    !appearance.HasAbma() && (!appearance.HasWav() || !appearance.GetWav().Value().HasAbma()))
                    continue;

                PdfStream appearanceStream = appearance.GetAbma();
                IStreamObject resourcesObject = ((INamedValueMap)appearanceStream).GetChild(StringDecoder2.GetString(1580206073));
                IDocumentNodeMap resources = null;
                // An appearance stream without a resources entry is skipped, because its fonts
                // cannot be resolved.
                if (resourcesObject != null)
                    resources = PdfObjectFactory.CreateGraphicsState(resourcesObject.AsDictionary());

                if (resources != null)
                {
                    // The operators are parsed from the appearance stream itself, with no page
                    // content attached, and are disposed once checked.
                    using (OperatorCollection operators = new OperatorCollection((IStreamObject)appearanceStream, (IPageContent2)null))
                    {
                        CheckFonts(page, operators, Resources.Create(page.EngineDocument, resources), pageNumber, entries);
                    }
                }
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Passes an empty string to SearchText and walks every returned segment. For each segment it
    /// takes the font from the graphics state, swaps vertical fonts where allowed, and checks the
    /// font against the string values of the segment's text operand. BeginProcessing and
    /// EndProcessing are paired in try/finally, so EndProcessing runs even when a check throws.
    /// </summary>
    private void CheckFonts(Page page, OperatorCollection operators, Resources resources, int pageNumber, EntryCache entries)
    {
        TextExtractor extractor = new TextExtractor(page, resources, (BaseOperatorCollection)operators);

        if (operators == null || operators.IsEmpty())
            return;

        QueryState[] results = extractor.SearchText(string.Empty, false);
        try
        {
            extractor.GetEngine().BeginProcessing();

            for (int resultIndex = 0; resultIndex < results.Length; resultIndex++)
            {
                foreach (TextSegment3 segment in results[resultIndex].Items)
                {
                    IFontHost font = segment.GetGraphicsState().GetFont();
                    font = ReplaceVerticalFont(segment, font, pageNumber, entries);

                    IContentWriter2 operand = segment.Source.TextOperator.GetOperand();
                    // A glyph-positioning operand mixes strings with other values, and only String
                    // items are checked. Any other operand is treated as a single chainable value.
                    if (operand is GlyphPositionOperand)
                    {
                        foreach (PdfValue value in ((GlyphPositionOperand)operand).GetItems())
                        {
                            if (value.Kind == ValueKind.String)
                                CheckFontReference(value.GetReference(), font, pageNumber, entries);
                        }
                    }
                    else
                    {
                        CheckFontReference(((IChainable)operand).GetValue(), font, pageNumber, entries);
                    }
                }
            }
        }
        finally
        {
            extractor.GetEngine().EndProcessing();
        }
    }

    /// <summary>
    /// Vertical-layout fonts are always reported. When changes are allowed, the segment is
    /// rewritten with a substitute font chosen by FontResolver8, and the font is re-read from the
    /// segment so the caller checks the replacement. Other fonts are returned unchanged.
    /// </summary>
    private IFontHost ReplaceVerticalFont(TextSegment3 segment, IFontHost font, int pageNumber, EntryCache entries)
    {
        if (font.IsVerticalLayout())
        {
            entries.AddEntry(
                StringDecoder2.GetString(1580487510),
                StringDecoder2.GetString(1581144162),
                font.GetObjectNumber(),
                pageNumber,
                string.Format(StringDecoder2.GetString(1581099606), font.GetLayer()),
                true);

            if (CanModify())
            {
                segment.CreateStyledRun(
                    PdfObjectFactory.LoadSubstituteFont(font.GetResolvedSettings(), FontResolver8.GetSubstitutionForFont(font).GetFontName()),
                    true,
                    true,
                    segment.GetCharacters().GetText(),
                    FontFlags3.Normal,
                    font,
                    (Font)null);
                font = segment.GetGraphicsState().GetFont();
            }
        }

        return font;
    }

    private void CheckFontReference(SignatureKey key, IFontHost font, int pageNumber, EntryCache entries)
    {
        // Nothing happens for a null key, an empty key name, or a font that is already recorded.
        if (key != null && !string.IsNullOrEmpty(key.Name) && !processedFonts.ContainsKey(font))
        {
            CheckFont(font, font.GetObjectNumber(), pageNumber, entries);
            // The font is recorded only after CheckFont returns, so a font whose check throws is
            // tried again at its next occurrence.
            processedFonts.Add(font, font);
        }
    }

    /// <summary>
    /// Adds a name entry to the font dictionary when the container value matches a fixed name. It
    /// then runs the embedding check on the same object cast to FontResource.
    /// </summary>
    private void CheckFont(IFontHost font, int objectNumber, int pageNumber, EntryCache entries)
    {
        if (font.GetContainer().GetYuv().GetValue() == StringDecoder2.GetString(1581099230))
        {
            font.AsDictionary().AddChild(
                StringDecoder2.GetString(1580230355),
                (IStreamObject)PdfObjectFactory.CreateName(StringDecoder2.GetString(1580665631)));
        }

        CheckFontEmbedding((FontResource)(object)font, objectNumber, pageNumber, entries);
    }

    private void CheckFontEmbedding(FontResource font, int objectNumber, int pageNumber, EntryCache entries)
    {
        // Subset fonts produce no entry at all.
        if (font.IsSubset())
            return;

        // For example, a horizontal font with HasStrikeout gives true, and the same font in
        // vertical layout gives false.
        bool mustConvert = font.HasStrikeout() && !font.IsVerticalLayout();

        entries.AddEntry(
            StringDecoder2.GetString(1580487510),
            StringDecoder2.GetString(1581144908),
            objectNumber,
            pageNumber,
            string.Format(StringDecoder2.GetString(1581099606), font.GetLayer()),
            mustConvert);

        // Both operands are plain bools, so & gives the same result as && here. GetFontId runs
        // only when changes are allowed and conversion is required.
        if (CanModify() & mustConvert)
            GetFontId((IFontHost)font);
    }

    #endregion

    #region Pages

    /// <summary>
    /// source is the key of a page box. When the page dictionary lacks that key, a finding carrying
    /// the page number is reported. If changes are allowed, a box is added that is built from 0, 0
    /// and the width and height of the page rectangle; for example, a 612 by 792 rectangle gives 0,
    /// 0, 612, 792.
    /// </summary>
    private void EnsurePageBox(Page page, string source)
    {
        if (!page.PageNode.AsDictionary().ContainsKey(source))
        {
            string methodName = StringDecoder2.GetString(1580487510);
            string stageName = StringDecoder2.GetString(1581093529);
            string warnCode = null;
            int pageNumber = page.Number;
            string pageNumberString = pageNumber.ToString();
            string message = string.Format(StringDecoder2.GetString(1581093522), source);
            bool warnCond = true;
            string mediaBoxString = null;

            WriteReportEntry(methodName, stageName, warnCode, pageNumberString, message,
              warnCond, mediaBoxString);

            if (CanModify())
            {
                page.PageNode.AsDictionary().AddChild(
                    source,
                    (IStreamObject)new Padding3((DocumentContext)page.PageNode, 0d, 0d, page.Rect.Width, page.Rect.Height));
            }
        }
    }

    private void CheckAnnotations(Page page)
    {
        if (page.Annotations == null)
            return;

        // Later assignments win, so the reference box is BleedBox if present, then ArtBox, then
        // TrimBox, then MediaBox. For example, a page with both TrimBox and BleedBox is measured
        // against BleedBox.
        Rectangle box = page.MediaBox;
        if (page.TrimBox != null)
            box = page.TrimBox;
        if (page.ArtBox != null)
            box = page.ArtBox;
        if (page.BleedBox != null)
            box = page.BleedBox;

        foreach (Annotation annotation in page.Annotations)
        {
            // Printer-mark and trap-network annotations may overlap the box. Any other annotation
            // whose rectangle overlaps the box is reported and, if allowed, moved to a rectangle
            // at -1, -1, -1, -1.
            if (annotation.AnnotationType != AnnotationType.PrinterMark &&
                annotation.AnnotationType != AnnotationType.TrapNet)
            {
                Rectangle intersection = annotation.Rect.Intersect(box);
                // A null intersection or a trivial one counts as lying outside the box.
                if (intersection != null && !intersection.IsTrivial)
                {
                    WriteReportEntry(
                        StringDecoder2.GetString(1580487510),
                        StringDecoder2.GetString(1581096268),
                        null,
                        page.Number.ToString(),
                        StringDecoder2.GetString(1581096257),
                        true,
                        null);

                    if (CanModify())
                        annotation.Rect = new Rectangle(-1d, -1d, -1d, -1d, true);
                }
            }

            // This check is independent of the overlap test, so one annotation can produce two
            // findings.
            if (annotation.GetEngineDictionary().ContainsKey(StringDecoder2.GetString(1580727373)))
            {
                WriteReportEntry(
                    StringDecoder2.GetString(1580487510),
                    StringDecoder2.GetString(1581096195),
                    null,
                    page.Number.ToString(),
                    StringDecoder2.GetString(1581096212),
                    true,
                    null);

                if (CanModify())
                    annotation.GetEngineDictionary().RemoveChild(StringDecoder2.GetString(1580727373));
            }
        }
    }

    /// <summary>
    /// Runs only when invalid content may be deleted. It clears the group of every page whose group
    /// is a transparency group, and writes no report entry.
    /// </summary>
    private void RemoveTransparencyGroups()
    {
        if (!ShouldDeleteInvalid())
            return;

        foreach (Page page in SourceDocument.Pages)
        {
            if (page == null)
                continue;

            if (page.Group != null && page.Group.IsTransparency())
                page.ClearGroup();
        }
    }

    #endregion

    #region Handle XMP

    /// <summary>
    /// Inside one report element, fills in missing Info values: the Trapped entry, the creator tool
    /// (also when empty), the modification date and the creation date. Each is reported and set
    /// only where changes are allowed. Two keys found on the metadata stream dictionary are
    /// reported and, where allowed, removed.
    /// </summary>
    private void CheckMetadata()
    {
        ReportWriter.WriteStartElement(StringDecoder2.GetString(1580205827));

        if (SourceDocument.Info.Trapped == null)
        {
            if (CanModify())
            {
                Catalog.GetInfo().AsDictionary().SetChild(
                    StringDecoder2.GetString(1580230365),
                    (IStreamObject)new PathReference(StringDecoder2.GetString(1580205839)));
            }

            WriteReportEntry(
                StringDecoder2.GetString(1580487510),
                StringDecoder2.GetString(1581144207),
                null,
                null,
                StringDecoder2.GetString(1581096244),
                true,
                null);
        }

        string creatorToolKey = StringDecoder2.GetString(1580725593);
        // An empty string is treated the same as an absent entry.
        if (SourceDocument.Info[creatorToolKey] == null ||
            SourceDocument.Info[creatorToolKey].ToString() == string.Empty)
        {
            if (CanModify())
                SourceDocument.Info.Add(creatorToolKey, StringDecoder2.GetString(1581096422));

            WriteReportEntry(
                StringDecoder2.GetString(1580487510),
                StringDecoder2.GetString(1581096332),
                null,
                null,
                string.Format(StringDecoder2.GetString(1581096321), creatorToolKey),
                true,
                null);
        }

        string modifyDateKey = StringDecoder2.GetString(1580230351);
        if (SourceDocument.Info[modifyDateKey] == null)
        {
            if (CanModify())
                SourceDocument.Info.ModDate = DateTime.Now;

            WriteReportEntry(
                StringDecoder2.GetString(1580487510),
                StringDecoder2.GetString(1581096332),
                null,
                null,
                string.Format(StringDecoder2.GetString(1581096321), modifyDateKey),
                true,
                null);
        }

        string createDateKey = StringDecoder2.GetString(1580230178);
        if (SourceDocument.Info[createDateKey] == null)
        {
            if (CanModify())
                SourceDocument.Info.CreationDate = DateTime.Now;

            WriteReportEntry(
                StringDecoder2.GetString(1580487510),
                StringDecoder2.GetString(1581096332),
                null,
                null,
                string.Format(StringDecoder2.GetString(1581096321), createDateKey),
                true,
                null);
        }

        if (SourceDocument.rawDocument.GetMetadata().AsDictionary().ContainsKey(StringDecoder2.GetString(1580230594)))
        {
            WriteReportEntry(
                StringDecoder2.GetString(1580487510),
                StringDecoder2.GetString(1581096332),
                null,
                null,
                string.Format(StringDecoder2.GetString(1581096321), StringDecoder2.GetString(1580230594)),
                true,
                null);

            if (CanModify())
                SourceDocument.rawDocument.GetMetadata().AsDictionary().RemoveChild(StringDecoder2.GetString(1580230594));
        }

        if (SourceDocument.rawDocument.GetMetadata().AsDictionary().ContainsKey(StringDecoder2.GetString(1580446593)))
        {
            WriteReportEntry(
                StringDecoder2.GetString(1580487510),
                StringDecoder2.GetString(1581096332),
                null,
                null,
                string.Format(StringDecoder2.GetString(1581096321), StringDecoder2.GetString(1580446593)),
                true,
                null);

            if (CanModify())
                SourceDocument.rawDocument.GetMetadata().AsDictionary().RemoveChild(StringDecoder2.GetString(1580446593));
        }

        ReportWriter.WriteEndElement();
    }

    /// <summary>
    /// When the metadata stream has no layout or is empty, this is reported and fresh PDF/X-4 XMP
    /// is embedded where allowed. Otherwise the method stops early, since there is nothing to
    /// validate. With metadata present, the exporter only validates in inspect-only runs and
    /// updates in all other runs.
    /// </summary>
    private void ValidateMetadata()
    {
        if (exporter == null)
            return;

        ReportWriter.WriteStartElement(StringDecoder2.GetString(1581192042));

        IDocumentNode metadata = Catalog.GetMetadata();
        if (metadata.GetLayout() == null || metadata.GetStream().GetLength() == 0)
        {
            WriteReportEntry(
                StringDecoder2.GetString(1580487510),
                StringDecoder2.GetString(1581095964),
                null,
                null,
                StringDecoder2.GetString(1581100590),
                true,
                null);

            if (CanModify())
            {
                XmpMetadataHelper.EmbedXmpMetadata(Catalog, PdfFormat.PDF_X_4);
            }
            else
            {
                // Closing the element before the early return keeps start and end elements
                // balanced in the report.
                ReportWriter.WriteEndElement();
                return;
            }
        }

        EntryCache entries = new EntryCache();
        if (InspectOnly)
            exporter.Validate(SourceDocument, entries, StringDecoder2.GetString(1581095955));
        else
            exporter.Update(SourceDocument, entries, StringDecoder2.GetString(1581095955));

        WriteEntries(entries);

        ReportWriter.WriteEndElement();
    }

    /// <summary>
    /// Writes each cached entry as one report entry. Values of zero or less become null, so the
    /// report omits them; for example, Page 3 gives "3" and Page 0 gives null.
    /// </summary>
    private void WriteEntries(EntryCache entries)
    {
        foreach (RecordDescriptor2 entry in entries.Entries.Values)
        {
            string line = entry.Line > 0 ? entry.Line.ToString() : null;
            string page = entry.Page > 0 ? entry.Page.ToString() : null;

            WriteReportEntry(entry.Title, entry.Path, line, page, entry.Message, entry.IsValid, null);
        }
    }

    #endregion

    #region Conversion

    protected override string GetIntentKey()
    {
        // Returns the same identifier that ApplyIccProfile passes as the first argument of
        // AddOutputIntentProfile.
        return StringDecoder2.GetString(1581096368);
    }

    /// <summary>
    /// The finally block disposes iccStream whether the conversion returns or throws, so the
    /// profile stream lives only for this call.
    /// </summary>
    public override bool Initialize(XmlTextWriter writer, PdfFormat format, Document document, bool inspectOnly, ConvertErrorAction errorAction)
    {
        try
        {
            base.Initialize(writer, format, document, inspectOnly, errorAction);
            return ExecuteConversion();
        }
        finally
        {
            if (iccStream != null)
                iccStream.Dispose();
        }
    }

    public override bool Initialize(PdfFormatConversionOptions options)
    {
        try
        {
            base.Initialize(options);
            return ExecuteConversion();
        }
        finally
        {
            if (iccStream != null)
                iccStream.Dispose();
        }
    }

    /// <summary>
    /// The output intent is located first, then the user profile is opened into iccStream for the
    /// rest of the run.
    /// </summary>
    protected override void OnInitialized(PdfFormatConversionOptions options)
    {
        base.OnInitialized(options);
        FindOutputIntent();
        iccStream = OpenIccProfile();
    }

    protected override string GetVersionName(PdfFormat format)
    {
        // The version name comes from the info writer, and format is not used.
        return infoWriter.GetVersion();
    }

    /// <summary>
    /// Runs the checks in a fixed sequence. Info metadata comes first, then per-page annotations
    /// and the two page boxes, then content, fonts, images and resources. XMP validation runs last,
    /// after every earlier repair. Returns true in every case.
    /// </summary>
    protected override bool RequiresContentPass()
    {
        CheckMetadata();

        foreach (Page page in SourceDocument.Pages)
        {
            CheckAnnotations(page);
            EnsurePageBox(page, StringDecoder2.GetString(1580231684));
            EnsurePageBox(page, StringDecoder2.GetString(1580232172));
        }

        // iccStream may be null here when no usable user profile was opened.
        ProcessPages(iccStream);
        FlattenHighlightAnnotations();
        RemoveTransparencyGroups();
        CheckPageFonts();
        ConvertImages(StringDecoder2.GetString(1580633129), StringDecoder2.GetString(1580633103), iccStream);
        ReencodeMatchingImages(Catalog.GetRoot(), StringDecoder2.GetString(1581141102));
        ValidateResources();
        ValidateMetadata();

        return true;
    }

    #endregion

    #region ICC Section

    /// <summary>
    /// Any failure, including a profile that is not CMYK, is caught here. The stream is disposed
    /// and null is returned, so ConvertBody falls back to the embedded profile. On success the
    /// caller owns the returned open stream.
    /// </summary>
    private Stream OpenIccProfile()
    {
        if (!string.IsNullOrEmpty(ConversionOptions.IccProfileFileName))
        {
            FileStream iccCopyStream = null;

            try
            {
                iccCopyStream = File.OpenRead(ConversionOptions.IccProfileFileName);

                IccProfile profile = new IccProfile();
                profile.Load(iccCopyStream);
                if (!profile.IsCmyk())
                    throw new ConvertException(StringDecoder2.GetString(1581096001));

                // Move stream position to 0, required by Stream contract
                iccCopyStream.Seek(0, SeekOrigin.Begin);
                return iccCopyStream;
            }
            catch (Exception)
            {
                if (iccCopyStream != null)
                    iccCopyStream.Dispose();
            }
        }

        return null;
    }

    /// <summary>
    /// The same stream may already have been read by ProcessPages or ConvertImages, so it is
    /// rewound first. With no output intent, one is added from this profile when allowed; otherwise
    /// the run is marked failed. With an existing intent, a user profile is embedded into it and
    /// any output intent settings from the options are applied.
    /// </summary>
    private void ApplyIccProfile(Stream profile)
    {
        profile.Seek(0, SeekOrigin.Begin);

        if (!HasOutputIntent())
        {
            if (CanModify())
            {
                AddOutputIntentProfile(StringDecoder2.GetString(1581096368), StringDecoder2.GetString(1581104633), profile, 4, false);
                return;
            }

            Succeeded = false;
            return;
        }

        if (CanModify())
        {
            // When profile is the embedded fallback, the existing intent's profile is left in
            // place.
            if (iccStream != null)
                EmbedIccProfile(OutputIntentDict, profile, 4);

            if (ConversionOptions.OutputIntent != null)
                SetOutputIntentInfo(OutputIntentDict, ConversionOptions.OutputIntent);
        }
    }

    #endregion
}

internal sealed class ErrorLog
{
    public static void Report(Exception e)
    {
    }

    public static void Report(string msg)
    {
        Output(msg);
    }

    private static void Output(string msg)
    {
    }
}

/// <summary>
/// Encodes a font's hdmx widths as residuals against widths predicted from hmtx advances and the
/// head value read by ReadIntAt18. The output is an 8-byte header, then two bytes per record, then
/// the residual bit stream.
/// </summary>
internal sealed class PredictionEncoder
{
    /// <summary>
    /// Bytes before the per-record pairs: a zero uint16, the record count as uint16, and the stride
    /// as uint32.
    /// </summary>
    private static int headerSize = 8;
    private static int recordSize = 2;

    public ByteStreamWriter2 EncodeResiduals(FontTable table)
    {
        EntryTable10 metrics = (EntryTable10)(object)table.FindEntry(FontTableTags.HdmxTag);
        TableReader2 advances = (TableReader2)(object)table.FindEntry(FontTableTags.HmtxTag);
        SlotReader maxp = (SlotReader)(object)table.FindEntry(FontTableTags.MaxpTag);
        int unitsPerEm = ((SectionHeader)(object)table.FindEntry(FontTableTags.HeadTag)).ReadIntAt18();

        int recordCount = metrics.ReadCount();
        int glyphCount = maxp.ReadSlot4();

        BitWriter2 writer = new BitWriter2();
        for (int record = 0; record < recordCount; record++)
        {
            int pixelSize = metrics.ReadEntryOffset(record);
            for (int glyph = 0; glyph < glyphCount; glyph++)
            {
                // Scales the advance to the record's pixel size in 1/64 units and rounds twice.
                // For example, size 12, advance 1000 and 2048 units give 768000 plus 1024, divided
                // by 2048 equals 375; then 375 plus 32, divided by 64 equals 6 pixels.
                int predicted = ((64 * pixelSize * advances.GetOffsetAt(glyph) + unitsPerEm / 2) / unitsPerEm + 32) / 64;
                // Only the difference from the prediction is stored, one value per glyph per
                // record, in record-major order.
                int residual = metrics.ReadItemOffset(record, glyph) - predicted;
                writer.WriteInt(residual);
            }
        }

        writer.Flush();
        byte[] data = writer.GetBytes();

        // For example, 3 records and 100 residual bytes give 100 + 8 + 6 = 114 bytes.
        ByteStreamWriter2 result = ByteStreamWriter2.Create(data.Length + headerSize + recordSize * recordCount);
        result.WriteUInt16BigEndian(0, 0);
        result.WriteUInt16BigEndian(2, recordCount);
        result.WriteUInt32(4, metrics.ReadStride());

        for (int record = 0; record < recordCount; record++)
        {
            /// <summary>
            /// The byte casts keep only the low 8 bits of each value.
            /// </summary>
            result.WriteByte(headerSize + recordSize * record, (byte)metrics.ReadEntryOffset(record));
            result.WriteByte(headerSize + recordSize * record + 1, (byte)metrics.ReadSecondaryOffset(record));
        }

        result.WriteBytes(headerSize + recordSize * recordCount, data);
        return result;
    }
}

/// <summary>
/// Describes a non-inherited color-typed style property whose initial value is the default palette
/// color. Its keyword table holds one keyword.
/// </summary>
internal sealed class LayerSpec : ResolverBase4
{
    private static Registry2<CssValue3> keywords;

    /// <summary>
    /// The registry is filled once per type, and its only keyword maps to the same value that
    /// GetInitialValue returns.
    /// </summary>
    static LayerSpec()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Add(StringDecoder2.GetString(1580671978), ValueCatalog.Palette.Default);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580379144);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Color;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Default;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }
}

/// <summary>
/// Image element node. It reads its attributes in ReadIdentity and is registered as a frame source
/// with its owner from RegisterIdentity until VisitEnd. It tracks whether a content child has been
/// seen, and on Finish reports a missing child and attaches JPEG images under kind-79 parents.
/// </summary>
internal sealed class ImageXObjectInfo : ExpressionNode3, IFrameSource
{
    private StringPair3 frame;
    private StyleSpec style;
    private BoundsTracker3 decodeParams;
    private int width;
    private int bitsPerComponent;
    private int compression;
    private int alternateEncoding;
    private int columns;
    private int stripCount;
    private int rowCount;
    private int primaryEncoding;
    private BlockValue sMask;
    private int decodeFlags;
    private bool hasContent;

    /// <summary>
    /// The JPEG branch depends on primaryEncoding, so it must stay after that field is read.
    /// alternateEncoding is read later, so only the primary encoding is tested at this point.
    /// </summary>
    public override void ReadIdentity(ParseContext context)
    {
        base.ReadIdentity(context);
        frame = StringPair3.Create(context);
        style = context.GetStyle();
        decodeParams = context.GetAttribute(17).AsBounds();
        bitsPerComponent = context.GetAttribute(87).AsInt();
        compression = context.GetAttribute(90).AsInt();
        primaryEncoding = context.GetAttribute(235).AsInt();
        columns = context.GetAttribute(256).AsInt();

        if (IsJpeg())
        {
            // A parent of kind 79 is handled in Finish instead; any other parent is cast to
            // LinkTarget and reset.
            if (GetParentNode().GetKind() != 79)
                ((LinkTarget)(object)GetParentNode()).Reset();
        }

        alternateEncoding = context.GetAttribute(92).AsInt();
        width = context.GetAttribute(76).AsLength().Round();
        stripCount = context.GetAttribute(165).AsLength().Round();
        rowCount = context.GetAttribute(166).AsLength().Round();
        sMask = context.GetAttribute(264).AsBlock();
        decodeFlags = context.GetAttribute(257).AsInt();
    }

    internal override void RegisterIdentity()
    {
        base.RegisterIdentity();
        GetOwner().AddFrameSource(this);
    }

    internal override void VisitEnd()
    {
        base.VisitEnd();
        GetOwner().RemoveFrameSource(this);
    }

    /// <summary>
    /// The attach step is the counterpart of the reset in ReadIdentity. It applies when either
    /// encoding marks JPEG and the parent is of kind 79.
    /// </summary>
    public override void Finish()
    {
        if (!hasContent)
            ReportMissingChild(StringDecoder2.GetString(1579542067), true);

        if (IsJpeg() || IsJpegAlt())
        {
            if (GetParentNode().GetKind() == 79)
                ObjectCaster.CastTo(GetOwnerDocument().GetServices()).AttachImage(this, GetLocation());
        }
    }

    /// <summary>
    /// Only children in one namespace are examined, and all others pass without effect. One local
    /// name is rejected as out of order once content has been seen. Any other name must match the
    /// primary kind, and a match sets hasContent.
    /// </summary>
    internal override void ProcessOperator(IViewportInfo viewport, string namespaceUri, string localName)
    {
        if (StringDecoder2.GetString(1580666737).Equals(namespaceUri))
        {
            if (localName.Equals(StringDecoder2.GetString(1580666699)))
            {
                if (hasContent)
                {
                    ReportOutOfOrder(viewport, StringDecoder2.GetString(1579542035), StringDecoder2.GetString(1579542051));
                    return;
                }
            }
            else
            {
                if (!MatchesPrimaryKind(namespaceUri, localName))
                {
                    ReportInvalidChild(viewport, namespaceUri, localName);
                    return;
                }

                hasContent = true;
            }
        }
    }

    public override bool IsAtomic()
    {
        return true;
    }

    public StringPair3 GetFrame()
    {
        return frame;
    }

    public override StyleSpec GetStyle()
    {
        return style;
    }

    public int GetWidth()
    {
        return width;
    }

    public bool IsCompressed()
    {
        // True only when the compression attribute read was 130.
        return compression == 130;
    }

    public int GetStripCount()
    {
        // Clamped on read, so 0 or a negative value gives 1. SetStripCount stores the raw value.
        return Math.Max(stripCount, 1);
    }

    public void SetStripCount(int count)
    {
        stripCount = count;
    }

    public int GetRowCount()
    {
        // Same clamp as GetStripCount, so a missing or zero row count gives 1.
        return Math.Max(rowCount, 1);
    }

    public BoundsTracker3 GetDecodeParams()
    {
        return decodeParams;
    }

    public int GetBitsPerComponent()
    {
        return bitsPerComponent;
    }

    public BlockValue GetSMask()
    {
        return sMask;
    }

    public int GetColumns()
    {
        return columns;
    }

    public int GetDecodeFlags()
    {
        return decodeFlags;
    }

    public bool IsJpeg()
    {
        return primaryEncoding == 149;
    }

    public bool IsJpegAlt()
    {
        // Uses the same value as IsJpeg, but tests the encoding attribute read later in
        // ReadIdentity.
        return alternateEncoding == 149;
    }

    public override string GetLocalName()
    {
        return StringDecoder2.GetString(1580663370);
    }

    public override int GetKind()
    {
        return 75;
    }
}
