using System.Collections.Generic;
using System;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents a base class for pdfA standards conversion.
    /// </summary>
    public abstract class PdfAOptionsBase : IPluginOptions, IInputOptions
    {
        PdfAStandardVersion pdfAVersion;
        private IDataSource logOutputSource;
        /// <summary>
        /// The list is exposed directly through Inputs, so callers can add, remove or clear entries
        /// without going through AddInput.
        /// </summary>
        private readonly List<IDataSource> inputs = new List<IDataSource>();
        /// <summary>
        /// Every option property below reads and writes this one object, and BuildConversionOptions
        /// returns the same instance after filling in format and log fields.
        /// </summary>
        private readonly PdfFormatConversionOptions convertOptions = PdfFormatConversionOptions.Default;

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfAOptionsBase" /> class.
        /// </summary>
        protected PdfAOptionsBase()
        {
        }

        /// <summary>
        /// Gets a list of input documents.
        /// </summary>
        /// <value>The list of the input documents.</value>
        public List<IDataSource> Inputs { get { return this.inputs; } }

        /// <summary>
        /// Add the data source to the input list.
        /// </summary>
        /// <param name="dataSource">An object of IDataSource.</param>
        public void AddInput(IDataSource dataSource)
        {
            // No null or duplicate check; the same source added twice stays in the list twice.
            this.Inputs.Add(dataSource);
        }

        /// <summary>
        /// Gets or sets the pdfA version.
        /// </summary>
        /// <value>PdfA version</value>
        public PdfAStandardVersion PdfAVersion
        {
            get { return this.pdfAVersion; }
            set { this.pdfAVersion = value; }
        }

        /// <summary>
        /// Specifies use or not use low memory mode.
        /// </summary>
        /// <value> <c>Value = true</c> if use low memory mode; otherwise, <c>Value = false</c>.</value>
        public bool IsLowMemoryMode
        {
            get
            {
                return this.convertOptions.IsLowMemoryMode;
            }
            set
            {
                this.convertOptions.IsLowMemoryMode = value;
            }
        }

        /// <summary>
        /// Gets or sets the log output source.
        /// </summary>
        /// <value>The source of the log file.</value>
        public IDataSource LogOutputSource
        {
            get
            {
                return this.logOutputSource;
            }
            set
            {
                this.logOutputSource = value;
            }
        }

        /// <summary>
        /// Gets or sets the error action.
        /// </summary>
        /// <value>Actions that should be performed when error occurs.</value>
        public ConvertErrorAction ErrorAction
        {
            get { return this.convertOptions.ErrorAction; }
            set { this.convertOptions.ErrorAction = value; }
        }

        /// <summary>
        /// Gets or sets the convert soft mask action.
        /// </summary>
        /// <value>Actions that should be performed with SMask(s).</value>
        public ConvertSoftMaskAction SoftMaskAction
        {
            get { return this.convertOptions.ConvertSoftMaskAction; }
            set { this.convertOptions.ConvertSoftMaskAction = value; }
        }

        /// <summary>
        /// Gets disabled flags for non-specification cases.
        /// </summary>
        /// <value>Flags that disable specification violation prevention.</value>
        public PdfANonSpecificationFlags NonSpecificationFlags
        {
            // Read-only here; the value comes straight from the conversion options.
            get { return this.convertOptions.NonSpecificationCases; }
        }

        /// <summary>
        /// Gets or sets the symbolic font encoding strategy.
        /// </summary>
        /// <value>The strategy of encoding symbolic fonts.</value>
        public PdfASymbolicFontEncodingStrategy SymbolicFontEncodingStrategy
        {
            get { return this.convertOptions.SymbolicFontEncodingStrategy; }
            set { this.convertOptions.SymbolicFontEncodingStrategy = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether text should be aligned.
        /// </summary>
        /// <value>
        /// <c>true</c> if align; otherwise, <c>false</c>.
        /// </value>
        /// <returns>
        /// Flag value.
        /// </returns>
        public bool AlignText
        {
            get { return this.convertOptions.AlignText; }
            set
            {
                this.convertOptions.AlignText = value;
                // The getter reads only AlignText, so the strategy is kept in step here: true
                // selects RestoreSegmentBounds, false resets it to None.
                this.convertOptions.AlignStrategy = value
                    ? PdfFormatConversionOptions.SegmentAlignStrategy.RestoreSegmentBounds
                    : PdfFormatConversionOptions.SegmentAlignStrategy.None;
            }
        }

        /// <summary>
        /// Gets or sets a strategy that handles rendering of PUA symbols as TextSegments.
        /// </summary>
        /// <value>A strategy that handles rendering of PUA symbols as TextSegments.</value>
        public PdfFormatConversionOptions.PuaProcessingStrategy PuaSymbolsProcessingStrategy
        {
            get { return this.convertOptions.PuaTextProcessingStrategy; }
            set { this.convertOptions.PuaTextProcessingStrategy = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether file should be optimized to reduce its size.
        /// </summary>
        /// <value>
        /// <c>true</c> if optimize file size; otherwise, <c>false</c>.
        /// </value>
        /// <returns>
        ///  Flag value.
        /// </returns>
        public bool OptimizeFileSize
        {
            get { return this.convertOptions.OptimizeFileSize; }
            set { this.convertOptions.OptimizeFileSize = value; }
        }

        /// <summary>
        /// Gets or sets the remove fonts strategy.
        /// </summary>
        /// <value>The remove fonts strategy.</value>
        public PdfFormatConversionOptions.RemoveFontsStrategy ExcludeFontsStrategy
        {
            get { return this.convertOptions.ExcludeFontsStrategy; }
            set { this.convertOptions.ExcludeFontsStrategy = value; }
        }

        /// <summary>
        /// Gets a value that specifies rules for embedding fonts to document.
        /// </summary>
        /// <value>Value that specifies rules for embedding fonts to document.</value>
        public FontEmbeddingOptions FontEmbeddingOptions
        {
            // Get-only; rules are changed on the returned object, which is the one held by the
            // conversion options.
            get
            {
                return convertOptions.FontEmbeddingOptions;
            }
        }

        /// <summary>
        /// Used to specify processing rules for font ToUnicode maps.
        /// </summary>
        public ToUnicodeProcessingRules UnicodeProcessingRules
        {
            get
            {
                return convertOptions.UnicodeProcessingRules;
            }
            set
            {
                convertOptions.UnicodeProcessingRules = value;
            }
        }

        /// <summary>
        /// Gets or sets the ICC profile file name.
        /// </summary>
        /// <value>The name of the ICC profile file.</value>
        public string IccProfileFileName
        {
            get { return this.convertOptions.IccProfileFileName; }
            set { this.convertOptions.IccProfileFileName = value; }
        }

        /// <summary>
        /// Applies the pdfa version value to pdf format convert options.
        /// </summary>
        /// <param name="version">The version of pdf/a standard.</param>
        /// <returns>Convertion format of pdf/a document.</returns>
        private static PdfFormat SetConvertVersion(PdfAStandardVersion version)
        {
            // This only maps the value and does not touch convertOptions. Any value not listed
            // falls back to PDF_A_1B.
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
        /// Inverse of SetConvertVersion. A format that is not PDF/A, or is not listed, maps to
        /// PDF_A_1B.
        /// </summary>
        internal static PdfAStandardVersion ToStandardVersion(PdfFormat version)
        {
            switch (version)
            {
                case PdfFormat.PDF_A_1A:
                    return PdfAStandardVersion.PDF_A_1A;
                case PdfFormat.PDF_A_1B:
                    return PdfAStandardVersion.PDF_A_1B;
                case PdfFormat.PDF_A_2A:
                    return PdfAStandardVersion.PDF_A_2A;
                case PdfFormat.PDF_A_2B:
                    return PdfAStandardVersion.PDF_A_2B;
                case PdfFormat.PDF_A_2U:
                    return PdfAStandardVersion.PDF_A_2U;
                case PdfFormat.PDF_A_3A:
                    return PdfAStandardVersion.PDF_A_3A;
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

            return PdfAStandardVersion.PDF_A_1B;
        }

        /// <summary>
        /// Prepares convert options by setting user options which were specified to current proccessing file.
        /// </summary>
        /// <param name="document">The document being converted.</param>
        /// <returns>The prepared conversion options.</returns>
        internal PdfFormatConversionOptions BuildConversionOptions(Document document)
        {
            // Unknown means the target comes from the document itself. If the document reports no
            // format, PDF_A_1B is used.
            if (this.PdfAVersion == PdfAStandardVersion.Unknown)
            {
                PdfFormat? convertVersion = document.GetPdfFormat();
                this.convertOptions.Format = convertVersion.HasValue ? convertVersion.Value : PdfFormat.PDF_A_1B;
            }
            else
            {
                this.convertOptions.Format = SetConvertVersion(this.PdfAVersion);
            }

            // Both log targets are cleared on every build because the same options object is
            // reused. Without this, a log file or stream from an earlier build would stay set
            // after LogOutputSource is cleared or switched to the other kind.
            this.convertOptions.LogFileName = null;
            this.convertOptions.LogStream = null;
            if (this.logOutputSource != null)
            {
                // Any data type other than File or Stream leaves both targets null, so no log is
                // written.
                switch (this.logOutputSource.DataType)
                {
                    case DataType.File:
                        // A source whose DataType is File must be a FileDataSource, or this cast
                        // throws InvalidCastException. The same holds for Stream and
                        // StreamDataSource.
                        convertOptions.LogFileName = ((FileDataSource)(object)this.logOutputSource).Path;
                        break;
                    case DataType.Stream:
                        convertOptions.LogStream = ((StreamDataSource)(object)this.logOutputSource).Data;
                        break;
                }
            }

            // The internal instance is returned, not a copy, so changes made by the caller carry
            // into later builds.
            return this.convertOptions;
        }
    }

    /// <summary>
    /// Represents a class that contains the information about a result of PdfA validation process.
    /// </summary>
    public sealed class PdfAValidationResult
    {
        /// <summary>
        /// The path to the validated pdf file.
        /// </summary>
        public readonly IDataSource DataSource;

        /// <summary>
        /// Represents a flag that points on which PdfA version are validated.
        /// </summary>
        public readonly PdfAStandardVersion StandardVersion;

        /// <summary>
        /// Represents a flag whether the document is valid or not.
        /// </summary>
        public readonly bool IsValid;

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfAValidationResult"/> class.
        /// </summary>
        /// <param name="dataSource">actual datasource</param>
        /// <param name="isValid">Whether the document is valid or not</param>
        /// <param name="standardVersion">actual pdfa standard version</param>
        internal PdfAValidationResult(IDataSource dataSource, PdfAStandardVersion standardVersion, bool isValid)
        {
            // The parameter order is source, version, then validity.
            this.DataSource = dataSource;
            this.StandardVersion = standardVersion;
            this.IsValid = isValid;
        }
    }
}
