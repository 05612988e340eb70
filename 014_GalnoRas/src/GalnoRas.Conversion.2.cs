internal sealed partial class AudioConversions : ConversionPipeline2 {
    public AudioConversions(GalnoRas.Conversion.ConverterSettings settings) : base(settings) {
    }
    /// <summary>
    /// Contains a list with all supported conversions between audio file types
    /// </summary>
    public static readonly System.Collections.Generic.IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(GalnoRas.Conversion.FileTypes.FileType.GetAll<GalnoRas.Conversion.FileTypes.AudioFileType>(), GalnoRas.Conversion.FileTypes.FileType.GetAll<GalnoRas.Conversion.FileTypes.AudioFileType>());
    /// <summary>
    /// The audio pipeline's three stage getters each build a fresh enumerator with the argument -2.
    /// Unlike the spreadsheet pipeline, none of them is handed a reference to this instance.
    /// </summary>
    protected override System.Collections.Generic.IEnumerable<ConversionStep> GetFirstSteps() {
        return new AudioConversions.EmptyPartEnumerator(-2);
    }
    protected override System.Collections.Generic.IEnumerable<ContentSegment> GetSecondSteps() {
        return new AudioConversions.EmptySegmentEnumerator(-2);
    }
    protected override System.Collections.Generic.IEnumerable<ConversionHandler> GetThirdSteps() {
        return new AudioConversions.EmptyEntryEnumerator(-2);
    }
}
internal sealed partial class SpreadsheetPdfConversions : ConversionPipeline2 {
    public SpreadsheetPdfConversions(GalnoRas.Conversion.ConverterSettings settings) : base(settings) {
    }
    /// <summary>
    /// Pairs spreadsheet source types with PDF target types. Each side is drawn through
    /// GetFromArray from its type's ExcludedSourceTypes or ExcludedTargetTypes array, and the field
    /// is assigned once, when the class is initialized.
    /// </summary>
    public static readonly System.Collections.Generic.IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(GalnoRas.Conversion.FileTypes.FileType.GetFromArray<GalnoRas.Conversion.FileTypes.SpreadsheetFileType>(GalnoRas.Conversion.FileTypes.SpreadsheetFileType.ExcludedSourceTypes), GalnoRas.Conversion.FileTypes.FileType.GetFromArray<GalnoRas.Conversion.FileTypes.PdfFileType>(GalnoRas.Conversion.FileTypes.PdfFileType.ExcludedTargetTypes));
    protected override System.Collections.Generic.IEnumerable<ConversionStep> GetFirstSteps() {
        // The first two stage enumerators receive this pipeline, through fwm and fwq, so they can
        // reach its members while enumerating.
        return new SpreadsheetPdfConversions.StagedPartEnumerator(-2){fwm = this};
    }
    protected override System.Collections.Generic.IEnumerable<ContentSegment> GetSecondSteps() {
        return new SpreadsheetPdfConversions.StagedSegmentEnumerator(-2){fwq = this};
    }
    protected override System.Collections.Generic.IEnumerable<ConversionHandler> GetThirdSteps() {
        // The third stage comes from ConverterSettingsFactory.EnumerateItems, fed with this
        // pipeline's own settings.
        return ConverterSettingsFactory.EnumerateItems(GetSettings());
    }
}
internal sealed class DoubleVariant : ValueBase2 {
    private double currentValue;
    /// <summary>
    /// The 8 given to the base is the code that CopyFrom matches to cast a source back to
    /// DoubleVariant.
    /// </summary>
    public DoubleVariant() : base(8) {
    }
    public double GetValue()
    {
        return currentValue;
    }
    public void SetValue(double value)
    {
        currentValue = value;
    }
    public override object ObjectValue
    {
        get
        {
            return GetValue();
        }
        set
        {
            SetValue(System.Convert.ToDouble(value));
        }
    }
    /// <summary>
    /// The copy gets both the double and the state this instance reports through jgf(), passed into
    /// the copy's dgb. A later change to either instance does not touch the other.
    /// </summary>
    public override ValueBase2 Clone()
    {
        DoubleVariant copy = new DoubleVariant();
        copy.SetValue(currentValue);
        copy.dgb(jgf());
        return copy;
    }
    public override ValueBase2 CopyFrom(ValueBase2 source)
    {
        // This copy of the source's jgf() state runs before the type check. If the default case
        // then throws, that state has already changed while the double keeps its old value.
        this.dgb(source.jgf());
        // The parameterless dgb() yields the source's type code, and each case casts to the
        // wrapper that owns that code and widens to double. For example, an IntegerValue holding 5
        // (code 1) stores 5.0. A UInt64Variant above 2^53 rounds to the nearest representable
        // double.
        switch (source.dgb())
        {
            case 8:
                SetValue(((DoubleVariant)source).GetValue());
                break;
            case 22:
                SetValue(((FloatOption)source).Value);
                break;
            case 12:
                SetValue(((ByteWrapper)source).GetValue());
                break;
            case 26:
                SetValue((double)((ExtensionCodeHolder)source).eke());
                break;
            case 1:
                SetValue(((IntegerValue)source).GetValue());
                break;
            case 13:
                SetValue(((LongValue)source).GetValue());
                break;
            case 17:
                SetValue(((SByteVariant)source).GetValue());
                break;
            case 16:
                SetValue(((UShortValue)source).GetValue());
                break;
            case 3:
                SetValue(((UnsignedIntVariant)source).GetValue());
                break;
            case 14:
                SetValue(((UInt64Variant)source).GetValue());
                break;
            case 7:
                SetValue((double)((AngleOption)source).gyv());
                break;
            default:
                throw new System.ArgumentOutOfRangeException();
        }
        return this;
    }
}
internal sealed class CgmDocumentLoader : PdfSourceDocument {
    /// <summary>
    /// This overload passes a new ConverterRegistry to the base where the other passes the caller's
    /// LoadSettings.
    /// </summary>
    internal CgmDocumentLoader(ConvertRequestBuilder request) : base(request, new ConverterRegistry()) {
    }
    internal CgmDocumentLoader(ConvertRequestBuilder request, LoadSettings loadSettings) : base(request, loadSettings) {
    }
    /// <summary>
    /// Reads SourceStream as a CAD document through DocumentLoader2 with default CgmLoadOptions and
    /// stores it in document. DocumentInfo later wraps GetDocument() together with FileFormat and
    /// FileSize.
    /// </summary>
    public override void GetPageCount2()
    {
        DraneZo.CgmLoadOptions loadOptions = new DraneZo.CgmLoadOptions();
        document = DocumentLoader2.LoadCadWithOptions(SourceStream, loadOptions);
    }
    public override GalnoRas.Conversion.Contracts.IDocumentInfo DocumentInfo
    {
        get
        {
            return new GalnoRas.Conversion.Contracts.CgmDocumentInfo(GetDocument(), FileFormat, FileSize);
        }
    }
}
internal sealed class PageDescriptionLanguageConverter3 : ContentSegment, IDocumentProcessor {
    private readonly GalnoRas.Conversion.ConverterSettings settings;
    public PageDescriptionLanguageConverter3(GalnoRas.Conversion.ConverterSettings settings) {
        this.settings = settings;
    }
    /// <summary>
    /// Options that are not PageDescriptionLanguageConvertOptions leave the source untouched. For
    /// an XPS target, Words, worksheet, PDF, diagram and protected-presentation sources are
    /// returned as they are. For EPS, only Words and PDF sources are. Anything else, such as EPS
    /// from a worksheet source, goes through a new ConversionAdapter with the same options and
    /// token.
    /// </summary>
    public IDocument Convert(IDocument source, GalnoRas.Conversion.Options.Convert.ConvertOptions convertOptions, System.Threading.CancellationToken cancellationToken = default) {
        GalnoRas.Conversion.Options.Convert.PageDescriptionLanguageConvertOptions options = convertOptions as GalnoRas.Conversion.Options.Convert.PageDescriptionLanguageConvertOptions;
        if (options == null) {
            return source;
        }
        if (options.Format == GalnoRas.Conversion.FileTypes.PageDescriptionLanguageFileType.Xps) {
            if (source is WordsDocumentWrapper || source is WorksheetTransformerBase || source is PdfSourceDocument || source is DiagramDocument2 || source is ProtectedPresentationLoader)
            {
                return source;
            }
        }
        if (options.Format == GalnoRas.Conversion.FileTypes.PageDescriptionLanguageFileType.Eps) {
            if (source is WordsDocumentWrapper || source is PdfSourceDocument)
            {
                return source;
            }
        }
        ConversionAdapter adapter = new ConversionAdapter(settings);
        return adapter.Convert(source, convertOptions, cancellationToken);
    }
}
internal sealed class HeicImageLoader : ConverterFactoryBase {
    /// <summary>
    /// The constructor is private, so other code obtains instances only through Create. The base
    /// receives typeof(HeicDocument) as the document type to produce.
    /// </summary>
    private HeicImageLoader(GalnoRas.Conversion.ConverterSettings settings) : base(settings, typeof(HeicDocument)) {
    }
    /// <summary>
    /// Only ImageFileType.Heic is listed.
    /// </summary>
    public static readonly System.Collections.Generic.IEnumerable<GalnoRas.Conversion.FileTypes.FileType> CanLoad = new GalnoRas.Conversion.FileTypes.FileType[]{GalnoRas.Conversion.FileTypes.ImageFileType.Heic};
    public static HeicImageLoader Create(GalnoRas.Conversion.ConverterSettings settings) {
        return new HeicImageLoader(settings);
    }
}
internal static class FileTypeDetector {
    /// <summary>
    /// Try to detect file type from raw bytes.
    /// </summary>
    /// <param name="stream">File to analyze.</param>
    /// <returns>Detected file type or <c>FileType.Unknown</c>.</returns>
    public static GalnoRas.Conversion.FileTypes.FileType DetectFileType(System.IO.Stream stream) {
        // A new detector list is built on each call, and its order is the order in which they are
        // tried.
        System.Collections.Generic.List<FileTypeDetectorBase> detectors = new System.Collections.Generic.List<FileTypeDetectorBase>() {
            new ThreeDFormatDetector(),
            new PubFileTypeDetector(),
            new AzwFormatDetector()
        };
        // Format detection comes first. The content detectors run only when it yields Unknown.
        GalnoRas.Conversion.FileTypes.FileType fileType = DetectByExtension(stream);
        if (fileType != GalnoRas.Conversion.FileTypes.FileType.Unknown) {
            return fileType;
        }
        foreach (FileTypeDetectorBase detector in detectors)
        {
            // The first detector to return something other than Unknown wins. If every detector
            // answers Unknown, the last Unknown is what gets returned. All detectors share the
            // same stream.
            fileType = detector.DetectFileType(stream);
            if (fileType != GalnoRas.Conversion.FileTypes.FileType.Unknown)
            {
                break;
            }
        }
        return fileType;
    }
    private static GalnoRas.Conversion.FileTypes.FileType DetectByExtension(System.IO.Stream stream) {
        FileFormatDetector detector = new FileFormatDetector();
        // The stream is wrapped in ReadOnlyStreamWrapper before being passed to
        // FileFormatDetector.
        DocumentExtension extension = detector.DetectFormat(new ReadOnlyStreamWrapper(stream));
        // The detected extension is inserted into a resource format string, lowered with the
        // invariant culture and mapped to a FileType by FromExtension.
        return GalnoRas.Conversion.FileTypes.FileType.FromExtension(string.Format(ResourceStrings.dgc(1061119280), (object)extension).ToLowerInvariant());
    }
}
