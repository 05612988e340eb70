/*
 * Holds the settings for a PDF/A conversion and turns them into one PdfFormatConversionOptions
 * object. Most properties read and write straight through to that single private instance, so
 * their values live there and not in fields of this class. Only the target version, the log
 * destination and the input list are kept here. BuildConversionOptions takes an open Document,
 * resolves the target format, copies the log destination onto the same instance and returns it.
 * Property changes made after that call therefore also show up in the object it returned.
 */
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    public abstract class PdfAOptionsBase : IPluginOptions, IHasInputs
    {
        /// <summary>
        /// Inputs hands out this list itself, so entries added through AddInput or directly on the
        /// list end up in the same place; no null or duplicate check is made.
        /// </summary>
        private readonly List<IDataSource> _inputs = new List<IDataSource>();
        /// <summary>
        /// Backing store for most public properties; BuildConversionOptions fills in Format,
        /// LogFileName and LogStream on it before returning it.
        /// </summary>
        private readonly PdfFormatConversionOptions _conversionOptions = PdfFormatConversionOptions.Default;
        private PdfAStandardVersion _pdfAVersion;
        private IDataSource _logOutputSource;

        protected PdfAOptionsBase()
        {
        }

        public List<IDataSource> Inputs
        {
            get { return _inputs; }
        }

        public void AddInput(IDataSource dataSource)
        {
            Inputs.Add(dataSource);
        }

        public PdfAStandardVersion PdfAVersion
        {
            get { return _pdfAVersion; }
            set { _pdfAVersion = value; }
        }

        public bool IsLowMemoryMode
        {
            get { return _conversionOptions.IsLowMemoryMode; }
            set { _conversionOptions.IsLowMemoryMode = value; }
        }

        public IDataSource LogOutputSource
        {
            get { return _logOutputSource; }
            set { _logOutputSource = value; }
        }

        public ConvertErrorAction ErrorAction
        {
            get { return _conversionOptions.ErrorAction; }
            set { _conversionOptions.ErrorAction = value; }
        }

        public ConvertSoftMaskAction SoftMaskAction
        {
            get { return _conversionOptions.ConvertSoftMaskAction; }
            set { _conversionOptions.ConvertSoftMaskAction = value; }
        }

        public PdfANonSpecificationFlags NonSpecificationFlags
        {
            get { return _conversionOptions.NonSpecificationCases; }
        }

        public PdfASymbolicFontEncodingStrategy SymbolicFontEncodingStrategy
        {
            get { return _conversionOptions.SymbolicFontEncodingStrategy; }
            set { _conversionOptions.SymbolicFontEncodingStrategy = value; }
        }

        public bool AlignText
        {
            get { return _conversionOptions.AlignText; }
            set
            {
                // Keeps AlignStrategy tied to the flag: true selects RestoreSegmentBounds and
                // false selects None, so setting AlignText overwrites any AlignStrategy already on
                // the conversion options.
                _conversionOptions.AlignText = value;
                _conversionOptions.AlignStrategy = value
                    ? PdfFormatConversionOptions.SegmentAlignStrategy.RestoreSegmentBounds
                    : PdfFormatConversionOptions.SegmentAlignStrategy.None;
            }
        }

        public PdfFormatConversionOptions.PuaProcessingStrategy PuaSymbolsProcessingStrategy
        {
            get { return _conversionOptions.PuaTextProcessingStrategy; }
            set { _conversionOptions.PuaTextProcessingStrategy = value; }
        }

        public bool OptimizeFileSize
        {
            get { return _conversionOptions.OptimizeFileSize; }
            set { _conversionOptions.OptimizeFileSize = value; }
        }

        public PdfFormatConversionOptions.RemoveFontsStrategy ExcludeFontsStrategy
        {
            get { return _conversionOptions.ExcludeFontsStrategy; }
            set { _conversionOptions.ExcludeFontsStrategy = value; }
        }

        public FontEmbeddingOptions FontEmbeddingOptions
        {
            get { return _conversionOptions.FontEmbeddingOptions; }
        }

        public ToUnicodeProcessingRules UnicodeProcessingRules
        {
            get { return _conversionOptions.UnicodeProcessingRules; }
            set { _conversionOptions.UnicodeProcessingRules = value; }
        }

        public string IccProfileFileName
        {
            get { return _conversionOptions.IccProfileFileName; }
            set { _conversionOptions.IccProfileFileName = value; }
        }

        /// <summary>
        /// Maps the public version enum one to one onto PdfFormat; any value without a case, such
        /// as Auto, falls back to PDF_A_1B.
        /// </summary>
        private static PdfFormat ToPdfFormat(PdfAStandardVersion version)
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
                case PdfAStandardVersion.PDF_A_4:  return PdfFormat.PDF_A_4;
                case PdfAStandardVersion.PDF_A_4E: return PdfFormat.PDF_A_4E;
                case PdfAStandardVersion.PDF_A_4F: return PdfFormat.PDF_A_4F;
                default: return PdfFormat.PDF_A_1B;
            }
        }

        /// <summary>
        /// Reverse of ToPdfFormat for the eleven PDF/A formats; any other PdfFormat value,
        /// including formats that are not PDF/A, comes back as PDF_A_1B.
        /// </summary>
        internal static PdfAStandardVersion ToStandardVersion(PdfFormat format)
        {
            switch (format)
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

        internal PdfFormatConversionOptions BuildConversionOptions(Document document)
        {
            // Auto takes the format the document reports; when GetPdfAFormat returns null, the
            // target becomes PDF_A_1B.
            if (PdfAVersion == PdfAStandardVersion.Auto)
            {
                _conversionOptions.Format = document.GetPdfAFormat() ?? PdfFormat.PDF_A_1B;
            }
            else
            {
                _conversionOptions.Format = ToPdfFormat(PdfAVersion);
            }

            // Both log targets are cleared on every call, so a log file or stream from an earlier
            // call does not carry over when LogOutputSource has changed or been set to null.
            _conversionOptions.LogFileName = null;
            _conversionOptions.LogStream = null;

            if (LogOutputSource != null)
            {
                // A File source sets only LogFileName and a Stream source sets only LogStream; any
                // other DataType leaves both null. The casts assume the DataType matches the
                // concrete class and throw InvalidCastException when it does not.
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

            // The shared field is returned as it is, not a copy.
            return _conversionOptions;
        }
    }
}
