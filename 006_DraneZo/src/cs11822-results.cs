/// <summary>
/// Bundles several helpers used around document conversion. PdfExportOptions keeps PDF export
/// settings and turns them into a PdfSaveOptions2 and a ShapeSettings2 when asked. TiffImageHeader
/// reads the first image file directory of a TIFF stream as it is constructed, then answers
/// questions about size, resolution and format support from the fields it filled. PartWriter writes
/// pages, content readers and image resources to a ReportSink as PartEntry objects; its
/// name-recording overrides need AddPage to have set a current part first. PathMetrics picks
/// vertical font distances from CFF bounding boxes, font tables or scaled metrics, and the
/// remaining classes are small wrappers.
/// </summary>
internal sealed class PdfExportOptions : CanvasState, IIntArrayHolder, IToggleFlag, IRenderable, IZoneCollection {
    private Aspose.Page.XPS.Presentation.Pdf.PdfImageCompression imageCompression;
    private Aspose.Page.XPS.Presentation.Pdf.PdfCompliance compliance;
    private PdfEncryptionOptions colorProfile;
    private bool highlighted;
    private DigitalSignatureOptions encryption;
    private int[] values;
    private int dpi;
    private int imageQuality = 10;
    private int imageScale = 1;
    private Aspose.Page.XPS.Presentation.Pdf.PdfTextCompression textCompression = Aspose.Page.XPS.Presentation.Pdf.PdfTextCompression.Flate;
    private readonly System.Collections.Generic.IList<ResultSinkBase> zones = new System.Collections.Generic.List<ResultSinkBase>();
    /// <summary>
    /// Both calls run on every new instance, so export starts from these values until a setter
    /// changes them; amth is inherited and is not shown here.
    /// </summary>
    public PdfExportOptions() {
        amth(95);
        SetDpi(10);
    }
    public int[] GetValues() {
        return values;
    }
    public void SetValues(int[] value) {
        values = value;
    }
    public int GetImageQuality() {
        return imageQuality;
    }
    public void SetImageQuality(int value) {
        imageQuality = value;
    }
    public int GetImageScale() {
        return imageScale;
    }
    public void SetImageScale(int value) {
        imageScale = value;
    }
    public Aspose.Page.XPS.Presentation.Pdf.PdfTextCompression GetTextCompression() {
        return textCompression;
    }
    public void SetTextCompression(Aspose.Page.XPS.Presentation.Pdf.PdfTextCompression value) {
        textCompression = value;
    }
    public Aspose.Page.XPS.Presentation.Pdf.PdfImageCompression GetImageCompression() {
        return imageCompression;
    }
    public void SetImageCompression(Aspose.Page.XPS.Presentation.Pdf.PdfImageCompression value) {
        imageCompression = value;
    }
    internal Aspose.Page.XPS.Presentation.Pdf.PdfCompliance GetCompliance() {
        return compliance;
    }
    internal void SetCompliance(Aspose.Page.XPS.Presentation.Pdf.PdfCompliance value) {
        compliance = value;
    }
    public PdfEncryptionOptions GetColorProfile() {
        return colorProfile;
    }
    public void SetColorProfile(PdfEncryptionOptions value) {
        colorProfile = value;
    }
    public bool GetHighlighted() {
        return highlighted;
    }
    public void SetHighlighted(bool value) {
        highlighted = value;
    }
    public int GetDpi() {
        return dpi;
    }
    public void SetDpi(int value) {
        dpi = value;
    }
    public System.Collections.Generic.IList<ResultSinkBase> GetZones() {
        return zones;
    }
    internal DigitalSignatureOptions GetEncryption() {
        return encryption;
    }
    internal void SetEncryption(DigitalSignatureOptions value) {
        encryption = value;
    }
    /// <summary>
    /// Builds a new settings object on each call from the current field values, so later setter
    /// calls do not reach settings that were already built.
    /// </summary>
    internal PdfSaveOptions2 BuildRenderSettings() {
        PdfSaveOptions2 settings = new PdfSaveOptions2();
        // The width passed on is one more than imageQuality, so the default of 10 gives 11; the
        // height is imageScale unchanged, 1 by default.
        settings.SetImageWidth(imageQuality + 1);
        settings.SetImageHeight(imageScale);
        // Each enum is mapped by member name, not by number: Enum.GetName finds the name in the
        // XPS enum and Enum.Parse looks it up in the core enum. Enum.Parse throws if the core enum
        // lacks that name, or if the value has no name at all.
        settings.SetTextCompression((Aspose.Rendering.Pdf.PdfTextCompressionCore)System.Enum.Parse(typeof(Aspose.Rendering.Pdf.PdfTextCompressionCore), System.Enum.GetName(typeof(Aspose.Page.XPS.Presentation.Pdf.PdfTextCompression), textCompression)));
        settings.SetImageCompression((Aspose.Rendering.Pdf.PdfImageCompressionCore)System.Enum.Parse(typeof(Aspose.Rendering.Pdf.PdfImageCompressionCore), System.Enum.GetName(typeof(Aspose.Page.XPS.Presentation.Pdf.PdfImageCompression), imageCompression)));
        settings.SetJpegQuality(amtg());
        settings.SetCompliance((Aspose.Rendering.Pdf.PdfComplianceCore)System.Enum.Parse(typeof(Aspose.Rendering.Pdf.PdfComplianceCore), System.Enum.GetName(typeof(Aspose.Page.XPS.Presentation.Pdf.PdfCompliance), compliance)));
        settings.SetTextSettings(new DefaultColorSpace());
        // A null colorProfile or encryption passes null through instead of calling a conversion
        // method on it.
        settings.SetRegion(colorProfile == null ? null : colorProfile.ToCoreOptions());
        settings.SetEncryption(encryption == null ? null : encryption.CreateSignatureInfo());
        settings.SetThreshold(0u);
        settings.SetPreserveStructure(true);
        return settings;
    }
    /// <summary>
    /// Each call builds a new ShapeSettings2 from the values array, the highlighted flag and the
    /// zones.
    /// </summary>
    internal ShapeSettings2 BuildDocumentPages() {
        ShapeSettings2 pages = new ShapeSettings2();
        pages.SetValues(GetValues());
        pages.__n769bb10337cfde9d4e977a92(__nf2a52a2ac608cbff04517c57());
        pages.SetHighlighted(highlighted);
        // Zones are added in list order to the items already present on the new pages object, and
        // the zones list is left unchanged.
        foreach (ResultSinkBase zone in GetZones()) {
            pages.GetItems().Add(zone);
        }
        return pages;
    }
}
/// <summary>
/// Reads one TIFF header as it is constructed and stores the tags that the support checks need;
/// tags not listed in the switch are skipped.
/// </summary>
internal sealed class TiffImageHeader {
    /// <summary>
    /// Every offset in the file is added to this position, so a TIFF that starts partway through a
    /// larger stream still resolves correctly.
    /// </summary>
    private readonly long startPosition;
    private uint width;
    private uint height;
    private double xResolution;
    private double yResolution;
    private PhotometricType photometric = PhotometricType.Undefined;
    private PlanarConfigType resolutionUnit = PlanarConfigType.Inch;
    private CompressionType2 compression = CompressionType2.None;
    private SampleFormatType planarConfiguration = SampleFormatType.Contiguous;
    private PredictorType inkSet = PredictorType.Cmyk;
    private ushort samplesPerPixel = 1;
    private ushort numberOfInks = 4;
    private ushort[] bitsPerSample = new ushort[1];
    public TiffImageHeader(BigEndianReader reader) {
        startPosition = reader.beea().Position;
        ReadHeader(reader);
    }
    /// <summary>
    /// If the magic word after the byte-order mark is not 42, the method returns at once and every
    /// field keeps its default, so GetWidth and GetHeight then report 100.
    /// </summary>
    private void ReadHeader(BigEndianReader reader) {
        // When the first 16-bit word equals 19789, every later read is treated as big-endian; any
        // other value makes the reads go through the ByteOrder helpers.
        bool isBigEndian = reader.beed() == 19789;
        if (ReadUInt16(reader, isBigEndian) != 42) {
            return;
        }
        ushort tag, type;
        uint count;
        long entryPosition;
        int index;
        // The directory offset is counted from startPosition, and the stream is moved there to
        // read the 16-bit entry count.
        uint directoryOffset = ReadUInt32(reader, isBigEndian);
        reader.beea().Position = startPosition + directoryOffset;
        ushort entryCount = ReadUInt16(reader, isBigEndian);
        entryPosition = reader.beea().Position;
        for (index = 0; index < entryCount; index++) {
            // Reading a value can move the stream to a far offset, so each entry is found from
            // entryPosition, which advances by the fixed 12-byte entry size.
            reader.beea().Position = entryPosition;
            entryPosition += 12L;
            tag = ReadUInt16(reader, isBigEndian);
            type = ReadUInt16(reader, isBigEndian);
            count = ReadUInt32(reader, isBigEndian);
            // The value field holds only four bytes, so larger values are stored elsewhere and
            // their offset is read instead. For example, type 3 with count 3 needs 6 bytes and
            // jumps to the offset, while a type 5 rational always needs 8 and always jumps.
            if ((type == 1 || type == 2) && count > 4u || (type == 3 && count > 2u || (type == 4 && count > 1u || type == 5))) {
                uint valueOffset = ReadUInt32(reader, isBigEndian);
                reader.beea().Position = startPosition + valueOffset;
            }
            switch (tag) {
            case 256:
                // The width and height tags can be stored as 16-bit or 32-bit; type 3 reads 16
                // bits and any other type reads 32.
                width = type == 3 ? ReadUInt16(reader, isBigEndian) : ReadUInt32(reader, isBigEndian);
                break;
            case 257:
                height = type == 3 ? ReadUInt16(reader, isBigEndian) : ReadUInt32(reader, isBigEndian);
                break;
            case 282:
                xResolution = ReadRational(reader, isBigEndian);
                break;
            case 283:
                yResolution = ReadRational(reader, isBigEndian);
                break;
            case 262:
                photometric = (PhotometricType)ReadUInt16(reader, isBigEndian);
                break;
            case 296:
                resolutionUnit = (PlanarConfigType)ReadUInt16(reader, isBigEndian);
                break;
            case 259:
                compression = (CompressionType2)ReadUInt16(reader, isBigEndian);
                break;
            case 258:
                // The count comes from the entry itself, so one bits-per-sample value is kept per
                // sample.
                bitsPerSample = ReadUInt16Array(reader, isBigEndian, count);
                break;
            case 284:
                planarConfiguration = (SampleFormatType)ReadUInt16(reader, isBigEndian);
                break;
            case 277:
                samplesPerPixel = ReadUInt16(reader, isBigEndian);
                break;
            case 332:
                inkSet = (PredictorType)ReadUInt16(reader, isBigEndian);
                break;
            case 334:
                numberOfInks = ReadUInt16(reader, isBigEndian);
                break;
            }
        }
    }
    /// <summary>
    /// Checks only the first two bytes, without reading the magic 42 or the directory.
    /// </summary>
    public static bool IsTiffFile(byte[] data) {
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream(data)) {
            // BinaryReader reads little-endian, but both accepted marks have two equal bytes, so
            // the byte order does not affect the comparison.
            int signature = new System.IO.BinaryReader(stream).ReadInt16();
            return signature == 18761 || signature == 19789;
        }
    }
    private static ushort ReadUInt16(BigEndianReader reader, bool isBigEndian) {
        ushort value = reader.beee();
        if (!isBigEndian) {
            value = ByteOrder.ftye(value);
        }
        return value;
    }
    private static uint ReadUInt32(BigEndianReader reader, bool isBigEndian) {
        uint value = reader.beec();
        if (!isBigEndian) {
            value = ByteOrder.ftyc(value);
        }
        return value;
    }
    private static ushort[] ReadUInt16Array(BigEndianReader reader, bool isBigEndian, uint count) {
        System.IO.Stream stream = reader.beea();
        // The count is capped at the number of whole 16-bit values left in the stream. For
        // example, a count of 3 with 4 bytes left reads 2 values.
        long available = System.Math.Max(0L, (stream.Length - stream.Position) / 2L);
        ushort[] result = new ushort[(int)System.Math.Min((long)count, available)];
        for (int index = 0; index < result.Length; index++) {
            result[index] = ReadUInt16(reader, isBigEndian);
        }
        return result;
    }
    private static double ReadRational(BigEndianReader reader, bool isBigEndian) {
        uint numerator = ReadUInt32(reader, isBigEndian);
        uint denominator = ReadUInt32(reader, isBigEndian);
        // A zero denominator yields 0 instead of infinity or NaN.
        return denominator != 0u ? (double)numerator / denominator : 0u;
    }
    /// <summary>
    /// When the header had no width tag, or was rejected, 100 is reported instead of 0.
    /// </summary>
    public int GetWidth() {
        if (width == 0u) {
            return 100;
        }
        return (int)width;
    }
    public int GetHeight() {
        if (height == 0u) {
            return 100;
        }
        return (int)height;
    }
    public double GetXResolution() {
        return xResolution;
    }
    public double GetYResolution() {
        return yResolution;
    }
    /// <summary>
    /// The resolution unit must be None, Inch or Centimeter. After that, the image passes if any
    /// one of the five photometric cases accepts it.
    /// </summary>
    public bool IsSupportedFormat() {
        if (resolutionUnit != PlanarConfigType.None && resolutionUnit != PlanarConfigType.Inch && resolutionUnit != PlanarConfigType.Centimeter) {
            return false;
        }
        return IsSupportedBilevel() || IsSupportedGrayscale() || IsSupportedPalette() || IsSupportedRgb() || IsSupportedCmyk();
    }
    /// <summary>
    /// Accepts white-is-zero or black-is-zero images under six compressions and does not look at
    /// the bit depth.
    /// </summary>
    private bool IsSupportedBilevel() {
        if (photometric != PhotometricType.WhiteIsZero && photometric != PhotometricType.BlackIsZero) {
            return false;
        }
        return compression == CompressionType2.None || compression == CompressionType2.CcittRle || compression == CompressionType2.CcittFax3 || compression == CompressionType2.CcittFax4 || compression == CompressionType2.Lzw || compression == CompressionType2.PackBits;
    }
    private bool IsSupportedGrayscale() {
        if (photometric != PhotometricType.WhiteIsZero && photometric != PhotometricType.BlackIsZero) {
            return false;
        }
        if (bitsPerSample[0] != 4 && bitsPerSample[0] != 8 && bitsPerSample[0] != 16) {
            return false;
        }
        return compression == CompressionType2.None || compression == CompressionType2.CcittRle || compression == CompressionType2.PackBits;
    }
    private bool IsSupportedPalette() {
        if (photometric != PhotometricType.Palette) {
            return false;
        }
        if (bitsPerSample[0] != 1 && bitsPerSample[0] != 4 && bitsPerSample[0] != 8) {
            return false;
        }
        return compression == CompressionType2.None || compression == CompressionType2.Lzw || compression == CompressionType2.PackBits;
    }
    /// <summary>
    /// Needs RGB with contiguous samples, one bits-per-sample entry per sample, a uniform depth of
    /// 8 or 16, and one of four compressions.
    /// </summary>
    private bool IsSupportedRgb() {
        if (photometric != PhotometricType.Rgb || planarConfiguration != SampleFormatType.Contiguous || bitsPerSample.Length != samplesPerPixel) {
            return false;
        }
        if (HasUniformBitDepth()) {
            return compression == CompressionType2.None || compression == CompressionType2.Lzw || compression == CompressionType2.OldJpeg || compression == CompressionType2.PackBits;
        }
        return false;
    }
    /// <summary>
    /// Adds to the RGB rules a CMYK ink set with exactly four inks.
    /// </summary>
    private bool IsSupportedCmyk() {
        if (photometric != PhotometricType.Separated || planarConfiguration != SampleFormatType.Contiguous || inkSet != PredictorType.Cmyk) {
            return false;
        }
        if (numberOfInks == 4 && bitsPerSample.Length == samplesPerPixel && HasUniformBitDepth()) {
            return compression == CompressionType2.None || compression == CompressionType2.Lzw || compression == CompressionType2.OldJpeg || compression == CompressionType2.PackBits;
        }
        return false;
    }
    /// <summary>
    /// The first depth must be 8 or 16 and every other entry must equal it, so {8,8,8} passes and
    /// {8,8,16} fails.
    /// </summary>
    private bool HasUniformBitDepth() {
        bool uniform = bitsPerSample[0] == 8 || bitsPerSample[0] == 16;
        for (int index = 0; index < bitsPerSample.Length; index++) {
            uniform = uniform && bitsPerSample[index] == bitsPerSample[0];
        }
        return uniform;
    }
}
internal class ConditionFactory : BaseConverter {
    protected static readonly string[] OperatorNames;
    /// <summary>
    /// Fills the shared OperatorNames array once, before the first use of the type.
    /// </summary>
    static ConditionFactory() {
        string[] names = new string[3];
        names[0] = StringTable5.Lookup(-843910938);
        names[1] = StringTable5.Lookup(-843910934);
        names[2] = StringTable5.Lookup(-843910916);
        OperatorNames = names;
    }
    /// <summary>
    /// These factory methods return concrete subclasses typed as the base, so callers can combine
    /// results with CreateAnd.
    /// </summary>
    public static ConditionFactory CreateConstant(int value) {
        return new ConstantExpression(value);
    }
    public static ConditionFactory CreateAnd(ConditionFactory left, ConditionFactory right) {
        return new AndExpression(left, right);
    }
    public static ConditionFactory CreateBinding(int index, ElementList3<object> elements) {
        return new CompositeKey2(index, elements);
    }
}
internal sealed class PartWriter : ReportWriterBase {
    private readonly ReportSink outputWriter;
    private PartEntry currentPart;
    private ContentContext currentContext;
    /// <summary>
    /// The outputWriter is kept for every later part write; currentPart stays null until AddPage
    /// runs.
    /// </summary>
    internal PartWriter(IGraphicsContext2 context, ReportSink writer) : base(context, StringTable5.Lookup(-845087352)) {
        outputWriter = writer;
    }
    /// <summary>
    /// Records the name made by the base class on the current part. It therefore needs AddPage to
    /// have run first, or currentPart is null.
    /// </summary>
    internal override string __ne826f0a23349112861681d7d(IRenderSettings settings) {
        string name = base.__ne826f0a23349112861681d7d(settings);
        currentPart.eeam().bohc(StringTable5.Lookup(-845081614), name, false);
        return name;
    }
    /// <summary>
    /// Like the name override, it records the resource name on the current page part after the base
    /// creates the entry.
    /// </summary>
    internal override ResourceEntry __n060044115f54cbf42a6291a4(byte[] data) {
        ResourceEntry entry = base.__n060044115f54cbf42a6291a4(data);
        currentPart.eeam().bohc(StringTable5.Lookup(-845081614), entry.GetName(), false);
        return entry;
    }
    /// <summary>
    /// Writes every stored content reader as a part first, then every resource entry as a binary
    /// part.
    /// </summary>
    internal override void __nb5e8dab2dd037b1baa045b1a() {
        foreach (System.Collections.Generic.KeyValuePair<string, IContentReader> pair in gfcs()) {
            outputWriter.csgi().fwzn(abka.hafb(pair.Value, pair.Key, true));
        }
        foreach (ResourceEntry entry in gfct().Values) {
            // The scope opened on the resource data only gives the codec used for the content
            // type, and the finally block disposes it even when creating the part throws.
            ResourceScope scope = gfcf().CreateBrush(entry.GetData());
            try {
                PartEntry part = CreatePartEntry(entry, scope.__nf4f98bfb671bc6b66eb261e2());
                outputWriter.csgi().fwzn(part);
            } finally {
                if (scope != null) {
                    scope.Dispose();
                }
            }
        }
    }
    /// <summary>
    /// Each call writes a new page part at once and makes it the current part, so later recorded
    /// names go to the latest page.
    /// </summary>
    internal void AddPage(int pageNumber) {
        PartEntry page = new PartEntry(string.Format(StringTable5.Lookup(-845081679), pageNumber), StringTable5.Lookup(-845079458));
        outputWriter.csgi().fwzn(page);
        currentPart = page;
    }
    /// <summary>
    /// Copies the whole resource byte array into the new part's stream, with the content type taken
    /// from the codec.
    /// </summary>
    private static PartEntry CreatePartEntry(ResourceEntry entry, CodecKind codec) {
        PartEntry part = new PartEntry(entry.GetName(), GetContentType(codec));
        System.IO.Stream stream = part.eeaj();
        stream.Write(entry.GetData(), 0, entry.GetData().Length);
        return part;
    }
    private static string GetContentType(CodecKind codec) {
        switch (codec) {
        case CodecKind.Png:
            return StringTable5.Lookup(-844738684);
        case CodecKind.Jpeg:
            return StringTable5.Lookup(-844738572);
        case CodecKind.Tiff:
            return StringTable5.Lookup(-844738637);
        // Any codec other than Png, Jpeg or Tiff cannot be written as a part and throws.
        default:
            throw new System.InvalidOperationException(StringTable5.Lookup(-845079541));
        }
    }
    internal ReportSink GetOutputWriter() {
        return outputWriter;
    }
    internal PartEntry GetCurrentPart() {
        return currentPart;
    }
    internal ContentContext GetCurrentContext() {
        return currentContext;
    }
    internal void SetCurrentContext(ContentContext value) {
        currentContext = value;
    }
}
internal sealed class TextStreamReader : BufferedTextReader {
    public TextStreamReader(System.IO.Stream stream, int bufferSize, int chunkSize, System.Text.Encoding encoding) {
        System.IO.StreamReader reader;
        // With no encoding given, StreamReader uses its default of UTF-8 with byte-order-mark
        // detection. All text is then read in chunks within the constructor.
        if (encoding != null) {
            reader = new System.IO.StreamReader(stream, encoding);
        } else {
            reader = new System.IO.StreamReader(stream);
        }
        ReadAllChunks(reader, bufferSize, chunkSize);
    }
}
internal class LazyInitWriter : ElementBase11 {
    public override string GetDisplayName() {
        return vdd.fmen;
    }
    public override string GetKey() {
        return StringTable5.Lookup(-844737760);
    }
    /// <summary>
    /// Both overrides call euyj when euyb is still null before delegating to the base, so the first
    /// call of either kind does the setup.
    /// </summary>
    internal override void __nb0b9cb9229580101cce64bf2(Context context) {
        if (euyb == null) {
            euyj();
        }
        base.__nb0b9cb9229580101cce64bf2(context);
    }
    internal override void __n21840909414e17a1f5455bfa(char[] buffer, int offset, int count, ChainedScope scope, IRange range) {
        if (euyb == null) {
            euyj();
        }
        base.__n21840909414e17a1f5455bfa(buffer, offset, count, scope, range);
    }
}
internal sealed class FlagFilter : ConverterBase2 {
    private bool enabled;
    internal override string GetLabel() {
        return StringTable5.Lookup(-845051783);
    }
    internal override ImageKind GetKind() {
        // The kind is fixed, while the label and the enabled flag are the only other data this
        // filter holds.
        return ImageKind.Xps;
    }
    public bool IsEnabled() {
        return enabled;
    }
    public void SetEnabled(bool value) {
        enabled = value;
    }
}
/// <summary>
/// Wraps another node together with a NodeTag, and both can be replaced after construction.
/// </summary>
[System.Serializable]
internal sealed class DecoratedNode : Node {
    private Node innerNode;
    private NodeTag nodeTag;
    public DecoratedNode(NodeTag tag, Node node) {
        nodeTag = tag;
        innerNode = node;
    }
    public Node GetInnerNode() {
        return innerNode;
    }
    public void SetInnerNode(Node value) {
        innerNode = value;
    }
    public NodeTag GetNodeTag() {
        return nodeTag;
    }
    public void SetNodeTag(NodeTag value) {
        nodeTag = value;
    }
    /// <summary>
    /// Calls visitor.Visit with this object, so the visitor's overload for DecoratedNode handles
    /// it. The debugger steps through this method without stopping.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    public override void Accept(IVisitor8 visitor) {
        visitor.Visit(this);
    }
}
internal sealed class PathMetrics {
    /// <summary>
    /// All three candidate heights are computed, then the first positive one wins in this order:
    /// CFF box, font table, scaled metrics.
    /// </summary>
    public static double ComputeDistance(ITextRenderingState state, double fontSize) {
        double boxHeight = 0d;
        double tableHeight = 0d;
        FontFile2 fontFile;
        double metricsHeight = 0d;
        if (state is CffFont) {
            if ((state as CffFont).dfjw() != null) {
                // Indexes 1 and 3 of the box are used as bottom and top in 1000-unit space. For
                // example, -200 and 800 at fontSize 12 give 12 * 1000 / 1000 = 12.
                int[] box = (state as CffFont).dfjw().fyfm();
                boxHeight = fontSize * (box[3] - box[1]) / 1000d;
            }
        }
        fontFile = state.__nfdba9b1932336ea9e0d8addd() as FontFile2;
        if (fontFile != null) {
            double lower = fontFile.__n0b73f6506d65c31e0cda82bf().flzh().fexj();
            double upper = fontFile.__n0b73f6506d65c31e0cda82bf().flzh().fexn();
            // The table height is used only when neither bound lies within 0.1 of zero. The span
            // between the bounds is then divided by the font file's value and scaled by fontSize.
            if (!PdfUtilities.AreDoublesClose(lower, 0d, 0.1) && !PdfUtilities.AreDoublesClose(upper, 0d, 0.1)) {
                tableHeight = (upper - lower) / fontFile.__n2b4c2905951a8ac0c67caecf().__n4b4cbbf07e12d4c97fccf92d() * fontSize;
            }
        }
        // This fallback is the scaled width minus the scaled height of the rendering state, and it
        // is returned when neither of the other heights is positive.
        metricsHeight = state.GetScaledWidth(fontSize) - state.GetScaledHeight(fontSize);
        if (boxHeight > 0d) {
            return boxHeight;
        }
        if (tableHeight > 0d) {
            return tableHeight;
        }
        return metricsHeight;
    }
    /// <summary>
    /// Compares the string from the base font's GetNext with one fixed looked-up string; the match
    /// adds a suffix to the font key and changes the width and offset rules.
    /// </summary>
    private static bool HasStyleSuffix(ITextRenderingState state) {
        return state.GetBaseFont().GetNext() == StringTable5.Lookup(-845038711);
    }
    /// <summary>
    /// The key is the font name with a suffix appended when HasStyleSuffix matches, so both
    /// variants are looked up separately in TextMetrics.
    /// </summary>
    private static string BuildFontKey(ITextRenderingState state) {
        string fontName = state.GetFontName();
        string suffix = HasStyleSuffix(state) ? StringTable5.Lookup(-844755688) : string.Empty;
        return fontName + suffix;
    }
    /// <summary>
    /// Adds a fixed 0.4104 to the TextMetrics value when the suffix case matches.
    /// </summary>
    public static double ComputeWidth(ITextRenderingState state) {
        string key = BuildFontKey(state);
        double extra = 0d;
        if (HasStyleSuffix(state)) {
            extra = 0.4104;
        }
        return TextMetrics.cwxs(key) + extra;
    }
    public static double ComputeMinimum(ITextRenderingState state) {
        return TextMetrics.cwxn(BuildFontKey(state));
    }
    public static double ComputeMaximum(ITextRenderingState state) {
        return TextMetrics.cwxo(BuildFontKey(state));
    }
    public static double ComputeOffset(ITextRenderingState state, double fontSize) {
        string key = BuildFontKey(state);
        double offset = 0d;
        // Repeats the HasStyleSuffix check inline. A match gives a fixed 1.2 times fontSize
        // (fontSize 10 gives 12); otherwise the distance comes from ComputeDistance.
        if (state.GetBaseFont().GetNext() == StringTable5.Lookup(-845038711)) {
            offset = fontSize * 1.2;
        } else {
            offset = ComputeDistance(state, fontSize);
        }
        // The per-key TextMetrics value is scaled by fontSize and added in both cases.
        offset += TextMetrics.cwxq(key) * fontSize;
        return offset;
    }
}
