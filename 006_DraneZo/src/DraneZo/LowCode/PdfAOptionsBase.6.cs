/*
 * Collects PDF/A conversion settings and input sources for a conversion plugin. Most properties
 * read and write straight through to one PdfFormatConversionOptions object held for the instance's
 * lifetime, so settings made in any order build up there. Only the target version and the log
 * destination live in their own fields. BuildConversionOptions resolves those two against a loaded
 * Document, writes them into that same object and returns it. GetPdfFormat and ToStandardVersion
 * translate between the two version enums, and each maps any value without a case to PDF_A_1B.
 */
using System.Collections.Generic;

namespace DraneZo.LowCode;

public abstract class PdfAOptionsBase : IPluginOptions, IDataInputHost
{
    private PdfAStandardVersion _pdfAVersion;
    private IDataSource _logOutputSource;

    /// <summary>
    /// Inputs exposes this list itself, so sources added or removed through Inputs or AddInput all
    /// land in the same list.
    /// </summary>
    private readonly List<IDataSource> _inputs = new List<IDataSource>();
    /// <summary>
    /// Shared target for the forwarding properties below. It is never replaced, so the object
    /// BuildConversionOptions returns is the one these setters have been writing to.
    /// </summary>
    private readonly PdfFormatConversionOptions _conversionOptions = PdfFormatConversionOptions.Default;

    protected PdfAOptionsBase()
    {
    }

    public List<IDataSource> Inputs => _inputs;

    public void AddInput(IDataSource dataSource)
    {
        Inputs.Add(dataSource);
    }

    #region Base Log and options

    /// <summary>
    /// AUTO is not resolved here; BuildConversionOptions turns it into a concrete format using the
    /// document being converted.
    /// </summary>
    public PdfAStandardVersion PdfAVersion
    {
        get => _pdfAVersion;
        set => _pdfAVersion = value;
    }

    public bool IsLowMemoryMode
    {
        get => _conversionOptions.IsLowMemoryMode;
        set => _conversionOptions.IsLowMemoryMode = value;
    }

    public IDataSource LogOutputSource
    {
        get => _logOutputSource;
        set => _logOutputSource = value;
    }

    public ConvertErrorAction ErrorAction
    {
        get => _conversionOptions.ErrorAction;
        set => _conversionOptions.ErrorAction = value;
    }

    public ConvertSoftMaskAction SoftMaskAction
    {
        get => _conversionOptions.ConvertSoftMaskAction;
        set => _conversionOptions.ConvertSoftMaskAction = value;
    }

    public PdfANonSpecificationFlags NonSpecificationFlags => _conversionOptions.NonSpecificationCases;

    public PdfASymbolicFontEncodingStrategy SymbolicFontEncodingStrategy
    {
        get => _conversionOptions.SymbolicFontEncodingStrategy;
        set => _conversionOptions.SymbolicFontEncodingStrategy = value;
    }

    #endregion

    #region PdfConversionOptions

    public bool AlignText
    {
        get => _conversionOptions.AlignText;
        set
        {
            _conversionOptions.AlignText = value;
            // Setting AlignText also picks the segment strategy: true selects RestoreSegmentBounds
            // and false selects None. Assigning false therefore also clears a strategy set by an
            // earlier true.
            _conversionOptions.AlignStrategy = value
                ? PdfFormatConversionOptions.SegmentAlignStrategy.RestoreSegmentBounds
                : PdfFormatConversionOptions.SegmentAlignStrategy.None;
        }
    }

    public PdfFormatConversionOptions.PuaProcessingStrategy PuaSymbolsProcessingStrategy
    {
        get => _conversionOptions.PuaTextProcessingStrategy;
        set => _conversionOptions.PuaTextProcessingStrategy = value;
    }

    public bool OptimizeFileSize
    {
        get => _conversionOptions.OptimizeFileSize;
        set => _conversionOptions.OptimizeFileSize = value;
    }

    public PdfFormatConversionOptions.RemoveFontsStrategy ExcludeFontsStrategy
    {
        get => _conversionOptions.ExcludeFontsStrategy;
        set => _conversionOptions.ExcludeFontsStrategy = value;
    }

