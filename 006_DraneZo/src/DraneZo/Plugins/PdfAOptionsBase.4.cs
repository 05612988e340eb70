using System.Collections.Generic;
using System.IO;
using Pdf.Plugins.Converters.PdfA;

namespace DraneZo.Plugins
{
    /// <summary>
    /// PdfA conversion options base.
    /// </summary>
    public abstract class PdfAOptionsBase : IPluginOptions, IInputOptions
    {
        #region Variables and properties

        /// <summary>
        /// The list of data sources which represent input of the PDF-to-PDF/A-x conversion.
        /// </summary>
        private readonly List<IDataSource> _inputs = new List<IDataSource>();

        /// <summary>
        /// Gets list of data sources which represent input of the PDF-to-PDF/A-x conversion.
        /// </summary>
        public List<IDataSource> Inputs => _inputs;

        /// <summary>
        /// Adds the specified input data source to the list of data sources which represent
        /// input of the PDF-to-PDF/A-x conversion.
        /// </summary>
        /// <param name="dataSource"><see cref="IDataSource"/> to add</param>
        public void AddInput(IDataSource dataSource)
        {
            Inputs.Add(dataSource);
        }

        /// <summary>
        /// Result PdfA standard version.
        /// </summary>
        public PdfAStandardVersion PdfAVersion { get; set; }

        /// <summary>
        /// Flag to enable/disable low memory mode.
        /// </summary>
        public bool IsLowMemoryMode
        {
            // This property keeps no state of its own: it reads and writes the shared
            // _conversionOptions instance that BuildConversionOptions returns. The other
            // forwarding properties below work the same way.
            get => _conversionOptions.IsLowMemoryMode;

            set => _conversionOptions.IsLowMemoryMode = value;
        }

        /// <summary>
        /// Data source to which logs should be streamed.
        /// </summary>
        public IDataSource LogOutputSource { get; set; }

        /// <summary>
        /// Describes the action that is performed if an error occurs during conversion
        /// </summary>
        public ConvertErrorAction ErrorAction
        {
            get => _conversionOptions.ErrorAction;
            set => _conversionOptions.ErrorAction = value;
        }

        /// <summary>
        /// Action to convert SoftMask image objects.
        /// </summary>
        public ConvertSoftMaskAction SoftMaskAction
        {
            get => _conversionOptions.ConvertSoftMaskAction;
            set => _conversionOptions.ConvertSoftMaskAction = value;
        }

        /// <summary>
        /// Gets flags indicating that certain non-specification cases were encountered during conversion
        /// </summary>
        public PdfANonSpecificationFlags NonSpecificationFlags => _conversionOptions.NonSpecificationCases;

        /// <summary>
        /// Strategy to process symbolic fonts embedded into the input PDF documents.
        /// By default specifies <see cref="PdfASymbolicFontEncodingStrategy.Default"/> of processing symbolic fonts.
        /// </summary>
        public PdfASymbolicFontEncodingStrategy SymbolicFontEncodingStrategy
        {
            get => _conversionOptions.SymbolicFontEncodingStrategy;
            set => _conversionOptions.SymbolicFontEncodingStrategy = value;
        }

        /// <summary>
        /// This flag defines if text should be aligned after font name replacement
        /// </summary>
        public bool AlignText
        {
            get => _conversionOptions.AlignText;
            set
            {
                // AlignText and AlignStrategy are always set together, so this setter never leaves
                // them out of step: true gives RestoreSegmentBounds and false gives None.
                _conversionOptions.AlignText = value;
                _conversionOptions.AlignStrategy = value
                    ? PdfFormatConversionOptions.SegmentAlignStrategy.RestoreSegmentBounds
                    : PdfFormatConversionOptions.SegmentAlignStrategy.None;
            }
        }

        /// <summary>
        /// Strategy to process Private Use Area symbols.
        /// By default, <see cref="PdfFormatConversionOptions.PuaProcessingStrategy.None"/> strategy is used -
        /// PUA symbols are not modified.
        /// </summary>
        public PdfFormatConversionOptions.PuaProcessingStrategy PuaSymbolsProcessingStrategy
        {
            get => _conversionOptions.PuaTextProcessingStrategy;
            set => _conversionOptions.PuaTextProcessingStrategy = value;
        }

