/*
 * Collects PDF/A conversion settings and input sources for PDF/A operations. Most properties read
 * and write straight through to one PdfFormatConversionOptions object held in a field, so setting
 * them changes that object at once. The PDF/A version and the log target are kept in their own
 * fields and reach the conversion options only when BuildConversionOptions runs. That method
 * resolves the target format, either the explicit version or the one detected from the document,
 * then rewrites the log settings and returns the same object. Callers therefore set properties
 * first and build per document afterwards.
 */
namespace DraneZo.LowCode
{
    public abstract class PdfAOptionsBase : IPluginOptions, IInputOptions
    {
        private PdfAStandardVersion pdfAVersion;
        private IDataSource logOutputSource;
        private readonly System.Collections.Generic.List<IDataSource> inputs = new System.Collections.Generic.List<IDataSource>();
        /// <summary>
        /// Every forwarding property below and BuildConversionOptions act on this one object; it is
        /// assigned once from PdfFormatConversionOptions.Default and, being readonly, is never
        /// replaced.
        /// </summary>
        private readonly PdfFormatConversionOptions conversionOptions = PdfFormatConversionOptions.Default;

        protected PdfAOptionsBase()
        {
        }

        public System.Collections.Generic.List<IDataSource> Inputs => inputs;

        public void AddInput(IDataSource dataSource)
        {
            Inputs.Add(dataSource);
        }

        /// <summary>
        /// Not applied until BuildConversionOptions runs; left at the enum default, it means the
        /// format is taken from the document being converted.
        /// </summary>
        public PdfAStandardVersion PdfAVersion
        {
            get
            {
                return pdfAVersion;
            }
            set
            {
                pdfAVersion = value;
            }
        }

        public bool IsLowMemoryMode
        {
            get
            {
                return conversionOptions.IsLowMemoryMode;
            }
            set
            {
                conversionOptions.IsLowMemoryMode = value;
            }
        }

        public IDataSource LogOutputSource
        {
            get
            {
                return logOutputSource;
            }
            set
            {
                logOutputSource = value;
            }
        }

        public ConvertErrorAction ErrorAction
        {
            get
            {
                return conversionOptions.ErrorAction;
            }
            set
            {
                conversionOptions.ErrorAction = value;
            }
        }

        public ConvertSoftMaskAction SoftMaskAction
        {
            get
            {
                return conversionOptions.ConvertSoftMaskAction;
            }
            set
            {
                conversionOptions.ConvertSoftMaskAction = value;
            }
        }

        public PdfANonSpecificationFlags NonSpecificationFlags
        {
            get
            {
                return conversionOptions.NonSpecificationCases;
            }
        }

        public PdfASymbolicFontEncodingStrategy SymbolicFontEncodingStrategy
        {
            get
            {
                return conversionOptions.SymbolicFontEncodingStrategy;
            }
            set
            {
                conversionOptions.SymbolicFontEncodingStrategy = value;
            }
        }

        public bool AlignText
        {
            get
            {
                return conversionOptions.AlignText;
            }
            set
            {
                // Setting AlignText also picks the segment alignment strategy: true selects
                // RestoreSegmentBounds and false selects None, so the two settings are always
                // changed together here.
                conversionOptions.AlignText = value;
                conversionOptions.AlignStrategy = value ? PdfFormatConversionOptions.SegmentAlignStrategy.RestoreSegmentBounds : PdfFormatConversionOptions.SegmentAlignStrategy.None;
            }
        }

        public PdfFormatConversionOptions.PuaProcessingStrategy PuaSymbolsProcessingStrategy
        {
            get
            {
                return conversionOptions.PuaTextProcessingStrategy;
            }
            set
            {
                conversionOptions.PuaTextProcessingStrategy = value;
            }
        }

        public bool OptimizeFileSize
        {
            get
            {
                return conversionOptions.OptimizeFileSize;
            }
            set
            {
                conversionOptions.OptimizeFileSize = value;
            }
        }

        public PdfFormatConversionOptions.RemoveFontsStrategy ExcludeFontsStrategy
        {
            get
            {
                return conversionOptions.ExcludeFontsStrategy;
            }
            set
            {
                conversionOptions.ExcludeFontsStrategy = value;
            }
        }

        public FontEmbeddingOptions FontEmbeddingOptions
        {
            get
            {
                return conversionOptions.FontEmbeddingOptions;
            }
        }

        public ToUnicodeProcessingRules UnicodeProcessingRules
        {
            get
            {
                return conversionOptions.UnicodeProcessingRules;
            }
            set
            {
                conversionOptions.UnicodeProcessingRules = value;
            }
        }

        public string IccProfileFileName
        {
            get
            {
                return conversionOptions.IccProfileFileName;
            }
            set
            {
                conversionOptions.IccProfileFileName = value;
            }
        }

        /// <summary>
        /// Maps each public version to the PdfFormat of the same name; any value without a case
        /// falls back to PDF_A_1B.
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
                case PdfAStandardVersion.PDF_A_4: return PdfFormat.PDF_A_4;
                case PdfAStandardVersion.PDF_A_4E: return PdfFormat.PDF_A_4E;
                case PdfAStandardVersion.PDF_A_4F: return PdfFormat.PDF_A_4F;
                default: return PdfFormat.PDF_A_1B;
            }
        }

        /// <summary>
        /// Reverse of ToPdfFormat for the eleven PDF/A formats listed; any other PdfFormat value
        /// yields PDF_A_1B.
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
                case PdfFormat.PDF_A_4: return PdfAStandardVersion.PDF_A_4;
                case PdfFormat.PDF_A_4E: return PdfAStandardVersion.PDF_A_4E;
                case PdfFormat.PDF_A_4F: return PdfAStandardVersion.PDF_A_4F;
                default: return PdfAStandardVersion.PDF_A_1B;
            }
        }

        /// <summary>
        /// Resolves the output format and log target for one document and returns the shared
        /// conversion options object, so each call overwrites what the previous call set.
        /// </summary>
        internal PdfFormatConversionOptions BuildConversionOptions(Document document)
        {
            // A version equal to the enum default counts as unset; the document's own PDF/A format
            // is then used, or PDF_A_1B when GetPdfAFormat returns null.
            if (PdfAVersion == default(PdfAStandardVersion))
            {
                System.Nullable<PdfFormat> detectedFormat = document.GetPdfAFormat();
                conversionOptions.Format = detectedFormat ?? PdfFormat.PDF_A_1B;
            }
            else
            {
                conversionOptions.Format = ToPdfFormat(PdfAVersion);
            }

            // Both log targets are cleared first because the options object is reused: without
            // this, a file name from an earlier call would survive a later call that logs to a
            // stream or has no log source.
            conversionOptions.LogFileName = null;
            conversionOptions.LogStream = null;

            if (LogOutputSource != null)
            {
                // Only File and Stream sources set a target; any other data type leaves both log
                // fields null.
                switch (LogOutputSource.DataType)
                {
                    case DataType.File:
                        conversionOptions.LogFileName = ((FileDataSource)LogOutputSource).Path;
                        break;
                    case DataType.Stream:
                        conversionOptions.LogStream = ((StreamDataSource)LogOutputSource).Data;
                        break;
                }
            }

            return conversionOptions;
        }
    }
}
