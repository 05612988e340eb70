/*
 * Several unrelated internal helpers share this file. HocrConverter gets OCR markup for each
 * page's images from a caller-supplied callback and writes the recognised words back as text in an
 * invisible rendering mode, placed over the image. XmpPropertyWriter checks, and on update adds,
 * XMP extension properties, reporting every problem to an EntryCache. TableStyleOverrides holds
 * table style override parts and writes some of them into an RtfContainer. ArrowTipRenderer aims a
 * transform along a polyline's last segment. ItemStore2 formats session-keyed requests for an
 * ApiClient3, and EnumStringConverter maps sul values to and from text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using DraneZo;
using DraneZo.Devices;
using DraneZo.Operators;
using DraneZo.Text;
using Bitmap = System.Drawing.Bitmap;
using PointF = System.Drawing.PointF;

/// <summary>
/// Holds exactly one of two callbacks, chosen by the constructor that was used; the other field
/// stays null, and GetHocr relies on that.
/// </summary>
internal sealed class HocrConverter
{
    private readonly Document.CallBackGetHocr hocrCallback;

    private readonly Document.CallBackGetHocrWithPage hocrPageCallback;

    internal HocrConverter(Document.CallBackGetHocr callback)
    {
        if (callback == null)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581096798));
        }
        hocrCallback = callback;
    }

    internal HocrConverter(Document.CallBackGetHocrWithPage callback)
    {
        if (callback == null)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581096798));
        }
        hocrPageCallback = callback;
    }

    private static double[] ParseBoundingBox(string[] parts)
    {
        double[] box = new double[4];
        for (int i = 0; i <= 3; i++)
        {
            box[i] = Convert.ToDouble(parts[i + 1]);
        }
        return box;
    }

    /// <summary>
    /// Converts box coordinates in image pixels into page coordinates inside rectangle and adds one
    /// text fragment per non-empty node. The builder state opened with bxky is always closed with
    /// bxkz in the finally block, even when the markup fails to load.
    /// </summary>
    internal static void AddTextOverlay(string hocr, Rectangle rectangle, System.Drawing.Image image, Page page, TextBuilder builder, float rotation)
    {
        if (string.IsNullOrEmpty(hocr))
        {
            return;
        }
        // The regex replacement runs before LoadXml, so whatever it strips never reaches the XML
        // parser; malformed markup left after it makes LoadXml throw.
        hocr = RegexManager.CreateRegex(StringDecoder2.GetString(1581096804)).Replace(hocr, string.Empty);
        TextFragment textFragment;
        Rectangle pageRectangle;
        SafeXmlDocument document = new SafeXmlDocument();
        document.LoadXml(hocr);
        XmlNamespaceManager namespaceManager = new XmlNamespaceManager(document.NameTable);
        namespaceManager.AddNamespace(StringDecoder2.GetString(1580722627), StringDecoder2.GetString(1580700799));
        // The namespaced query runs first; only when it finds nothing is a second query run
        // without the namespace manager.
        XmlNodeList nodes = document.SelectNodes(StringDecoder2.GetString(1581096818), namespaceManager);
        if (nodes == null || nodes.Count == 0)
        {
            nodes = document.SelectNodes(StringDecoder2.GetString(1581096750));
        }
        builder.hlom().gxaj().bxky();
        try
        {
            // This GSave is paired with the GRestore added after the loop, so the fragments share
            // one saved graphics state.
            builder.hloo().Add(new GSave());
            char[] separators = new char[2]
            {
                ' ',
                ';'
            };
            foreach (XmlNode node in nodes)
            {
                if (!(node.InnerText == string.Empty))
                {
                    double[] box = ParseBoundingBox(node.Attributes[StringDecoder2.GetString(1580717654)].Value.Split(separators));
                    textFragment = new TextFragment(node.InnerText);
                    textFragment.TextState.ForegroundColor = Color.Red;
                    textFragment.TextState.StrokingColor = Color.Red;
                    pageRectangle = page.RotationMatrix.Transform(rectangle);
                    // Scale maps image pixels to page units. Example: a page rectangle 600 wide
                    // and 800 tall over a 1200x1600 image gives scaleX = scaleY = 0.5.
                    double scaleX = pageRectangle.Width / (double)image.Width;
                    double scaleY = pageRectangle.Height / (double)image.Height;
                    // Image y grows downward and page y grows upward, so box tops and bottoms are
                    // subtracted from URY. With LLX 0, URY 800, scale 0.5 and box
                    // {100,200,300,240}, the result is LLX 50, LLY 680, URX 150, URY 700.
                    Rectangle textRectangle = new Rectangle(pageRectangle.LLX + box[0] * scaleX, pageRectangle.URY - box[3] * scaleY, pageRectangle.LLX + box[2] * scaleX, pageRectangle.URY - box[1] * scaleY, isTrusted: true);
                    // The font size is computed from the word and its target rectangle, so each
                    // word is sized to fit its own box.
                    textFragment.TextState.FontSize = Convert.ToInt32(textFragment.TextState.__n7365b3cfaeca183f48922b60(node.InnerText, textRectangle));
                    textFragment.Position = new Position(textRectangle.LLX, textRectangle.LLY);
                    builder.AppendText(textFragment);
                }
            }
            builder.hloo().Add(new GRestore());
        }
        finally
        {
            builder.hlom().gxaj().bxkz();
        }
    }

    /// <summary>
    /// Wraps everything collected in operators between a save-state operator plus an Invisible text
    /// rendering mode and a closing GRestore. The whole list is then handed to the page through
    /// gjyw, followed by gjzb. In Invisible mode the text is present in the content but is not
    /// painted.
    /// </summary>
    internal static void AppendTextRenderingOperators(OperatorCollection operators, Page page)
    {
        List<Operator> modifications = new List<Operator>
        {
            Operator.hjkz((IContentWriter2)new SaveStateOperatorHandler()),
            Operator.hjkz((IContentWriter2)new TextRenderingState(TextRenderingMode.Invisible))
        };
        modifications.AddRange(operators.__n40e5550b0a2fb40c7f9e2b29());
        modifications.Add(Operator.hjkz((IContentWriter2)new GRestoreOperation()));
        page.hkao().gjyw(modifications);
        page.hkao().gjzb();
    }

    /// <summary>
    /// Walks every page and overlays text on each one that has content and images. Pages are
    /// processed independently, and the result only says whether any page lacked images.
    /// </summary>
    public bool ApplyOverlay(Document document, bool renderPages)
    {
        Page page = null;
        bool result = true;
        foreach (Page current in document.Pages)
        {
            page = current;
            if (page == null || page.Contents.__ndfc534d111ea00d884a9baf7())
            {
                continue;
            }
            // If the content item at index 1 is not already a GSave, a GSave and a GRestore are
            // added, so a page already carrying one there gets no extra pair.
            if (!(page.Contents[1] is GSave))
            {
                page.hkao().gjyx((Operator)new GSave());
                page.hkao().gjyw((Operator)new GRestore());
            }
            using OperatorCollection operatorCollection = new OperatorCollection((DocumentContext)page.Resources.hkny(), (IStreamObject)null);
            TextBuilder textBuilder = new TextBuilder(page, operatorCollection);
            ImagePlacementAbsorber imagePlacementAbsorber = new ImagePlacementAbsorber();
            page.Accept(imagePlacementAbsorber);
            // A page with no images makes the whole call return false; it is skipped and the
            // remaining pages are still processed.
            if (imagePlacementAbsorber.ImagePlacements.Count == 0)
            {
                result = false;
                continue;
            }
            bool hasSpecialImage = false;
            // The scan stops at the first image that has a colour space object, is DeviceGray, or
            // has a filter; one such image is enough to set the flag.
            foreach (ImagePlacement imagePlacement in imagePlacementAbsorber.ImagePlacements)
            {
                IPdfPageRenderer renderer = imagePlacement.Image.hmud();
                if (renderer.ColorSpaceObject() != null || renderer.IsDeviceGray() || renderer.Filter() != null)
                {
                    hasSpecialImage = true;
                    break;
                }
            }
            // The whole page is rasterised only when renderPages is true and such an image was
            // found. Otherwise each image placement is processed on its own. Both operands are
            // plain bools, so & gives the same result as &&.
            if (renderPages & hasSpecialImage)
            {
                OverlayRenderedPage(operatorCollection, page, textBuilder);
            }
            else
            {
                OverlayImagePlacements(operatorCollection, page, textBuilder, imagePlacementAbsorber);
            }
            // Runs after either branch, so the text added by both paths ends up invisible.
            AppendTextRenderingOperators(operatorCollection, page);
        }
        return result;
    }

    /// <summary>
    /// Renders the page to a bitmap, asks the callback for markup on that bitmap and maps it onto
    /// the page rectangle from hjzx with rotation 0. The bitmap is disposed in the finally block
    /// whether or not the overlay succeeds.
    /// </summary>
    private void OverlayRenderedPage(OperatorCollection operators, Page page, TextBuilder builder)
    {
        Bitmap bitmap = null;
        BmpDevice bmpDevice = new BmpDevice();
        using (IPageContext2 pageContext = bmpDevice.hfis(page))
        {
            bitmap = pageContext.CurrentImage().__nc9921290821d29f2aee585af();
            try
            {
                string hocr = GetHocr(bitmap, page);
                Rectangle rectangle = page.hjzx();
                Bitmap image = bitmap;
                Page targetPage = page;
                TextBuilder targetBuilder = builder;
                float rotation = 0f;
                AddTextOverlay(hocr, rectangle, image, targetPage, targetBuilder, rotation);
            }
            finally
            {
                bitmap?.Dispose();
            }
        }
    }

    /// <summary>
    /// Each placement is saved to a memory stream and decoded into its own Bitmap, so the callback
    /// runs once per image. Coordinates are mapped into that placement's rectangle.
    /// </summary>
    private void OverlayImagePlacements(OperatorCollection operators, Page page, TextBuilder builder, ImagePlacementAbsorber absorber)
    {
        foreach (ImagePlacement imagePlacement in absorber.ImagePlacements)
        {
            using MemoryStream stream = new MemoryStream();
            imagePlacement.Save(stream);
            using Bitmap bitmap = new Bitmap(stream);
            AddTextOverlay(GetHocr(bitmap, page), imagePlacement.Rectangle, bitmap, page, builder, imagePlacement.Rotation);
        }
    }

    /// <summary>
    /// hocrCallback wins when set; otherwise hocrPageCallback, which the constructor guaranteed to
    /// be non-null, also receives the page.
    /// </summary>
    private string GetHocr(Bitmap bitmap, Page page)
    {
        if (hocrCallback != null)
        {
            return hocrCallback(bitmap);
        }
        return hocrPageCallback(bitmap, page);
    }
}
/// <summary>
/// Subclasses fill entries and implement the abstract hook. Validate only reports missing entries,
/// while Update also writes them and adjusts extension schemas, both through Process.
/// </summary>
internal abstract class XmpPropertyWriter : IPdfExporter
{
    /// <summary>
    /// Each GetValue call creates a new Guid, so two calls on the same entry return different
    /// values.
    /// </summary>
    protected sealed class GuidValueEntry : XmpPropertyEntry
    {
        public GuidValueEntry(string schemaNamespace, string property, string category)
            : base(schemaNamespace, property, category, null)
        {
        }

        public override string GetValue()
        {
            return StringDecoder2.GetString(1581142093) + Guid.NewGuid().ToString(StringDecoder2.GetString(1580717241));
        }
    }

    /// <summary>
    /// Describes one extension property by namespace, name and category. Its value is fixed at
    /// construction unless a subclass overrides GetValue.
    /// </summary>
    protected class XmpPropertyEntry
    {
        public readonly string Namespace;

        public readonly string Property;

        public readonly string Category;

        private readonly string value;

        public XmpPropertyEntry(string schemaNamespace, string property, string category, string value)
        {
            Namespace = schemaNamespace;
            Property = property;
            Category = category;
            this.value = value;
        }

        public virtual string GetValue()
        {
            return value;
        }
    }

    /// <summary>
    /// A null date means GetValue formats the current time, read at each call rather than at
    /// construction.
    /// </summary>
    protected sealed class DateValueEntry : XmpPropertyEntry
    {
        private readonly DateTimeOffset? date;

        public DateValueEntry(string schemaNamespace, string property, string category, DateTimeOffset? date = null)
            : base(schemaNamespace, property, category, null)
        {
            this.date = date;
        }

        public override string GetValue()
        {
            if (!date.HasValue)
            {
                return CommonHelpers.gsef(DateTimeOffset.Now);
            }
            return CommonHelpers.gsef(date.Value);
        }
    }

    /// <summary>
    /// Filled by subclasses; Process checks or adds every entry in list order.
    /// </summary>
    protected readonly List<XmpPropertyEntry> entries = new List<XmpPropertyEntry>();

    public void Validate(Document document, EntryCache cache, string source)
    {
        Process(document, cache, source, validateOnly: true);
    }

    public void Update(Document document, EntryCache cache, string source)
    {
        Process(document, cache, source, validateOnly: false);
    }

    /// <summary>
    /// The subclass hook always runs first on the metadata and XMP dictionary, then each entry is
    /// checked or added. In validate mode nothing is written: extension schema registration and
    /// cleanup happen only on update.
    /// </summary>
    private void Process(Document document, EntryCache cache, string source, bool validateOnly)
    {
        IPdfDocument pdfDocument = document.rawDocument;
        __n4ebe695e99b382d11805deed(pdfDocument.GetMetadata(), pdfDocument.GetForms().__nab203143249edcec4f15023d(), cache, source);
        foreach (XmpPropertyEntry entry in entries)
        {
            if (validateOnly)
            {
                CheckPropertyExists(cache, pdfDocument.GetForms().__nab203143249edcec4f15023d(), entry, source);
            }
            else
            {
                AddMissingProperty(cache, pdfDocument.GetForms().__nab203143249edcec4f15023d(), entry, source);
            }
        }
        if (!validateOnly)
        {
            // Registers the subclass's extension schema only when this instance implements
            // IPdfMetadata and its key is not already present, so repeated updates add it once.
            if (this is IPdfMetadata pdfMetadata && !document.Metadata.ExtensionFields.ContainsKey(pdfMetadata.__ncd6a47cac242d5cedac1d2e3()))
            {
                XmpPdfAExtensionSchema schema = pdfMetadata.BuildExtensionSchema();
                document.Metadata.ExtensionFields.Add(pdfMetadata.__ncd6a47cac242d5cedac1d2e3(), schema);
            }
            CleanupExtensions(pdfDocument.GetForms().__nab203143249edcec4f15023d());
        }
    }

    protected abstract void __n4ebe695e99b382d11805deed(IMetadata p0, XmpDictionary p1, EntryCache p2, string p3);

    /// <summary>
    /// Removes two specific properties when no matching extension schema declares them; subclasses
    /// may override to clean more or fewer.
    /// </summary>
    protected virtual void CleanupExtensions(XmpDictionary xmp)
    {
        RemoveOrphanedProperty(StringDecoder2.GetString(1581142081), StringDecoder2.GetString(1581142101), xmp);
        RemoveOrphanedProperty(StringDecoder2.GetString(1581142116), StringDecoder2.GetString(1581142101), xmp);
    }

    /// <summary>
    /// The key is the namespace, a separator and the property name. An absent key does nothing, and
    /// a namespace with no registered schema removes the key. Otherwise the key is kept only if one
    /// of the schema's property objects has exactly that name.
    /// </summary>
    protected void RemoveOrphanedProperty(string schemaNamespace, string propertyName, XmpDictionary xmp)
    {
        string key = schemaNamespace + StringDecoder2.GetString(1580706436) + propertyName;
        if (!xmp.ContainsKey(key))
        {
            return;
        }
        if (!xmp.GetExtensionSchemas().TryGetValue(schemaNamespace, out var schema))
        {
            xmp.Remove(key);
            return;
        }
        bool found = false;
        foreach (XmpPdfAExtensionObject extensionObject in schema.Objects)
        {
            if (extensionObject is XmpPdfAExtensionProperty property && property.Name == propertyName)
            {
                found = true;
                break;
            }
        }
        if (!found)
        {
            xmp.Remove(key);
        }
    }

    /// <summary>
    /// Only compares; it never writes. Null expected becomes empty, and an empty expected value
    /// never reports. A missing property or an empty array is skipped entirely.
    /// </summary>
    protected void UpdateStringProperty(XmpDictionary xmp, string displayName, string key, string expected, string source, EntryCache cache)
    {
        if (expected == null)
        {
            expected = string.Empty;
        }
        if (xmp[key] != null && (!xmp[key].IsArray || xmp[key].ToArray().Length != 0))
        {
            CompareStringValue(xmp, displayName, key, expected, source, cache);
        }
    }

    private void CompareStringValue(XmpDictionary xmp, string displayName, string key, string expected, string source, EntryCache cache)
    {
        // For array values only the first element is compared; values are rendered with the
        // invariant culture.
        string text = ((!xmp[key].IsArray) ? xmp[key].ToString(System.Globalization.CultureInfo.InvariantCulture) : xmp[key].ToArray()[0].ToString(System.Globalization.CultureInfo.InvariantCulture));
        if (!string.IsNullOrEmpty(expected) && text != expected)
        {
            ReportMismatch(displayName, key, source, cache);
        }
    }

    /// <summary>
    /// A missing property is not reported. A non-date value or a date different from expected is
    /// reported as a mismatch.
    /// </summary>
    protected void UpdateDateProperty(XmpDictionary xmp, string displayName, string key, DateTimeOffset expected, string source, EntryCache cache)
    {
        XmpValue xmpValue = xmp[key];
        if (xmpValue != null)
        {
            if (!xmpValue.IsDateTime)
            {
                ReportMismatch(displayName, key, source, cache);
            }
            else if (xmpValue.hnbb() != expected)
            {
                ReportMismatch(displayName, key, source, cache);
            }
        }
    }

    /// <summary>
    /// Even in update mode the missing property is first reported through CheckPropertyExists, and
    /// only then added with its entry's value and category.
    /// </summary>
    private void AddMissingProperty(EntryCache cache, XmpDictionary xmp, XmpPropertyEntry entry, string source)
    {
        if (!CheckPropertyExists(cache, xmp, entry, source))
        {
            xmp.SetExtensionValue(entry.Property, entry.Namespace, (XmpValue)entry.GetValue(), entry.Category);
        }
    }

    /// <summary>
    /// Returns true when the property exists; otherwise reports it under the
    /// name-separator-namespace form and returns false.
    /// </summary>
    private bool CheckPropertyExists(EntryCache cache, XmpDictionary xmp, XmpPropertyEntry entry, string source)
    {
        if (xmp.GetExtensionValue(entry.Property, entry.Namespace) == null)
        {
            Report(string.Format(StringDecoder2.GetString(1581142136), entry.Property + StringDecoder2.GetString(1580706436) + entry.Namespace), source, cache);
            return false;
        }
        return true;
    }

    private void ReportMismatch(string displayName, string key, string source, EntryCache cache)
    {
        Report(string.Format(StringDecoder2.GetString(1581142038), displayName, key), source, cache);
    }

    /// <summary>
    /// Every report uses zeros for both numeric arguments and is marked cancelable; a null message
    /// is sent as an empty string.
    /// </summary>
    private void Report(string message, string source, EntryCache cache)
    {
        cache.__nd6f52228beca0a50d98c7ffd(StringDecoder2.GetString(1580487510), source, 0, 0, message ?? string.Empty, isCanceable: true);
    }
}
/// <summary>
/// The override deliberately does nothing, so any context passed to it is left unchanged.
/// </summary>
internal sealed class NoOpStyleHandler : BaseOffset
{
    public override void __n8434553e4cedd6c23429b2a2(Context4 context)
    {
    }
}
/// <summary>
/// Holds optional paragraph, run, binding, row and cell parts plus an override type.
/// BuildLinkEntries exposes all five parts, but ApplyStyle writes only the first three.
/// </summary>
internal sealed class TableStyleOverrides : IResources
{
    /// <summary>
    /// The Description strings give each member's textual form; NullValue is the field's initial
    /// value.
    /// </summary>
    internal enum WtStyleOverrideTypeValue
    {
        [System.ComponentModel.Description("wholeTable")]
        WholeTable,
        [System.ComponentModel.Description("firstRow")]
        FirstRow,
        [System.ComponentModel.Description("lastRow")]
        LastRow,
        [System.ComponentModel.Description("firstCol")]
        FirstCol,
        [System.ComponentModel.Description("lastCol")]
        LastCol,
        [System.ComponentModel.Description("band1Vert")]
        Band1Vert,
        [System.ComponentModel.Description("band2Vert")]
        Band2Vert,
        [System.ComponentModel.Description("band1Horz")]
        Band1Horz,
        [System.ComponentModel.Description("band2Horz")]
        Band2Horz,
        [System.ComponentModel.Description("neCell")]
        NeCell,
        [System.ComponentModel.Description("nwCell")]
        NwCell,
        [System.ComponentModel.Description("seCell")]
        SeCell,
        [System.ComponentModel.Description("swCell")]
        SwCell,
        [System.ComponentModel.Description("null value")]
        NullValue
    }

    private ParagraphProperties2 paragraphProperties;

    private RunProperties2 runProperties;

    private BindingInfo bindingInfo;

    private TableRowProperties rowProperties;

    private TableCellProperties cellProperties;

    private WtStyleOverrideTypeValue overrideType = WtStyleOverrideTypeValue.NullValue;

    /// <summary>
    /// This accessor pair reads and writes the row properties field, which BuildLinkEntries
    /// exposes.
    /// </summary>
    public TableRowProperties GetShading()
    {
        return rowProperties;
    }

    public void SetShading(TableRowProperties value)
    {
        rowProperties = value;
    }

    public TableCellProperties GetCellProperties()
    {
        return cellProperties;
    }

    public void SetCellProperties(TableCellProperties value)
    {
        cellProperties = value;
    }

    public ItemDescriptor2[] BuildEntries()
    {
        return new ItemDescriptor2[1] { ItemDescriptor2.CreateDescribed(StringDecoder2.GetString(1580698809), overrideType) };
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        List<ItemDescriptor4> list = new List<ItemDescriptor4>();
        // All five entries are always added in this fixed order, including those whose value is
        // null.
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672459), paragraphProperties));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672477), runProperties));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663146), bindingInfo));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663166), rowProperties));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663155), cellProperties));
        return list.ToArray();
    }

    /// <summary>
    /// Parts are written in the order paragraph, run, binding, and null parts are skipped. Row and
    /// cell properties are not written here.
    /// </summary>
    internal void ApplyStyle(RtfContainer container, StyleCatalog2 styles)
    {
        if (paragraphProperties != null)
        {
            paragraphProperties.WriteProperties(container, styles);
        }
        if (runProperties != null)
        {
            runProperties.WriteRunAttributes(container, styles);
        }
        if (bindingInfo != null)
        {
            bindingInfo.gvsh(container);
        }
    }
}
/// <summary>
/// Places the transform at the polyline's last point, rotates it, then scales it to width and
/// height, in that order.
/// </summary>
internal sealed class ArrowTipRenderer : RenderPrimitive
{
    protected override void __n1c06b0ffac3e8d1402f9bbf4(PointF[] points, TransformMatrix4 matrix, float width, float height, int index, float? angle)
    {
        PointF tip = points[points.Length - 1];
        float degrees = 0f;
        if (!angle.HasValue)
        {
            // Without an explicit angle at least two points are needed. Example: previous (0,0)
            // and tip (10,10) give atan2(10,10) = 45 degrees.
            PointF previous = points[points.Length - 2];
            float deltaX = tip.X - previous.X;
            degrees = (float)(Math.Atan2(tip.Y - previous.Y, deltaX) * 180.0 / Math.PI);
        }
        else
        {
            degrees = angle.Value;
        }
        matrix.ffsg(tip.X, tip.Y);
        matrix.ffsl(degrees);
        matrix.ffsf(width, height);
    }

    protected override string GetLabel()
    {
        return StringDecoder2.GetString(1580379808);
    }
}
/// <summary>
/// Every request string includes the session key read once in the constructor, so later session
/// changes are not picked up by this instance.
/// </summary>
internal sealed class ItemStore2
{
    /// <summary>
    /// A separator is added only when text is already non-empty. So ["a","","b"] gives a,
    /// separator, separator, b, while ["","b"] gives just b with no leading separator.
    /// </summary>
    private sealed class StringJoiner
    {
        public string text;

        internal void AppendPart(string part)
        {
            if (!string.IsNullOrEmpty(text))
            {
                text += StringDecoder2.GetString(1580589739);
            }
            text += part;
        }
    }

    private readonly ApiClient3 client;

    private readonly string sessionKey;

    public ItemStore2(ApiClient3 client)
    {
        this.client = client;
        sessionKey = client.GetSession().eybg();
    }

    public SessionRecord GetItem(long id)
    {
        return client.FetchRecord(string.Format(StringDecoder2.GetString(1580589731), sessionKey, id));
    }

    /// <summary>
    /// The lowercased filter can override kind: the first of four prefixes it starts with replaces
    /// kind. A null filter throws NullReferenceException. Null skip or take are formatted as empty
    /// text by string.Format.
    /// </summary>
    public Condition QueryItems(string kind, List<string> tags, int? skip, int? take, string filter, string order)
    {
        string joinedTags = JoinParts(tags);
        string lowered = filter.ToLower();
        if (lowered.StartsWith(StringDecoder2.GetString(1580592456)))
        {
            kind = StringDecoder2.GetString(1580592456);
        }
        else if (lowered.StartsWith(StringDecoder2.GetString(1580592471)))
        {
            kind = StringDecoder2.GetString(1580592471);
        }
        else if (lowered.StartsWith(StringDecoder2.GetString(1580592510)))
        {
            kind = StringDecoder2.GetString(1580592510);
        }
        else if (lowered.StartsWith(StringDecoder2.GetString(1580592385)))
        {
            kind = StringDecoder2.GetString(1580592385);
        }
        return client.FetchList(string.Format(StringDecoder2.GetString(1580592400), sessionKey, kind, joinedTags, skip, take, filter, order));
    }

    /// <summary>
    /// A null list yields an empty string instead of throwing.
    /// </summary>
    private string JoinParts(List<string> parts)
    {
        StringJoiner joiner = new StringJoiner
        {
            text = string.Empty
        };
        if (parts != null)
        {
            parts.ForEach(joiner.AppendPart);
        }
        return joiner.text;
    }

    /// <summary>
    /// Uses the same format string as LoadItem, so saving and loading with one id address the same
    /// item.
    /// </summary>
    public void SaveItem(long id, XmlEntryCollection entries)
    {
        client.PostDocument(string.Format(StringDecoder2.GetString(1580592517), sessionKey, id), entries);
    }

    public XmlEntryCollection LoadItem(long id)
    {
        return client.FetchDocument(string.Format(StringDecoder2.GetString(1580592517), sessionKey, id));
    }
}
/// <summary>
/// ToName and TryParseStyle use the same five strings, so any name ToName returns parses back to
/// its value.
/// </summary>
internal static class EnumStringConverter
{
    public static string ToName(sul style)
    {
        switch (style)
        {
        case sul.ProducerError:
            return StringDecoder2.GetString(1580273738);
        case sul.Error:
            return StringDecoder2.GetString(1580273753);
        case sul.Warning:
            return StringDecoder2.GetString(1580273774);
        case sul.File:
            return StringDecoder2.GetString(1580273790);
        case sul.Previewer:
            return StringDecoder2.GetString(1580273678);
        default:
            // Any sul value other than the five listed throws ArgumentException.
            throw new ArgumentException(StringDecoder2.GetString(1580446610));
        }
    }

    public static bool TryParseStyle(string value, out sul style)
    {
        if (value == StringDecoder2.GetString(1580273738))
        {
            style = sul.ProducerError;
            return true;
        }
        if (value == StringDecoder2.GetString(1580273753))
        {
            style = sul.Error;
            return true;
        }
        if (value == StringDecoder2.GetString(1580273774))
        {
            style = sul.Warning;
            return true;
        }
        if (value == StringDecoder2.GetString(1580273790))
        {
            style = sul.File;
            return true;
        }
        if (value == StringDecoder2.GetString(1580273678))
        {
            style = sul.Previewer;
            return true;
        }
        // On failure the out value is set to ProducerError, so callers must check the return value
        // rather than the style.
        style = sul.ProducerError;
        return false;
    }

    /// <summary>
    /// Lowercases the input and compares it against a separate set of strings for four of the
    /// values. A null input throws NullReferenceException, unlike TryParseStyle, which simply
    /// returns false.
    /// </summary>
    public static bool TryParseStyleIgnoreCase(string value, out sul style)
    {
        string lowered = value.ToLower();
        if (lowered == StringDecoder2.GetString(1580273738))
        {
            style = sul.ProducerError;
            return true;
        }
        if (lowered == StringDecoder2.GetString(1580273687))
        {
            style = sul.Error;
            return true;
        }
        if (lowered == StringDecoder2.GetString(1580273700))
        {
            style = sul.Warning;
            return true;
        }
        if (lowered == StringDecoder2.GetString(1580273716))
        {
            style = sul.File;
            return true;
        }
        if (lowered == StringDecoder2.GetString(1580273860))
        {
            style = sul.Previewer;
            return true;
        }
        style = sul.ProducerError;
        return false;
    }
}
