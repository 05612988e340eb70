using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Abstract base class for PDF/A conversion options.
    /// </summary>
    public abstract class PdfAOptionsBase : IPluginOptions, IInputOptions
    {
        /// <summary>
        /// Stored apart from _internalOptions and turned into a PdfFormat only in
        /// BuildConversionOptions, so Unknown can mean "take the format from the input document".
        /// </summary>
        private PdfAStandardVersion _pdfAVersion;
        private IDataSource _logOutputSource;

        /// <summary>
        /// Created once and never replaced; Inputs returns this same list, so items added through
        /// either Inputs or AddInput land here.
        /// </summary>
        private readonly List<IDataSource> _inputs = new List<IDataSource>();

        /// <summary>
        /// Conversion options.
        /// </summary>
        private readonly PdfFormatConversionOptions _internalOptions = PdfFormatConversionOptions.Default;

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfAOptionsBase"/> class.
        /// </summary>
        protected PdfAOptionsBase()
        {
        }

        /// <summary>
        /// Gets the collection of input data sources to be processed.
        /// </summary>
        /// <value>
        /// A list of data sources containing PDF documents to be converted or repaired. Each data source can be a file, stream, or URI.
        /// </value>
        /// <remarks>
        /// Add one or more data sources using the <see cref="AddInput"/> method. For most operations, only one input is required.
        /// </remarks>
        public List<IDataSource> Inputs => _inputs;

        /// <summary>
        /// Adds a data source to the operation inputs.
        /// </summary>
        /// <param name="dataSource">
        /// An instance of the <see cref="IDataSource"/> interface representing the input data source,
        /// such as a file, stream, or URI to be processed by the operation.
        /// </param>
        public void AddInput(IDataSource dataSource) => Inputs.Add(dataSource);

        /// <summary>
        /// Gets or sets the PDF/A standard version to which the result of the conversion/fixing should be corresponded.
        /// </summary>
        /// <remarks>If 'Unknown' is set, value in the input document will be used and the input PDF
        /// will be checked accordingly - for example, if the input PDF is PDF/A-2b conformant, this value will be set to PDF/A-2b.</remarks>
        public PdfAStandardVersion PdfAVersion { get => _pdfAVersion; set => _pdfAVersion = value; }

        /// <summary>
        /// Gets or sets a value indicating whether the operation should be performed in low memory mode. Default value is false.
        /// Low memory mode is not supported for some operations.
        /// </summary>
        public bool IsLowMemoryMode { get => _internalOptions.IsLowMemoryMode; set => _internalOptions.IsLowMemoryMode = value; }

        /// <summary>
        /// The log output source - a file name or a stream, depending on the data type.
        /// </summary>
        public IDataSource LogOutputSource { get => _logOutputSource; set => _logOutputSource = value; }

        /// <summary>
        /// Gets or sets represents the action that will be performed in a case a critical error
        /// will occur during conversion or fixing.
        /// </summary>
        /// <remarks>
        /// "Remove" - remove invalid PDF operators or change and corrects minor faults that do not affect the visual
        /// representation of the document.
        /// "Throw" - throw an exception and not convert file.
        /// </remarks>
        public ConvertErrorAction ErrorAction { get => _internalOptions.ErrorAction; set => _internalOptions.ErrorAction = value; }

        /// <summary>
        /// Gets or sets represents the behavior of <see cref="PdfFormat"/> conversion process.
        /// </summary>
        /// <remarks>
        /// If <see cref="ConvertSoftMaskAction.DropSoftMask"/> will try to drop all soft mask otherwise an exception is thrown.
        /// </remarks>
        public ConvertSoftMaskAction SoftMaskAction { get => _internalOptions.ConvertSoftMaskAction; set => _internalOptions.ConvertSoftMaskAction = value; }

        /// <summary>
        /// Get a value indicating which non-specification cases were found.
        /// </summary>
        public PdfANonSpecificationFlags NonSpecificationFlags => _internalOptions.NonSpecificationCases;

        /// <summary>
        /// Gets or sets a strategy allowing to control how PDF document symbolic fonts should be processed
        /// within conversion/repair process. By default <see cref="PdfASymbolicFontEncodingStrategy.Default"/> is used.
        /// </summary>
        public PdfASymbolicFontEncodingStrategy SymbolicFontEncodingStrategy
        {
            get => _internalOptions.SymbolicFontEncodingStrategy;
            set => _internalOptions.SymbolicFontEncodingStrategy = value;
        }

        /// <summary>
        /// <c>true</c> if must restore Tj and TJ operators positions by its original values.
        /// <br/><c>false</c> if Tj and TJ operators positions may not be an original value.
        /// </summary>
        /// <remarks>
        /// If this property is set to <c>true</c> it will prevent text positions shifting when
        /// text is converting from raster to vector one, but will increase file size.
        /// </remarks>
        public bool AlignText
        {
            get => _internalOptions.AlignText;
            set
            {
                // AlignText and AlignStrategy change together through this setter: true selects
                // RestoreSegmentBounds and false selects None. Setting AlignText again overwrites
                // any AlignStrategy chosen by other means.
                _internalOptions.AlignText = value;
                _internalOptions.AlignStrategy = value
                    ? PdfFormatConversionOptions.SegmentAlignStrategy.RestoreSegmentBounds
                    : PdfFormatConversionOptions.SegmentAlignStrategy.None;
            }
        }

        /// <summary>
        /// Strategy to be used to process pua symbols.
        /// </summary>
        public PdfFormatConversionOptions.PuaProcessingStrategy PuaSymbolsProcessingStrategy
        {
            get => _internalOptions.PuaTextProcessingStrategy;
            set => _internalOptions.PuaTextProcessingStrategy = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="PdfAOptionsBase"/> should optimize.
        /// </summary>
        /// <value>
        ///   <c>true</c> if should optimize; otherwise, <c>false</c>.
        /// </value>
        public bool OptimizeFileSize { get => _internalOptions.OptimizeFileSize; set => _internalOptions.OptimizeFileSize = value; }

        /// <summary>
        /// Gets or sets a value indicating how to remove fonts.
        /// </summary>
        public PdfFormatConversionOptions.RemoveFontsStrategy ExcludeFontsStrategy { get => _internalOptions.ExcludeFontsStrategy; set => _internalOptions.ExcludeFontsStrategy = value; }

        /// <summary>
        /// Gets the <see cref="FontEmbeddingOptions"/> that indicate which font names don't be embedded to document.
        /// </summary>
        public FontEmbeddingOptions FontEmbeddingOptions => _internalOptions.FontEmbeddingOptions;

        /// <summary>
        /// Gets or sets the unicode processing rules during fixing.
        /// </summary>
        public ToUnicodeProcessingRules UnicodeProcessingRules { get => _internalOptions.UnicodeProcessingRules; set => _internalOptions.UnicodeProcessingRules = value; }

        /// <summary>
        /// Gets or sets the name of the ICC color profile to be embedded in the output document.
        /// If the value is null then the standard profile will be used.
        /// </summary>
        public string IccProfileFileName { get => _internalOptions.IccProfileFileName; set => _internalOptions.IccProfileFileName = value; }

        /// <summary>
        /// Converts the PDF/A standard version to an equivalent <see cref="PdfFormat"/>.
        /// </summary>
        /// <param name="pdfAVersion">The PDF/A standard version to convert.</param>
        /// <returns>The corresponding <see cref="PdfFormat"/> value.</returns>
        private static PdfFormat GetPdfVersionForInternalOptions(PdfAStandardVersion pdfAVersion)
        {
            // Unknown and any value not listed fall through to PDF_A_1B. BuildConversionOptions
            // handles Unknown before calling this, so that fallback is only reached for unlisted
            // values.
            switch (pdfAVersion)
            {
                case PdfAStandardVersion.PDF_A_1A:
                    return PdfFormat.PDF_A_1A;
                case PdfAStandardVersion.PDF_A_1B:
                    return PdfFormat.PDF_A_1B;
                case PdfAStandardVersion.PDF_A_2A:
                    return PdfFormat.PDF_A_2A;
                case PdfAStandardVersion.PDF_A_2B:
                    return PdfFormat.PDF_A_2B;
                case PdfAStandardVersion.PDF_A_2U:
                    return PdfFormat.PDF_A_2U;
                case PdfAStandardVersion.PDF_A_3A:
                    return PdfFormat.PDF_A_3A;
                case PdfAStandardVersion.PDF_A_3B:
                    return PdfFormat.PDF_A_3B;
                case PdfAStandardVersion.PDF_A_3U:
                    return PdfFormat.PDF_A_3U;
                case PdfAStandardVersion.PDF_A_4:
                    return PdfFormat.PDF_A_4;
                case PdfAStandardVersion.PDF_A_4E:
                    return PdfFormat.PDF_A_4E;
                case PdfAStandardVersion.PDF_A_4F:
                    return PdfFormat.PDF_A_4F;
                // Default target when the version has no case above.
                default:
                    return PdfFormat.PDF_A_1B;
            }
        }

        /// <summary>
        /// Converts the PDF format to an equivalent <see cref="PdfAStandardVersion"/>.
        /// </summary>
        /// <param name="pdfFormat">The PDF format to convert.</param>
        /// <returns>The corresponding <see cref="PdfAStandardVersion"/> value.</returns>
        internal static PdfAStandardVersion ToStandardVersion(PdfFormat pdfFormat)
        {
            // This is the reverse of GetPdfVersionForInternalOptions for the eleven PDF/A formats.
            switch (pdfFormat)
            {
                case PdfFormat.PDF_A_1A:
                    return PdfAStandardVersion.PDF_A_1A;
                case PdfFormat.PDF_A_1B:
                    return PdfAStandardVersion.PDF_A_1B;
                case PdfFormat.PDF_A_2A:
                    return PdfAStandardVersion.PDF_A_2A;
                case PdfFormat.PDF_A_3A:
                    return PdfAStandardVersion.PDF_A_3A;
                case PdfFormat.PDF_A_2B:
                    return PdfAStandardVersion.PDF_A_2B;
                case PdfFormat.PDF_A_2U:
                    return PdfAStandardVersion.PDF_A_2U;
                case PdfFormat.PDF_A_3B:
                    return PdfAStandardVersion.PDF_A_3B;
                case PdfFormat.PDF_A_3U:
                    return PdfAStandardVersion.PDF_A_3U;
                case PdfFormat.PDF_A_4:
                    return PdfAStandardVersion.PDF_A_4;
                case PdfFormat.PDF_A_4E:
                    return PdfAStandardVersion.PDF_A_4E;
                case PdfFormat.PDF_A_4F:
                    return PdfAStandardVersion.PDF_A_4F;
                // Every other format value also maps to PDF_A_1B, so a PDF_A_1B result alone can't
                // tell a real PDF/A-1b format from an unmapped one.
                default:
                    return PdfAStandardVersion.PDF_A_1B;
            }
        }

        /// <summary>
        /// Gets conversion options.
        /// </summary>
        internal PdfFormatConversionOptions BuildConversionOptions(Document document)
        {
            // With Unknown, the target comes from the document's own metadata. When the metadata
            // names no format, PDF/A-1b is used.
            if (PdfAVersion == PdfAStandardVersion.Unknown)
            {
                var format = document.ExtractPdfFormatFromMetadata();
                _internalOptions.Format = format ?? PdfFormat.PDF_A_1B;
            }
            else
            {
                _internalOptions.Format = GetPdfVersionForInternalOptions(PdfAVersion);
            }

            // Both log targets are reset on every call because _internalOptions is reused between
            // calls. Without the reset, a file name or stream from an earlier build would stay set
            // after LogOutputSource is changed or cleared.
            _internalOptions.LogFileName = null;
            _internalOptions.LogStream = null;

            if (LogOutputSource != null)
            {
                // Only File and Stream sources set a log target, and any other data type leaves
                // both null. DataType must match the concrete class: a source that reports File
                // but isn't a FileDataSource gives null from the cast and fails on .Path.
                switch (LogOutputSource.DataType)
                {
                    case DataType.File:
                        _internalOptions.LogFileName = (LogOutputSource as FileDataSource).Path;
                        break;
                    case DataType.Stream:
                        _internalOptions.LogStream = (LogOutputSource as StreamDataSource).Data;
                        break;
                }
            }

            // This is the same instance this object holds, not a copy. Later property sets on
            // these options change the returned object too.
            return _internalOptions;
        }
    }
}
