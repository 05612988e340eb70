using System;
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Options for PDF/A conversion.
    /// </summary>
    public abstract class PdfAOptionsBase : IPluginOptions, IInputOptions
    {
        /// <summary>
        /// Holds the requested level. NotSet means BuildConversionOptions takes the level from the
        /// document instead.
        /// </summary>
        private PdfAStandardVersion _pdfAStandardVersion;
        private readonly List<IDataSource> _inputs = new List<IDataSource>();
        private IDataSource _outputDataSource;
        /// <summary>
        /// Most properties below read and write this one instance. BuildConversionOptions also
        /// returns this same object, so setters called after a build change what that build
        /// returned.
        /// </summary>
        private readonly PdfFormatConversionOptions _conversionOptions = PdfFormatConversionOptions.Default;

        protected PdfAOptionsBase()
        {
        }

        public List<IDataSource> Inputs => _inputs;

        /// <summary>
        /// Inputs are not checked for null or duplicates, and they stay in the order they were
        /// added.
        /// </summary>
        public void AddInput(IDataSource dataSource)
        {
            Inputs.Add(dataSource);
        }

        public PdfAStandardVersion PdfAVersion
        {
            get => _pdfAStandardVersion;
            set => _pdfAStandardVersion = value;
        }

        /// <summary>
        /// Uses low memory mode for initial PDF analysis.
        /// PdfA versions 2, 3, 4 required more memory to convert documents, so we use this flag to avoid <see cref="OutOfMemoryException"/>
        /// </summary>
        public bool IsLowMemoryMode
        {
            get => _conversionOptions.IsLowMemoryMode;

            set => _conversionOptions.IsLowMemoryMode = value;
        }
        
        /// <summary>
        ///  Gets or sets a <see cref="IDataSource"/> object to be used for holding error log. By default error messages are written on Console window (output stream). 
        /// </summary>
        public IDataSource LogOutputSource
        {
            // When this is null, BuildConversionOptions leaves both LogFileName and LogStream
            // null.
            get => _outputDataSource;

            set => _outputDataSource = value;
        }

        
        /// <summary>
        /// An error action that identifies what must be done if an error occurs during the PDF/A or PDF/UA conversion.
        /// </summary>
        public ConvertErrorAction ErrorAction
        {
            get => _conversionOptions.ErrorAction;
            set => _conversionOptions.ErrorAction = value;
        }

        /// <summary>
        /// Specifies whether to flatten SMask softmasks in images and convert to Fill blending mode and whether to process graphic objects which use them.
        /// </summary>
        public ConvertSoftMaskAction SoftMaskAction
        {
            get => _conversionOptions.ConvertSoftMaskAction;
            set => _conversionOptions.ConvertSoftMaskAction = value;
        }

        /// <summary>
        /// In some cases the file can be converted so that it is detected as compliant to PDF/A format, but does not really comply
        /// with the PDF/A standard. For example, when calling <see cref="Document.IsPdfaCompliant()"/>
        /// `result.IsCompliant` is true, but `result.PdfASpecificationIssues`
        /// contains records with the description of the issues which occur.
        /// These cases are called <i>Non-specification</i> cases.
        /// This property defines what non-specification cases should be corrected.
        /// By default, all these cases will
        /// be corrected and conversion will be performed successfully or an error occurs.
        /// </summary>
        public PdfANonSpecificationFlags NonSpecificationFlags => _conversionOptions.NonSpecificationCases;

        /// <summary>
        /// Gets or sets a strategy for embedding symbolic fonts.
        /// </summary>
        public PdfASymbolicFontEncodingStrategy SymbolicFontEncodingStrategy
        {
            get => _conversionOptions.SymbolicFontEncodingStrategy;
            set => _conversionOptions.SymbolicFontEncodingStrategy = value;
        }

        /// <summary>
        /// Specifies whether to align the text to its original position during conversion process.
        /// </summary>
        public bool AlignText
        {
            get => _conversionOptions.AlignText;
            // AlignText and AlignStrategy are always set together. True gives RestoreSegmentBounds
            // and false gives None, so the two cannot disagree.
            set
            {
                // Align the text if required
                _conversionOptions.AlignText = value;
                _conversionOptions.AlignStrategy = value
                    ? PdfFormatConversionOptions.SegmentAlignStrategy.RestoreSegmentBounds
                    : PdfFormatConversionOptions.SegmentAlignStrategy.None;
            }
        }

        /// <summary>
        /// Gets or sets a strategy for working with symbols from private use code area (0xE000 - 0xF8FF).
        /// </summary>
        public PdfFormatConversionOptions.PuaProcessingStrategy PuaSymbolsProcessingStrategy
        {
            get => _conversionOptions.PuaTextProcessingStrategy;
            set => _conversionOptions.PuaTextProcessingStrategy = value;
        }

        /// <summary>
        /// Specifies whether to optimize the result file size by replacing the same embedded files (fonts, images and etc.)
        /// with links to the first instance, during conversion process.
        /// </summary>
        public bool OptimizeFileSize
        {
            get => _conversionOptions.OptimizeFileSize;
            set => _conversionOptions.OptimizeFileSize = value;
        }
        
        /// <summary>
        /// Gets the <see cref="PdfFormatConversionOptions.RemoveFontsStrategy"/> for exclude fonts from PDFA document <see cref="_pdfAStandardVersion"/>.
        /// </summary>
        /// <remarks>
        /// Fonts can be either removed or replaced.
        /// </remarks>
        public PdfFormatConversionOptions.RemoveFontsStrategy ExcludeFontsStrategy
        {
            get => _conversionOptions.ExcludeFontsStrategy;
            set => _conversionOptions.ExcludeFontsStrategy = value;
        }
        
        /// <summary>
        /// Gets <see cref="FontEmbeddingOptions"/> settings for font embedding.
        /// </summary>
        /// <remarks>
        /// The property allows to specify the directories for searching the fonts, map a font to a main one and etc.
        /// </remarks>
        public FontEmbeddingOptions FontEmbeddingOptions => _conversionOptions.FontEmbeddingOptions;

        /// <summary>
        /// Gets or sets the options for Unicode processing at conversion.
        /// </summary>
        public ToUnicodeProcessingRules UnicodeProcessingRules
        {
            get => _conversionOptions.UnicodeProcessingRules;
            set => _conversionOptions.UnicodeProcessingRules = value;
        }

        /// <summary>
        /// Gets or sets the ICC profile file name to be used instead of default one during conversion.
        /// </summary>
        public string IccProfileFileName
        {
            get => _conversionOptions.IccProfileFileName;
            set => _conversionOptions.IccProfileFileName = value;
        }

        /// <summary>
        /// Any value not listed, NotSet included, falls back to PDF_A_1B.
        /// </summary>
        private static PdfFormat ToEngineFormat(PdfAStandardVersion version)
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
        /// This is the reverse of ToEngineFormat. A format that is not PDF/A maps to PDF_A_1B.
        /// </summary>
        internal static PdfAStandardVersion ToStandardVersion(PdfFormat version)
        {
            switch (version)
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
        /// This fills in Format and the log target on the shared options object and returns that
        /// same instance. It is not a copy.
        /// </summary>
        internal PdfFormatConversionOptions BuildConversionOptions(Document doc)
        {
            if (PdfAVersion == PdfAStandardVersion.NotSet)
            {
                // Detect version from document
                _conversionOptions.Format = doc.GetPdfAOutputFormat() ?? PdfFormat.PDF_A_1B;
            }
            else
            {
                _conversionOptions.Format = ToEngineFormat(PdfAVersion);
            }

            // Both log targets are cleared first, so a target set by an earlier build does not
            // carry over. Afterwards at most one of them is set.
            _conversionOptions.LogFileName = null;
            _conversionOptions.LogStream = null;
            
            if (LogOutputSource != null)
            {
                // Only File and Stream sources are handled. Any other data type leaves the log
                // target unset.
                switch (LogOutputSource.DataType)
                {
                    case DataType.File:
                        _conversionOptions.LogFileName = ((FileDataSource)LogOutputSource).Path;
                        break;
                    
                    case DataType.Stream:
                        // The caller's stream is handed over as it is, and this class never
                        // disposes it.
                        _conversionOptions.LogStream = ((StreamDataSource) LogOutputSource).Data;
                        break;
                }
            }

            return _conversionOptions;
        }
    }
}
