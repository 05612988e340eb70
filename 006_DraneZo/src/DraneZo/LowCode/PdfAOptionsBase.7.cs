using System;
using System.Collections.Generic;

namespace DraneZo.LowCode;

/// <summary>
/// Base class for PDF/A operations options.
/// </summary>
/// <remarks>
/// <para>
/// <strong>Log generation control.</strong>
/// Log generation can be enabled by setting <see cref="LogOutputSource"/> property,
/// doing so, log will be written to the specified container (file or stream)
/// regardless of ErrorAction setting.
/// </para>
/// <para>
/// <strong>Result control.</strong>
/// <see cref="IPlugin.Process(DraneZo.LowCode.IPluginOptions)"/> returns collection
/// <see cref="ResultContainer.ResultCollection"/> containing a single  object,
/// either <see cref="FileResult"/> for file-based outputs or  <see cref="StreamResult"/>
/// for stream-based outputs. These objects share common  base class
/// <see cref="IOperationResult"/> and each contain a  reference to the actual
/// object that was created by the operation. The operation can be <see cref="PdfAConvertOptions"/>,
/// <see cref="PdfAValidateOptions"/> instance.
/// </para>
/// </remarks>
public abstract class PdfAOptionsBase : IPluginOptions, IInputOptions
{
    /// <summary>
    /// List of input data sources. PDF documents will be taken from these data sources.
    /// Could be both stream or file-based.
    /// </summary>
    public List<IDataSource> Inputs { get => _inputs; }

    /// <summary>
    /// Add next data source to the list of input data sources
    /// </summary>
    /// <param name="dataSource">
    /// Data source to be added to the list of input data sources
    /// </param>
    public void AddInput(IDataSource dataSource)
    {
        // Input order sets result order for both conversion and validation.
        Inputs.Add(dataSource);
    }

    /// <summary>
    /// PDF/A standard version to be used for conversion or validation. Set `Undefined` value for auto-detection mode.
    /// </summary>
    public PdfAStandardVersion PdfAVersion { get => _pdfAStandardVersion; set => _pdfAStandardVersion = value; }

    /// <summary>
    /// Enables low-memory mode.
    /// </summary>
    public bool IsLowMemoryMode { get => _conversionOptions.IsLowMemoryMode; set => _conversionOptions.IsLowMemoryMode = value; }

    /// <summary>
    /// Data source. File name or stream to write log to.
    /// </summary>
    public IDataSource LogOutputSource { get => _logOutputSource; set => _logOutputSource = value; }

    /// <summary>
    /// Action taken when conversion error occures.
    /// </summary>
    public ConvertErrorAction ErrorAction { get => _conversionOptions.ErrorAction; set => _conversionOptions.ErrorAction = value; }

    /// <summary>
    /// Action taken when document has data we do not know how to convert to template rules. The
    /// option is required to achieve maximum conformance of convert output.
    /// </summary>
    public ConvertSoftMaskAction SoftMaskAction { get => _conversionOptions.ConvertSoftMaskAction; set => _conversionOptions.ConvertSoftMaskAction = value; }

    /// <summary>
    /// A set of flags that indicates which of the optional PDF/A specification items are supported.
    /// </summary>
    public PdfANonSpecificationFlags NonSpecificationFlags { get => _conversionOptions.NonSpecificationCases; }

    /// <summary>
    /// Strategy for processing characters of symbolic fonts for which there are no Unicode values.
    /// </summary>
    public PdfASymbolicFontEncodingStrategy SymbolicFontEncodingStrategy { get => _conversionOptions.SymbolicFontEncodingStrategy; set => _conversionOptions.SymbolicFontEncodingStrategy = value; }

    /// <summary>
    /// Align text segments horizontally on inline-level blocks of document text element.
    /// </summary>
    public bool AlignText
    {
        // Reading returns only the flag. Writing also sets the segment alignment strategy:
        // RestoreSegmentBounds for true, None for false. The two stay consistent only while they
        // are changed through this property.
        get => _conversionOptions.AlignText;
        set
        {
            _conversionOptions.AlignText = value;
            _conversionOptions.AlignStrategy = value ? PdfFormatConversionOptions.SegmentAlignStrategy.RestoreSegmentBounds : PdfFormatConversionOptions.SegmentAlignStrategy.None;
        }
    }

    /// <summary>
    /// Strategy for processing Private Use Area symbols.
    /// </summary>
    public PdfFormatConversionOptions.PuaProcessingStrategy PuaSymbolsProcessingStrategy { get => _conversionOptions.PuaTextProcessingStrategy; set => _conversionOptions.PuaTextProcessingStrategy = value; }

    /// <summary>
    /// Remove duplicated resources during the conversion.
    /// </summary>
    public bool OptimizeFileSize { get => _conversionOptions.OptimizeFileSize; set => _conversionOptions.OptimizeFileSize = value; }

    /// <summary>
    /// Exclude fonts from the document.
    /// </summary>
    public PdfFormatConversionOptions.RemoveFontsStrategy ExcludeFontsStrategy { get => _conversionOptions.ExcludeFontsStrategy; set => _conversionOptions.ExcludeFontsStrategy = value; }

    /// <summary>
    /// Rules set to be applied if font usage is restricted.
    /// </summary>
    public FontEmbeddingOptions FontEmbeddingOptions => _conversionOptions.FontEmbeddingOptions;

