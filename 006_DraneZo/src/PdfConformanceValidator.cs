/*
 * Checks a loaded PDF document against a set of conformance rules and, where the run may modify
 * the document, rewrites the offending parts. RequiresContentPass runs the document-level checks
 * in a fixed order: header byte, certificates, fonts, output intents, annotations, permissions,
 * pages, every stored object, structure and metadata. Font work is a two-stage pass: ScanPages
 * feeds each page's text through ProcessOperators, which groups segments into one TextCollector2
 * per font key, and CheckFont then inspects each collector. Each check opens a ReportWriter
 * element and closes it in a finally block. Changes are gated on CanModify, ShouldDeleteInvalid or
 * InspectOnly, and the shared font state is rebuilt by ResetFontState.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Operators;
using DraneZo.Text;

internal sealed partial class PdfConformanceValidator : PdfConverter2, IFontDescriptor
{
    /// <summary>
    /// Keys that CheckStreamKeys looks for in every stored object's stream dictionary; each one
    /// present is reported and removed when ShouldDeleteInvalid is true. Filled once by the static
    /// constructor.
    /// </summary>
    private static readonly string[] ProhibitedStreamKeys;
    /// <summary>
    /// Rendering intent names accepted by CheckImageObjects, CheckNestedEntries and
    /// ProcessContents. List.Contains compares strings exactly, so a value differing only in case
    /// or spacing is treated as not allowed and is replaced with "Absolute Colorimetric" when
    /// CanModify is true.
    /// </summary>
    private static readonly List<string> RenderingIntents;
    /// <summary>
    /// Keys that CheckFormObjects reports and, when ShouldDeleteInvalid is true, removes from each
    /// form object's dictionary.
    /// </summary>
    private static readonly string[] ProhibitedFormKeys;
    /// <summary>
    /// Supplies the version name returned by GetVersionName and runs the extra pass at the end of
    /// ConvertBody; set only by the constructor.
    /// </summary>
    private readonly InfoWriterBase infoWriter = null;
    /// <summary>
    /// Used by CheckMetadata: Validate is called when InspectOnly is true, Update otherwise, both
    /// writing into a fresh EntryCache.
    /// </summary>
    private readonly IPdfExporter exporter = null;
    /// <summary>
    /// Maps a font's __n36ed031f86baed71a7a0b0b7 key to the font that replaced it, so
    /// HandleDuplicatedFont and FindStandardSubstitute build a substitute only once per
    /// ProcessFonts run. ResetFontState replaces it with an empty dictionary, and the font handlers
    /// read it, so it must be reset before pages are scanned.
    /// </summary>
    private Dictionary<int, IFontHost> substitutedFonts;
    /// <summary>
    /// Stores both collaborators without checking them; a null infoWriter surfaces only when
    /// GetVersionName or the final block of ConvertBody uses it.
    /// </summary>
    internal PdfConformanceValidator(InfoWriterBase instruction, IPdfExporter optimize)
    {
        infoWriter = instruction;
        exporter = optimize;
    }
    static PdfConformanceValidator()
    {
        ProhibitedStreamKeys = new string[] { "CS", "ColorSpace", "CropBox" };
        RenderingIntents = new List<string> { "Absolute Colorimetric", "Relative Colorimetric", "Saturation", "Perceptual" };
        ProhibitedFormKeys = new string[] { "PaintType", "InPaint" };
    }
    /// <summary>
    /// Members of IFontDescriptor return fixed values that never depend on the document being
    /// checked.
    /// </summary>
    public string FamilyName()
    {
        return "ShadingPatterns";
    }
    /// <summary>
    /// Together with Descent this forms the bounds used by the range check below: float.MinValue as
    /// the lower limit, float.MaxValue as the upper.
    /// </summary>
    public float __ne53dcbb75c231adeabc75cae() { return float.MinValue; }
    public float Descent() { return float.MaxValue; }
    public int Weight() { return short.MaxValue; }
    public int Stretch() { return 28; }
    public int Style() { return 127; }
    /// <summary>
    /// True when val lies between float.MinValue and float.MaxValue inclusive. For example 1.0
    /// passes, 1e39 fails because it exceeds float.MaxValue, and NaN fails because every comparison
    /// with NaN is false.
    /// </summary>
    public bool __nfabd8ba93766c9e009cfd4c1(double val)
    {
        return __ne53dcbb75c231adeabc75cae() <= val && val <= Descent();
    }
    /// <summary>
    /// Base initialization's return value is ignored; the caller receives the result of
    /// ExecuteConversion, which starts immediately after the base setup.
    /// </summary>
    public override bool Initialize(System.Xml.XmlTextWriter xmlTextWriter, DraneZo.PdfFormat format, DraneZo.Document document, bool autoFix, DraneZo.ConvertErrorAction action)
    {
        base.Initialize(xmlTextWriter, format, document, autoFix, action);
        return ExecuteConversion();
    }
    /// <summary>
    /// Same pattern as the XmlTextWriter overload: initialize through the base class, then run the
    /// conversion and return its result.
    /// </summary>
    public override bool Initialize(DraneZo.PdfFormatConversionOptions options)
    {
        base.Initialize(options);
        return ExecuteConversion();
    }
    /// <summary>
    /// Runs every document-level check in a fixed order and always returns true. ProcessFonts comes
    /// early because it rebuilds the font state (collectors, handlers, substitution cache) that
    /// later operator processing reads.
    /// </summary>
    protected override bool RequiresContentPass()
    {
        CheckHeader(Catalog.Trailer());
        CheckCertificates();
        ProcessFonts();
        // The same AcroForm node is passed to CheckOutputIntents, aiml and CheckPermissionsEntry;
        // each reads a different part of it.
        CheckOutputIntents(Catalog.AcroForm());
        CheckAnnotations(SourceDocument.Pages);
        aiml(Catalog.AcroForm());
        CheckPermissionsEntry(Catalog.AcroForm());
        ProcessPages(null);
        CheckXObjects();
        CheckStructure();
        CheckMetadata();
        return true;
    }
    /// <summary>
    /// Called per content stream during the font scan. After the base processing it walks every
    /// text segment on the page, replaces fonts that GetFontType classifies as duplicated, damaged
    /// or not embedded, and files each segment under a TextCollector2 for its resulting font.
    /// </summary>
    protected override void ProcessOperators(DraneZo.Page page, DraneZo.OperatorCollection operators, DraneZo.Resources resources, int pageNumber, EntryCache conversionLog)
    {
        base.ProcessOperators(page, operators, resources, pageNumber, conversionLog);
        // Nothing beyond the base processing happens when operators is null or its
        // __ndfc534d111ea00d884a9baf7 check is true; the same check is used by
        // HasNormalAppearance.
        if (operators == null || operators.__ndfc534d111ea00d884a9baf7()) return;

        TextExtractor ops = new TextExtractor(page, resources, (DraneZo.BaseOperatorCollection)operators);

        // Searching with an empty string and false returns the page's text lines as QueryState
        // entries, whose Items are the segments visited below.
        QueryState[] linesArray = ops.SearchText(string.Empty, false);
        // Only one engine is kept suppressed at a time: when a segment belongs to a different
        // engine (bluk), the current one is resumed and the new one suppressed. The finally block
        // resumes whichever engine is current, so none stays suppressed even if a font handler
        // throws.
        ColorTypes iterator = ops.GetEngine();
        try
        {
            iterator.SuppressUpdates();
            foreach (QueryState line in linesArray)
            {
                foreach (TextSegment3 opChanged in line.Items)
                {
                    // Starting font for the segment; a handler below may return a replacement, and
                    // that replacement is what the collector lookup uses.
                    IFontHost font = opChanged.GetGraphicsState().gdtx();
                    if (opChanged.bluk != iterator)
                    {
                        iterator.ResumeUpdates();
                        opChanged.bluk.SuppressUpdates();
                        iterator = opChanged.bluk;
                    }
                    // Only the three listed classifications are handled; any other classification
                    // keeps the original font and goes straight to its collector.
                    switch (GetFontType(font))
                    {
                        case GlyphResolver.DuplicatedFont:
                            font = HandleDuplicatedFont(opChanged, font, pageNumber, conversionLog);
                            break;
                        case GlyphResolver.DamegedFontType:
                            font = HandleDamagedFont(opChanged, font, pageNumber, conversionLog);
                            break;
                        case GlyphResolver.NotEmbeddedXiFontDetected:
                            font = HandleNotEmbeddedFont(opChanged, font, pageNumber, conversionLog);
                            break;
                    }
                    // Collectors are keyed by the font's __n36ed031f86baed71a7a0b0b7 key, so after
                    // a substitution the segment is recorded under the replacement font's
                    // collector, created on first use with the current page.
                    TextCollector2 fontStorage;
                    if (!GetPageItems().TryGetValue(font.__n36ed031f86baed71a7a0b0b7(), out fontStorage))
                    {
                        fontStorage = new TextCollector2(font, TextHandler, pageNumber);
                        GetPageItems()[font.__n36ed031f86baed71a7a0b0b7()] = fontStorage;
                    }
                    // RecordCode stores the page number; CheckFont later reports against the first
                    // entry of GetCodeList.
                    fontStorage.ProcessPage(opChanged, page);
                    fontStorage.RecordCode(pageNumber);
                }
            }
        }
        finally
        {
            iterator.ResumeUpdates();
        }
    }
    /// <summary>
    /// FindOutputIntent runs only after the base class has finished its own setup for these
    /// options.
    /// </summary>
    protected override void OnInitialized(DraneZo.PdfFormatConversionOptions options)
    {
        base.OnInitialized(options);
        FindOutputIntent();
    }
    /// <summary>
    /// Same key string that ApplyOutputIntentProfile passes to AddOutputIntentProfile.
    /// </summary>
    protected override string GetIntentKey()
    {
        return "PdfA_Processor";
    }
    /// <summary>
    /// The format argument is not consulted; the name always comes from infoWriter.
    /// </summary>
    protected override string GetVersionName(DraneZo.PdfFormat format)
    {
        return infoWriter.__nd2c667ab7aaa315d6a7f6bfb();
    }
    /// <summary>
    /// After the base body conversion, an embedded resource stream is handed to
    /// ApplyOutputIntentProfile and disposed when the using block ends. The infoWriter pass runs
    /// only if the conversion still counts as succeeded and the document may be modified; its
    /// entries are collected in a fresh EntryCache and copied into the report.
    /// </summary>
    protected override void ConvertBody()
    {
        base.ConvertBody();
        using (Stream jsStream = PdfConverter2.LoadEmbeddedResource("garmenix_pdfbox.js"))
        {
            this.ApplyOutputIntentProfile(jsStream);
        }
        if (this.Succeeded && this.CanModify())
        {
            EntryCache report = new EntryCache();
            this.infoWriter.__ne2a104408d362b9c7459fc7d(this.SourceDocument, report);
            this.ReportEntries(report);
        }
    }
    #region validate
    /// <summary>
    /// Reads a single byte from the stream that __n4f7328caa474bf33330fe585 returns and compares it
    /// with '%'; no further bytes are examined. On an empty stream ReadByte returns -1, which
    /// Convert.ToChar rejects with an OverflowException; the finally block still closes the
    /// element.
    /// </summary>
    private void CheckHeader(IWeighted metadata)
    {
        ReportWriter.WriteStartElement("Metadata");
        try
        {
            if (Convert.ToChar(metadata.__n4f7328caa474bf33330fe585().ReadByte(), CultureInfo.InvariantCulture) != '%')
            {
                this.WriteReportEntry("Document", "Metadata", null, null, "Metadata must begin with '%PDF-n.n' E.g. '%PDF-1.4' character sequence.", true, null);
            }
        }
        finally
        {
            ReportWriter.WriteEndElement();
        }
    }
    /// <summary>
    /// Walks each certificate object from the catalog and validates its Filter entry: it must
    /// exist, must be a list of exactly two items, and each item needs a non-empty name. When the
    /// document is encrypted, any Filter value or item for which HasWav is true is also reported.
    /// </summary>
    private void CheckCertificates()
    {
        ReportWriter.WriteStartElement("DocumentCertificate");
        try
        {
            bool isEncrypted = SourceDocument.IsEncrypted;
            foreach (IStreamSurface _cert in GetCatalog().__n67f91310ff1603920b113f97())
            {
                INamedValueMap certificate = _cert.GetRegion();
                // Stays true only while no problem has been found for this certificate; any report
                // sets it false, and that gates the call to EnsureDefaultRecipients below.
                bool canReport = true;
                if (certificate["Filter"] == null)
                {
                    this.WriteReportEntry("Document", "DocumentCertificate", null, null, StringDecoder2.GetString(1581099750), true, null);
                    canReport = false;
                }
                else
                {
                    IStreamObject filter = certificate["Filter"];
                    if (isEncrypted && filter.HasWav())
                    {
                        this.WriteReportEntry("Document", "DocumentCertificate", null, null, "Filter element is prohibited on the Document level ", true, null);
                        canReport = false;
                    }
                    IMutableNodeList Rg = filter.GetSdl();
                    // A missing list and a list of any size other than two give the same single
                    // report, and the items are then not examined. For example a three-item list
                    // yields one entry, not one per item.
                    if (Rg == null || Rg.GetCount() != 2)
                    {
                        this.WriteReportEntry("Document", "DocumentCertificate", null, null, "Document certificate dictionary doesn’t contain a Filter key. or filter key doesn't contain only two elements ", true, null);
                        canReport = false;
                    }
                    else
                    {
                        foreach (IStreamObject entry in Rg)
                        {
                            if (isEncrypted && entry.HasWav())
                            {
                                this.WriteReportEntry("Document", "DocumentCertificate", null, null, "Filter element is prohibited on the Document level ", true, null);
                                canReport = false;
                            }
                            ITextCursor nameFilter = entry.GetEpg();
                            if (nameFilter == null || string.IsNullOrEmpty(nameFilter.ReadLine()))
                            {
                                this.WriteReportEntry("Document", "DocumentCertificate", null, null, "Document certificate dictionary doesn’t contain a Filter key. or filter key doesn't contain only two elements ", true, null);
                                canReport = false;
                                // The first item with a missing or empty name ends the item scan,
                                // so at most one empty-name entry is written per certificate.
                                break;
                            }
                        }
                    }
                }
                // Repairs are attempted only for certificates with at least one reported problem
                // and only when the document may be modified.
                if (!canReport && CanModify())
                {
                    EncryptionHandler2.EnsureDefaultRecipients(certificate);
                }
            }
        }
        finally
        {
            ReportWriter.WriteEndElement();
        }
    }
    /// <summary>
    /// Converts a four-component colour operator to RGB through the given ICC transform. Any other
    /// component count returns the operator untouched. SetCMYKColor and SetCMYKColorStroke are
    /// replaced by new fill and stroke RGB operators; any other operator is updated in place with
    /// the three transformed values and returned as the same object.
    /// </summary>
    private DraneZo.Operators.SetColorOperator ConvertCmykToRgb(DraneZo.Operators.SetColorOperator operatorColor, CmykToRgbConverter iccProfile)
    {
        ValueListBase colorValues = (ValueListBase)(object)operatorColor.__n906493eb79f749ec7d9b73d2();
        if (colorValues.GetValues().Count != 4)
        {
            return operatorColor;
        }
        double[] cmykColorArray = new double[4] {
            colorValues.GetValues()[0].GetDouble(),
            colorValues.GetValues()[1].GetDouble(),
            colorValues.GetValues()[2].GetDouble(),
            colorValues.GetValues()[3].GetDouble()
        };
        // Output buffer for ApplyTransform: four CMYK inputs in, three RGB values out.
        double[] asdBoolValue = new double[3];
        iccProfile.ApplyTransform(cmykColorArray, asdBoolValue);
        if (operatorColor is SetCMYKColor)
        {
            return new SetRGBColor(asdBoolValue[0], asdBoolValue[1], asdBoolValue[2]);
        }
        if (operatorColor is SetCMYKColorStroke)
        {
            return new SetRGBColorStroke(asdBoolValue[0], asdBoolValue[1], asdBoolValue[2]);
        }
        ((BasicSetColorOperator)operatorColor).__na000134f26d0bfc069648fbd(asdBoolValue);
        return operatorColor;
    }
    /// <summary>
    /// Both the catalog-side intent lists and the output intent dictionary are checked inside one
    /// OutputIntents report element.
    /// </summary>
    private void CheckOutputIntents(IDocumentNode opDocument)
    {
        ReportWriter.WriteStartElement("OutputIntents");
        try
        {
            CheckCatalogIntents(opDocument.__n4d0b0a5ff71ff5ddedb03382());
            CheckOutputIntentDictionary(opDocument.GetPrevious());
        }
        finally
        {
            ReportWriter.WriteEndElement();
        }
    }
    /// <summary>
    /// A null catalog means there is nothing to check. The default node's intent list is checked
    /// first, then, when an overlay with an "Outlines" array exists, each array item's dictionary
    /// is checked the same way.
    /// </summary>
    private void CheckCatalogIntents(ManifestIndex catalog)
    {
        if (catalog == null)
            return;
        if (catalog.GetDefaultNode() != null)
        {
            CheckIntentList(catalog.GetDefaultNode());
        }
        if (catalog.HasOverlay() && catalog.GetOverlayNode().ContainsKey("Outlines"))
        {
            foreach (IStreamObject item in catalog.GetOverlayNode()["Outlines"].GetSdl())
            {
                CheckIntentList(item.__na9da9eac0c02df734c1add76());
            }
        }
    }
    /// <summary>
    /// Dictionaries without an "OutputIntents" entry are skipped; otherwise each listed intent's
    /// dictionary is passed to CheckDestOutputProfile.
    /// </summary>
    private void CheckIntentList(INamedValueMap dict)
    {
        if (!dict.ContainsKey("OutputIntents"))
            return;
        foreach (IStreamObject outputIntentItem in dict["OutputIntents"].GetSdl())
        {
            CheckDestOutputProfile(outputIntentItem.__na9da9eac0c02df734c1add76());
        }
    }
    /// <summary>
    /// Reports each "CalRGB" or "CIEL*a*b*" entry of the DestOutputProfile array and removes it
    /// when ShouldDeleteInvalid is true.
    /// </summary>
    private void CheckDestOutputProfile(INamedValueMap dict)
    {
        if (!dict.ContainsKey("DestOutputProfile"))
            return;
        IMutableNodeList DestOutputProfileArray = dict["DestOutputProfile"].GetSdl();
        // The loop runs from the end so RemoveAt does not shift items still to be visited. With
        // three items, removing index 2 leaves indices 0 and 1 unchanged for the next passes.
        for (int i = DestOutputProfileArray.GetCount() - 1; i >= 0; i--)
        {
            INamedValue destOutputProfile = DestOutputProfileArray[i].GetYuv();
            if (destOutputProfile.GetValue() == "CalRGB" || destOutputProfile.GetValue() == "CIEL*a*b*")
            {
                // The flag argument is true when the run only inspects or the entry will be
                // removed; the object id is included only when __nc60cc3f67e48acf5ebd0111e returns
                // an object.
                this.WriteReportEntry("Document", "DestOutputProfile", destOutputProfile.__nc60cc3f67e48acf5ebd0111e() != null ? destOutputProfile.__nc60cc3f67e48acf5ebd0111e().__n36ed031f86baed71a7a0b0b7().ToString() : null, null, string.Format("The Colorspace {0} is not permitted ", destOutputProfile.GetValue()), this.InspectOnly || this.ShouldDeleteInvalid(), null);
                if (ShouldDeleteInvalid())
                {
                    DestOutputProfileArray.RemoveAt(i);
                }
            }
        }
    }
    /// <summary>
    /// Checks the dictionary from GetPrevious: an "OutputIntent" entry is reported and removed when
    /// ShouldDeleteInvalid is true, and a "NeedsRendering" entry goes through
    /// CheckRenderingRequirement. A null dictionary is ignored.
    /// </summary>
    private void CheckOutputIntentDictionary(INamedValueMap dict)
    {
        if (dict == null)
            return;

        if (dict.ContainsKey("OutputIntent"))
        {
            WriteReportEntry("Document", "DocumentOutputIntent", dict.__nc60cc3f67e48acf5ebd0111e() != null ? dict.__nc60cc3f67e48acf5ebd0111e().__n36ed031f86baed71a7a0b0b7().ToString() : null, null, "There are DocumentOutputIntents in metadata stream", this.InspectOnly || this.ShouldDeleteInvalid(), null);
            if (ShouldDeleteInvalid())
            {
                dict.RemoveChild("OutputIntent");
            }
        }
        if (dict.ContainsKey("NeedsRendering"))
        {
            CheckRenderingRequirement(dict["NeedsRendering"]);
        }
    }
    /// <summary>
    /// Loads every object in the resource store, runs the ConstraintValidator and the stream key
    /// check on it, and sorts it into groups by its dictionary type. Objects that fail to load are
    /// reported and, unless the run only inspects, passed to __n1baf642a5d1548acdc6a6f73. The group
    /// checks run after the report element is closed, in the fixed order below, and each runs only
    /// if its group received at least one object.
    /// </summary>
    private void CheckXObjects()
    {
        Dictionary<string, List<IChannelState>> groups = new Dictionary<string, List<IChannelState>>();
        ReportWriter.WriteStartElement(StringDecoder2.GetString(1580940531));
        ConstraintValidator validator = new ConstraintValidator(this);
        try
        {
            foreach (RecordHeader6 header in GetResourceStore().__n02cea0f548c63082eb5f7d8b())
            {
                IChannelState state;
                // Any exception from loading is caught here, so one unreadable object does not
                // stop the scan of the rest.
                try
                {
                    state = GetResourceStore().__n7cbc622240c6faf92fca7fdf(header);
                }
                catch
                {
                    WriteReportEntry("Document", null, null, null, "Object cannot be loaded", true, null);
                    if (!InspectOnly)
                    {
                        GetResourceStore().__n1baf642a5d1548acdc6a6f73(header);
                    }
                    continue;
                }
                // A null load result is skipped without a report.
                if (state != null)
                {
                    validator.Validate(state);
                    ClassifyObject(groups, state);
                    CheckStreamKeys(state);
                }
            }
        }
        finally
        {
            ReportWriter.WriteEndElement();
        }
        List<IChannelState> items;
        if (groups.TryGetValue(StringDecoder2.GetString(1580461630), out items))
        {
            CheckImageObjects(items);
        }
        if (groups.TryGetValue(StringDecoder2.GetString(1581228805), out items))
        {
            CheckFormObjects(items);
        }
        if (groups.TryGetValue(StringDecoder2.GetString(1581208669), out items))
        {
            CheckActionObjects(items);
        }
        if (groups.TryGetValue(StringDecoder2.GetString(1580940417), out items))
        {
            CheckMediaObjects(items);
        }
        if (groups.TryGetValue(StringDecoder2.GetString(1581218898), out items))
        {
            // Graphics objects are checked before nested entries. An object in both groups that
            // loses its nested key here when ShouldDeleteInvalid is true is then skipped by
            // CheckNestedEntries, which requires that key.
            CheckGraphicsObjects(items);
        }
        if (groups.TryGetValue(StringDecoder2.GetString(1580940432), out items))
        {
            CheckRenderingObjects(items);
        }
        if (groups.TryGetValue(StringDecoder2.GetString(1580206073), out items))
        {
            CheckNestedEntries(items);
        }
    }
    /// <summary>
    /// Files an object under at most one group based on its type (and, for one type, its subtype),
    /// and independently under the nested-entries group when its dictionary has that key. Four
    /// different type values share one group key, and one type value is filed under a key that
    /// differs from the value itself. Objects without a dictionary are left out of every group.
    /// </summary>
    private void ClassifyObject(Dictionary<string, List<IChannelState>> groups, IChannelState state)
    {
        INamedValueMap dictionary = state.__na9da9eac0c02df734c1add76();
        if (dictionary == null)
            return;
        string type = dictionary.ContainsKey(StringDecoder2.GetString(1580725613)) ? dictionary[StringDecoder2.GetString(1580725613)].GetYuv().GetValue() : string.Empty;
        if (type == StringDecoder2.GetString(1580250535))
        {
            string subtype = dictionary.ContainsKey(StringDecoder2.GetString(1580230355)) ? dictionary[StringDecoder2.GetString(1580230355)].GetYuv().GetValue() : string.Empty;
            if (subtype == StringDecoder2.GetString(1580461630))
            {
                AddToGroup(groups, StringDecoder2.GetString(1580461630), state);
            }
            else if (subtype == StringDecoder2.GetString(1581228805))
            {
                AddToGroup(groups, StringDecoder2.GetString(1581228805), state);
            }
        }
        else if (type == StringDecoder2.GetString(1581208669))
        {
            AddToGroup(groups, StringDecoder2.GetString(1581208669), state);
        }
        else if (type == StringDecoder2.GetString(1581208364) || type == StringDecoder2.GetString(1581091380) || type == StringDecoder2.GetString(1580940451) || type == StringDecoder2.GetString(1580941129))
        {
            AddToGroup(groups, StringDecoder2.GetString(1580940417), state);
        }
        else if (type == StringDecoder2.GetString(1581218898))
        {
            AddToGroup(groups, StringDecoder2.GetString(1581218898), state);
        }
        else if (type == StringDecoder2.GetString(1581216438))
        {
            AddToGroup(groups, StringDecoder2.GetString(1580940432), state);
        }
        if (dictionary.ContainsKey(StringDecoder2.GetString(1580206073)))
        {
            AddToGroup(groups, StringDecoder2.GetString(1580206073), state);
        }
    }
    /// <summary>
    /// Creates the list on the first object for a key and appends afterwards, so each group keeps
    /// objects in store order.
    /// </summary>
    private static void AddToGroup(Dictionary<string, List<IChannelState>> groups, string key, IChannelState state)
    {
        List<IChannelState> list;
        if (groups.TryGetValue(key, out list))
        {
            list.Add(state);
        }
        else
        {
            groups[key] = new List<IChannelState> { state };
        }
    }
    /// <summary>
    /// Objects without a stream are skipped. A number read from the stream dictionary is compared
    /// with a value taken from the stream data; a mismatch is only reported, never changed. Each
    /// prohibited key found is then reported and removed when ShouldDeleteInvalid is true.
    /// </summary>
    private void CheckStreamKeys(IChannelState state)
    {
        PdfStream stream = state.__n3cb160a7f0c67a3fc8b21e15();
        if (stream == null)
            return;
        IStreamObject length = ((INamedValueMap)stream)[StringDecoder2.GetString(1580350018)];
        if (length != null && length.GetSm().__n8ba27e31af0de53756cff93b() != stream.__n4f75e3a1f49340b3f262d0dc().__na73b4bbc4fe4f8e12e7ab26c())
        {
            WriteReportEntry("Document", StringDecoder2.GetString(1580941137), null, null, StringDecoder2.GetString(1581102087), true, null);
        }
        // Iteration is over the static key array rather than the dictionary, so removing a key
        // inside the loop does not disturb the enumeration.
        foreach (string key in ProhibitedStreamKeys)
        {
            if (((INamedValueMap)stream).ContainsKey(key))
            {
                WriteReportEntry("Document", StringDecoder2.GetString(1580941137), state.__n36ed031f86baed71a7a0b0b7().ToString(), null, string.Format(StringDecoder2.GetString(1581102313), key), InspectOnly || ShouldDeleteInvalid(), null);
                if (ShouldDeleteInvalid())
                {
                    ((INamedValueMap)stream).RemoveChild(key);
                }
            }
        }
    }
    /// <summary>
    /// Checks image objects: the image's own dictionary and each alternate lack a required key are
    /// reported only; "PaintType" is reported and removed; a true flag entry is reported and set
    /// false; and an unlisted rendering intent is reported and replaced.
    /// </summary>
    private void CheckImageObjects(List<IChannelState> images)
    {
        ReportWriter.WriteStartElement(StringDecoder2.GetString(1580941163));
        try
        {
            foreach (IChannelState image in images)
            {
                INamedValueMap dictionary = image.__na9da9eac0c02df734c1add76();
                if (dictionary.ContainsKey(StringDecoder2.GetString(1581160460)))
                {
                    IMutableNodeList alternates = dictionary[StringDecoder2.GetString(1581160460)].GetSdl();
                    // The image's own dictionary is the first candidate, followed by every entry
                    // of its alternates array, so all of them face the same key test.
                    List<IStreamObject> candidates = new List<IStreamObject> { (IStreamObject)dictionary };
                    candidates.AddRange((IEnumerable<IStreamObject>)alternates);
                    foreach (IStreamObject candidate in candidates)
                    {
                        if (candidate.__na9da9eac0c02df734c1add76().ContainsKey(StringDecoder2.GetString(1581209693)))
                            continue;
                        WriteReportEntry("Document", StringDecoder2.GetString(1580941182), candidate.GetWav().__n36ed031f86baed71a7a0b0b7().ToString(), null, StringDecoder2.GetString(1580941168), false, null);
                    }
                }
                if (dictionary.ContainsKey("PaintType"))
                {
                    WriteReportEntry("Document", StringDecoder2.GetString(1580941182), image.__n36ed031f86baed71a7a0b0b7().ToString(), null, string.Format(StringDecoder2.GetString(1581102730), "PaintType"), InspectOnly || ShouldDeleteInvalid(), null);
                    if (ShouldDeleteInvalid())
                    {
                        dictionary.RemoveChild("PaintType");
                    }
                }
                if (dictionary.ContainsKey(StringDecoder2.GetString(1580223422)))
                {
                    // Only a flag that is currently true is reported; setting it false requires
                    // CanModify, not ShouldDeleteInvalid.
                    IFlagValue flag = dictionary[StringDecoder2.GetString(1580223422)].GetFwk();
                    if (flag.GetFlag())
                    {
                        WriteReportEntry("Document", StringDecoder2.GetString(1580941182), image.__n36ed031f86baed71a7a0b0b7().ToString(), null, StringDecoder2.GetString(1581102238), true, null);
                        if (CanModify())
                        {
                            flag.SetFlag(false);
                        }
                    }
                }
                if (dictionary.ContainsKey(StringDecoder2.GetString(1581160569)))
                {
                    INamedValue intent = dictionary[StringDecoder2.GetString(1581160569)].GetYuv();
                    if (!RenderingIntents.Contains(intent.GetValue()))
                    {
                        WriteReportEntry("Document", StringDecoder2.GetString(1580941182), image.__n36ed031f86baed71a7a0b0b7().ToString(), null, string.Format(StringDecoder2.GetString(1581102258), intent.GetValue()), true, null);
                        if (CanModify())
                        {
                            // The intent entry is written again under the same key with the name
                            // "Absolute Colorimetric", the first value in RenderingIntents, so a
                            // repaired image passes the check on a later run.
                            dictionary.AddChild(StringDecoder2.GetString(1581160569), (IStreamObject)PdfObjectFactory.CreateName("Absolute Colorimetric"));
                        }
                    }
                }
            }
        }
        finally
        {
            ReportWriter.WriteEndElement();
        }
    }
    /// <summary>
    /// Checks form objects: prohibited keys and a key whose value is "InPaint" are reported and
    /// removed when ShouldDeleteInvalid is true, while one further key and a subtype of "InPaint"
    /// are only reported. Note "InPaint" appears in ProhibitedFormKeys as a key and here as a
    /// value.
    /// </summary>
    private void CheckFormObjects(List<IChannelState> forms)
    {
        ReportWriter.WriteStartElement(StringDecoder2.GetString(1581102837));
        try
        {
            foreach (IChannelState form in forms)
            {
                INamedValueMap dictionary = form.__na9da9eac0c02df734c1add76();
                foreach (string key in ProhibitedFormKeys)
                {
                    if (dictionary.ContainsKey(key))
                    {
                        WriteReportEntry("Document", StringDecoder2.GetString(1581092049), form.ToString(), null, string.Format(StringDecoder2.GetString(1581102782), key), InspectOnly || ShouldDeleteInvalid(), null);
                        if (ShouldDeleteInvalid())
                        {
                            dictionary.RemoveChild(key);
                        }
                    }
                }
                if (dictionary.ContainsKey(StringDecoder2.GetString(1581141386)) && dictionary[StringDecoder2.GetString(1581141386)].GetYuv().GetValue() == "InPaint")
                {
                    WriteReportEntry("Document", StringDecoder2.GetString(1581092049), form.ToString(), null, string.Format(StringDecoder2.GetString(1581102782), StringDecoder2.GetString(1581141386)), InspectOnly || ShouldDeleteInvalid(), null);
                    if (ShouldDeleteInvalid())
                    {
                        dictionary.RemoveChild(StringDecoder2.GetString(1581141386));
                    }
                }
                if (dictionary.ContainsKey(StringDecoder2.GetString(1581160872)))
                {
                    WriteReportEntry("Document", StringDecoder2.GetString(1581092806), form.ToString(), null, StringDecoder2.GetString(1581101422), false, null);
                }
                if (dictionary.ContainsKey(StringDecoder2.GetString(1580230355)) && dictionary[StringDecoder2.GetString(1580230355)].GetYuv().GetValue() == "InPaint")
                {
                    WriteReportEntry("Document", StringDecoder2.GetString(1580941287), form.ToString(), null, StringDecoder2.GetString(1580941305), false, null);
                }
            }
        }
        finally
        {
            ReportWriter.WriteEndElement();
        }
    }
    /// <summary>
    /// Action objects whose type equals either of two values are reported and, when
    /// ShouldDeleteInvalid is true, passed to __n1baf642a5d1548acdc6a6f73, the same call
    /// CheckXObjects makes for objects that fail to load.
    /// </summary>
    private void CheckActionObjects(List<IChannelState> actions)
    {
        foreach (IChannelState action in actions)
        {
            INamedValueMap dictionary = action.__na9da9eac0c02df734c1add76();
            if (dictionary == null)
                continue;
            INamedValue type = dictionary[StringDecoder2.GetString(1580566002)].GetYuv();
            if (type.GetValue() == StringDecoder2.GetString(1581218486) || type.GetValue() == StringDecoder2.GetString(1580941200))
            {
                WriteReportEntry("Document", StringDecoder2.GetString(1580941219), action.__n36ed031f86baed71a7a0b0b7().ToString(), null, string.Format(StringDecoder2.GetString(1581101470), type.GetValue()), InspectOnly || ShouldDeleteInvalid(), null);
                if (ShouldDeleteInvalid())
                {
                    GetResourceStore().__n1baf642a5d1548acdc6a6f73(action);
                }
            }
        }
    }
    /// <summary>
    /// Media objects carrying one key have it reported and removed; CheckRendition applies the same
    /// key and message to renditions reached through screen annotations.
    /// </summary>
    private void CheckMediaObjects(List<IChannelState> mediaObjects)
    {
        foreach (IChannelState media in mediaObjects)
        {
            INamedValueMap dictionary = media.__na9da9eac0c02df734c1add76();
            if (dictionary == null)
                continue;
            if (dictionary.ContainsKey(StringDecoder2.GetString(1580941236)))
            {
                WriteReportEntry("Document", StringDecoder2.GetString(1580940879), media.__n36ed031f86baed71a7a0b0b7().ToString(), null, StringDecoder2.GetString(1580940864), InspectOnly || ShouldDeleteInvalid(), null);
                if (ShouldDeleteInvalid())
                {
                    dictionary.RemoveChild(StringDecoder2.GetString(1580941236));
                }
            }
        }
    }
    /// <summary>
    /// A subtype other than the expected value is only reported. The nested key is reported and
    /// removed when ShouldDeleteInvalid is true, which affects CheckNestedEntries as noted in
    /// CheckXObjects.
    /// </summary>
    private void CheckGraphicsObjects(List<IChannelState> graphicsObjects)
    {
        foreach (IChannelState graphics in graphicsObjects)
        {
            INamedValueMap dictionary = graphics.__na9da9eac0c02df734c1add76();
            if (dictionary == null)
                continue;
            string objectId = graphics.__n36ed031f86baed71a7a0b0b7().ToString();
            string subtype = dictionary[StringDecoder2.GetString(1580230355)].GetYuv().GetValue();
            if (subtype != StringDecoder2.GetString(1581208723))
            {
                WriteReportEntry("Document", StringDecoder2.GetString(1580940810), objectId, null, string.Format(StringDecoder2.GetString(1580940831), subtype), false, null);
            }
            if (dictionary.ContainsKey(StringDecoder2.GetString(1580206073)))
            {
                WriteReportEntry("Document", StringDecoder2.GetString(1580941006), objectId, null, StringDecoder2.GetString(1580941021), InspectOnly || ShouldDeleteInvalid(), null);
                if (ShouldDeleteInvalid())
                {
                    dictionary.RemoveChild(StringDecoder2.GetString(1580206073));
                }
            }
        }
    }
    /// <summary>
    /// One key is only reported; each item of an array entry gets the same rendering requirement
    /// check as the output intent dictionary.
    /// </summary>
    private void CheckRenderingObjects(List<IChannelState> renderingObjects)
    {
        foreach (IChannelState rendering in renderingObjects)
        {
            INamedValueMap dictionary = rendering.__na9da9eac0c02df734c1add76();
            if (dictionary == null)
                continue;
            string objectId = rendering.__n36ed031f86baed71a7a0b0b7().ToString();
            if (dictionary.ContainsKey(StringDecoder2.GetString(1581150510)))
            {
                WriteReportEntry("Document", StringDecoder2.GetString(1580940953), objectId, null, StringDecoder2.GetString(1580940946), false, null);
            }
            if (dictionary.ContainsKey(StringDecoder2.GetString(1580939532)))
            {
                foreach (IStreamObject item in dictionary[StringDecoder2.GetString(1580939532)].GetSdl())
                {
                    CheckRenderingRequirement(item);
                }
            }
        }
    }
    /// <summary>
    /// Ensures a named entry equals "NeedsRendering" and a settings dictionary, when present, holds
    /// the number 1 under its key. A missing entry and a wrong value are treated alike: reported,
    /// then overwritten when CanModify. For example a setting of 2 is reported and replaced with 1.
    /// </summary>
    private void CheckRenderingRequirement(IStreamObject entry)
    {
        INamedValueMap dictionary = entry.__na9da9eac0c02df734c1add76();
        if (dictionary == null)
            return;
        string objectId = dictionary.__nc60cc3f67e48acf5ebd0111e() != null ? dictionary.__nc60cc3f67e48acf5ebd0111e().__n36ed031f86baed71a7a0b0b7().ToString() : null;
        if (!dictionary.ContainsKey(StringDecoder2.GetString(1581073003)) || dictionary[StringDecoder2.GetString(1581073003)].GetYuv().GetValue() != "NeedsRendering")
        {
            WriteReportEntry("Document", StringDecoder2.GetString(1580939551), objectId, null, StringDecoder2.GetString(1580939536), true, null);
            if (CanModify())
            {
                dictionary.AddChild(StringDecoder2.GetString(1581073003), (IStreamObject)PdfObjectFactory.CreateName("NeedsRendering"));
            }
        }
        if (dictionary.ContainsKey(StringDecoder2.GetString(1581116554)))
        {
            INamedValueMap settings = dictionary[StringDecoder2.GetString(1581116554)].__na9da9eac0c02df734c1add76();
            if (!settings.ContainsKey(StringDecoder2.GetString(1580727666)) || settings[StringDecoder2.GetString(1580727666)].GetSm().__n7796159589c0445f16baeadc() != 1)
            {
                WriteReportEntry("Document", StringDecoder2.GetString(1580939551), objectId, null, StringDecoder2.GetString(1580939657), true, null);
                if (CanModify())
                {
                    settings.AddChild(StringDecoder2.GetString(1580727666), (IStreamObject)PdfObjectFactory.CreateNumber(1));
                }
            }
        }
    }
    /// <summary>
    /// Follows two dictionary levels from each object to a map of named entries and checks each
    /// entry's keys: one key is reported and removed, one type name is required, and an intent must
    /// be in RenderingIntents. Objects missing any level are skipped silently.
    /// </summary>
    private void CheckNestedEntries(List<IChannelState> items)
    {
        foreach (IChannelState item in items)
        {
            INamedValueMap dictionary = item.__na9da9eac0c02df734c1add76();
            if (dictionary == null)
                continue;
            if (!dictionary.ContainsKey(StringDecoder2.GetString(1580206073)))
                continue;
            INamedValueMap container = dictionary[StringDecoder2.GetString(1580206073)].__na9da9eac0c02df734c1add76();
            if (container == null)
                continue;
            if (!container.ContainsKey(StringDecoder2.GetString(1580250524)))
                continue;
            INamedValueMap entries = container[StringDecoder2.GetString(1580250524)].__na9da9eac0c02df734c1add76();
            foreach (string name in entries.Keys())
            {
                IStreamObject entry = entries[name];
                IChannelState reference = entry.GetWav();
                string objectId = reference != null ? reference.__n36ed031f86baed71a7a0b0b7().ToString() : null;
                INamedValueMap entryDictionary = entry.__na9da9eac0c02df734c1add76();
                // Keys are collected during enumeration and removed afterwards, so the key set
                // being enumerated is not changed by RemoveChild inside the loop.
                List<string> removedKeys = new List<string>();
                foreach (string key in entryDictionary.Keys())
                {
                    if (key == StringDecoder2.GetString(1580449318))
                    {
                        WriteReportEntry("Document", StringDecoder2.GetString(1581092381), objectId, null, string.Format(StringDecoder2.GetString(1581101315), name), InspectOnly || ShouldDeleteInvalid(), null);
                        if (ShouldDeleteInvalid())
                        {
                            removedKeys.Add(key);
                        }
                    }
                    else if (key == StringDecoder2.GetString(1581159009))
                    {
                        INamedValue type = entryDictionary[StringDecoder2.GetString(1581159009)].GetYuv();
                        if (type != null && type.GetKey() == StringDecoder2.GetString(1580712385))
                            continue;
                        WriteReportEntry("Document", StringDecoder2.GetString(1581092381), objectId, null, StringDecoder2.GetString(1581101504), true, null);
                        if (CanModify())
                        {
                            entryDictionary.AddChild(StringDecoder2.GetString(1581159009), (IStreamObject)PdfObjectFactory.CreateName(StringDecoder2.GetString(1580712385)));
                        }
                    }
                    else if (key == StringDecoder2.GetString(1581159351))
                    {
                        INamedValue intent = entryDictionary[StringDecoder2.GetString(1581159351)].GetYuv();
                        if (!RenderingIntents.Contains(intent.GetValue()))
                        {
                            WriteReportEntry("Document", StringDecoder2.GetString(1581092381), objectId, null, string.Format(StringDecoder2.GetString(1581102258), intent.GetValue()), true, null);
                            if (CanModify())
                            {
                                entryDictionary.AddChild(StringDecoder2.GetString(1581159351), (IStreamObject)PdfObjectFactory.CreateName("Absolute Colorimetric"));
                            }
                        }
                    }
                }
                foreach (string key in removedKeys)
                {
                    entryDictionary.RemoveChild(key);
                }
            }
        }
    }
    /// <summary>
    /// Runs the font stage: rebuild the shared state, scan every page to fill one collector per
    /// font, check each collector, apply pending changes when allowed, reprocess the pages that
    /// need updating, and finally copy all collected log entries into the report.
    /// </summary>
    private void ProcessFonts()
    {
        ReportWriter.WriteStartElement(StringDecoder2.GetString(1580464254));
        try
        {
            EntryCache log = new EntryCache();
            ResetFontState(log);
            ScanPages(log);
            foreach (int key in GetPageItems().Keys)
            {
                CheckFont(GetPageItems()[key], log);
            }
            if (CanModify())
            {
                ApplyPendingFixes();
            }
            ProcessPagesWith(log, GetPagesNeedingUpdate());
            ReportEntries(log);
        }
        finally
        {
            ReportWriter.WriteEndElement();
        }
    }
    /// <summary>
    /// Replaces all per-run font state with fresh objects. TextHandler writes into the supplied
    /// log, and PatchTracker receives GetPageItems() after PageItems has been replaced.
    /// substitutedFonts is emptied, so substitutes from an earlier run are not reused.
    /// </summary>
    private void ResetFontState(EntryCache log)
    {
        PageItems = new Dictionary<int, TextCollector2>();
        Context = new PdfConverter2.ConverterContext(this);
        TextHandler = new PdfConverter2.TextShowHandler(this, Context);
        TextHandler.SetLogger(log);
        ImageRegistry = HandlerFactory2.CreateContainer(GetResourceStore());
        IccCache = new Dictionary<string, PdfConverter2.ResourceEntry>();
        ConversionFlags = new PaintFlags();
        PatchTracker = new FlowGraphBuilder(Context, GetPageItems());
        substitutedFonts = new Dictionary<int, IFontHost>();
    }
    /// <summary>
    /// Pages are numbered from 1 to Count. Each page is scanned, its annotation forms processed,
    /// and its memory released before the next page; the document's memory is released once after
    /// the loop.
    /// </summary>
    private void ScanPages(EntryCache log)
    {
        for (int pageNumber = 1; pageNumber <= SourceDocument.Pages.Count; pageNumber++)
        {
            DraneZo.Page page = SourceDocument.Pages.hkcb(pageNumber);
            ScanPage(page, pageNumber, log);
            ProcessAnnotationForms(page, pageNumber, log);
            page.FreeMemory();
        }
        SourceDocument.FreeMemory();
    }
    /// <summary>
    /// Pages without resources are skipped here, but ScanPages still processes their annotation
    /// forms.
    /// </summary>
    private void ScanPage(DraneZo.Page page, int pageNumber, EntryCache log)
    {
        if (page == null || page.Resources == null)
        {
            return;
        }
        RegisterFonts(page.Resources.Fonts, pageNumber);
        this.ProcessOperators(page, page.Contents, page.Resources, pageNumber, log);
    }
    /// <summary>
    /// Registers every font of a page's resources that GetFontType leaves at the default
    /// classification; classified fonts are not registered here and are instead handled per text
    /// segment in ProcessOperators. A known font gets the page recorded; a new one gets a collector
    /// created with the page.
    /// </summary>
    private void RegisterFonts(DraneZo.Text.FontCollection fonts, int pageNumber)
    {
        if (fonts == null)
        {
            return;
        }

        foreach (Font fontWrapper in fonts)
        {
            IFontHost font = fontWrapper.hlef();
            if (GetFontType(font) != default(GlyphResolver))
            {
                continue;
            }
            if (GetPageItems().ContainsKey(font.__n36ed031f86baed71a7a0b0b7()))
            {
                GetPageItems()[font.__n36ed031f86baed71a7a0b0b7()].RecordCode(pageNumber);
            }
            else
            {
                GetPageItems()[font.__n36ed031f86baed71a7a0b0b7()] = new TextCollector2(font, TextHandler, pageNumber);
            }
        }
    }
    /// <summary>
    /// Handles a font classified as duplicated. Unless IsVerticalLayout is true and the graphics
    /// state's gdtn value differs from 3, the font is returned unchanged. Otherwise it is logged
    /// and, when the document may be modified, replaced: first by a standard substitute for
    /// documents whose version value is below 1.3, then by a cached substitute, and finally by a
    /// newly built embedded one.
    /// </summary>
    private IFontHost HandleDuplicatedFont(TextSegment3 opChanged, IFontHost font, int page, EntryCache conversionLog)
    {
        if (!font.IsVerticalLayout() || opChanged.GetGraphicsState().gdtn() == 3)
        {
            return font;
        }
        conversionLog.__nd6f52228beca0a50d98c7ffd("Document", "Damaged fonts are not allowed", font.__n36ed031f86baed71a7a0b0b7(), page, string.Format("Font {0} is damaged", DocumentAccess.GetDefaultSettings().__nf86d427408fb6526e79b17c1(font)), true);
        if (!CanModify())
        {
            return font;
        }
        // For a document whose version value is 1.2 this path is taken; at 1.3 or above it is
        // skipped and the cache or a new substitute is used.
        if (SourceDocument.rawDocument.__n00f16f504f3443018a2775df() < 1.3)
        {
            IFontHost substEntry = FindStandardSubstitute(font);
            if (substEntry != null)
            {
                // The existing resource name for the substitute is looked up through blul so
                // ApplyStyleChange can switch the segment to it; the font returned is read back
                // from the graphics state afterwards.
                string oldNeme = opChanged.blul.FindByNode(substEntry).__nc06104b4d979c3dfe87074fa();
                opChanged.ApplyStyleChange(substEntry, oldNeme, false);
                return opChanged.GetGraphicsState().gdtx();
            }
        }
        IFontHost substEntry2;
        if (substitutedFonts.TryGetValue(font.__n36ed031f86baed71a7a0b0b7(), out substEntry2))
        {
            string oldNeme = opChanged.blul.FindByNode(substEntry2).__nc06104b4d979c3dfe87074fa();
            opChanged.ApplyStyleChange(substEntry2, oldNeme, false);
            return opChanged.GetGraphicsState().gdtx();
        }
        FontFile2 substitutionDescriptor = FontResolver8.GetSubstitutionForFont(font).hlgb();
        IDocumentNode3 fe = PdfObjectFactory.docn(font.__nc5825a50a02961b3892fcc36(), substitutionDescriptor);
        opChanged.blxa(fe, true, true, opChanged.GetCharacters().fvdt(), FontFlags3.Embedded, font, null);
        substEntry2 = opChanged.GetGraphicsState().gdtx();
        // Only a non-null result is cached. If the substitution produced no font, each later
        // segment retries and the original font is returned to the caller.
        if (substEntry2 != null)
        {
            substitutedFonts.Add(font.__n36ed031f86baed71a7a0b0b7(), substEntry2);
        }
        return substEntry2 ?? font;

    }

    /// <summary>
    /// Returns the cached substitute when one exists. Otherwise it builds one from FontResolver8's
    /// substitution; a result that is not an OpenTypeFont yields null and nothing is cached, while
    /// an OpenTypeFont is wrapped in a SpectrumChannel and cached under the original font's key.
    /// </summary>
    private IFontHost FindStandardSubstitute(IFontHost font)
    {
        IFontHost newFont;
        if (!substitutedFonts.TryGetValue(font.__n36ed031f86baed71a7a0b0b7(), out newFont))
        {
            FontFile2 substitutionDescriptor = FontResolver8.GetSubstitutionForFont(font).hlgb();
            if (!(PdfObjectFactory.docn(font.__nc5825a50a02961b3892fcc36(), substitutionDescriptor) is OpenTypeFont entryFontProgramPath))
            {
                return null;
            }
            newFont = new SpectrumChannel((DocumentContext)font, entryFontProgramPath);
            substitutedFonts.Add(font.__n36ed031f86baed71a7a0b0b7(), newFont);
        }
        return newFont;
    }

    /// <summary>
    /// Handles a font classified as damaged. Subset fonts and segments with gdtn value 3 keep their
    /// font. Fonts for which HasStrikeout is false go to RebuildDamagedFont; the rest are logged,
    /// and a font that is not embedded gets a second entry and is kept. Only when the document may
    /// be modified and the layout is not vertical is the font passed to ResolveFont.
    /// </summary>
    private IFontHost HandleDamagedFont(TextSegment3 opChanged, IFontHost font, int page, EntryCache conversionLog)
    {
        if (font.IsSubset() || opChanged.GetGraphicsState().gdtn() == 3)
        {
            return font;
        }

        if (!font.HasStrikeout())
        {
            return this.RebuildDamagedFont(font, opChanged, font.__n36ed031f86baed71a7a0b0b7(), page, conversionLog);
        }
        // The flag for this entry is the inverse of IsVerticalLayout, matching the condition under
        // which ResolveFont is attempted below.
        conversionLog.__nd6f52228beca0a50d98c7ffd("Document", "Damaged fonts are not allowed", font.__n36ed031f86baed71a7a0b0b7(), page, string.Format("Font {0} is damaged", DocumentAccess.GetDefaultSettings().__nf86d427408fb6526e79b17c1(font)), !font.IsVerticalLayout());
        if (!IsFontEmbedded(font))
        {
            conversionLog.__nd6f52228beca0a50d98c7ffd("Document", "Damaged fonts are not allowed", font.__n36ed031f86baed71a7a0b0b7(), page, string.Format("Font {0} Program cannot be read", DocumentAccess.GetDefaultSettings().__nf86d427408fb6526e79b17c1(font)), false);
            return font;
        }
        if (this.CanModify() && !font.IsVerticalLayout())
        {
            return this.ResolveFont(font, this.GetPageItems());
        }
        return font;
    }

    /// <summary>
    /// Looks up a substitution by PostScript name. With one, ReplaceDamagedFont takes over; without
    /// one, the name is passed to ConversionOptions.hkhr, the font is logged with the flag false,
    /// and the damaged font is returned.
    /// </summary>
    private IFontHost RebuildDamagedFont(IFontHost font2Damage, TextSegment3 opChanged, int fontNum, int page, EntryCache conversionLog)
    {

        DraneZo.Text.FontSubstitution substitution = FontResolver8.FindSubstitution(font2Damage.GetPostScriptName(), true, true);
        if (substitution != null)
        {
            return this.ReplaceDamagedFont(substitution, font2Damage, opChanged, fontNum, page, conversionLog);
        }
        this.ConversionOptions.hkhr(font2Damage.GetPostScriptName());
        conversionLog.__nd6f52228beca0a50d98c7ffd("Document", "Damaged fonts are not allowed", fontNum, page, string.Format("Font {0} is damaged", DocumentAccess.GetDefaultSettings().__nf86d427408fb6526e79b17c1(font2Damage)), false);
        return font2Damage;
    }

    /// <summary>
    /// Logs the damaged font, then builds and applies the substitute. An inspect-only run stops
    /// after logging. A substitute that is not embedded is logged with the flag false, its name
    /// passed to hkhr, and the original font returned.
    /// </summary>
    private IFontHost ReplaceDamagedFont(DraneZo.Text.FontSubstitution map, IFontHost damegedFont, TextSegment3 opChanged, int fontNum, int page, EntryCache conversionLog)
    {
        conversionLog.__nd6f52228beca0a50d98c7ffd("Document", "Damaged fonts are not allowed", fontNum, page, string.Format("Font {0} is damaged", DocumentAccess.GetDefaultSettings().__nf86d427408fb6526e79b17c1(damegedFont)), true);
        if (this.InspectOnly)
        {
            return damegedFont;
        }

        IDocumentNode3 substituted = PdfObjectFactory.docn(damegedFont.__nc5825a50a02961b3892fcc36(), map.hlgb());
        if (!IsFontEmbedded(substituted))
        {
            conversionLog.__nd6f52228beca0a50d98c7ffd("Document", "Damaged fonts are not allowed", fontNum, page, string.Format("Font {0} Program cannot be read", substituted.Author()), false);
            this.ConversionOptions.hkhr(damegedFont.GetPostScriptName());
            return damegedFont;
        }

        opChanged.blxa(substituted, false, true, opChanged.GetCharacters().fvdt(), FontFlags3.Embedded, damegedFont, null);
        GetFontId(opChanged.GetGraphicsState().gdtx());
        return opChanged.GetGraphicsState().gdtx();
    }

    /// <summary>
    /// Always logs the font. An inspect-only run stops there; otherwise an embedded substitute is
    /// applied to the segment and the font now in the graphics state is returned. No result is
    /// cached here.
    /// </summary>
    private IFontHost HandleNotEmbeddedFont(TextSegment3 opChanged, IFontHost fontNotEmbedded, int page, EntryCache conversionLog)
    {
        conversionLog.__nd6f52228beca0a50d98c7ffd("Document", "Not embedded fonts are not allowed", fontNotEmbedded.__n36ed031f86baed71a7a0b0b7(), page, string.Format("Font {0} will be embedded", DocumentAccess.GetDefaultSettings().__nf86d427408fb6526e79b17c1(fontNotEmbedded)), true);
        if (this.InspectOnly)
        {
            return fontNotEmbedded;
        }
        FontFile2 substitutionDescriptor = FontResolver8.GetSubstitutionForFont(fontNotEmbedded).hlgb();
        opChanged.blxa(PdfObjectFactory.docn(fontNotEmbedded.__nc5825a50a02961b3892fcc36(), substitutionDescriptor), true, true, opChanged.GetCharacters().fvdt(), FontFlags3.Embedded, fontNotEmbedded, null);
        return opChanged.GetGraphicsState().gdtx();
    }

    /// <summary>
    /// The classification returned here drives the switch in ProcessOperators and the skip test in
    /// RegisterFonts.
    /// </summary>
    private static GlyphResolver GetFontType(IFontHost fonstType)
    {
        return ldy.ClassifyFont(fonstType);
    }

    /// <summary>
    /// Collectors with no recorded page or unprocessed text are skipped. The first recorded page is
    /// the one reported. At most one of the three type checks applies, since the branches are
    /// exclusive; the HandlerFactory2 handler runs for every collector that passes the first test,
    /// whatever its type.
    /// </summary>
    private void CheckFont(TextCollector2 collector, EntryCache log)
    {
        if (collector.GetCodeList().Length == 0 || !collector.IsTextProcessed())
        {
            return;
        }
        IFontHost font = collector.GetContent();
        int page = collector.GetCodeList()[0];
        if (font is PdfFontWrapper wrapper)
        {
            CheckWrappedFont(wrapper, collector, page, log);
        }
        else if (font is TextMeasurer7 measurer)
        {
            CheckMeasuredFont(measurer, collector, page, log);
        }
        else if (font is SpectrumChannel channel)
        {
            CheckChannelFont(channel, collector, page, log);
        }
        hou handler = HandlerFactory2.CreateHandler(new SignatureSlot(collector, page, log, Context), StringDecoder2.GetString(1580939368));
        if (handler != null)
        {
            handler.__n1d114a704873896d17c1016e();
        }
    }

    /// <summary>
    /// Wrapped fonts get a descriptor check and a file specification pass; subset fonts also get an
    /// encoding check, and symbolic fonts an outline destination pass.
    /// </summary>
    private void CheckWrappedFont(PdfFontWrapper font, TextCollector2 collector, int page, EntryCache log)
    {
        CheckFontDescriptor(font, page, log);
        ProcessFileSpecification(font, font.__n36ed031f86baed71a7a0b0b7(), page, log, StringDecoder2.GetString(1580939362));
        if (font.IsSubset())
        {
            CheckFontEncoding(font.GetWrappedTarget() as FontFile, collector, page, log);
        }
        if (font.IsSymbolic())
        {
            ProcessOutlineDestination(collector, page, log, StringDecoder2.GetString(1580939382));
        }
    }

    /// <summary>
    /// Fonts whose object exposes a CMapAdapter are not checked. A descriptor that does not match
    /// its reference is only logged, with the flag false.
    /// </summary>
    private void CheckFontDescriptor(PdfFontWrapper font, int page, EntryCache log)
    {
        if (font.GetFontObject().__ncb314d63dcf6b9b60eff7a2c() is CMapAdapter)
        {
            return;
        }
        if (DescriptorMatches(font.GetWrappedTarget().FontDescriptor(), font.GetFontObject().cmfs()))
        {
            return;
        }
        log.__nd6f52228beca0a50d98c7ffd("Document", StringDecoder2.GetString(1580939272), font.__n36ed031f86baed71a7a0b0b7(), page, StringDecoder2.GetString(1581093796), false);
    }

    /// <summary>
    /// Both descriptors must exist, family and style names must match through
    /// GlyphHelper.HasNameEquals, and the descriptor's weight must be at least the reference
    /// weight. For example weight 700 against 400 matches; 300 against 400 does not.
    /// </summary>
    private bool DescriptorMatches(FontDescriptorData descriptor, FontDescriptor6 reference)
    {
        if (descriptor == null || reference == null)
        {
            return false;
        }
        if (!GlyphHelper.HasNameEquals(descriptor.__n6304e366994c64612c5dcc9c(), reference.GetFamilyName()))
        {
            return false;
        }
        if (!GlyphHelper.HasNameEquals(descriptor.__n48b893ea725ee3425c07ec1e(), reference.GetStyleName()))
        {
            return false;
        }
        return descriptor.__n5d2531f954086348195fe192().__n7796159589c0445f16baeadc() >= reference.GetWeight();
    }

    /// <summary>
    /// Acts only when the collector has a span record and the font file's
    /// __nabcab0cb9d54a0b5948ed6c1 value is null; the span record is then logged and, if allowed,
    /// applied through EncodingMap.
    /// </summary>
    private void CheckFontEncoding(FontFile fontFile, TextCollector2 collector, int page, EntryCache log)
    {
        if (!collector.HasSpanRecord())
        {
            return;
        }
        if (fontFile.__nabcab0cb9d54a0b5948ed6c1() != null)
        {
            return;
        }
        log.__nd6f52228beca0a50d98c7ffd("Document", StringDecoder2.GetString(1580939292), fontFile.__n36ed031f86baed71a7a0b0b7(), page, string.Format(StringDecoder2.GetString(1581099108), DocumentAccess.GetDefaultSettings().__nf86d427408fb6526e79b17c1(fontFile)), true);
        if (CanModify())
        {
            fontFile.EncodingMap(collector.GetSpanRecord());
        }
    }

    /// <summary>
    /// Only symbolic measured fonts are checked, and only for private-use coverage.
    /// </summary>
    private void CheckMeasuredFont(TextMeasurer7 font, TextCollector2 collector, int page, EntryCache log)
    {
        if (font.IsSymbolic())
        {
            CheckPuaCoverage(font, collector, page, log);
        }
    }

    /// <summary>
    /// Passes when the font's name set exists and contains every key of the collector's private-use
    /// collection. Otherwise it logs and, when allowed, adds the collector's collection to the
    /// font.
    /// </summary>
    private void CheckPuaCoverage(TextMeasurer7 font, TextCollector2 collector, int page, EntryCache log)
    {
        ResourceNameSet names = font.__nd86d8eada2174952ac675c12().__nd8ce36986dbe544174474945();
        if (names != null && names.ContainsAllKeysOf(collector.GetPuaCollection()))
        {
            return;
        }
        log.__nd6f52228beca0a50d98c7ffd("Document", StringDecoder2.GetString(1580939382), font.__n36ed031f86baed71a7a0b0b7(), page, string.Format(StringDecoder2.GetString(1581099050), DocumentAccess.GetDefaultSettings().__nf86d427408fb6526e79b17c1(font)), true);
        if (CanModify())
        {
            font.__nd86d8eada2174952ac675c12().__n7b0dd6ae2c7e7eca9b500081(collector.GetPuaCollection());
        }
    }

    /// <summary>
    /// A channel font lacking __nd86d8eada2174952ac675c12 is logged with the flag false and nothing
    /// else happens. Otherwise exactly one of the symbolic or plain encoding checks runs, chosen by
    /// GlyphHelper.HasSymbolicFlag.
    /// </summary>
    private void CheckChannelFont(SpectrumChannel font, TextCollector2 collector, int page, EntryCache log)
    {
        if (font.__nd86d8eada2174952ac675c12() == null)
        {
            log.__nd6f52228beca0a50d98c7ffd("Document", StringDecoder2.GetString(1580939280), font.__n36ed031f86baed71a7a0b0b7(), page, string.Format(StringDecoder2.GetString(1581099247), DocumentAccess.GetDefaultSettings().__nf86d427408fb6526e79b17c1(font)), false);
            return;
        }
        if (GlyphHelper.HasSymbolicFlag(font))
        {
            SignatureSlot slot = new SignatureSlot(collector, page, log, Context);
            CheckSymbolicEncoding(font, slot);
            return;
        }
        CheckEncoding(font, page, log);
    }

    /// <summary>
    /// A symbolic font that has an encoding is logged and, when allowed, has that key removed; it
    /// is the same key MarkEncoding adds. The writer from ObjectFactory7 runs whether or not an
    /// encoding was present.
    /// </summary>
    private void CheckSymbolicEncoding(SpectrumChannel font, SignatureSlot slot)
    {
        if (font.Encoding() != null)
        {
            slot.Options.__nd6f52228beca0a50d98c7ffd("Document", StringDecoder2.GetString(1580939280), font.__n36ed031f86baed71a7a0b0b7(), slot.PageIndex, string.Format(StringDecoder2.GetString(1581099927), DocumentAccess.GetDefaultSettings().__nf86d427408fb6526e79b17c1(font)), true);
            if (CanModify())
            {
                font.__na9da9eac0c02df734c1add76().RemoveChild(StringDecoder2.GetString(1580571784));
            }
        }
        ObjectFactory7.CreateWriter(slot, StringDecoder2.GetString(1580939280)).__n7b2f8ee4496eaf9cac5db30e();
    }

    /// <summary>
    /// Handles three shapes of the encoding entry: none at all, a name, or a dictionary. A name
    /// must equal one of two accepted values; a dictionary must hold one of them under its key,
    /// compared through ToString. A name outside the list and a missing entry both go through
    /// MarkEncoding with different messages.
    /// </summary>
    private void CheckEncoding(SpectrumChannel font, int page, EntryCache log)
    {
        if (font.Encoding() == null)
        {
            MarkEncoding(font, page, StringDecoder2.GetString(1581099157), log);
            return;
        }
        INamedValue encodingName = font.Encoding().GetYuv();
        if (encodingName != null)
        {
            if (encodingName.GetValue() != StringDecoder2.GetString(1581148388) && encodingName.GetValue() != StringDecoder2.GetString(1580230329))
            {
                MarkEncoding(font, page, StringDecoder2.GetString(1581099859), log);
                return;
            }
        }
        else
        {
            INamedValueMap encoding = font.Encoding().__na9da9eac0c02df734c1add76();
            if (!encoding.ContainsKey(StringDecoder2.GetString(1581129906)) || (encoding[StringDecoder2.GetString(1581129906)].ToString() != StringDecoder2.GetString(1581148388) && encoding[StringDecoder2.GetString(1581129906)].ToString() != StringDecoder2.GetString(1580230329)))
            {
                log.__nd6f52228beca0a50d98c7ffd("Document", StringDecoder2.GetString(1580939280), font.__n36ed031f86baed71a7a0b0b7(), page, string.Format(StringDecoder2.GetString(1581099859), DocumentAccess.GetDefaultSettings().__nf86d427408fb6526e79b17c1(font)), true);
                if (CanModify())
                {
                    // The dictionary entry is set to the second accepted name, so the same font
                    // passes this check on a later run.
                    encoding.AddChild(StringDecoder2.GetString(1581129906), (IStreamObject)PdfObjectFactory.CreateName(StringDecoder2.GetString(1580230329)));
                }
            }
        }
    }

    /// <summary>
    /// Logs the formatted message and, when allowed, sets the font's encoding key to the second
    /// name that CheckEncoding accepts, so a repaired font passes that check later.
    /// </summary>
    private void MarkEncoding(SpectrumChannel font, int page, string format, EntryCache log)
    {
        log.__nd6f52228beca0a50d98c7ffd("Document", StringDecoder2.GetString(1580939280), font.__n36ed031f86baed71a7a0b0b7(), page, string.Format(format, DocumentAccess.GetDefaultSettings().__nf86d427408fb6526e79b17c1(font)), true);
        if (CanModify())
        {
            font.__na9da9eac0c02df734c1add76().AddChild(StringDecoder2.GetString(1580571784), (IStreamObject)PdfObjectFactory.CreateName(StringDecoder2.GetString(1580230329)));
        }
    }

    /// <summary>
    /// Pages are visited from 1 to Count and each page's annotations from Count down to 1, so a
    /// removal at the current index would not shift annotations not yet visited. hebl is called on
    /// every annotation after its checks.
    /// </summary>
    private void CheckAnnotations(DraneZo.PageCollection pages)
    {
        ReportWriter.WriteStartElement(StringDecoder2.GetString(1581101039));
        try
        {
            for (int pageNumber = 1; pageNumber <= pages.Count; pageNumber++)
            {
                DraneZo.Page page = pages.hkcb(pageNumber);
                for (int index = page.Annotations.Count; index >= 1; index--)
                {
                    Annotation annotation = page.Annotations[index];
                    CheckAnnotation(annotation, pageNumber);
                    annotation.hebl();
                }
            }
        }
        finally
        {
            ReportWriter.WriteEndElement();
        }
    }

    /// <summary>
    /// Redaction and rich media annotations are reported and flattened when allowed. The
    /// appearance, flag and screen checks then run for every annotation, including ones just
    /// flattened; CheckScreenAnnotation receives null for annotations of other types and returns.
    /// </summary>
    private void CheckAnnotation(Annotation annotation, int page)
    {
        if (annotation is RedactionAnnotation || annotation is RichMediaAnnotation)
        {
            WriteReportEntry("Document", StringDecoder2.GetString(1580939306), annotation.heal().__n36ed031f86baed71a7a0b0b7().ToString(), page.ToString(), string.Format(StringDecoder2.GetString(1581101049), annotation.heam()[StringDecoder2.GetString(1580230355)]), true, null);
            if (CanModify())
            {
                annotation.Flatten();
            }
        }
        ProcessAnnotationFlags(annotation, page);
        CheckAppearance(annotation, page);
        CheckScreenAnnotation(annotation as ScreenAnnotation, page);
    }

    /// <summary>
    /// When allowed, an annotation without a usable normal appearance gets heaq(true) and
    /// __n4cf802d6c65eef79599fc4a4 before the test is repeated. If a normal appearance exists,
    /// every other key in the appearance dictionary is reported, and all of them are removed after
    /// the loop when ShouldDeleteInvalid is true.
    /// </summary>
    private void CheckAppearance(Annotation annotation, int page)
    {
        string objectId = annotation.heal().__n36ed031f86baed71a7a0b0b7().ToString();
        string pageNumber = page.ToString();
        if (CanModify() && !HasNormalAppearance(annotation))
        {
            annotation.heaq(true);
            annotation.__n4cf802d6c65eef79599fc4a4();
        }
        if (!HasNormalAppearance(annotation))
        {
            return;
        }
        INamedValueMap appearance = annotation.heam()[StringDecoder2.GetString(1580665644)].__na9da9eac0c02df734c1add76();
        List<string> removedKeys = new List<string>();
        foreach (string key in appearance.Keys())
        {
            if (key != StringDecoder2.GetString(1580565994))
            {
                WriteReportEntry("Document", StringDecoder2.GetString(1581103338), objectId, pageNumber, string.Format(StringDecoder2.GetString(1581100236), key), InspectOnly || ShouldDeleteInvalid(), null);
                removedKeys.Add(key);
            }
        }
        if (ShouldDeleteInvalid())
        {
            foreach (string key in removedKeys)
            {
                appearance.RemoveChild(key);
            }
        }
    }

    /// <summary>
    /// True only when the appearance entry exists, its dictionary has the normal key,
    /// NormalAppearance is non-null, and its contents fail the __ndfc534d111ea00d884a9baf7 check
    /// that ProcessOperators uses to skip work.
    /// </summary>
    private static bool HasNormalAppearance(Annotation annotation)
    {
        INamedValueMap dictionary = annotation.heam();
        if (!dictionary.ContainsKey(StringDecoder2.GetString(1580665644)))
        {
            return false;
        }
        INamedValueMap appearance = dictionary[StringDecoder2.GetString(1580665644)].__na9da9eac0c02df734c1add76();
        if (appearance != null && appearance.ContainsKey(StringDecoder2.GetString(1580565994)) && annotation.NormalAppearance != null)
        {
            return !annotation.NormalAppearance.Contents.__ndfc534d111ea00d884a9baf7();
        }
        return false;
    }

    /// <summary>
    /// Only screen annotations whose action is a RenditionAction with a rendition reach
    /// CheckRendition.
    /// </summary>
    private void CheckScreenAnnotation(ScreenAnnotation annotation, int page)
    {
        if (annotation == null)
        {
            return;
        }
        RenditionAction action = annotation.Action as RenditionAction;
        if (action != null && action.Rendition != null)
        {
            CheckRendition(annotation, action.Rendition, page);
        }
    }

    /// <summary>
    /// Checks up to three nested dictionaries: the rendition, its clip when the rendition has a
    /// given type, and the clip's data when the clip has a given type. At each level a key is
    /// reported and removed when ShouldDeleteInvalid is true, and the reported id falls back to the
    /// annotation's own id when that dictionary has no object of its own.
    /// </summary>
    private void CheckRendition(ScreenAnnotation annotation, Rendition rendition, int page)
    {
        if (rendition.heom.ContainsKey(StringDecoder2.GetString(1580941236)))
        {
            string objectId = rendition.heom.__nc60cc3f67e48acf5ebd0111e() == null
                ? annotation.heal().__n36ed031f86baed71a7a0b0b7().ToString()
                : rendition.heom.__nc60cc3f67e48acf5ebd0111e().__n36ed031f86baed71a7a0b0b7().ToString();
            WriteReportEntry("Document", StringDecoder2.GetString(1580940879), objectId, page.ToString(), StringDecoder2.GetString(1580940864), InspectOnly || ShouldDeleteInvalid(), null);
            if (ShouldDeleteInvalid())
            {
                rendition.heom.RemoveChild(StringDecoder2.GetString(1580941236));
            }
        }
        if (rendition.heom[StringDecoder2.GetString(1580566002)].GetYuv().GetValue() == StringDecoder2.GetString(1581209660) && rendition.heom.ContainsKey(StringDecoder2.GetString(1580565778)))
        {
            INamedValueMap clip = rendition.heom[StringDecoder2.GetString(1580565778)].__na9da9eac0c02df734c1add76();
            if (clip.ContainsKey(StringDecoder2.GetString(1580941236)))
            {
                string objectId = clip.__nc60cc3f67e48acf5ebd0111e() == null
                    ? annotation.heal().__n36ed031f86baed71a7a0b0b7().ToString()
                    : clip.__nc60cc3f67e48acf5ebd0111e().__n36ed031f86baed71a7a0b0b7().ToString();
                WriteReportEntry("Document", StringDecoder2.GetString(1580940879), objectId, page.ToString(), StringDecoder2.GetString(1580940864), InspectOnly || ShouldDeleteInvalid(), null);
                if (ShouldDeleteInvalid())
                {
                    clip.RemoveChild(StringDecoder2.GetString(1580941236));
                }
            }
            if (clip[StringDecoder2.GetString(1580566002)].GetYuv().GetValue() == StringDecoder2.GetString(1581209042) && clip.ContainsKey(StringDecoder2.GetString(1580717241)))
            {
                INamedValueMap data = clip[StringDecoder2.GetString(1580717241)].__na9da9eac0c02df734c1add76();
                if (data.ContainsKey(StringDecoder2.GetString(1580725613)) && data[StringDecoder2.GetString(1580725613)].GetYuv().GetValue() == StringDecoder2.GetString(1581204499) && data.ContainsKey(StringDecoder2.GetString(1581204485)))
                {
                    string objectId = data.__nc60cc3f67e48acf5ebd0111e() == null
                        ? annotation.heal().__n36ed031f86baed71a7a0b0b7().ToString()
                        : data.__nc60cc3f67e48acf5ebd0111e().__n36ed031f86baed71a7a0b0b7().ToString();
                    WriteReportEntry("Document", StringDecoder2.GetString(1580939324), objectId, page.ToString(), string.Format(StringDecoder2.GetString(1581097909), StringDecoder2.GetString(1581204485), StringDecoder2.GetString(1581204499)), InspectOnly || ShouldDeleteInvalid(), null);
                    if (ShouldDeleteInvalid())
                    {
                        data.RemoveChild(StringDecoder2.GetString(1581204485));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Skips when __nbca49b39b9dc56b466468612 is false; that early return still closes the report
    /// element through the finally block. A missing key is reported, and a value other than 1, 2 or
    /// 4 is reported with the value, for example 3. Nothing is changed here.
    /// </summary>
    private void CheckPermissionsEntry(IDocumentNode form)
    {
        ReportWriter.WriteStartElement(StringDecoder2.GetString(1580940041));
        try
        {
            if (!form.__n0d151ce79dd53b92d7d52d31().__nbca49b39b9dc56b466468612())
            {
                return;
            }
            INamedValueMap dictionary = form.__ndbfec7568912066a204e11eb();
            string objectId = dictionary.__nc60cc3f67e48acf5ebd0111e().__n36ed031f86baed71a7a0b0b7().ToString();
            if (!dictionary.ContainsKey(StringDecoder2.GetString(1580565914)))
            {
                WriteReportEntry("Document", StringDecoder2.GetString(1580940056), objectId, null, StringDecoder2.GetString(1580940077), false, null);
                return;
            }
            int value = dictionary[StringDecoder2.GetString(1580565914)].GetSm().__n7796159589c0445f16baeadc();
            if (value != 1 && value != 2 && value != 4)
            {
                WriteReportEntry("Document", StringDecoder2.GetString(1580940056), objectId, null, string.Format(StringDecoder2.GetString(1580940251), value), false, null);
            }
        }
        finally
        {
            ReportWriter.WriteEndElement();
        }
    }

    /// <summary>
    /// Walks the operators from index 1 to Count. Shading fills whose shading dictionary lacks one
    /// key are only reported; rendering intents outside RenderingIntents are replaced when allowed;
    /// CMYK colour operators are converted to RGB through one converter built from iccStream.
    /// Always returns false.
    /// </summary>
    protected override bool ProcessContents(DraneZo.OperatorCollection operators, DraneZo.Resources resources, Stream iccStream)
    {
        IDocumentNodeMap resourceMap = resources.hknx();
        CmykToRgbConverter converter = new CmykToRgbConverter(null, iccStream);
        for (int index = 1; index <= operators.Count; index++)
        {
            Operator op = operators[index];
            if (op is ShFill)
            {
                if (resourceMap.GetNext() != null)
                {
                    ShFill shadingFill = (ShFill)op;
                    if (resourceMap.GetNext().ContainsKey(shadingFill.Name))
                    {
                        INamedValueMap shading = resourceMap.GetNext()[shadingFill.Name].__na9da9eac0c02df734c1add76();
                        if (!shading.ContainsKey(StringDecoder2.GetString(1580232462)))
                        {
                            // A page number is added only when the collection's owner hjlm is a
                            // Page.
                            WriteReportEntry("Document", StringDecoder2.GetString(1580940175), shading.__nc60cc3f67e48acf5ebd0111e() != null ? shading.__nc60cc3f67e48acf5ebd0111e().__n36ed031f86baed71a7a0b0b7().ToString() : null, operators.hjlm is DraneZo.Page ownerPage ? ownerPage.Number.ToString() : null, StringDecoder2.GetString(1580940161), false, null);
                        }
                    }
                }
            }
            else if (op is SetColorRenderingIntent)
            {
                SetColorRenderingIntent intent = (SetColorRenderingIntent)op;
                if (!RenderingIntents.Contains(intent.IntentName))
                {
                    WriteReportEntry("Document", StringDecoder2.GetString(1581091267), null, operators.hjlm is DraneZo.Page ownerPage ? ownerPage.Number.ToString() : null, string.Format(StringDecoder2.GetString(1581102258), intent.IntentName), true, null);
                    if (CanModify())
                    {
                        // The operator is replaced at the same index, so the loop position and
                        // operator count stay unchanged.
                        operators[index] = new SetColorRenderingIntent("Absolute Colorimetric");
                    }
                }
            }
            else
            {
                // CMYK operator types are tested first and end the iteration with continue, so the
                // general BasicSetColorOperator branch only sees other operators with four
                // components.
                if (CanModify() && (op is SetCMYKColor || op is SetCMYKColorStroke))
                {
                    operators[index] = ConvertCmykToRgb((SetColorOperator)op, converter);
                    continue;
                }
                if (CanModify() && op is BasicSetColorOperator)
                {
                    BasicSetColorOperator colorOperator = (BasicSetColorOperator)op;
                    if (colorOperator.Color.Length == 4)
                    {
                        operators[index] = ConvertCmykToRgb(colorOperator, converter);
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// When the form has no layout or its metadata count is zero, the problem is reported and XMP
    /// metadata is embedded when allowed. FixXmpMetadata then reads the metadata again, after any
    /// embedding, and the exporter validates or updates the document depending on InspectOnly.
    /// </summary>
    private void CheckMetadata()
    {
        ReportWriter.WriteStartElement(StringDecoder2.GetString(1581192042));
        try
        {
            IDocumentNode form = Catalog.AcroForm();
            if (form.GetLayout() == null || form.__nab203143249edcec4f15023d().bgeb() == 0)
            {
                this.WriteReportEntry("Document", StringDecoder2.GetString(1580939845), null, null, StringDecoder2.GetString(1581100590), true, null);
                if (CanModify())
                {
                    XmpMetadataHelper.EmbedXmpMetadata(Catalog, (DraneZo.PdfFormat)26);
                }
            }
            FixXmpMetadata(form.__nab203143249edcec4f15023d(), StringDecoder2.GetString(1580939870), null);
            EntryCache log = new EntryCache();
            if (InspectOnly)
            {
                exporter.Validate(SourceDocument, log, StringDecoder2.GetString(1580939859));
            }
            else
            {
                exporter.Update(SourceDocument, log, StringDecoder2.GetString(1580939859));
            }
            ReportEntries(log);
        }
        finally
        {
            ReportWriter.WriteEndElement();
        }
    }

    /// <summary>
    /// Structure checks run only when the catalog yields a structure object. The visited list
    /// starts with that object and is shared by both ProcessMarkedContent calls.
    /// </summary>
    private void CheckStructure()
    {
        ReportWriter.WriteStartElement(StringDecoder2.GetString(1580230524));
        try
        {
            IObjectDictionary structure = Catalog.AcroForm().__n4fedbbdbe1761bc633f825eb(false);
            if (structure != null)
            {
                List<IChannelState> visited = new List<IChannelState>();
                visited.Add(structure.__nc60cc3f67e48acf5ebd0111e());
                ProcessMarkedContent(Catalog.FontCache(), structure.GetOutlineObject(), StringDecoder2.GetString(1580939876), StringDecoder2.GetString(1581180297), visited);
                ProcessMarkedContent(Catalog.FontCache(), structure.GetPageObject(), StringDecoder2.GetString(1580941219), StringDecoder2.GetString(1581218486), visited);
            }
        }
        finally
        {
            ReportWriter.WriteEndElement();
        }
    }

    /// <summary>
    /// A document that already has an output intent is left alone. Otherwise the stream is rewound
    /// and, when allowed, added under the key GetIntentKey returns. A run that cannot modify the
    /// document is marked unsuccessful, which also skips the infoWriter block in ConvertBody.
    /// </summary>
    private void ApplyOutputIntentProfile(Stream profile)
    {
        if (HasOutputIntent())
        {
            return;
        }
        profile.Seek(0L, SeekOrigin.Begin);
        if (CanModify())
        {
            AddOutputIntentProfile("PdfA_Processor", StringDecoder2.GetString(1581104523), profile, 3, false);
            return;
        }
        Succeeded = false;
    }

    /// <summary>
    /// Copies each collected entry into the report. Line and esgr become strings only when
    /// positive; for example a Line of 0 is passed as null. Entries are written in the order
    /// log.Entries.Values enumerates them.
    /// </summary>
    private void ReportEntries(EntryCache log)
    {
        foreach (RecordDescriptor2 entry in log.Entries.Values)
        {
            WriteReportEntry(entry.Title, entry.Path, entry.Line > 0 ? entry.Line.ToString() : null, entry.esgr > 0 ? entry.esgr.ToString() : null, entry.esgs, entry.IsValid, null);
        }
    }
    #endregion
}
