/*
 * Holds the settings for a PDF/A conversion and turns them into the conversion options object that
 * a conversion run uses. Most properties read and write straight through one
 * PdfFormatConversionOptions held in a field, so setting a property changes that object at once.
 * Only the target version and the log destination are kept in fields of their own.
 * BuildConversionOptions must be called with the document being converted: it resolves the version
 * into a PdfFormat, rewrites the log target fields, and returns that same held object rather than
 * a new one. Two static switches map between the version enum and PdfFormat, one in each
 * direction.
 */
#pragma warning disable 1591

using System.Collections.Generic;

namespace DraneZo.Plugins
{
    public abstract class PdfAOptionsBase : IPluginOptions, IInputCollector
    {
        /// <summary>
        /// PDF_A_AUTO is not mapped by ConvertToPdfFormat; BuildConversionOptions handles it first
        /// by asking the document for a format.
        /// </summary>
        private PdfAStandardVersion pdfAVersion;
        /// <summary>
        /// Only a File or Stream source becomes a log target; any other data type leaves both log
        /// fields null.
        /// </summary>
        private IDataSource logOutputSource;
        private readonly List<IDataSource> inputs = new List<IDataSource>();
        /// <summary>
        /// The single options object that every pass-through property below reads and writes, and
        /// the one BuildConversionOptions hands back.
        /// </summary>
        private readonly PdfFormatConversionOptions pdfFormatConversionOptions = PdfFormatConversionOptions.Default;

        protected PdfAOptionsBase() { }

        public List<IDataSource> Inputs => inputs;
        /// <summary>
        /// Appends without checking for null or duplicates, so a source added twice stays in the
        /// list twice.
        /// </summary>
        public void AddInput(IDataSource dataSource) { Inputs.Add(dataSource); }

        public PdfAStandardVersion PdfAVersion
        {
            get => pdfAVersion;
            set => pdfAVersion = value;
        }
        public bool IsLowMemoryMode
        {
            get => pdfFormatConversionOptions.IsLowMemoryMode;
            set => pdfFormatConversionOptions.IsLowMemoryMode = value;
        }

        public IDataSource LogOutputSource
        {
            get => logOutputSource;
            set => logOutputSource = value;
        }

        public ConvertErrorAction ErrorAction
        {
            get => pdfFormatConversionOptions.ErrorAction;
            set => pdfFormatConversionOptions.ErrorAction = value;
        }

        public ConvertSoftMaskAction SoftMaskAction
        {
            get => pdfFormatConversionOptions.ConvertSoftMaskAction;
            set => pdfFormatConversionOptions.ConvertSoftMaskAction = value;
        }

        public PdfANonSpecificationFlags NonSpecificationFlags => pdfFormatConversionOptions.NonSpecificationCases;

        public PdfASymbolicFontEncodingStrategy SymbolicFontEncodingStrategy
        {
            get =>  pdfFormatConversionOptions.SymbolicFontEncodingStrategy;
            set => pdfFormatConversionOptions.SymbolicFontEncodingStrategy = value;
        }

        /// <summary>
        /// Setting this also overwrites AlignStrategy: true selects RestoreSegmentBounds and false
        /// selects None. Any strategy set on the inner object by other means is replaced on each
        /// assignment.
        /// </summary>
        public bool AlignText
        {
            get => pdfFormatConversionOptions.AlignText;
            set
            {
                pdfFormatConversionOptions.AlignText = value; 
                pdfFormatConversionOptions.AlignStrategy = value ? PdfFormatConversionOptions.SegmentAlignStrategy.RestoreSegmentBounds : PdfFormatConversionOptions.SegmentAlignStrategy.None;
            }
        }

        public PdfFormatConversionOptions.PuaProcessingStrategy PuaSymbolsProcessingStrategy
        {
            get => pdfFormatConversionOptions.PuaTextProcessingStrategy;
            set => pdfFormatConversionOptions.PuaTextProcessingStrategy = value;
        }

        public bool OptimizeFileSize
        {
            get => pdfFormatConversionOptions.OptimizeFileSize;
            set => pdfFormatConversionOptions.OptimizeFileSize = value;
        }

        public PdfFormatConversionOptions.RemoveFontsStrategy ExcludeFontsStrategy
        {
            get => pdfFormatConversionOptions.ExcludeFontsStrategy;
            set => pdfFormatConversionOptions.ExcludeFontsStrategy = value;
        }

        public FontEmbeddingOptions FontEmbeddingOptions => pdfFormatConversionOptions.FontEmbeddingOptions;

        public ToUnicodeProcessingRules UnicodeProcessingRules
        {
            get => pdfFormatConversionOptions.UnicodeProcessingRules;
            set => pdfFormatConversionOptions.UnicodeProcessingRules = value;
        }

        public string IccProfileFileName
        {
            get => pdfFormatConversionOptions.IccProfileFileName;
            set => pdfFormatConversionOptions.IccProfileFileName = value;
        }
        /// <summary>
        /// Maps each listed version to the PdfFormat of the same name; any other value, including
        /// PDF_A_AUTO, falls back to PDF_A_1B.
        /// </summary>
        private static PdfFormat ConvertToPdfFormat(PdfAStandardVersion standartVersion)
        {
            switch (standartVersion)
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
        /// Inverse of ConvertToPdfFormat for the eleven listed formats. Any other PdfFormat comes
        /// back as PDF_A_1B, so a round trip keeps its value only for those eleven.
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
        /// Resolves the target format. For example, PDF_A_AUTO with a document whose
        /// ChooseDefaultPdfAFormat yields null ends as PDF_A_1B, while PDF_A_2U maps directly to
        /// PDF_A_2U.
        /// </summary>
        internal PdfFormatConversionOptions BuildConversionOptions(Document pdfDocument)
        {
            if (pdfAVersion == PdfAStandardVersion.PDF_A_AUTO)
                pdfFormatConversionOptions.Format = pdfDocument.ChooseDefaultPdfAFormat() ?? PdfFormat.PDF_A_1B;
            else
                pdfFormatConversionOptions.Format = ConvertToPdfFormat(pdfAVersion);
            // Both log fields are cleared first so that a target from an earlier call does not
            // survive when the source is removed or switched between file and stream.
            pdfFormatConversionOptions.LogFileName = null;
            pdfFormatConversionOptions.LogStream = null;
            if (logOutputSource != null)
            {
                switch (logOutputSource.DataType)
                {
                    case DataType.File:
                        pdfFormatConversionOptions.LogFileName = ((FileDataSource)logOutputSource).Path;
                        break;
                    case DataType.Stream:
                        pdfFormatConversionOptions.LogStream = ((StreamDataSource)logOutputSource).Data;
                        break;
                }
            }
            // Returns the held object itself, so later changes through this class's properties
            // also show in what the caller received.
            return pdfFormatConversionOptions;
        }
    }
}