    /// <summary>
    /// Rules set to be applied if ToUnicode is inappropriate.
    /// </summary>
    public ToUnicodeProcessingRules UnicodeProcessingRules { get => _conversionOptions.UnicodeProcessingRules; set => _conversionOptions.UnicodeProcessingRules = value; }

    /// <summary>
    /// File name for ICC color profile.
    /// </summary>
    public string IccProfileFileName { get => _conversionOptions.IccProfileFileName; set => _conversionOptions.IccProfileFileName = value; }

    private readonly List<IDataSource> _inputs = [];
    private PdfAStandardVersion _pdfAStandardVersion = PdfAStandardVersion.Undefined;
    /// <summary>
    /// One options object is kept per instance. Every property above reads and writes it, and
    /// BuildConversionOptions returns this same object, updated in place on each call.
    /// </summary>
    private readonly PdfFormatConversionOptions _conversionOptions = PdfFormatConversionOptions.Default;
    private IDataSource _logOutputSource = null;

    /// <summary>
    /// Any value without a case here falls back to PDF_A_1B, the same fallback used when
    /// auto-detection finds nothing.
    /// </summary>
    private static PdfFormat PdfAStandardVersion2PdfFormat(PdfAStandardVersion pdfAStandardVersion)
    {
        switch (pdfAStandardVersion)
        {
            case PdfAStandardVersion.PDF_A_1A: return PdfFormat.PDF_A_1A;
            case PdfAStandardVersion.PDF_A_1B: return PdfFormat.PDF_A_1B;
            case PdfAStandardVersion.PDF_A_2A: return PdfFormat.PDF_A_2A;
            case PdfAStandardVersion.PDF_A_2B: return PdfFormat.PDF_A_2B;
            case PdfAStandardVersion.PDF_A_2U: return PdfFormat.PDF_A_2U;
            case PdfAStandardVersion.PDF_A_3A: return PdfFormat.PDF_A_3A;
            case PdfAStandardVersion.PDF_A_3B: return PdfFormat.PDF_A_3B;
            case PdfAStandardVersion.PDF_A_3U: return PdfFormat.PDF_A_3U;
            case PdfAStandardVersion.PDF_A_4:  return PdfFormat.PDF_A_4;
            case PdfAStandardVersion.PDF_A_4E: return PdfFormat.PDF_A_4E;
            case PdfAStandardVersion.PDF_A_4F: return PdfFormat.PDF_A_4F;
            default: return PdfFormat.PDF_A_1B;
        }
    }

    /// <summary>
    /// This is the reverse of PdfAStandardVersion2PdfFormat for every PDF/A format. Any other
    /// format maps to PDF_A_1B.
    /// </summary>
    internal static PdfAStandardVersion ToStandardVersion(PdfFormat pdfFormat)
    {
        switch (pdfFormat)
        {
            case PdfFormat.PDF_A_1A: return PdfAStandardVersion.PDF_A_1A;
            case PdfFormat.PDF_A_1B: return PdfAStandardVersion.PDF_A_1B;
            case PdfFormat.PDF_A_2A: return PdfAStandardVersion.PDF_A_2A;
            case PdfFormat.PDF_A_3A: return PdfAStandardVersion.PDF_A_3A;
            case PdfFormat.PDF_A_2B: return PdfAStandardVersion.PDF_A_2B;
            case PdfFormat.PDF_A_2U: return PdfAStandardVersion.PDF_A_2U;
            case PdfFormat.PDF_A_3B: return PdfAStandardVersion.PDF_A_3B;
            case PdfFormat.PDF_A_3U: return PdfAStandardVersion.PDF_A_3U;
            case PdfFormat.PDF_A_4:  return PdfAStandardVersion.PDF_A_4;
            case PdfFormat.PDF_A_4E: return PdfAStandardVersion.PDF_A_4E;
            case PdfFormat.PDF_A_4F: return PdfAStandardVersion.PDF_A_4F;
            default: return PdfAStandardVersion.PDF_A_1B;
        }
    }

    internal PdfFormatConversionOptions BuildConversionOptions(Document doc)
    {
        // Undefined means auto-detect. The document's own PDF/A format is used, or PDF_A_1B when
        // none is detected.
        if (PdfAVersion == PdfAStandardVersion.Undefined)
        {
            var detectedVersion = doc.GetPdfAFormatVersion();
            _conversionOptions.Format = detectedVersion ?? PdfFormat.PDF_A_1B;
        }
        else
        {
            _conversionOptions.Format = PdfAStandardVersion2PdfFormat(PdfAVersion);
        }

        // Both log targets are cleared first, so a log source removed or changed since the
        // previous call does not carry over. At most one of them is then set.
        _conversionOptions.LogFileName = null;
        _conversionOptions.LogStream   = null;

        // A log source of any other data type leaves logging off.
        if (LogOutputSource != null)
        {
            switch (LogOutputSource.DataType)
            {
                case DataType.File:
                    _conversionOptions.LogFileName = ((FileDataSource)LogOutputSource).Path;
                    break;
                case DataType.Stream:
                    _conversionOptions.LogStream = ((StreamDataSource)LogOutputSource).Data;
                    break;
            }
        }

        return _conversionOptions;
    }
}
