/*
 * Holds the settings for a PDF/A conversion and turns them into one reusable
 * PdfFormatConversionOptions instance. Most properties pass straight through to fields of that
 * instance, so setting them changes it at once. The target version and the log destination are
 * kept apart and are only written into it when BuildConversionOptions runs. Callers set the
 * properties and add inputs first, then call BuildConversionOptions once per document to get the
 * prepared options.
 */
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    public abstract class PdfAOptionsBase : IPluginOptions, IInputProvider
    {
        /// <summary>
        /// Defaults to the enum's zero value; BuildConversionOptions checks for
        /// PdfAStandardVersion.None and, in that case, takes the format from the document.
        /// </summary>
        private PdfAStandardVersion _pdfAVersion;
        /// <summary>
        /// Set to a file or stream data source to receive the conversion log; any other data type
        /// leaves both log targets null.
        /// </summary>
        private IDataSource _conversionLogSource;
        private readonly List<IDataSource> _inputs = new List<IDataSource>();

        /// <summary>
        /// Many properties below read and write this single instance, and BuildConversionOptions
        /// returns it directly rather than a new object.
        /// </summary>
        private readonly PdfFormatConversionOptions conversionOptions = PdfFormatConversionOptions.Default;

        protected PdfAOptionsBase()
        {
        }

        public List<IDataSource> Inputs => _inputs;

        public void AddInput(IDataSource dataSource)
        {
            Inputs.Add(dataSource);
        }

        public PdfAStandardVersion PdfAVersion
        {
            get => _pdfAVersion;
            set => _pdfAVersion = value;
        }

        public bool IsLowMemoryMode
        {
            get => conversionOptions.IsLowMemoryMode;
            set => conversionOptions.IsLowMemoryMode = value;
        }

        public IDataSource LogOutputSource
        {
            get => _conversionLogSource;
            set => _conversionLogSource = value;
        }

        public ConvertErrorAction ErrorAction
        {
            get => conversionOptions.ErrorAction;
            set => conversionOptions.ErrorAction = value;
        }

        public ConvertSoftMaskAction SoftMaskAction
        {
            get => conversionOptions.ConvertSoftMaskAction;
            set => conversionOptions.ConvertSoftMaskAction = value;
        }

        public PdfANonSpecificationFlags NonSpecificationFlags => conversionOptions.NonSpecificationCases;

        public PdfASymbolicFontEncodingStrategy SymbolicFontEncodingStrategy
        {
            get => conversionOptions.SymbolicFontEncodingStrategy;
            set => conversionOptions.SymbolicFontEncodingStrategy = value;
        }

        /// <summary>
        /// The getter reads only AlignText, but the setter also picks a matching AlignStrategy:
        /// true gives RestoreSegmentBounds and false gives None.
        /// </summary>
        public bool AlignText
        {
            get => conversionOptions.AlignText;
            set
            {
                conversionOptions.AlignText = value;
                conversionOptions.AlignStrategy = value
                    ? PdfFormatConversionOptions.SegmentAlignStrategy.RestoreSegmentBounds
                    : PdfFormatConversionOptions.SegmentAlignStrategy.None;
            }
        }

        public PdfFormatConversionOptions.PuaProcessingStrategy PuaSymbolsProcessingStrategy
        {
            get => conversionOptions.PuaTextProcessingStrategy;
            set => conversionOptions.PuaTextProcessingStrategy = value;
        }

        public bool OptimizeFileSize
        {
            get => conversionOptions.OptimizeFileSize;
            set => conversionOptions.OptimizeFileSize = value;
        }

        public PdfFormatConversionOptions.RemoveFontsStrategy ExcludeFontsStrategy
        {
            get => conversionOptions.ExcludeFontsStrategy;
            set => conversionOptions.ExcludeFontsStrategy = value;
        }

        public FontEmbeddingOptions FontEmbeddingOptions => conversionOptions.FontEmbeddingOptions;

        public ToUnicodeProcessingRules UnicodeProcessingRules
        {
            get => conversionOptions.UnicodeProcessingRules;
            set => conversionOptions.UnicodeProcessingRules = value;
        }

        public string IccProfileFileName
        {
            get => conversionOptions.IccProfileFileName;
            set => conversionOptions.IccProfileFileName = value;
        }

        /// <summary>
        /// Maps the public version enum to the matching PdfFormat value one-to-one; any value not
        /// listed falls back to PDF_A_1B.
        /// </summary>
        private static PdfFormat ConvertPdfAVersionToPdfFormat(PdfAStandardVersion pdfAVersion)
        {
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
                default:
                    return PdfFormat.PDF_A_1B;
            }
        }

        /// <summary>
        /// Inverse of ConvertPdfAVersionToPdfFormat; a PdfFormat that is not one of the PDF/A
        /// values listed maps to PDF_A_1B.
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
                default:
                    return PdfAStandardVersion.PDF_A_1B;
            }
        }

        /// <summary>
        /// Fills in Format and the log target on the shared options object and returns that same
        /// object.
        /// </summary>
        internal PdfFormatConversionOptions BuildConversionOptions(Document document)
        {
            // With no explicit version, the document's own source format is used; a null result
            // falls back to PDF_A_1B.
            if (PdfAVersion == PdfAStandardVersion.None)
            {
                conversionOptions.Format = document.GetSourceFormat() ?? PdfFormat.PDF_A_1B;
            }
            else
            {
                conversionOptions.Format = ConvertPdfAVersionToPdfFormat(PdfAVersion);
            }

            // Both log targets are cleared first because the options object is reused across
            // calls, so a log path or stream from an earlier call would otherwise carry over.
            conversionOptions.LogFileName = null;
            conversionOptions.LogStream = null;

            if (LogOutputSource != null)
            {
                switch (LogOutputSource.DataType)
                {
                    // File sources write the log to a path, stream sources to the caller's stream;
                    // only one of the two targets is set per call.
                    case DataType.File:
                        conversionOptions.LogFileName = ((FileDataSource) LogOutputSource).Path;
                        break;
                    case DataType.Stream:
                        conversionOptions.LogStream = ((StreamDataSource) LogOutputSource).Data;
                        break;
                }
            }

            return conversionOptions;
        }
    }
}
