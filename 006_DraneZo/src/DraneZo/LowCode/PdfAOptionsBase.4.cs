using DraneZo.Conversion;
using DraneZo.Optimization;
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents a base PDF/A options for process <see cref="PdfFormat.PDF_A_1A"/> and <see cref="PdfFormat.PDF_A_2A"/>, <see cref="PdfFormat.PDF_A_1B"/> and <see cref="PdfFormat.PDF_A_2B"/> (<see cref="PdfFormat"/>).
    /// </summary>
    public abstract class PdfAOptionsBase : IPluginOptions, IDataSourceHost
    {
        private PdfAStandardVersion _pdfAVersion;

        /// <summary>
        /// Null means no conversion log. BuildConversionOptions reads this afresh on every call.
        /// </summary>
        private IDataSource _logOutputSource;

        /// <summary>
        /// The list is created once and never replaced, so Inputs always returns the same live list
        /// that AddInput appends to.
        /// </summary>
        private readonly List<IDataSource> _inputs = new List<IDataSource>();

        /// <summary>
        /// Every setting below reads and writes this one object, and BuildConversionOptions returns
        /// this same instance rather than a copy.
        /// </summary>
        private readonly PdfFormatConversionOptions _valuesOptions = PdfFormatConversionOptions.Default;

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfAOptionsBase"/> class.
        /// </summary>
        protected PdfAOptionsBase()
        {
        }

        /// <summary>
        /// Gets collection of input data source.
        /// </summary>
        public List<IDataSource> Inputs
        {
            get { return _inputs; }
        }

        /// <summary>
        /// Adds input data source.
        /// </summary>
        /// <param name="dataSource"></param>
        public void AddInput(IDataSource dataSource)
        {
            Inputs.Add(dataSource);
        }

        /// <summary>
        /// Gets or sets version of PDF/A.
        /// </summary>
        public PdfAStandardVersion PdfAVersion
        {
            get { return _pdfAVersion; }
            set { _pdfAVersion = value; }
        }

        /// <summary>
        /// Gets or sets indicator determines service run in low memory mode. Generally this means
        /// that additional disk space is used to reduce memory usage.
        /// Default value is <see langword="false"/> (process works as previous).
        /// </summary>
        public bool IsLowMemoryMode
        {
            get { return _valuesOptions.IsLowMemoryMode; }
            set { _valuesOptions.IsLowMemoryMode = value; }
        }

        /// <summary>
        /// Gets or sets a <see cref="IDataSource"/>, which contains conversion log.
        /// When logging is required, use an instance of <see cref="FileDataSource"/>
        /// or <see cref="StreamDataSource"/>. When <see langword="null"/>, no logging is performed.
        /// </summary>
        public IDataSource LogOutputSource
        {
            get { return _logOutputSource; }
            set { _logOutputSource = value; }
        }

        /// <summary>
        /// Gets or sets action to be performed in case of errors.
        /// Default value is taken from PdfFormatConversionOptions.Default.ErrorAction.
        /// </summary>
        public ConvertErrorAction ErrorAction
        {
            get { return _valuesOptions.ErrorAction; }
            set { _valuesOptions.ErrorAction = value; }
        }

        /// <summary>
        /// Determines soft mask convert action to be performed in case of soft mask properties usage.
        /// Default value is taken from PdfFormatConversionOptions.Default.ConvertSoftMaskAction.
        /// </summary>
        public ConvertSoftMaskAction SoftMaskAction
        {
            get { return _valuesOptions.ConvertSoftMaskAction; }
            set { _valuesOptions.ConvertSoftMaskAction = value; }
        }

        /// <summary>
        /// Defines document properties that contradict to the PDF/A specification (output document indicator).
        /// </summary>
        public PdfANonSpecificationFlags NonSpecificationFlags
        {
            // There is no setter; the value is read from the conversion options object as it
            // currently stands.
            get { return _valuesOptions.NonSpecificationCases; }
        }

        /// <summary>
        /// Gets or sets symbolic font encoding strategy. Default value is taken from PdfFormatConversionOptions.Default.SymbolicFontEncodingStrategy.
        /// </summary>
        public PdfASymbolicFontEncodingStrategy SymbolicFontEncodingStrategy
        {
            get { return _valuesOptions.SymbolicFontEncodingStrategy; }
            set { _valuesOptions.SymbolicFontEncodingStrategy = value; }
        }

        /// <summary>
        /// Determines service to perform align text till image segments are saved.
        /// Default value is <see langword="false"/>.
        /// </summary>
        public bool AlignText
        {
            get { return _valuesOptions.AlignText; }

            // AlignStrategy is kept in step with the flag. True selects RestoreSegmentBounds and
            // false selects None, so a later AlignText assignment overwrites whatever strategy was
            // there.
            set
            {
                _valuesOptions.AlignText = value;
                if (value)
                    _valuesOptions.AlignStrategy =
                        PdfFormatConversionOptions.SegmentAlignStrategy.RestoreSegmentBounds;
                else
                    _valuesOptions.AlignStrategy =
                        PdfFormatConversionOptions.SegmentAlignStrategy.None;
            }
        }

        /// <summary>
        /// Determines service to PUA text processing strategy. Default value is PuaProcessingStrategy.PuaHandlingNone.
        /// </summary>
        public PdfFormatConversionOptions.PuaProcessingStrategy PuaSymbolsProcessingStrategy
        {
            get { return _valuesOptions.PuaTextProcessingStrategy; }
            set { _valuesOptions.PuaTextProcessingStrategy = value; }
        }

        /// <summary>
        /// Determines optimize size option to delete all components that are unused for document
        /// (recursively) such as pages, annotation or form fields. After deleting, all unused document
        /// objects such as form resources, links to annotation, actions, stream objects of images, fonts
        /// also deleted. Default is <see langword="False"/>.
        /// </summary>
        public bool OptimizeFileSize
        {
            get { return _valuesOptions.OptimizeFileSize; }
            set { _valuesOptions.OptimizeFileSize = value; }
        }

        /// <summary>
        /// Specify the strategy for embedded fonts removal. If set to
        /// RemoveFontsStrategy.RemoveAll, all fonts will be removed from document.
        /// If set to RemoveFontsStrategy.RemoveNotEmbedded, only fonts that
        /// are not embedded in PDF file will be removed.
        /// </summary>
        public PdfFormatConversionOptions.RemoveFontsStrategy ExcludeFontsStrategy
        {
            get { return _valuesOptions.ExcludeFontsStrategy; }
            set { _valuesOptions.ExcludeFontsStrategy = value; }
        }

        /// <summary>
        /// Gets the font embedding options. May be null.
        /// </summary>
        public FontEmbeddingOptions FontEmbeddingOptions
        {
            get { return _valuesOptions.FontEmbeddingOptions; }
        }

        /// <summary>
        /// Control a ToUnicode Processing.
        /// </summary>
        public ToUnicodeProcessingRules UnicodeProcessingRules
        {
            get { return _valuesOptions.UnicodeProcessingRules; }
            set { _valuesOptions.UnicodeProcessingRules = value; }
        }

        /// <summary>
        /// Gets or sets the name of the ICC color profile file used for PDF/A conversion.
        /// </summary>
        public string IccProfileFileName
        {
            get { return this._valuesOptions.IccProfileFileName; }
            set { this._valuesOptions.IccProfileFileName = value; }
        }

        /// <summary>
        /// Maps each listed standard one-to-one to the matching PdfFormat. Any other value falls
        /// back to PDF_A_1B, for example a version added to the enum later. BuildConversionOptions
        /// handles NoStandard before it calls this.
        /// </summary>
        private static PdfFormat GetFormat(PdfAStandardVersion pdfAStandardVersion)
        {
            switch (pdfAStandardVersion)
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
                default:
                    return PdfFormat.PDF_A_1B;
            }
        }

        /// <summary>
        /// This is the reverse of GetFormat. Any PdfFormat not listed, including every non-PDF/A
        /// format, becomes PDF_A_1B. A round trip through both methods keeps its value only for the
        /// eleven listed standards.
        /// </summary>
        internal static PdfAStandardVersion ToStandardVersion(PdfFormat pdfFormat)
        {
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
                case PdfFormat.PDF_A_4:
                    return PdfAStandardVersion.PDF_A_4;
                case PdfFormat.PDF_A_4E:
                    return PdfAStandardVersion.PDF_A_4E;
                case PdfFormat.PDF_A_4F:
                    return PdfAStandardVersion.PDF_A_4F;
                case PdfFormat.PDF_A_3B:
                    return PdfAStandardVersion.PDF_A_3B;
                case PdfFormat.PDF_A_3U:
                    return PdfAStandardVersion.PDF_A_3U;
                default:
                    return PdfAStandardVersion.PDF_A_1B;
            }
        }

        /// <summary>
        /// This fills in the target format and log target on the shared options object and returns
        /// it. A second call for another document overwrites the format and log settings that the
        /// first call returned.
        /// </summary>
        internal PdfFormatConversionOptions BuildConversionOptions(Document doc)
        {
            // NoStandard means keep the document's own current format instead of forcing one.
            if (PdfAVersion == PdfAStandardVersion.NoStandard)
            {
                var currentDocumentFormat = doc.GetCurrentDocumentFormat();
                // If the document reports no current format, PDF_A_1B is used.
                _valuesOptions.Format = currentDocumentFormat == null ? PdfFormat.PDF_A_1B : (PdfFormat)currentDocumentFormat;
            }
            else
            {
                _valuesOptions.Format = GetFormat(PdfAVersion);
            }
            // Both log targets are cleared first, so a log source that was removed or changed
            // since an earlier build does not stay in effect.
            _valuesOptions.LogFileName = null;
            _valuesOptions.LogStream = null;
            if (LogOutputSource != null)
            {
                // Only File and Stream set a log target, and any other DataType leaves logging
                // off. DataType must match the concrete class: otherwise the as-cast yields null
                // and reading Path or Data throws.
                switch (LogOutputSource.DataType)
                {
                    case DataType.File:
                        _valuesOptions.LogFileName = (LogOutputSource as FileDataSource).Path;
                        break;
                    case DataType.Stream:
                        _valuesOptions.LogStream = (LogOutputSource as StreamDataSource).Data;
                        break;
                }
            }
    
            return _valuesOptions;
        }
    }
}