        /// <summary>
        /// Flag defines if the resulting file should be optimized to make its size less.
        /// </summary>
        public bool OptimizeFileSize
        {
            get => _conversionOptions.OptimizeFileSize;
            set => _conversionOptions.OptimizeFileSize = value;
        }

        /// <summary>
        /// Describes strategy to process fonts which shouldn't be embedded according to the standard.
        /// </summary>
        public PdfFormatConversionOptions.RemoveFontsStrategy ExcludeFontsStrategy
        {
            get => _conversionOptions.ExcludeFontsStrategy;
            set => _conversionOptions.ExcludeFontsStrategy = value;
        }

        /// <summary>
        /// Options for font embedding.
        /// </summary>
        public FontEmbeddingOptions FontEmbeddingOptions => _conversionOptions.FontEmbeddingOptions;

        /// <summary>
        /// Rules that will be used to process existing or create new ToUnicode CMaps for fonts embedded into the document.
        /// By default <see cref="ToUnicodeProcessingRules.Add"/> instruction is used, which will create a new ToUnicode CMap
        /// when it's absent or not suitable for the text encoding used by the font. Even if a suitable CMap is already present
        /// in the document, the new CMap may be created for some fonts, such as fonts with non-embedded encoding
        /// or TrueType fonts without a Unicode CMap defined (in this case the new CMap is created to help accurately process
        /// symbols found in the Private Use Area of fonts).
        /// </summary>
        public ToUnicodeProcessingRules UnicodeProcessingRules
        {
            get => _conversionOptions.UnicodeProcessingRules;
            set => _conversionOptions.UnicodeProcessingRules = value;
        }

        /// <summary>
        /// Gets or sets path to ICC profile which will be used for device-dependent devices (ICCBased) conversion.
        /// </summary>
        public string IccProfileFileName
        {
            get { return _conversionOptions.IccProfileFileName; }
            set { _conversionOptions.IccProfileFileName = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new <see cref="PdfAFormat"/> conversion options.
        /// </summary>
        protected PdfAOptionsBase()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the _conversionOptions field itself rather than a copy. Properties changed after
        /// this call show through in the returned object, and a second call rewrites the same
        /// object.
        /// </summary>
        internal PdfFormatConversionOptions BuildConversionOptions(Document sourceDocument)
        {
            // An explicit PdfAVersion wins. With Default, the format comes from the source
            // document, and PDF_A_1B is used when that gives null.
            _conversionOptions.Format = PdfAVersion != PdfAStandardVersion.Default
                                ? ConvertPdfAStandard(PdfAVersion) : sourceDocument.gxds() ?? PdfFormat.PDF_A_1B;
            // Both log targets are cleared first. Without this, a log file or stream from an
            // earlier build would stay in place after LogOutputSource is removed or switched to
            // the other data type.
            _conversionOptions.LogFileName = null;
            _conversionOptions.LogStream = null;

            if (LogOutputSource != null)
            {
                // Only Path and Stream sources turn logging on. A Path source must be a
                // FileDataSource and a Stream source must be a StreamDataSource, or the cast
                // throws InvalidCastException.
                switch (LogOutputSource.DataType)
                {
                    case DataType.Path:
                        _conversionOptions.LogFileName = ((FileDataSource)LogOutputSource).Path;
                        break;
                    case DataType.Stream:
                        _conversionOptions.LogStream = ((StreamDataSource)LogOutputSource).Data;
                        break;
                }
            }

            return _conversionOptions;
        }

        /// <summary>
        /// Maps each public version to the PdfFormat of the same name. Any value without a case,
        /// including Default, becomes PDF_A_1B.
        /// </summary>
        private static PdfFormat ConvertPdfAStandard(PdfAStandardVersion version)
        {
            switch (version)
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
            }
            return PdfFormat.PDF_A_1B;
        }

        /// <summary>
        /// Inverse of ConvertPdfAStandard. Formats that are not PDF/A also come out as PDF_A_1B, so
        /// the result cannot tell such a format apart from a real PDF/A-1b one.
        /// </summary>
        internal static PdfAStandardVersion ToStandardVersion(PdfFormat format)
        {
            switch (format)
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
            }
            // Return default format
            return PdfAStandardVersion.PDF_A_1B;
        }

        #endregion

        #region Variables

        /// <summary>
        /// Parameters required for conversion.
        /// </summary>
        private readonly PdfFormatConversionOptions _conversionOptions = PdfFormatConversionOptions.Default;

        #endregion
    }
}
