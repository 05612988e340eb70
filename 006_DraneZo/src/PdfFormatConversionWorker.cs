/*
 * Checks a loaded document against a target PdfFormat, writes each finding into an XML report
 * through WriteReportEntry and, when allowed, repairs or removes what it flags.
 * ShouldRewriteContent drives one run through the file header, trailer identifiers, fonts,
 * catalog, annotations, encryption, page content, objects, color profiles and metadata, and each
 * check wraps its entries in its own element on the emrt writer. Value repairs are gated on
 * CanModify, while deletions of entries or objects are gated on ShouldDeleteErrors. The font
 * checks share state that InitializeFontTracking creates (the handlers in GetPageInfos and the
 * replacementFonts cache), and ProcessAppearanceContent and the font replacement helpers read it.
 * Helpers that collect findings in a Destination hand them to FlushIssues, and OnBeforeFinalize
 * embeds a color profile and then saves through documentSaver.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Operators;
using DraneZo.Text;

internal sealed partial class PdfFormatConversionWorker : ConverterBase3, IGlyphMetrics
{
    /// <summary>
    /// Entry keys that CheckObjectEntries looks for in every object exposing an appearance; each
    /// one found is reported and is removed only when ShouldDeleteErrors holds. The static
    /// constructor fills it with three keys.
    /// </summary>
    private static readonly string[] forbiddenStructureKeys;

    /// <summary>
    /// Accepted intent names for images, graphics states and SetColorRenderingIntent operators. Any
    /// other name is reported, and under CanModify it is replaced with the first entry of this
    /// list, which every replacement site uses.
    /// </summary>
    private static readonly List<string> validRenderingIntents;

    /// <summary>
    /// Keys that CheckXObjects reports and deletes from XObject dictionaries. The first is the same
    /// key CheckImages reports on images, and the second is also the name value CheckXObjects
    /// compares two other entries against.
    /// </summary>
    private static readonly string[] forbiddenXObjectKeys;

    /// <summary>
    /// Supplies the name returned by GetFormatVersionName and saves the document at the end of
    /// OnBeforeFinalize.
    /// </summary>
    private readonly IDocumentSaver2 documentSaver;

    /// <summary>
    /// Used only by CheckMetadata, which calls Export or ExportToFile depending on emrs.
    /// </summary>
    private readonly IPdfExporter pdfExporter;

    /// <summary>
    /// Cache keyed by the object number of the original font state. It holds the replacement state
    /// built by ReplaceEmbeddedFont or GetDescriptorFont, so each font is rebuilt at most once and
    /// later text that uses it is rebound to the same replacement. It stays null until
    /// InitializeFontTracking runs.
    /// </summary>
    private Dictionary<int, ITextRenderingState> replacementFonts;

    /// <summary>
    /// Returns a fixed string from the string table, the same value on every call.
    /// </summary>
    public string GetGlyphName()
    {
        return StringTable5.Lookup(-844115198);
    }

    /// <summary>
    /// Lower bound of the range that IsScaled accepts.
    /// </summary>
    public float GetAdvance()
    {
        return float.MinValue;
    }

    /// <summary>
    /// Upper bound of the range that IsScaled accepts.
    /// </summary>
    public float GetBearing()
    {
        return float.MaxValue;
    }

    public int __n68651ce120670fabf7ee5e39()
    {
        return 32767;
    }

    public int GetDescent()
    {
        return 28;
    }

    public int GetUnitsPerEm()
    {
        return 127;
    }

    /// <summary>
    /// Returns true when length lies between GetAdvance and GetBearing inclusive, which is the
    /// whole float range. For example, 0 and -5.5 give true, while 1e39 gives false because it
    /// exceeds float.MaxValue (about 3.4e38). NaN also gives false because both comparisons fail.
    /// </summary>
    public bool IsScaled(double length)
    {
        if (GetAdvance() <= length)
        {
            return length <= GetBearing();
        }

        return false;
    }

    /// <summary>
    /// Only stores the two collaborators. All font and report state is built later, in
    /// InitializeFontTracking and in the base class.
    /// </summary>
    internal PdfFormatConversionWorker(IDocumentSaver2 saver, IPdfExporter exporter)
    {
        documentSaver = saver;
        pdfExporter = exporter;
    }

    /// <summary>
    /// The base call does the conversion work, and the bool returned comes from
    /// WriteReportAndFinish, which closes the report after the checks.
    /// </summary>
    public override bool Convert(XmlTextWriter writer, PdfFormat format, Document document, bool deleteErrors, ConvertErrorAction errorAction)
    {
        base.Convert(writer, format, document, deleteErrors, errorAction);
        return WriteReportAndFinish();
    }

    /// <summary>
    /// Same pattern as the writer overload: base conversion first, then the report is finished and
    /// its result returned.
    /// </summary>
    public override bool Convert(PdfFormatConversionOptions options)
    {
        base.Convert(options);
        return WriteReportAndFinish();
    }

    /// <summary>
    /// Runs every check in a fixed order and always returns true. Because each check opens and
    /// closes its own report element, this order is also the order of the sections in the report.
    /// </summary>
    protected override bool ShouldRewriteContent()
    {
        CheckFileHeader(DocumentAdapter.__n77f6557ec3e1ba9b62c9444e());
        CheckTrailerIdentifiers();
        // CheckFonts must come before any content processing, because it creates the handlers,
        // textHandler and replacementFonts that ProcessAppearanceContent and the font helpers
        // read.
        CheckFonts();
        CheckCatalog(DocumentAdapter.GetCanvas());
        CheckAnnotations(SourceDocument.Pages);
        dmld(DocumentAdapter.GetCanvas());
        CheckEncryption(DocumentAdapter.GetCanvas());
        ProcessPagesContent(null);
        CheckObjects();
        CheckColorProfiles();
        CheckMetadata();
        return true;
    }

    /// <summary>
    /// After the base processing, walks the text elements of the given content and resolves each
    /// element's font according to its FontKind. The result may be a replacement font, and the
    /// element is then registered with the FontHandler for that font's object number. Findings go
    /// into the issues buffer and not straight into the report.
    /// </summary>
    protected override void ProcessAppearanceContent(Page page, OperatorCollection operators, Resources resources, int pageNumber, Destination issues)
    {
        base.ProcessAppearanceContent(page, operators, resources, pageNumber, issues);
        // Null or empty content yields no text elements, so nothing further is tracked.
        if (operators == null || operators.IsContentEmpty())
        {
            return;
        }

        ContentProcessor3 processor = new ContentProcessor3(page, resources, operators);
        LayoutSlot[] slots = processor.dzkb(string.Empty, false);
        CachedForm form = processor.dzjw();
        try
        {
            // Calls to hbwk and hbwl on a CachedForm are kept paired. The form returned by dzjw is
            // opened here, and the finally block closes whichever form is current when the loop
            // ends or throws.
            form.hbwk();
            LayoutSlot[] array = slots;
            for (int i = 0; i < array.Length; i++)
            {
                foreach (TextElement2 element in array[i].gfod)
                {
                    ITextRenderingState state = element.dlit().dtfk();
                    // When an element belongs to another form, the current one is closed before
                    // the element's form is opened and becomes current, so only one form is open
                    // at a time.
                    if (element.dlgm != form)
                    {
                        form.hbwl();
                        element.dlgm.hbwk();
                        form = element.dlgm;
                    }

                    // Embedded, NotEmbedded and Replaceable fonts go to their helpers, each of
                    // which may return a different state. Any other kind keeps the element's
                    // current state.
                    state = GetFontKind(state) switch
                    {
                        FontKind.Embedded => ReplaceEmbeddedFont(element, state, pageNumber, issues),
                        FontKind.NotEmbedded => HandleUnembeddedFont(element, state, pageNumber, issues),
                        FontKind.Replaceable => EmbedFont(element, state, pageNumber, issues),
                        _ => state,
                    };
                    // The handler is looked up by the number of the state after replacement, so a
                    // replacement font gets its own FontHandler, created on first use with this
                    // page number.
                    if (!GetPageInfos().TryGetValue(state.__n4c2daf9430f5dc9c029f6472(), out var handler))
                    {
                        handler = new FontHandler(state, textHandler, pageNumber);
                        GetPageInfos()[state.__n4c2daf9430f5dc9c029f6472()] = handler;
                    }

                    handler.habo(element, page);
                    handler.haby(pageNumber);
                }
            }
        }
        finally
        {
            // Closes the form that is current at this point, which after switches may differ from
            // the one opened before the loop.
            form.hbwl();
        }
    }

    protected override void OnInitialized(PdfFormatConversionOptions options)
    {
        base.OnInitialized(options);
        // Runs after base initialization, so the base options are already in effect when the
        // output intent is searched for.
        FindOutputIntent();
    }

    protected override string GetOutputSubtype()
    {
        return StringTable5.Lookup(-844467683);
    }

    protected override string GetFormatVersionName(PdfFormat format)
    {
        // The format argument is not used; the name always comes from documentSaver.
        return documentSaver.GetFileName();
    }

    /// <summary>
    /// Embeds the bundled color profile first, so a document that is saved afterwards includes it.
    /// </summary>
    protected override void OnBeforeFinalize()
    {
        base.OnBeforeFinalize();
        // The resource stream is disposed as soon as EmbedColorProfile returns, so the profile
        // data must be consumed inside that call.
        using (Stream stream = ConverterBase3.LoadEmbeddedResource(StringTable5.Lookup(-844112395)))
        {
            EmbedColorProfile(stream);
        }

        // Saving needs both a successful report and modification rights. EmbedColorProfile clears
        // ReportSucceeded in a read-only run with no profile.
        if (ReportSucceeded && CanModify())
        {
            Destination issues = new Destination();
            // Problems found while saving are collected in their own Destination and copied into
            // the report.
            documentSaver.Save(SourceDocument, issues);
            FlushIssues(issues);
        }
    }

    /// <summary>
    /// Reads a single byte from the header stream and reports the file when that byte is not '%'.
    /// Nothing is repaired here.
    /// </summary>
    private void CheckFileHeader(IDualValueSetting header)
    {
        emrt.WriteStartElement(StringTable5.Lookup(-844723721));
        try
        {
            if (System.Convert.ToChar(header.__n20a1aec5a674439d2305fd59().ReadByte(), CultureInfo.InvariantCulture) != '%')
            {
                WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844467667), null, null, StringTable5.Lookup(-844108332), true, null);
            }
        }
        finally
        {
            emrt.WriteEndElement();
        }
    }

    /// <summary>
    /// For each range from the document root, checks that its dictionary has the identifier entry
    /// and that this entry is an array of exactly two non-empty strings. When the document is
    /// encrypted it also checks the entry and each item against the test made by
    /// __na9ba3e4f7fefeb85a82d1be0. Any failure marks the dictionary invalid.
    /// </summary>
    private void CheckTrailerIdentifiers()
    {
        emrt.WriteStartElement(StringTable5.Lookup(-845086642));
        try
        {
            bool isEncrypted = SourceDocument.IsEncrypted;
            foreach (ITextRange2 range in GetDocumentRoot().__ne3c71af4e137e0b219461e98())
            {
                INamedNodeCollection dictionary = range.GetRange();
                bool isValid = true;
                // A missing entry skips the array checks, and the dictionary is only flagged.
                if (dictionary[StringTable5.Lookup(-845035548)] == null)
                {
                    WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844105554), null, null, StringTable5.Lookup(-844108439), true, null);
                    isValid = false;
                }
                else
                {
                    PdfObject identifiers = dictionary[StringTable5.Lookup(-845035548)];
                    if (isEncrypted && identifiers.__na9ba3e4f7fefeb85a82d1be0())
                    {
                        WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844780459), null, null, StringTable5.Lookup(-844467661), true, null);
                        isValid = false;
                    }

                    IItemList3 items = identifiers.__n11a3872c28fcfe6b207b95d2();
                    // A non-array value and an array of any length other than two are reported
                    // alike. For example, an array with one string fails here and its item is
                    // never inspected.
                    if (items == null || items.Count() != 2)
                    {
                        WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844105554), null, null, StringTable5.Lookup(-844467575), true, null);
                        isValid = false;
                    }
                    else
                    {
                        foreach (PdfObject item in items)
                        {
                            if (isEncrypted && item.__na9ba3e4f7fefeb85a82d1be0())
                            {
                                WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844780459), null, null, StringTable5.Lookup(-844467661), true, null);
                                isValid = false;
                            }

                            ITextRange text = item.__n2bc0fb4f47299868cbbc5282();
                            // The loop stops at the first item with no text. For an array of a
                            // valid string followed by an empty one, the first passes and the
                            // second triggers a single report.
                            if (text == null || string.IsNullOrEmpty(text.GetText()))
                            {
                                WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844105554), null, null, StringTable5.Lookup(-844467575), true, null);
                                isValid = false;
                                break;
                            }
                        }
                    }
                }

                // Only dictionaries that failed a check are handed to sdy.evlq, and only when
                // modification is allowed.
                if (!isValid && CanModify())
                {
                    sdy.evlq(dictionary);
                }
            }
        }
        finally
        {
            emrt.WriteEndElement();
        }
    }

    /// <summary>
    /// Converts a four-component color operator to RGB through the given transform. Fill and stroke
    /// CMYK operators become new RGB operators of the same role, and any other operator keeps its
    /// identity and gets the RGB values written into its components. Operators without exactly four
    /// components come back unchanged.
    /// </summary>
    private SetColorOperator ConvertCmykColor(SetColorOperator color, CmykTransform transform)
    {
        ColorOperatorBase colorOperator = (ColorOperatorBase)color.__n2ae68a22d5b42505489e5029();
        if (colorOperator.ccmj().Count != 4)
        {
            return color;
        }

        // Components are read in order 0 to 3 into the CMYK input that transform.Process turns
        // into three RGB values.
        double[] cmyk = new double[4];
        cmyk[0] = colorOperator.ccmj()[0].efuk();
        cmyk[1] = colorOperator.ccmj()[1].efuk();
        cmyk[2] = colorOperator.ccmj()[2].efuk();
        cmyk[3] = colorOperator.ccmj()[3].efuk();
        double[] rgb = new double[3];
        transform.Process(cmyk, rgb);
        // The specific CMYK types are tested before the generic in-place path, so fill and stroke
        // keep their role in the new operator.
        if (color is SetCMYKColor)
        {
            return new SetRGBColor(rgb[0], rgb[1], rgb[2]);
        }

        if (color is SetCMYKColorStroke)
        {
            return new SetRGBColorStroke(rgb[0], rgb[1], rgb[2]);
        }

        ((BasicSetColorOperator)(object)color).__nec276bd8e9fec5562e5987cc(rgb);
        // Any other operator reaching here has had its components overwritten by the call above
        // and is returned as the same instance.
        return color;
    }

    /// <summary>
    /// Checks the catalog's resource set, then the catalog's own entries, both under one report
    /// element.
    /// </summary>
    private void CheckCatalog(CatalogObject catalog)
    {
        emrt.WriteStartElement(StringTable5.Lookup(-845047672));
        try
        {
            CheckResourceSet(catalog.__ncfa661aa67d8ec1a9edc04a4());
            CheckCatalogEntries(catalog.__n0d74d32d169d6acf094d2d30());
        }
        finally
        {
            emrt.WriteEndElement();
        }
    }

    /// <summary>
    /// A null resource set is skipped. Otherwise the main dictionary is checked, and then each
    /// dictionary in the array under the looked-up key, but only when cfir() holds and that key
    /// exists.
    /// </summary>
    private void CheckResourceSet(ResourceSet resourceSet)
    {
        if (resourceSet == null)
        {
            return;
        }

        if (resourceSet.cfiw() != null)
        {
            CheckResourceEntries(resourceSet.cfiw());
        }

        if (!resourceSet.cfir() || !resourceSet.cfiu().Contains(StringTable5.Lookup(-844106665)))
        {
            return;
        }

        foreach (PdfObject item in resourceSet.cfiu()[StringTable5.Lookup(-844106665)].__n11a3872c28fcfe6b207b95d2())
        {
            CheckResourceEntries(item.__n60ce7a6f460d0f6727ed136b());
        }
    }

    /// <summary>
    /// Each entry of the array under the looked-up key is treated as a dictionary whose forbidden
    /// names are checked. A dictionary without that key is left untouched.
    /// </summary>
    private void CheckResourceEntries(INamedNodeCollection dictionary)
    {
        if (!dictionary.Contains(StringTable5.Lookup(-844187925)))
        {
            return;
        }

        foreach (PdfObject item in dictionary[StringTable5.Lookup(-844187925)].__n11a3872c28fcfe6b207b95d2())
        {
            RemoveForbiddenEntries(item.__n60ce7a6f460d0f6727ed136b());
        }
    }

    /// <summary>
    /// Removes two specific names from the array in the looked-up entry. Every match is reported,
    /// and removal needs ShouldDeleteErrors.
    /// </summary>
    private void RemoveForbiddenEntries(INamedNodeCollection dictionary)
    {
        if (!dictionary.Contains(StringTable5.Lookup(-845029979)))
        {
            return;
        }

        IItemList3 names = dictionary[StringTable5.Lookup(-845029979)].__n11a3872c28fcfe6b207b95d2();
        // The walk runs backwards so RemoveAt does not shift entries still to be visited. With
        // three names, removing index 2 leaves indices 0 and 1 where they were.
        for (int index = names.Count() - 1; index >= 0; index--)
        {
            INamedValue name = names[index].__n487f7410cdcd3a7db89440b4();
            if (name.GetName() == StringTable5.Lookup(-844467525) || name.GetName() == StringTable5.Lookup(-844467383))
            {
                // The object number comes from the array's own reference when it has one,
                // otherwise it is null.
                WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844467362), name.__n0381571341fd1b84c8c08ce7() != null ? name.__n0381571341fd1b84c8c08ce7().__n4c2daf9430f5dc9c029f6472().ToString() : null, null, string.Format(StringTable5.Lookup(-844467357), (object)name.GetName()), emrs || ShouldDeleteErrors(), null);
                if (ShouldDeleteErrors())
                {
                    names.RemoveAt(index);
                }
            }
        }
    }

    /// <summary>
    /// A null dictionary is ignored. One key is reported and deleted under ShouldDeleteErrors, and
    /// the value under a second key is repaired by FixFlagsDictionary.
    /// </summary>
    private void CheckCatalogEntries(INamedNodeCollection dictionary)
    {
        if (dictionary == null)
        {
            return;
        }

        if (dictionary.Contains(StringTable5.Lookup(-844361571)))
        {
            string category = StringTable5.Lookup(-844762103);
            string rule = StringTable5.Lookup(-844467412);
            string objectNumber = dictionary.__n0381571341fd1b84c8c08ce7() != null ? dictionary.__n0381571341fd1b84c8c08ce7().__n4c2daf9430f5dc9c029f6472().ToString() : null;
            WriteReportEntry(category, rule, objectNumber, null, StringTable5.Lookup(-844467407), emrs || ShouldDeleteErrors(), null);
            if (ShouldDeleteErrors())
            {
                dictionary.Remove(StringTable5.Lookup(-844361571));
            }
        }

        if (dictionary.Contains(StringTable5.Lookup(-844316489)))
        {
            FixFlagsDictionary(dictionary[StringTable5.Lookup(-844316489)]);
        }
    }

    /// <summary>
    /// Visits every object listed by the catalog. Each object is validated, sorted into groups by
    /// its type entries and checked for forbidden entries, and afterwards each group gets its own
    /// check. The group checks run after the report element is closed, so their entries fall
    /// outside it, and CheckImages and CheckXObjects open their own elements.
    /// </summary>
    private void CheckObjects()
    {
        Dictionary<string, List<IFlowNode>> groups = new Dictionary<string, List<IFlowNode>>();
        emrt.WriteStartElement(StringTable5.Lookup(-844467205));
        List<IFlowNode> group;
        try
        {
            ValueValidator validator = new ValueValidator(this);
            foreach (Annotation3 item in GetCatalog().__n17a7c16d3e199858046a4310())
            {
                IFlowNode node;
                try
                {
                    // An object that throws while loading is removed from the catalog and skipped,
                    // without a report entry.
                    node = GetCatalog().__na12032b32c74bcc2f147554e(item);
                }
                catch
                {
                    GetCatalog().__nbb0984296ffc6276535f614c(item);
                    continue;
                }

                // A null result is skipped without removal, unlike a load failure.
                if (node != null)
                {
                    validator.Visit(node);
                    ClassifyObject(groups, node);
                    CheckObjectEntries(node);
                }
            }
        }
        finally
        {
            emrt.WriteEndElement();
        }

        // Group checks run in a fixed order. An object in two groups, such as a type group and the
        // resource group, is checked by both.
        if (groups.TryGetValue(StringTable5.Lookup(-845004206), out group))
        {
            CheckImages(group);
        }

        if (groups.TryGetValue(StringTable5.Lookup(-844233589), out group))
        {
            CheckXObjects(group);
        }

        if (groups.TryGetValue(StringTable5.Lookup(-844181783), out group))
        {
            RemoveForbiddenObjects(group);
        }

        if (groups.TryGetValue(StringTable5.Lookup(-844467315), out group))
        {
            RemoveForbiddenKeys(group);
        }

        if (groups.TryGetValue(StringTable5.Lookup(-844189691), out group))
        {
            CheckSubtypes(group);
        }

        if (groups.TryGetValue(StringTable5.Lookup(-844467300), out group))
        {
            CheckAnnotationReferences(group);
        }

        if (groups.TryGetValue(StringTable5.Lookup(-845047438), out group))
        {
            CheckGraphicsStates(group);
        }
    }

    /// <summary>
    /// Adds the object to at most one group chosen by its type entry, and separately to the
    /// resource group when its dictionary holds that key. Objects without a dictionary are ignored,
    /// and a missing type entry becomes an empty string that matches no group.
    /// </summary>
    private void ClassifyObject(Dictionary<string, List<IFlowNode>> groups, IFlowNode node)
    {
        INamedNodeCollection dictionary = node.__n60ce7a6f460d0f6727ed136b();
        if (dictionary == null)
        {
            return;
        }

        string type = (dictionary.Contains(StringTable5.Lookup(-844737472)) ? dictionary[StringTable5.Lookup(-844737472)].__n487f7410cdcd3a7db89440b4().GetName() : string.Empty);
        // Four different type names share one group, which RemoveForbiddenKeys later processes.
        if (type == StringTable5.Lookup(-844180406) || type == StringTable5.Lookup(-844362565) || type == StringTable5.Lookup(-844467285) || type == StringTable5.Lookup(-844465083))
        {
            if (groups.TryGetValue(StringTable5.Lookup(-844467315), out var value))
            {
                value.Add(node);
            }
            else
            {
                groups[StringTable5.Lookup(-844467315)] = new List<IFlowNode> { node };
            }
        }
        else if (type == StringTable5.Lookup(-845082739))
        {
            // For this type the subtype decides the group, images or forms. Other subtypes are not
            // grouped here.
            string subtype = (dictionary.Contains(StringTable5.Lookup(-845039016)) ? dictionary[StringTable5.Lookup(-845039016)].__n487f7410cdcd3a7db89440b4().GetName() : string.Empty);
            if (subtype == StringTable5.Lookup(-845004206))
            {
                if (groups.TryGetValue(StringTable5.Lookup(-845004206), out var value2))
                {
                    value2.Add(node);
                }
                else
                {
                    groups[StringTable5.Lookup(-845004206)] = new List<IFlowNode> { node };
                }
            }
            else if (subtype == StringTable5.Lookup(-844233589))
            {
                if (groups.TryGetValue(StringTable5.Lookup(-844233589), out var value3))
                {
                    value3.Add(node);
                }
                else
                {
                    groups[StringTable5.Lookup(-844233589)] = new List<IFlowNode> { node };
                }
            }
        }
        else if (type == StringTable5.Lookup(-844181783))
        {
            if (groups.TryGetValue(StringTable5.Lookup(-844181783), out var value4))
            {
                value4.Add(node);
            }
            else
            {
                groups[StringTable5.Lookup(-844181783)] = new List<IFlowNode> { node };
            }
        }
        else if (type == StringTable5.Lookup(-844189691))
        {
            if (groups.TryGetValue(StringTable5.Lookup(-844189691), out var value5))
            {
                value5.Add(node);
            }
            else
            {
                groups[StringTable5.Lookup(-844189691)] = new List<IFlowNode> { node };
            }
        }
        else if (type == StringTable5.Lookup(-844187815))
        {
            // This type is stored under a group key different from its type name;
            // CheckAnnotationReferences handles that group.
            if (groups.TryGetValue(StringTable5.Lookup(-844467300), out var value6))
            {
                value6.Add(node);
            }
            else
            {
                groups[StringTable5.Lookup(-844467300)] = new List<IFlowNode> { node };
            }
        }

        // This test runs whatever the type branch decided. The group key is the same string as the
        // dictionary key, and CheckGraphicsStates reads that entry.
        if (dictionary.Contains(StringTable5.Lookup(-845047438)))
        {
            if (groups.TryGetValue(StringTable5.Lookup(-845047438), out var value7))
            {
                value7.Add(node);
                return;
            }

            groups[StringTable5.Lookup(-845047438)] = new List<IFlowNode> { node };
        }
    }

    /// <summary>
    /// Applies only to objects that expose an appearance. It reports a mismatch between the stated
    /// length entry and the length the appearance gives, report-only, and then the forbidden
    /// structure keys.
    /// </summary>
    private void CheckObjectEntries(IFlowNode node)
    {
        Appearance appearance = node.__n2ac0737d8fb08834d040709b();
        if (appearance == null)
        {
            return;
        }

        INamedNodeCollection dictionary = (INamedNodeCollection)appearance;
        PdfObject length = dictionary[StringTable5.Lookup(-844915297)];
        // A missing length entry is not reported; only a present value that differs is.
        if (length != null && length.__n7cd3014c58b48086f2484ecf().__ndc69535cca9f99230f5b39f7() != appearance.__nb86fcbca087e7fd5a0207988().__n11582f5092881c5d9987a6bb())
        {
            WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844465059), null, null, StringTable5.Lookup(-844108150), true, null);
        }

        string[] array = forbiddenStructureKeys;
        for (int i = 0; i < array.Length; i++)
        {
            string key = array[i];
            if (dictionary.Contains(key))
            {
                WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844465059), node.GetDepth().ToString(), null, string.Format(StringTable5.Lookup(-844107936), (object)key), emrs || ShouldDeleteErrors(), null);
                if (ShouldDeleteErrors())
                {
                    dictionary.Remove(key);
                }
            }
        }
    }

    /// <summary>
    /// For each image, checks the alternates array, one forbidden key, a toggle flag and the
    /// rendering intent, reporting each problem with the object's GetDepth value.
    /// </summary>
    private void CheckImages(List<IFlowNode> nodes)
    {
        emrt.WriteStartElement(StringTable5.Lookup(-844465053));
        try
        {
            foreach (IFlowNode node in nodes)
            {
                INamedNodeCollection dictionary = node.__n60ce7a6f460d0f6727ed136b();
                if (dictionary.Contains(StringTable5.Lookup(-844164336)))
                {
                    IItemList3 alternates = dictionary[StringTable5.Lookup(-844164336)].__n11a3872c28fcfe6b207b95d2();
                    // The image dictionary itself is checked along with every alternate, so a
                    // missing key in the base image is reported too.
                    List<PdfObject> entries = new List<PdfObject> { (PdfObject)dictionary };
                    entries.AddRange((IEnumerable<PdfObject>)alternates);
                    foreach (PdfObject entry in entries)
                    {
                        if (!entry.__n60ce7a6f460d0f6727ed136b().Contains(StringTable5.Lookup(-844180741)))
                        {
                            // Report-only, since the flag argument is false and nothing is
                            // changed.
                            WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844465034), entry.__nbad25f458777881a9093bb20().GetDepth().ToString(), null, StringTable5.Lookup(-844465028), false, null);
                        }
                    }
                }

                if (dictionary.Contains(StringTable5.Lookup(-844164286)))
                {
                    WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844465034), node.GetDepth().ToString(), null, string.Format(StringTable5.Lookup(-844109555), (object)StringTable5.Lookup(-844164286)), emrs || ShouldDeleteErrors(), null);
                    if (ShouldDeleteErrors())
                    {
                        dictionary.Remove(StringTable5.Lookup(-844164286));
                    }
                }

                if (dictionary.Contains(StringTable5.Lookup(-845025997)))
                {
                    IToggleable2 toggle = dictionary[StringTable5.Lookup(-845025997)].__nc8633dfa686e11c4e7147a13();
                    // An enabled flag is reported and switched off when modification is allowed; a
                    // disabled one passes.
                    if (toggle.IsEnabled())
                    {
                        WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844465034), node.GetDepth().ToString(), null, StringTable5.Lookup(-844108015), true, null);
                        if (CanModify())
                        {
                            toggle.SetEnabled(false);
                        }
                    }
                }

                if (dictionary.Contains(StringTable5.Lookup(-844164339)))
                {
                    INamedValue intent = dictionary[StringTable5.Lookup(-844164339)].__n487f7410cdcd3a7db89440b4();
                    // An unlisted intent is replaced with the first accepted name, as in
                    // CheckGraphicsStates and ConvertOperators.
                    if (!validRenderingIntents.Contains(intent.GetName()))
                    {
                        WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844465034), node.GetDepth().ToString(), null, string.Format(StringTable5.Lookup(-844107835), (object)intent.GetName()), true, null);
                        if (CanModify())
                        {
                            dictionary.Set(StringTable5.Lookup(-844164339), PdfObjectFactory.fpxp(StringTable5.Lookup(-845031096)));
                        }
                    }
                }
            }
        }
        finally
        {
            emrt.WriteEndElement();
        }
    }

    /// <summary>
    /// For each form XObject, reports and deletes the forbidden keys, deletes one further entry
    /// when its value is the same name as the second forbidden key, and reports two more conditions
    /// without changing anything.
    /// </summary>
    private void CheckXObjects(List<IFlowNode> nodes)
    {
        emrt.WriteStartElement(StringTable5.Lookup(-844109444));
        try
        {
            foreach (IFlowNode node in nodes)
            {
                INamedNodeCollection dictionary = node.__n60ce7a6f460d0f6727ed136b();
                string[] array = forbiddenXObjectKeys;
                foreach (string key in array)
                {
                    if (dictionary.Contains(key))
                    {
                        WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844363944), node.ToString(), null, string.Format(StringTable5.Lookup(-844109519), (object)key), emrs || ShouldDeleteErrors(), null);
                        if (ShouldDeleteErrors())
                        {
                            dictionary.Remove(key);
                        }
                    }
                }

                // This entry is removed only when its value is that name; other values pass
                // silently.
                if (dictionary.Contains(StringTable5.Lookup(-844118069)) && dictionary[StringTable5.Lookup(-844118069)].__n487f7410cdcd3a7db89440b4().GetName() == StringTable5.Lookup(-844182170))
                {
                    WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844363944), node.ToString(), null, string.Format(StringTable5.Lookup(-844109519), (object)StringTable5.Lookup(-844118069)), emrs || ShouldDeleteErrors(), null);
                    if (ShouldDeleteErrors())
                    {
                        dictionary.Remove(StringTable5.Lookup(-844118069));
                    }
                }

                if (dictionary.Contains(StringTable5.Lookup(-844164420)))
                {
                    WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844365751), node.ToString(), null, StringTable5.Lookup(-844109343), false, null);
                }

                // The subtype test against the same name is report-only.
                if (dictionary.Contains(StringTable5.Lookup(-845039016)) && dictionary[StringTable5.Lookup(-845039016)].__n487f7410cdcd3a7db89440b4().GetName() == StringTable5.Lookup(-844182170))
                {
                    WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844464913), node.ToString(), null, StringTable5.Lookup(-844464907), false, null);
                }
            }
        }
        finally
        {
            emrt.WriteEndElement();
        }
    }

    /// <summary>
    /// Deletes whole objects whose type entry is one of two names, using the catalog removal call
    /// that CheckObjects applies to objects that fail to load.
    /// </summary>
    private void RemoveForbiddenObjects(List<IFlowNode> nodes)
    {
        foreach (IFlowNode node in nodes)
        {
            INamedNodeCollection dictionary = node.__n60ce7a6f460d0f6727ed136b();
            if (dictionary == null)
            {
                continue;
            }

            INamedValue type = dictionary[StringTable5.Lookup(-844883875)].__n487f7410cdcd3a7db89440b4();
            if (type.GetName() == StringTable5.Lookup(-844186094) || type.GetName() == StringTable5.Lookup(-844464996))
            {
                WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844464981), node.GetDepth().ToString(), null, string.Format(StringTable5.Lookup(-844109295), (object)type.GetName()), emrs || ShouldDeleteErrors(), null);
                if (ShouldDeleteErrors())
                {
                    GetCatalog().__nbb0984296ffc6276535f614c(node);
                }
            }
        }
    }

    /// <summary>
    /// Reports and deletes one key from each grouped object. CheckRendition applies the same rule,
    /// with the same rule id and message, to rendition and media dictionaries.
    /// </summary>
    private void RemoveForbiddenKeys(List<IFlowNode> nodes)
    {
        foreach (IFlowNode node in nodes)
        {
            INamedNodeCollection dictionary = node.__n60ce7a6f460d0f6727ed136b();
            if (dictionary != null && dictionary.Contains(StringTable5.Lookup(-844464976)))
            {
                WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844464825), node.GetDepth().ToString(), null, StringTable5.Lookup(-844464820), emrs || ShouldDeleteErrors(), null);
                if (ShouldDeleteErrors())
                {
                    dictionary.Remove(StringTable5.Lookup(-844464976));
                }
            }
        }
    }

    /// <summary>
    /// Any subtype other than the expected one is reported only. A resources entry in such an
    /// object is reported and deleted under ShouldDeleteErrors.
    /// </summary>
    private void CheckSubtypes(List<IFlowNode> nodes)
    {
        foreach (IFlowNode node in nodes)
        {
            INamedNodeCollection dictionary = node.__n60ce7a6f460d0f6727ed136b();
            if (dictionary == null)
            {
                continue;
            }

            string objectNumber = node.GetDepth().ToString();
            string subtype = dictionary[StringTable5.Lookup(-845039016)].__n487f7410cdcd3a7db89440b4().GetName();
            if (subtype != StringTable5.Lookup(-844181555))
            {
                WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844464894), objectNumber, null, string.Format(StringTable5.Lookup(-844464873), (object)subtype), false, null);
            }

            if (dictionary.Contains(StringTable5.Lookup(-845047438)))
            {
                WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844464698), objectNumber, null, StringTable5.Lookup(-844464695), emrs || ShouldDeleteErrors(), null);
                if (ShouldDeleteErrors())
                {
                    dictionary.Remove(StringTable5.Lookup(-845047438));
                }
            }
        }
    }

    /// <summary>
    /// One key is reported without change. Every dictionary in the array under a second key is
    /// repaired with FixFlagsDictionary.
    /// </summary>
    private void CheckAnnotationReferences(List<IFlowNode> nodes)
    {
        foreach (IFlowNode node in nodes)
        {
            INamedNodeCollection dictionary = node.__n60ce7a6f460d0f6727ed136b();
            if (dictionary == null)
            {
                continue;
            }

            string objectNumber = node.GetDepth().ToString();
            if (dictionary.Contains(StringTable5.Lookup(-844125634)))
            {
                WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844464747), objectNumber, null, StringTable5.Lookup(-844464742), false, null);
            }

            if (dictionary.Contains(StringTable5.Lookup(-844464520)))
            {
                foreach (PdfObject item in dictionary[StringTable5.Lookup(-844464520)].__n11a3872c28fcfe6b207b95d2())
                {
                    FixFlagsDictionary(item);
                }
            }
        }
    }

    /// <summary>
    /// Makes a dictionary carry the expected type name and, when it has a nested flags dictionary,
    /// an integer value of exactly 1 in it. Each repair is reported and applied only under
    /// CanModify. Values that are not dictionaries are ignored.
    /// </summary>
    private void FixFlagsDictionary(PdfObject value)
    {
        INamedNodeCollection dictionary = value.__n60ce7a6f460d0f6727ed136b();
        if (dictionary == null)
        {
            return;
        }

        string objectNumber = dictionary.__n0381571341fd1b84c8c08ce7() != null ? dictionary.__n0381571341fd1b84c8c08ce7().__n4c2daf9430f5dc9c029f6472().ToString() : null;
        // A missing type entry and a wrong name are handled alike; the entry is set to the
        // expected name.
        if (!dictionary.Contains(StringTable5.Lookup(-844316463)) || dictionary[StringTable5.Lookup(-844316463)].__n487f7410cdcd3a7db89440b4().GetName() != StringTable5.Lookup(-844316489))
        {
            WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844464617), objectNumber, null, StringTable5.Lookup(-844464612), true, null);
            if (CanModify())
            {
                dictionary.Set(StringTable5.Lookup(-844316463), PdfObjectFactory.fpxp(StringTable5.Lookup(-844316489)));
            }
        }

        if (dictionary.Contains(StringTable5.Lookup(-844355923)))
        {
            INamedNodeCollection flags = dictionary[StringTable5.Lookup(-844355923)].__n60ce7a6f460d0f6727ed136b();
            // A missing entry or any integer other than 1, such as 0 or 2, is reported and set to
            // 1.
            if (!flags.Contains(StringTable5.Lookup(-844735391)) || flags[StringTable5.Lookup(-844735391)].__n7cd3014c58b48086f2484ecf().__n707023625ae1641da180be23() != 1)
            {
                WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844464617), objectNumber, null, StringTable5.Lookup(-844464507), true, null);
                if (CanModify())
                {
                    flags.Set(StringTable5.Lookup(-844735391), PdfObjectFactory.fpxx(1));
                }
            }
        }
    }

    /// <summary>
    /// Scans the graphics state dictionaries in each object's resources. One key is reported and
    /// deleted, a second must hold one specific name, and a third must be an accepted rendering
    /// intent.
    /// </summary>
    private void CheckGraphicsStates(List<IFlowNode> nodes)
    {
        foreach (IFlowNode node in nodes)
        {
            INamedNodeCollection dictionary = node.__n60ce7a6f460d0f6727ed136b();
            if (dictionary == null || !dictionary.Contains(StringTable5.Lookup(-845047438)))
            {
                continue;
            }

            INamedNodeCollection resources = dictionary[StringTable5.Lookup(-845047438)].__n60ce7a6f460d0f6727ed136b();
            if (resources == null || !resources.Contains(StringTable5.Lookup(-845082634)))
            {
                continue;
            }

            INamedNodeCollection states = resources[StringTable5.Lookup(-845082634)].__n60ce7a6f460d0f6727ed136b();
            foreach (string stateName in states.Keys())
            {
                PdfObject state = states[stateName];
                IFlowNode reference = state.__nbad25f458777881a9093bb20();
                string objectNumber = (reference != null) ? reference.GetDepth().ToString() : null;
                INamedNodeCollection stateDictionary = state.__n60ce7a6f460d0f6727ed136b();
                // The keys are copied first because Remove and Set change the dictionary while it
                // is being walked.
                foreach (string key in new List<string>(stateDictionary.Keys()))
                {
                    if (key == StringTable5.Lookup(-845016649))
                    {
                        WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844365676), objectNumber, null, string.Format(StringTable5.Lookup(-844109418), (object)stateName), emrs || ShouldDeleteErrors(), null);
                        if (ShouldDeleteErrors())
                        {
                            stateDictionary.Remove(key);
                        }
                    }
                    else if (key == StringTable5.Lookup(-844163835))
                    {
                        INamedValue value = stateDictionary[StringTable5.Lookup(-844163835)].__n487f7410cdcd3a7db89440b4();
                        // The entry passes only when it is present and its text equals the
                        // expected name; a null value falls through and is rewritten.
                        if (value != null && !(value.GetText() != StringTable5.Lookup(-844734412)))
                        {
                            continue;
                        }

                        WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844365676), objectNumber, null, StringTable5.Lookup(-844109225), true, null);
                        if (CanModify())
                        {
                            stateDictionary.Set(StringTable5.Lookup(-844163835), PdfObjectFactory.fpxp(StringTable5.Lookup(-844734412)));
                        }
                    }
                    else if (key == StringTable5.Lookup(-844163753))
                    {
                        INamedValue intent = stateDictionary[StringTable5.Lookup(-844163753)].__n487f7410cdcd3a7db89440b4();
                        if (!validRenderingIntents.Contains(intent.GetName()))
                        {
                            WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844365676), objectNumber, null, string.Format(StringTable5.Lookup(-844107835), (object)intent.GetName()), true, null);
                            if (CanModify())
                            {
                                stateDictionary.Set(StringTable5.Lookup(-844163753), PdfObjectFactory.fpxp(StringTable5.Lookup(-845031096)));
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds the font tracking state, walks every page so each font gets a handler with its pages,
    /// and then checks each handler once. Findings collect in one Destination and are written when
    /// the walk is done.
    /// </summary>
    private void CheckFonts()
    {
        emrt.WriteStartElement(StringTable5.Lookup(-844997559));
        try
        {
            Destination issues = new Destination();
            InitializeFontTracking(issues);
            ProcessPages(issues);
            // Handlers are checked only after all pages are processed, so every handler already
            // has its full page list.
            foreach (int key in GetPageInfos().Keys)
            {
                CheckFontHandler(GetPageInfos()[key], issues);
            }

            // ApplyFontOptions runs only when modification is allowed.
            if (CanModify())
            {
                ApplyFontOptions();
            }

            RemoveAnnotationsForPages(issues, GetPagesWithFonts());
            FlushIssues(issues);
        }
        finally
        {
            emrt.WriteEndElement();
        }
    }

    /// <summary>
    /// Replaces all font tracking state on each call, so handlers and cached replacements from an
    /// earlier run are dropped. textHandler depends on contextProvider, so the creation order here
    /// matters.
    /// </summary>
    private void InitializeFontTracking(Destination issues)
    {
        emse = new Dictionary<int, FontHandler>();
        contextProvider = new ConverterBase3.FontSourceProvider(this);
        textHandler = new ConverterBase3.FontResourceBinder(this, contextProvider);
        textHandler.SetReportSink(issues);
        emsh = GlyphLayout.cngv(GetCatalog());
        emsk = new Dictionary<string, ConverterBase3.FontRecord>();
        emsi = new PropertyFlags();
        structureTracker = new FontIndexBuilder(contextProvider, GetPageInfos());
        replacementFonts = new Dictionary<int, ITextRenderingState>();
    }

    /// <summary>
    /// Pages are addressed from 1 to Count, and each page's memory is freed right after its fonts
    /// and annotations are processed.
    /// </summary>
    private void ProcessPages(Destination issues)
    {
        for (int pageNumber = 1; pageNumber <= SourceDocument.Pages.Count; pageNumber++)
        {
            Page page = SourceDocument.Pages.hihi(pageNumber);
            ProcessPage(page, pageNumber, issues);
            ProcessAnnotationAppearances(page, pageNumber, issues);
            page.FreeMemory();
        }

        SourceDocument.FreeMemory();
    }

    /// <summary>
    /// Pages without resources are skipped, fonts in annotation appearances included.
    /// </summary>
    private void ProcessPage(Page page, int pageNumber, Destination issues)
    {
        if (page != null && page.Resources != null)
        {
            RegisterFonts(page.Resources.Fonts, pageNumber);
            ProcessAppearanceContent(page, page.Contents, page.Resources, pageNumber, issues);
            ProcessAnnotationAppearances(page, pageNumber, issues);
        }
    }

    /// <summary>
    /// Registers a handler for each font whose kind is the FontKind value 0, keyed by object
    /// number. Other kinds are handled through ProcessAppearanceContent.
    /// </summary>
    private void RegisterFonts(FontCollection fonts, int pageNumber)
    {
        if (fonts == null)
        {
            return;
        }

        foreach (DraneZo.Text.Font item in fonts)
        {
            ITextRenderingState state = item.GetActiveProgram();
            if (GetFontKind(state) != 0)
            {
                continue;
            }

            // The first page seen creates the handler; later pages are added to it with haby.
            if (!GetPageInfos().ContainsKey(state.__n4c2daf9430f5dc9c029f6472()))
            {
                GetPageInfos()[state.__n4c2daf9430f5dc9c029f6472()] = new FontHandler(state, textHandler, pageNumber);
            }
            else
            {
                GetPageInfos()[state.__n4c2daf9430f5dc9c029f6472()].haby(pageNumber);
            }
        }
    }

    /// <summary>
    /// Rebinds an element that uses an embedded font to a replacement font and returns the
    /// element's new state. Fonts that are not embedded, and elements whose dtfa() is 3, keep their
    /// state. The finding is recorded before the modification check, so read-only runs report it
    /// too.
    /// </summary>
    private ITextRenderingState ReplaceEmbeddedFont(TextElement2 element, ITextRenderingState state, int pageNumber, Destination issues)
    {
        if (!state.IsEmbedded() || element.dlit().dtfa() == 3)
        {
            return state;
        }

        issues.__n1a331d261e5498f4ca6e59ab(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844464312), state.__n4c2daf9430f5dc9c029f6472(), pageNumber, string.Format(StringTable5.Lookup(-844108583), (object)DocumentLocator.GetDefault().__ncb3b3340363bfae39a7d0179(state)), true);
        if (!CanModify())
        {
            return state;
        }

        double version = SourceDocument.coreDocument.__nfa90e0df9e4a51bf3e815732();
        // Below version 1.3 a TrueType descriptor font is tried first. When one is found, the
        // element is rebound to it and the general path is skipped.
        if (version < 1.3)
        {
            ITextRenderingState descriptorFont = GetDescriptorFont(state);
            if (descriptorFont != null)
            {
                string resourceName = element.dlgn.__ne826f0a23349112861681d7d(descriptorFont).__n66c50a9713a01a8922d97bdf();
                element.dljo(descriptorFont, resourceName, false);
                return element.dlit().dtfk();
            }
        }

        // A font already replaced is reused for this element, so each original font is built at
        // most once.
        if (replacementFonts.TryGetValue(state.__n4c2daf9430f5dc9c029f6472(), out var replacement))
        {
            string resourceName2 = element.dlgn.__ne826f0a23349112861681d7d(replacement).__n66c50a9713a01a8922d97bdf();
            element.dljo(replacement, resourceName2, false);
            return element.dlit().dtfk();
        }

        // The substitution descriptor is built from the lookup for this font and applied through
        // dlje. Only a non-null result is cached, and the method returns it whether or not it is
        // null.
        FontFile3 fontFile = FontLookup2.fgdz(state).GetSubstitutionDescriptor();
        IFontDescriptor descriptor = PdfObjectFactory.fqaa(state.__n1374713867e8e3372998cc0d(), fontFile);
        element.dlje(descriptor, true, true, element.dliq().btio(), FontFlags.Default, state, (DraneZo.Text.Font)null);
        replacement = element.dlit().dtfk();
        if (replacement != null)
        {
            replacementFonts.Add(state.__n4c2daf9430f5dc9c029f6472(), replacement);
        }

        return replacement;
    }

    /// <summary>
    /// Returns a cached replacement, or builds a FontDescriptorObject when the substitution
    /// descriptor is a FontFile2. Any other descriptor gives null and nothing is cached. This
    /// shares replacementFonts with ReplaceEmbeddedFont, so either path can reuse what the other
    /// stored.
    /// </summary>
    private ITextRenderingState GetDescriptorFont(ITextRenderingState state)
    {
        if (!replacementFonts.TryGetValue(state.__n4c2daf9430f5dc9c029f6472(), out var value))
        {
            FontFile3 fontFile = FontLookup2.fgdz(state).GetSubstitutionDescriptor();
            if (!(PdfObjectFactory.fqaa(state.__n1374713867e8e3372998cc0d(), fontFile) is FontFile2 trueTypeFile))
            {
                return null;
            }

            value = new FontDescriptorObject((INodeContainer)state, trueTypeFile);
            replacementFonts.Add(state.__n4c2daf9430f5dc9c029f6472(), value);
        }

        return value;
    }

    /// <summary>
    /// Handles fonts of the NotEmbedded kind. IsItalic states and elements whose dtfa() is 3 pass
    /// unchanged. If __n7e91e6aceff37cd57b7bb75f is false the font goes to SubstituteFont;
    /// otherwise the finding is recorded, a font that cannot be embedded gets a second entry, and
    /// an unembedded font is resolved through ResolveFontReference when modification is allowed.
    /// </summary>
    private ITextRenderingState HandleUnembeddedFont(TextElement2 element, ITextRenderingState state, int pageNumber, Destination issues)
    {
        ITextRenderingState result = state;
        if (!result.IsItalic() && element.dlit().dtfa() != 3)
        {
            if (!state.__n7e91e6aceff37cd57b7bb75f())
            {
                return SubstituteFont(state, element, state.__n4c2daf9430f5dc9c029f6472(), pageNumber, issues);
            }

            // The flag argument is true only when the state already reports itself embedded.
            issues.__n1a331d261e5498f4ca6e59ab(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844464312), state.__n4c2daf9430f5dc9c029f6472(), pageNumber, string.Format(StringTable5.Lookup(-844108583), (object)DocumentLocator.GetDefault().__ncb3b3340363bfae39a7d0179(state)), !state.IsEmbedded());
            if (!IsFontEmbeddable(state))
            {
                issues.__n1a331d261e5498f4ca6e59ab(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844464312), state.__n4c2daf9430f5dc9c029f6472(), pageNumber, string.Format(StringTable5.Lookup(-844108552), (object)DocumentLocator.GetDefault().__ncb3b3340363bfae39a7d0179(state)), false);
                return state;
            }

            if (CanModify() && !state.IsEmbedded())
            {
                return ResolveFontReference(state, GetPageInfos());
            }
        }

        return result;
    }

    /// <summary>
    /// Looks up a substitute by font name. When none exists, the name is passed to
    /// ConversionOptions.himy and the finding is recorded with a false flag, keeping the original
    /// state.
    /// </summary>
    private ITextRenderingState SubstituteFont(ITextRenderingState state, TextElement2 element, int objectNumber, int pageNumber, Destination issues)
    {
        FontSubstitution substitution = FontLookup2.fgef(state.GetFontName(), true, true);
        if (substitution != null)
        {
            return ApplyFontSubstitution(substitution, state, element, objectNumber, pageNumber, issues);
        }

        ConversionOptions.himy(state.GetFontName());
        issues.__n1a331d261e5498f4ca6e59ab(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844464312), objectNumber, pageNumber, string.Format(StringTable5.Lookup(-844108583), (object)DocumentLocator.GetDefault().__ncb3b3340363bfae39a7d0179(state)), false);
        return state;
    }

    /// <summary>
    /// Records the finding, then returns the original state unchanged when emrs is set. Otherwise
    /// it builds a descriptor from the substitute and rebinds the element only if that descriptor
    /// passes IsFontEmbeddableShq. A failing descriptor is reported and its font name passed to
    /// himy.
    /// </summary>
    private ITextRenderingState ApplyFontSubstitution(FontSubstitution substitution, ITextRenderingState state, TextElement2 element, int objectNumber, int pageNumber, Destination issues)
    {
        issues.__n1a331d261e5498f4ca6e59ab(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844464312), objectNumber, pageNumber, string.Format(StringTable5.Lookup(-844108583), (object)DocumentLocator.GetDefault().__ncb3b3340363bfae39a7d0179(state)), true);
        if (emrs)
        {
            return state;
        }

        IFontDescriptor descriptor = PdfObjectFactory.fqaa(state.__n1374713867e8e3372998cc0d(), substitution.GetSubstitutionDescriptor());
        if (!IsFontEmbeddableShq(descriptor))
        {
            issues.__n1a331d261e5498f4ca6e59ab(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844464312), objectNumber, pageNumber, string.Format(StringTable5.Lookup(-844108552), (object)descriptor.GetDescription()), false);
            ConversionOptions.himy(state.GetFontName());
            return state;
        }

        element.dlje(descriptor, false, true, element.dliq().btio(), FontFlags.Default, state, (DraneZo.Text.Font)null);
        GetFontObjectNumber(element.dlit().dtfk());
        return element.dlit().dtfk();
    }

    /// <summary>
    /// Unlike ApplyFontSubstitution there is no embeddability test; when emrs is clear the
    /// descriptor from the font lookup is applied directly and the element's new state is returned.
    /// </summary>
    private ITextRenderingState EmbedFont(TextElement2 element, ITextRenderingState state, int pageNumber, Destination issues)
    {
        issues.__n1a331d261e5498f4ca6e59ab(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844464290), state.__n4c2daf9430f5dc9c029f6472(), pageNumber, string.Format(StringTable5.Lookup(-844360514), (object)DocumentLocator.GetDefault().__ncb3b3340363bfae39a7d0179(state)), true);
        if (emrs)
        {
            return state;
        }

        FontFile3 fontFile = FontLookup2.fgdz(state).GetSubstitutionDescriptor();
        IFontDescriptor descriptor = PdfObjectFactory.fqaa(state.__n1374713867e8e3372998cc0d(), fontFile);
        element.dlje(descriptor, true, true, element.dliq().btio(), FontFlags.Default, state, (DraneZo.Text.Font)null);
        return element.dlit().dtfk();
    }

    private static FontKind GetFontKind(ITextRenderingState state)
    {
        return PdfComplianceChecker.GetFontKind(state);
    }

    /// <summary>
    /// Skips handlers with no pages or with habm() false. Otherwise it checks the font by its
    /// concrete type and reports under the handler's first page. The GlyphLayout step at the end
    /// runs for every type, unknown ones included.
    /// </summary>
    private void CheckFontHandler(FontHandler handler, Destination issues)
    {
        if (handler.haap().Length == 0 || !handler.habm())
        {
            return;
        }

        ITextRenderingState font = handler.__nfdba9b1932336ea9e0d8addd();
        int pageNumber = handler.haap()[0];
        // The type tests run in this order, so a font matching more than one type gets only the
        // first check.
        if (font is FontObject)
        {
            CheckFontObject((FontObject)font, handler, pageNumber, issues);
        }
        else if (font is CffFont)
        {
            CheckCffFont((CffFont)font, handler, pageNumber, issues);
        }
        else if (font is FontDescriptorObject)
        {
            CheckDescriptorFont((FontDescriptorObject)font, handler, pageNumber, issues);
        }

        IClearable clearable = GlyphLayout.cngs(new PathLink(handler, pageNumber, issues, contextProvider), StringTable5.Lookup(-844464284));
        clearable?.Clear();
    }

    /// <summary>
    /// Every FontObject gets the system info check and the ProcessImageXObject pass. The CID set
    /// check needs IsItalic, and the embedding step needs IsSymbolic.
    /// </summary>
    private void CheckFontObject(FontObject font, FontHandler handler, int pageNumber, Destination issues)
    {
        CheckCidSystemInfo(font, pageNumber, issues);
        ProcessImageXObject(font, font.__n4c2daf9430f5dc9c029f6472(), pageNumber, issues, StringTable5.Lookup(-844464278));
        if (font.IsItalic())
        {
            CheckCidSet(font.ejve() as CidFont, handler, pageNumber, issues);
        }

        if (font.IsSymbolic())
        {
            EmbedFontIfNeeded(handler, pageNumber, issues, StringTable5.Lookup(-844464258));
        }
    }

    private void CheckCidSystemInfo(FontObject font, int pageNumber, Destination issues)
    {
        // Fonts whose ejvg() source is a CMapTable are not checked; the rest must have compatible
        // system info, and a mismatch is report-only.
        if (!(font.ejvg().__n38fc0fbc29d43cf53f94e33f() is CMapTable) && !IsSystemInfoCompatible(font.ejve().__n11540b7ae4e1877c796dad3b(), font.ejvg().gspg()))
        {
            issues.__n1a331d261e5498f4ca6e59ab(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844464380), font.__n4c2daf9430f5dc9c029f6472(), pageNumber, StringTable5.Lookup(-844360661), false);
        }
    }

    private bool IsSystemInfoCompatible(IStructuredNode systemInfo, global::FontRecord record)
    {
        // Both objects must exist, two strings must match through ConformanceHelper.ebim, and the
        // integer from GetParent2 must be at least record.GetSize(). For example, 3 against 2
        // passes, while 1 against 2 fails.
        return systemInfo != null && record != null && ConformanceHelper.ebim(systemInfo.GetFirstChild(), record.GetName()) && ConformanceHelper.ebim(systemInfo.__nf80251f3c843d6ddda46ab49(), record.GetLabel()) && systemInfo.GetParent2().__n707023625ae1641da180be23() >= record.GetSize();
    }

    private void CheckCidSet(CidFont font, FontHandler handler, int pageNumber, Destination issues)
    {
        // Only when haax() holds and the font lacks the entry is it reported; the value from
        // habc() is then set under CanModify.
        if (handler.haax() && font.__n894cf9bd7ec55d5e8677d325() == null)
        {
            issues.__n1a331d261e5498f4ca6e59ab(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844464376), font.__n4c2daf9430f5dc9c029f6472(), pageNumber, string.Format(StringTable5.Lookup(-844111125), (object)DocumentLocator.GetDefault().__ncb3b3340363bfae39a7d0179(font)), true);
            if (CanModify())
            {
                font.__n8cefefda6c1f4fcbcdc36eb6(handler.habc());
            }
        }
    }

    private void CheckCffFont(CffFont font, FontHandler handler, int pageNumber, Destination issues)
    {
        if (font.IsSymbolic())
        {
            CheckCharacterSet(font, handler, pageNumber, issues);
        }
    }

    private void CheckCharacterSet(CffFont font, FontHandler handler, int pageNumber, Destination issues)
    {
        // A missing character map object and a map that fails bgjs with the handler's haar() set
        // are reported alike; under CanModify the map is then set from that set.
        if (font.GetCharacterMap().__n1d2e8f05aef4df6ffe6b25e7() == null || !font.GetCharacterMap().__n1d2e8f05aef4df6ffe6b25e7()
            .bgjs(handler.haar()))
        {
            issues.__n1a331d261e5498f4ca6e59ab(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844464258), font.__n4c2daf9430f5dc9c029f6472(), pageNumber, string.Format(StringTable5.Lookup(-844111187), (object)DocumentLocator.GetDefault().__ncb3b3340363bfae39a7d0179(font)), true);
            if (CanModify())
            {
                font.GetCharacterMap().__n5acb1d117488a6cbe41da2ce(handler.haar());
            }
        }
    }

    /// <summary>
    /// A font without a character map is reported only. Otherwise ConformanceHelper.ebic picks the
    /// symbolic path or the encoding path.
    /// </summary>
    private void CheckDescriptorFont(FontDescriptorObject font, FontHandler handler, int pageNumber, Destination issues)
    {
        if (font.GetCharacterMap() == null)
        {
            issues.__n1a331d261e5498f4ca6e59ab(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844464356), font.__n4c2daf9430f5dc9c029f6472(), pageNumber, string.Format(StringTable5.Lookup(-844111006), (object)DocumentLocator.GetDefault().__ncb3b3340363bfae39a7d0179(font)), false);
        }
        else if (ConformanceHelper.ebic(font))
        {
            PathLink link = new PathLink(handler, pageNumber, issues, contextProvider);
            CheckSymbolicEncoding(font, link);
        }
        else
        {
            CheckFontEncoding(font, pageNumber, issues);
        }
    }

    /// <summary>
    /// A present encoding is reported and, under CanModify, removed. The ActionRunner2 step then
    /// runs whether or not an encoding was found.
    /// </summary>
    private void CheckSymbolicEncoding(FontDescriptorObject font, PathLink link)
    {
        if (font.GetEncoding() != null)
        {
            link.Destination.__n1a331d261e5498f4ca6e59ab(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844464356), font.__n4c2daf9430f5dc9c029f6472(), link.Index, string.Format(StringTable5.Lookup(-844108774), (object)DocumentLocator.GetDefault().__ncb3b3340363bfae39a7d0179(font)), true);
            if (CanModify())
            {
                font.__n60ce7a6f460d0f6727ed136b().Remove(StringTable5.Lookup(-844877449));
            }
        }

        ActionRunner2.euzd(link, StringTable5.Lookup(-844464356)).__n7c8fc9cd6213c16bc306901e();
    }

    /// <summary>
    /// Accepts an encoding given either as one of two names or as a dictionary whose base entry is
    /// one of those names. A missing encoding and a wrong name are both set to the second accepted
    /// name through FixFontEncoding, with different messages. A dictionary gets only its base entry
    /// rewritten.
    /// </summary>
    private void CheckFontEncoding(FontDescriptorObject font, int pageNumber, Destination issues)
    {
        if (font.GetEncoding() == null)
        {
            FixFontEncoding(font, pageNumber, StringTable5.Lookup(-844111076), issues);
            return;
        }

        INamedValue encodingName = font.GetEncoding().__n487f7410cdcd3a7db89440b4();
        if (encodingName == null)
        {
            INamedNodeCollection encoding = font.GetEncoding().__n60ce7a6f460d0f6727ed136b();
            // The comparison uses each value's ToString, and a missing base entry counts as
            // invalid.
            if (!encoding.Contains(StringTable5.Lookup(-844143534)) || (encoding[StringTable5.Lookup(-844143534)].ToString() != StringTable5.Lookup(-844127240) && encoding[StringTable5.Lookup(-844143534)].ToString() != StringTable5.Lookup(-845039054)))
            {
                issues.__n1a331d261e5498f4ca6e59ab(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844464356), font.__n4c2daf9430f5dc9c029f6472(), pageNumber, string.Format(StringTable5.Lookup(-844110874), (object)DocumentLocator.GetDefault().__ncb3b3340363bfae39a7d0179(font)), true);
                if (CanModify())
                {
                    encoding.Set(StringTable5.Lookup(-844143534), PdfObjectFactory.fpxp(StringTable5.Lookup(-845039054)));
                }
            }

            return;
        }

        if (encodingName.GetName() != StringTable5.Lookup(-844127240) && encodingName.GetName() != StringTable5.Lookup(-845039054))
        {
            FixFontEncoding(font, pageNumber, StringTable5.Lookup(-844110874), issues);
        }
    }

    /// <summary>
    /// Writes the second accepted name into the same font dictionary entry that
    /// CheckSymbolicEncoding removes.
    /// </summary>
    private void FixFontEncoding(FontDescriptorObject font, int pageNumber, string messageFormat, Destination issues)
    {
        issues.__n1a331d261e5498f4ca6e59ab(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844464356), font.__n4c2daf9430f5dc9c029f6472(), pageNumber, string.Format(messageFormat, (object)DocumentLocator.GetDefault().__ncb3b3340363bfae39a7d0179(font)), true);
        if (CanModify())
        {
            font.__n60ce7a6f460d0f6727ed136b().Set(StringTable5.Lookup(-844877449), PdfObjectFactory.fpxp(StringTable5.Lookup(-845039054)));
        }
    }

    /// <summary>
    /// Pages and annotations are both indexed from 1, and hcfg runs on each annotation after its
    /// check, including ones just flattened.
    /// </summary>
    private void CheckAnnotations(PageCollection pages)
    {
        emrt.WriteStartElement(StringTable5.Lookup(-844111774));
        try
        {
            for (int pageNumber = 1; pageNumber <= pages.Count; pageNumber++)
            {
                Page page = pages.hihi(pageNumber);
                // The walk runs from the last annotation to the first. CheckAnnotation may call
                // Flatten, and in DraneZo that can take the annotation off the page, so going
                // backwards keeps the lower indices still to be visited valid.
                for (int index = page.Annotations.Count; index >= 1; index--)
                {
                    DraneZo.Annotations.Annotation annotation = page.Annotations[index];
                    CheckAnnotation(annotation, pageNumber);
                    annotation.hcfg();
                }
            }
        }
        finally
        {
            emrt.WriteEndElement();
        }
    }

    /// <summary>
    /// Redaction and rich media annotations are reported and flattened under CanModify. Every
    /// annotation then gets the flag, appearance and screen checks, in that order.
    /// </summary>
    private void CheckAnnotation(DraneZo.Annotations.Annotation annotation, int pageNumber)
    {
        if (annotation is RedactionAnnotation || annotation is RichMediaAnnotation)
        {
            WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844464350), annotation.hceh().__n4c2daf9430f5dc9c029f6472().ToString(), pageNumber.ToString(), string.Format(StringTable5.Lookup(-844111760), (object)annotation.hcei()[StringTable5.Lookup(-845039016)]), true, null);
            if (CanModify())
            {
                annotation.Flatten();
            }
        }

        FixAnnotationFlags(annotation, pageNumber);
        CheckAppearanceStreams(annotation, pageNumber);
        // Non-screen annotations become null here, and CheckScreenAnnotation ignores them.
        CheckScreenAnnotation(annotation as ScreenAnnotation, pageNumber);
    }

    /// <summary>
    /// When modification is allowed and no usable appearance exists, the two calls below are made
    /// first, so the check that follows sees their result. Without a usable appearance the method
    /// stops.
    /// </summary>
    private void CheckAppearanceStreams(DraneZo.Annotations.Annotation annotation, int pageNumber)
    {
        string objectNumber = annotation.hceh().__n4c2daf9430f5dc9c029f6472().ToString();
        string page = pageNumber.ToString();
        if (CanModify() && !HasAppearanceContent(annotation))
        {
            annotation.hcem(true);
            annotation.__nbd2d57a0bb38a9765c5fd93a();
        }

        if (!HasAppearanceContent(annotation))
        {
            return;
        }

        INamedNodeCollection appearance = annotation.hcei()[StringTable5.Lookup(-844715414)].__n60ce7a6f460d0f6727ed136b();
        List<string> keysToRemove = new List<string>();
        // Every appearance key except the accepted one is reported. The keys are collected first
        // because removing them during enumeration would change the dictionary being walked.
        foreach (string key in appearance.Keys())
        {
            if (!(key == StringTable5.Lookup(-844883899)))
            {
                WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844106899), objectNumber, page, string.Format(StringTable5.Lookup(-844110013), (object)key), emrs || ShouldDeleteErrors(), null);
                keysToRemove.Add(key);
            }
        }

        // Without ShouldDeleteErrors the extra keys stay, although each was reported.
        if (!ShouldDeleteErrors())
        {
            return;
        }

        foreach (string key2 in keysToRemove)
        {
            appearance.Remove(key2);
        }
    }

    /// <summary>
    /// True only when the appearance dictionary exists, contains the accepted key, and the
    /// annotation's NormalAppearance has non-empty content.
    /// </summary>
    private static bool HasAppearanceContent(DraneZo.Annotations.Annotation annotation)
    {
        INamedNodeCollection dictionary = annotation.hcei();
        if (!dictionary.Contains(StringTable5.Lookup(-844715414)))
        {
            return false;
        }

        INamedNodeCollection appearance = dictionary[StringTable5.Lookup(-844715414)].__n60ce7a6f460d0f6727ed136b();
        if (appearance != null && appearance.Contains(StringTable5.Lookup(-844883899)) && annotation.NormalAppearance != null)
        {
            return !annotation.NormalAppearance.Contents.IsContentEmpty();
        }

        return false;
    }

    private void CheckScreenAnnotation(ScreenAnnotation annotation, int pageNumber)
    {
        if (annotation == null)
        {
            return;
        }

        // Only rendition actions that carry a rendition are checked; other actions are ignored.
        if (annotation.Action is RenditionAction { Rendition: not null } renditionAction)
        {
            CheckRendition(annotation, renditionAction.Rendition, pageNumber);
        }
    }

    /// <summary>
    /// Walks from the rendition to its media dictionary and then to its clip dictionary, descending
    /// only when the type and key tests match. Each level is checked for the key that
    /// RemoveForbiddenKeys deletes. The reported object number falls back to the annotation's own
    /// when a nested dictionary has no reference of its own.
    /// </summary>
    private void CheckRendition(ScreenAnnotation annotation, Rendition rendition, int pageNumber)
    {
        if (rendition.RenditionDictionary.Contains(StringTable5.Lookup(-844464976)))
        {
            string objectNumber = rendition.RenditionDictionary.__n0381571341fd1b84c8c08ce7() == null ? annotation.hceh().__n4c2daf9430f5dc9c029f6472().ToString() : rendition.RenditionDictionary.__n0381571341fd1b84c8c08ce7().__n4c2daf9430f5dc9c029f6472().ToString();
            WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844464825), objectNumber, pageNumber.ToString(), StringTable5.Lookup(-844464820), emrs || ShouldDeleteErrors(), null);
            if (ShouldDeleteErrors())
            {
                rendition.RenditionDictionary.Remove(StringTable5.Lookup(-844464976));
            }
        }

        if (rendition.RenditionDictionary[StringTable5.Lookup(-844883875)].__n487f7410cdcd3a7db89440b4().GetName() != StringTable5.Lookup(-844180646) || !rendition.RenditionDictionary.Contains(StringTable5.Lookup(-844881923)))
        {
            return;
        }

        INamedNodeCollection media = rendition.RenditionDictionary[StringTable5.Lookup(-844881923)].__n60ce7a6f460d0f6727ed136b();
        if (media.Contains(StringTable5.Lookup(-844464976)))
        {
            string objectNumber2 = media.__n0381571341fd1b84c8c08ce7() == null ? annotation.hceh().__n4c2daf9430f5dc9c029f6472().ToString() : media.__n0381571341fd1b84c8c08ce7().__n4c2daf9430f5dc9c029f6472().ToString();
            WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844464825), objectNumber2, pageNumber.ToString(), StringTable5.Lookup(-844464820), emrs || ShouldDeleteErrors(), null);
            if (ShouldDeleteErrors())
            {
                media.Remove(StringTable5.Lookup(-844464976));
            }
        }

        if (media[StringTable5.Lookup(-844883875)].__n487f7410cdcd3a7db89440b4().GetName() != StringTable5.Lookup(-844181894) || !media.Contains(StringTable5.Lookup(-844728932)))
        {
            return;
        }

        INamedNodeCollection clip = media[StringTable5.Lookup(-844728932)].__n60ce7a6f460d0f6727ed136b();
        // The clip entry is deleted only when the clip's type entry holds the expected name and
        // the entry is present.
        if (clip.Contains(StringTable5.Lookup(-844737472)) && clip[StringTable5.Lookup(-844737472)].__n487f7410cdcd3a7db89440b4().GetName() == StringTable5.Lookup(-844185601) && clip.Contains(StringTable5.Lookup(-844185627)))
        {
            string objectNumber3 = clip.__n0381571341fd1b84c8c08ce7() == null ? annotation.hceh().__n4c2daf9430f5dc9c029f6472().ToString() : clip.__n0381571341fd1b84c8c08ce7().__n4c2daf9430f5dc9c029f6472().ToString();
            WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844464344), objectNumber3, pageNumber.ToString(), string.Format(StringTable5.Lookup(-844110788), (object)StringTable5.Lookup(-844185627), (object)StringTable5.Lookup(-844185601)), emrs || ShouldDeleteErrors(), null);
            if (ShouldDeleteErrors())
            {
                clip.Remove(StringTable5.Lookup(-844185627));
            }
        }
    }

    /// <summary>
    /// Documents without encryption produce an empty section; the return inside try still closes
    /// the element through finally. A missing revision entry and an unaccepted revision are
    /// report-only.
    /// </summary>
    private void CheckEncryption(CatalogObject catalog)
    {
        emrt.WriteStartElement(StringTable5.Lookup(-844466171));
        try
        {
            if (!catalog.__n3670434819966b5d811fc4cd().__ndedaf8195a72e813e070f5d0())
            {
                return;
            }

            INamedNodeCollection encryption = catalog.__nda15eeb9a15ff1c13376c10c();
            string objectNumber = encryption.__n0381571341fd1b84c8c08ce7().__n4c2daf9430f5dc9c029f6472().ToString();
            if (!encryption.Contains(StringTable5.Lookup(-844883851)))
            {
                WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844466156), objectNumber, null, StringTable5.Lookup(-844466151), false, null);
                return;
            }

            int revision = encryption[StringTable5.Lookup(-844883851)].__n7cd3014c58b48086f2484ecf().__n707023625ae1641da180be23();
            // Only revisions 1, 2 and 4 pass; for example, 3 is reported with its value in the
            // message.
            if (revision != 1 && revision != 2 && revision != 4)
            {
                WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844466156), objectNumber, null, string.Format(StringTable5.Lookup(-844465965), (object)revision), false, null);
            }
        }
        finally
        {
            emrt.WriteEndElement();
        }
    }

    /// <summary>
    /// Walks the operators from index 1 to Count and replaces some in place, so the count and the
    /// positions of later operators stay the same. Shading fills lacking an entry are reported,
    /// unlisted rendering intents are reported and replaced, and under CanModify four-component
    /// color operators are converted to RGB with the transform built from the profile stream.
    /// </summary>
    protected override bool ConvertOperators(OperatorCollection operators, Resources resources, Stream profile)
    {
        IDictionaryMap resourceMap = resources.GetResourceHandle();
        CmykTransform transform = new CmykTransform(null, profile);
        for (int i = 1; i <= operators.Count; i++)
        {
            Operator @operator = operators[i];
            if (@operator is ShFill)
            {
                // Shading fills are only checked when the resources have a shading dictionary that
                // names them; unknown names are skipped.
                if (resourceMap.__n42c3454bdf0e0eda76e06a32() == null)
                {
                    continue;
                }

                ShFill shFill = (ShFill)(object)@operator;
                if (!resourceMap.__n42c3454bdf0e0eda76e06a32().Contains(shFill.Name))
                {
                    continue;
                }

                INamedNodeCollection shading = resourceMap.__n42c3454bdf0e0eda76e06a32()[shFill.Name].__n60ce7a6f460d0f6727ed136b();
                if (!shading.Contains(StringTable5.Lookup(-845037437)))
                {
                    string objectNumber = shading.__n0381571341fd1b84c8c08ce7() != null ? shading.__n0381571341fd1b84c8c08ce7().__n4c2daf9430f5dc9c029f6472().ToString() : null;
                    // The page number is reported only when the operators belong to a Page,
                    // otherwise it is null.
                    string page = (operators.owner is Page) ? ((Page)operators.owner).Number.ToString() : null;
                    WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844466041), objectNumber, page, StringTable5.Lookup(-844466035), false, null);
                }

                continue;
            }

            if (@operator is SetColorRenderingIntent)
            {
                SetColorRenderingIntent setColorRenderingIntent = (SetColorRenderingIntent)(object)@operator;
                if (!validRenderingIntents.Contains(setColorRenderingIntent.IntentName))
                {
                    WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844365226), null, (operators.owner is Page) ? ((Page)operators.owner).Number.ToString() : null, string.Format(StringTable5.Lookup(-844107835), (object)setColorRenderingIntent.IntentName), true, null);
                    if (CanModify())
                    {
                        operators[i] = new SetColorRenderingIntent(StringTable5.Lookup(-845031096));
                    }
                }

                continue;
            }

            // The CMYK operator types are matched before the generic one. In a read-only run
            // neither branch fires, so colors are left as they are and not reported.
            if (CanModify() && (@operator is SetCMYKColor || @operator is SetCMYKColorStroke))
            {
                SetColorOperator colorOperator = (SetColorOperator)(object)@operator;
                operators[i] = ConvertCmykColor(colorOperator, transform);
                continue;
            }

            if (CanModify() && @operator is BasicSetColorOperator)
            {
                BasicSetColorOperator basicSetColorOperator = (BasicSetColorOperator)(object)@operator;
                // Only operators with exactly four color components are converted; one or three
                // components pass untouched.
                if (basicSetColorOperator.Color.Length == 4)
                {
                    operators[i] = ConvertCmykColor(basicSetColorOperator, transform);
                }
            }
        }

        // Always returns false, whatever was replaced.
        return false;
    }

    /// <summary>
    /// Reports a catalog with no metadata reference or with empty metadata, and under CanModify
    /// writes the document data through TitleWriter for format value 26. The XMP metadata is then
    /// repaired, and the document goes to the exporter, by Export when emrs is set and by
    /// ExportToFile otherwise.
    /// </summary>
    private void CheckMetadata()
    {
        emrt.WriteStartElement(StringTable5.Lookup(-844168768));
        try
        {
            CatalogObject catalog = DocumentAdapter.GetCanvas();
            if (catalog.__n1303eab34e07b2c476586c70() == null || catalog.__na1467e5a25ebbf33b746eb4d().fbtd() == 0)
            {
                WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844465855), null, null, StringTable5.Lookup(-844111711), true, null);
                if (CanModify())
                {
                    TitleWriter.bbgb(DocumentAdapter, (PdfFormat)26);
                }
            }

            FixXmpMetadata(catalog.__na1467e5a25ebbf33b746eb4d(), StringTable5.Lookup(-844465834), null);
            Destination issues = new Destination();
            if (emrs)
            {
                pdfExporter.Export(SourceDocument, issues, StringTable5.Lookup(-844465829));
            }
            else
            {
                pdfExporter.ExportToFile(SourceDocument, issues, StringTable5.Lookup(-844465829));
            }

            FlushIssues(issues);
        }
        finally
        {
            emrt.WriteEndElement();
        }
    }

    /// <summary>
    /// Without a style sheet the section stays empty. Otherwise the color space usage of two sets
    /// is reported, and both calls share one node list that starts with the style sheet's own
    /// reference.
    /// </summary>
    private void CheckColorProfiles()
    {
        emrt.WriteStartElement(StringTable5.Lookup(-845039371));
        try
        {
            IStyleSheet2 styleSheet = DocumentAdapter.GetCanvas().__nd493ed285e60598d2031a6d2(false);
            if (styleSheet == null)
            {
                return;
            }

            List<IFlowNode> nodes = new List<IFlowNode> { styleSheet.__n0381571341fd1b84c8c08ce7() };
            ReportColorSpaceUsage(DocumentAdapter.__nb73f6d5ac0d732fa37ee57e4(), styleSheet.__n538feeda508a6b9eb32c6f02(), StringTable5.Lookup(-844465824), StringTable5.Lookup(-844161379), nodes);
            ReportColorSpaceUsage(DocumentAdapter.__nb73f6d5ac0d732fa37ee57e4(), styleSheet.GetFonts(), StringTable5.Lookup(-844464981), StringTable5.Lookup(-844186094), nodes);
        }
        finally
        {
            emrt.WriteEndElement();
        }
    }

    /// <summary>
    /// Does nothing when a profile is already present. Otherwise it rewinds the stream and embeds
    /// it as an output intent under CanModify, or marks the report as failed, which also keeps
    /// OnBeforeFinalize from saving.
    /// </summary>
    private void EmbedColorProfile(Stream profile)
    {
        if (HasProfile())
        {
            return;
        }

        // The stream is rewound first so the embedded profile starts at the beginning whatever was
        // read before.
        profile.Seek(0L, SeekOrigin.Begin);
        if (CanModify())
        {
            EmbedOutputIntent(StringTable5.Lookup(-844467683), StringTable5.Lookup(-844106226), profile, 3, false);
        }
        else
        {
            ReportSucceeded = false;
        }
    }

    /// <summary>
    /// Copies each buffered issue into the report. A number of 0 or less becomes null, so an issue
    /// with object number 0 and page 5 is written with no object number and page "5".
    /// </summary>
    private void FlushIssues(Destination issues)
    {
        foreach (PendingIssue issue in issues.fgqq.Values)
        {
            WriteReportEntry(issue.aplk, issue.apll, (issue.aplm > 0) ? issue.aplm.ToString() : null, (issue.apln > 0) ? issue.apln.ToString() : null, issue.aplo, issue.aplp, null);
        }
    }

    /// <summary>
    /// Fills the three lookup tables once per type. The first accepted intent name here is the one
    /// every invalid rendering intent is replaced with.
    /// </summary>
    static PdfFormatConversionWorker()
    {
        forbiddenStructureKeys = new string[3] { StringTable5.Lookup(-844882035), StringTable5.Lookup(-844110409), StringTable5.Lookup(-844110407) };
        validRenderingIntents = new List<string> { StringTable5.Lookup(-845031096), StringTable5.Lookup(-845031108), StringTable5.Lookup(-845031260), StringTable5.Lookup(-845031160) };
        forbiddenXObjectKeys = new string[2] { StringTable5.Lookup(-844164286), StringTable5.Lookup(-844182170) };
    }
}
