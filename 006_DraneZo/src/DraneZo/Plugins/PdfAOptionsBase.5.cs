/*
 * Collects PDF/A conversion settings and input data sources, and most properties read and write
 * straight through to one PdfFormatConversionOptions instance. The target version and the log
 * destination are kept in separate fields and take effect only when BuildConversionOptions runs.
 * That method picks the output format and log target for a given document and returns the same
 * options instance. GetPdfAFormat and ToStandardVersion translate between the two version
 * enumerations in opposite directions, and both fall back to PDF/A-1B for values they do not list.
 */
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Plugins
{
    public abstract class PdfAOptionsBase : IPluginOptions, IPluginHost
    {
        /// <summary>
        /// Target version, kept outside _options and turned into a PdfFormat only by
        /// BuildConversionOptions; None makes that method take the format from the document
        /// instead.
        /// </summary>
        private PdfAStandardVersion _pdfAVersion;

        /// <summary>
        /// Log destination read by BuildConversionOptions; only file and stream sources are
        /// applied, and any other type leaves both log settings cleared.
        /// </summary>
        private IDataSource _logOutputSource;

        private readonly List<IDataSource> _inputs = new List<IDataSource>();
        /// <summary>
        /// Backing store for most public properties below, whose getters and setters act on this
        /// object directly; BuildConversionOptions returns this same instance rather than a new
        /// one.
        /// </summary>
        private readonly PdfFormatConversionOptions _options = PdfFormatConversionOptions.Default;

        protected PdfAOptionsBase()
        {
        }

        public List<IDataSource> Inputs => _inputs;

        /// <summary>
        /// Appends without checking for null or duplicates; call order sets the order of Inputs.
        /// </summary>
        public void AddInput(IDataSource dataSource)
        {
            Inputs.Add(dataSource);
        }
        
        /// <summary>
        /// Format PDF conversion to PDF/A
        /// </summary>
        public PdfAStandardVersion PdfAVersion
        {
            get => _pdfAVersion;
            set => _pdfAVersion = value;
        }

        public bool IsLowMemoryMode
        {
            get => _options.IsLowMemoryMode;
            set => _options.IsLowMemoryMode = value;
        }

        public IDataSource LogOutputSource
        {
            get => _logOutputSource;
            set => _logOutputSource = value;
        }

        public ConvertErrorAction ErrorAction
        {
            get => _options.ErrorAction;
            set => _options.ErrorAction = value;
        }

        public ConvertSoftMaskAction SoftMaskAction
        {
            get => _options.ConvertSoftMaskAction;
            set => _options.ConvertSoftMaskAction = value;
        }

        public PdfANonSpecificationFlags NonSpecificationFlags => _options.NonSpecificationCases;

        public PdfASymbolicFontEncodingStrategy SymbolicFontEncodingStrategy
        {
            get => _options.SymbolicFontEncodingStrategy;
            set => _options.SymbolicFontEncodingStrategy = value;
        }

        public bool AlignText
        {
            get => _options.AlignText;
            set
            {
                // Turning alignment on also selects the RestoreSegmentBounds strategy, and turning
                // it off resets the strategy to None, so the two settings stay paired; the
                // strategy has no property of its own here.
                _options.AlignText = value;
                _options.AlignStrategy = value
                    ? PdfFormatConversionOptions.SegmentAlignStrategy.RestoreSegmentBounds
                    : PdfFormatConversionOptions.SegmentAlignStrategy.None;
            }
        }

        public PdfFormatConversionOptions.PuaProcessingStrategy PuaSymbolsProcessingStrategy
        {
            get => _options.PuaTextProcessingStrategy;
            set => _options.PuaTextProcessingStrategy = value;
        }

        public bool OptimizeFileSize
        {
            get => _options.OptimizeFileSize;
            set => _options.OptimizeFileSize = value;
        }

        public PdfFormatConversionOptions.RemoveFontsStrategy ExcludeFontsStrategy
        {
            get => _options.ExcludeFontsStrategy;
            set => _options.ExcludeFontsStrategy = value;
        }

        public FontEmbeddingOptions FontEmbeddingOptions => _options.FontEmbeddingOptions;

        public ToUnicodeProcessingRules UnicodeProcessingRules
        {
            get => _options.UnicodeProcessingRules;
            set => _options.UnicodeProcessingRules = value;
        }

        public string IccProfileFileName
        {
            get => _options.IccProfileFileName;
            set => _options.IccProfileFileName = value;
        }

        /// <summary>
        /// Maps the public version enum to the PdfFormat used for conversion; any unlisted value
        /// falls back to PDF_A_1B, though BuildConversionOptions handles None before calling this.
        /// </summary>
        private static PdfFormat GetPdfAFormat(PdfAStandardVersion version)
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
        /// Inverse of GetPdfAFormat for the eleven listed formats; any other PdfFormat, including
        /// non-PDF/A ones, maps to PDF_A_1B.
        /// </summary>
        internal static PdfAStandardVersion ToStandardVersion(PdfFormat format) =>
            format switch
            {
                PdfFormat.PDF_A_1A => PdfAStandardVersion.PDF_A_1A,
                PdfFormat.PDF_A_1B => PdfAStandardVersion.PDF_A_1B,
                PdfFormat.PDF_A_2A => PdfAStandardVersion.PDF_A_2A,
                PdfFormat.PDF_A_3A => PdfAStandardVersion.PDF_A_3A,
                PdfFormat.PDF_A_2B => PdfAStandardVersion.PDF_A_2B,
                PdfFormat.PDF_A_2U => PdfAStandardVersion.PDF_A_2U,
                PdfFormat.PDF_A_3B => PdfAStandardVersion.PDF_A_3B,
                PdfFormat.PDF_A_3U => PdfAStandardVersion.PDF_A_3U,
                PdfFormat.PDF_A_4 => PdfAStandardVersion.PDF_A_4,
                PdfFormat.PDF_A_4E => PdfAStandardVersion.PDF_A_4E,
                PdfFormat.PDF_A_4F => PdfAStandardVersion.PDF_A_4F,
                _ => PdfAStandardVersion.PDF_A_1B
            };

        /// <summary>
        /// Finalises the shared options for one document and returns them; because the same
        /// instance is changed on every call, options built for one document change if this is
        /// called again for another.
        /// </summary>
        internal PdfFormatConversionOptions BuildConversionOptions(Document document)
        {
            if (PdfAVersion == PdfAStandardVersion.None)
            {
                // With no explicit version the document's own format is reused, and when
                // GetOriginFormat gives null the format defaults to PDF_A_1B.
                var format = document.GetOriginFormat();
                
                _options.Format = format is null ? PdfFormat.PDF_A_1B : format.Value;
            }
            else
            {
                _options.Format = GetPdfAFormat(PdfAVersion);
            }

            // Both log targets are cleared first so a log file or stream set by an earlier call
            // does not carry over when LogOutputSource is now null or of another type.
            _options.LogFileName = null;
            _options.LogStream = null;

            if (LogOutputSource != null)
            {
                // The casts rely on DataType matching the concrete class: a File source must be a
                // FileDataSource and a Stream source a StreamDataSource, or the cast throws.
                switch (LogOutputSource.DataType)
                {
                    case DataType.File: _options.LogFileName = ((FileDataSource)LogOutputSource).Path; break;
                    case DataType.Stream: _options.LogStream = ((StreamDataSource)LogOutputSource).Data; break;
                }
            }

            return _options;
        }
    }
}