    public FontEmbeddingOptions FontEmbeddingOptions => _conversionOptions.FontEmbeddingOptions;

    public ToUnicodeProcessingRules UnicodeProcessingRules
    {
        get => _conversionOptions.UnicodeProcessingRules;
        set => _conversionOptions.UnicodeProcessingRules = value;
    }

    public string IccProfileFileName
    {
        get => _conversionOptions.IccProfileFileName;
        set => _conversionOptions.IccProfileFileName = value;
    }

    #endregion

    /// <summary>
    /// Maps each listed version one to one onto PdfFormat. Any value without a case falls back to
    /// PDF_A_1B instead of throwing.
    /// </summary>
    private static PdfFormat GetPdfFormat(PdfAStandardVersion version)
    {
        switch (version)
        {
            case PdfAStandardVersion.PDF_A_1A: return PdfFormat.PDF_A_1A;
            case PdfAStandardVersion.PDF_A_1B: return PdfFormat.PDF_A_1B;
            case PdfAStandardVersion.PDF_A_2A: return PdfFormat.PDF_A_2A;
            case PdfAStandardVersion.PDF_A_2B: return PdfFormat.PDF_A_2B;
            case PdfAStandardVersion.PDF_A_2U: return PdfFormat.PDF_A_2U;
            case PdfAStandardVersion.PDF_A_3A: return PdfFormat.PDF_A_3A;
            case PdfAStandardVersion.PDF_A_3B: return PdfFormat.PDF_A_3B;
            case PdfAStandardVersion.PDF_A_3U: return PdfFormat.PDF_A_3U;
            case PdfAStandardVersion.PDF_A_4: return PdfFormat.PDF_A_4;
            case PdfAStandardVersion.PDF_A_4E: return PdfFormat.PDF_A_4E;
            case PdfAStandardVersion.PDF_A_4F: return PdfFormat.PDF_A_4F;
        }

        return PdfFormat.PDF_A_1B;
    }

    /// <summary>
    /// Inverse of GetPdfFormat for the eleven PDF/A formats listed. Any other PdfFormat yields
    /// PDF_A_1B, so a round trip is exact only for those eleven.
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
            case PdfFormat.PDF_A_4: return PdfAStandardVersion.PDF_A_4;
            case PdfFormat.PDF_A_4E: return PdfAStandardVersion.PDF_A_4E;
            case PdfFormat.PDF_A_4F: return PdfAStandardVersion.PDF_A_4F;
        }

        return PdfAStandardVersion.PDF_A_1B;
    }

    /// <summary>
    /// Needs the document that will be converted, because AUTO reads that document's standard. For
    /// example, AUTO with a document whose TryGetStandard returns no value targets PDF_A_1B.
    /// Because each call writes into the same object, the returned options reflect the most recent
    /// call.
    /// </summary>
    internal PdfFormatConversionOptions BuildConversionOptions(Document doc)
    {
        if (PdfAVersion == PdfAStandardVersion.AUTO)
        {
            var format = doc.TryGetStandard();
            _conversionOptions.Format = format.HasValue ? format.Value : PdfFormat.PDF_A_1B;
        }
        else
        {
            _conversionOptions.Format = GetPdfFormat(PdfAVersion);
        }

        // Both log targets are cleared on every call. Without this, a path or stream from an
        // earlier call would stay in place after LogOutputSource is changed or set to null.
        _conversionOptions.LogFileName = null;
        _conversionOptions.LogStream = null;

        if (LogOutputSource != null)
        {
            // Only File and Stream sources are used; any other DataType leaves both log targets
            // null.
            switch (LogOutputSource.DataType)
            {
                case DataType.File:
                    _conversionOptions.LogFileName = (LogOutputSource as FileDataSource).Path;
                    break;
                case DataType.Stream:
                    _conversionOptions.LogStream = (LogOutputSource as StreamDataSource).Data;
                    break;
            }
        }

        return _conversionOptions;
    }
}
