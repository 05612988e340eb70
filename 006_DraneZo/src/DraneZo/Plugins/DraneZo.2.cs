using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using DraneZo.Text;

namespace DraneZo.Plugins
{
    /// <summary>
    /// Base options for creating PDF documents for international standards of archiving and long-term preservation ISO 19005.
    /// </summary>
    public abstract class PdfAOptionsBase : IPluginOptions, IInputOptions
    {
        /// <summary>
        /// Default means the output version is taken from the input document when conversion
        /// options are built.
        /// </summary>
        private PdfAStandardVersion _pdfAVersion = PdfAStandardVersion.Default;

        /// <summary>
        /// Collection of inputs
        /// </summary>
        private readonly List<IDataSource> _inputs = new List<IDataSource>();

        /// <summary>
        /// Null means no log target is attached when conversion options are built.
        /// </summary>
        private IDataSource _logOutputSource;
        /// <summary>
        /// Most settings of this class read and write this one object rather than keeping their own
        /// fields, and BuildConversionOptions hands it out as is.
        /// </summary>
        private readonly PdfFormatConversionOptions _conversionOptions = PdfFormatConversionOptions.Default;
        
        protected PdfAOptionsBase()
        {
        }

        /// <summary>
        /// Inputs collection.
        /// </summary>
        public List<IDataSource> Inputs => _inputs;

        /// <summary>
        /// Adds a data source into the inputs collection.
        /// </summary>
        /// <param name="dataSource">A data source to be added.</param>
        public void AddInput(IDataSource dataSource)
        {
            // The source is added as given, so null and duplicate entries are kept.
            Inputs.Add(dataSource);
        }

        /// <summary>
        /// Gets or sets PDF/A standard version
        /// </summary>
        public PdfAStandardVersion PdfAVersion { get => _pdfAVersion; set => _pdfAVersion = value; }

        /// <summary>
        /// Low-memory mode. Default value is false (memory of process is about 3+ times size of input document for converting).
        /// If true than memory of process is about size of input document.
        /// Processing speed is lowering.
        /// </summary>
        public bool IsLowMemoryMode
        {
            get => _conversionOptions.IsLowMemoryMode;
            set => _conversionOptions.IsLowMemoryMode = value;
        }

        /// <summary>
        /// Gets or sets logging data source, i.e. log file.
        /// </summary>
        public IDataSource LogOutputSource { get => _logOutputSource; set => _logOutputSource = value; }
        
        /// <summary>
        /// Sets indicator what to do with any error occurred on conversion.
        /// </summary>
        /// <value><c>ErrorAction.Stop</c> - any error should stop the conversion process, <c>ErrorAction.Skip </c> - tyring to skip the error and going on converting file.</value>
        public ConvertErrorAction ErrorAction
        {
            get => _conversionOptions.ErrorAction;
            set => _conversionOptions.ErrorAction = value;
        }

        /// <summary>
        /// Gets or sets desired actions with soft mask + blending mode. Default is TryToKeep.
        /// </summary>
        /// <value>Apply only if PdfAVersion.IsSoftMaskSupported == true</value>
        public ConvertSoftMaskAction SoftMaskAction
        {
            get => _conversionOptions.ConvertSoftMaskAction;
            set => _conversionOptions.ConvertSoftMaskAction = value;
        }
        
        /// <summary>
        /// Gets PDF/A non specification flags.
        /// Flags specify cases not rigidly outlined by PDF/A format.
        /// </summary>
        public PdfANonSpecificationFlags NonSpecificationFlags => _conversionOptions.NonSpecificationCases;
        
        /// <summary>
        /// Symbolic fonts has unusual encoding, and according to PDFA rule (6.2.11.5) 
        /// it should be kept as is.
        /// However some validators does not follow this rule.
        /// To make file more compatible with validators there is possibility 
        /// to describe difference in mapping unicode to glyph indexes.
        /// But some problems could occur if symbold font
        /// contained a invalid names which disagree with font encoding
        /// and need to be re-defined.
        /// </summary>
        public PdfASymbolicFontEncodingStrategy SymbolicFontEncodingStrategy
        {
            get => _conversionOptions.SymbolicFontEncodingStrategy;
            set => _conversionOptions.SymbolicFontEncodingStrategy = value;
        }
        
        /// <summary>
        /// The converter try to align output text on input text, copy text formatting from input file to output file without breaks.
        /// It may slow down the process, recommended to use only when any problem ith text<br/>
        /// Getter and setter for setting the AlignText property in the <see cref="PdfFormatConversionOptions"/> class for converting PDF to PDF/A XPS and EPUB file formats.
        /// </summary>
        public bool AlignText
        {
            get => _conversionOptions.AlignText; 
            set
            {
                _conversionOptions.AlignText = value;
                // Setting AlignText also sets AlignStrategy: true selects RestoreSegmentBounds,
                // false resets it to None. The getter reads only AlignText, so an AlignStrategy
                // set elsewhere is overwritten on the next set.
                _conversionOptions.AlignStrategy = value
                    ? PdfFormatConversionOptions.SegmentAlignStrategy.RestoreSegmentBounds
                    : PdfFormatConversionOptions.SegmentAlignStrategy.None;
            }
        }

        /// <summary>
        /// Gets or sets processing strategy for puatext. Convert remove effective puatext by default <br/>
        /// Getter and setter for setting the PuaTextProcessingStrategy property in the <see cref="PdfFormatConversionOptions"/> class for converting PDF to PDF/A XPS and EPUB file formats.
        /// </summary>
        public PdfFormatConversionOptions.PuaProcessingStrategy PuaSymbolsProcessingStrategy
        {
            get => _conversionOptions.PuaTextProcessingStrategy;
            set => _conversionOptions.PuaTextProcessingStrategy = value;
        }

        /// <summary>
        /// Gets or sets optimize file size. Reduces files size by image compression and equal resources replacement for formats PDF/A, XPS and EPUB <br/>
        /// Getter and setter for setting the OptimizeFileSize property in the <see cref="PdfFormatConversionOptions"/> class for converting PDF to PDF/A XPS and EPUB file formats.
        /// </summary>
        public bool OptimizeFileSize
        {
            get => _conversionOptions.OptimizeFileSize;
            set => _conversionOptions.OptimizeFileSize = value;
        }

        /// <summary>
        /// Gets strategy for exclude embedded fonts.
        /// </summary>
        /// <value>PDFA and PDF to XPS conversion only. Default is DontRemoveFonts, i.e. keep fonts embedded is it is.</value>
        public PdfFormatConversionOptions.RemoveFontsStrategy ExcludeFontsStrategy {
            get => _conversionOptions.ExcludeFontsStrategy;
            set => _conversionOptions.ExcludeFontsStrategy = value;
        }
        
        /// <summary>
        /// Gets font embedding options that let you embed or exclude specific fonts from output PDF/A. <br/>
        /// Font embedding: When you save the PDF documents into PDF/A documents, DraneZo automatically embeds all fonts of the document, including non-embedded fonts, and subsets the actually used glyphs in the look of the font. Besides, DraneZo offers you APIs to exclude specific fonts if you have installed them on the local computer, or embed specific fonts if you do not want them to be replaced with similar fonts.<br/>
        /// Font embedding is implemented using FontEmbeddingRule with 2 policies: inclusive and exclusive.<br/>
        /// Inclusive: if PdfA font list is empty all document fonts will be embedded, else only fonts with paths contained on list. <br/>
        /// Exclusive: if PdfA font list is empty no fonts will be embedded, else only fonts with paths contained on list. 
        /// </summary>
        public FontEmbeddingOptions FontEmbeddingOptions => _conversionOptions.FontEmbeddingOptions;

        /// <summary>
        /// Gets or sets rules for changing unicode values for fonts to or from values corresponding PDF symbol encoding.
        /// </summary>
        /// <remarks>
        /// It is not recommended to change this values if you not sure what are doing.
        /// These options are useful when PDF document input file does not contain valid ToUnicdoe.
        /// </remarks>
        public ToUnicodeProcessingRules UnicodeProcessingRules
        {
            get => _conversionOptions.UnicodeProcessingRules;
            set => _conversionOptions.UnicodeProcessingRules = value;
        }
        
        /// <summary>
        /// Gets or sets .icc file name for converting PDF to PDFA by another color profile
        /// </summary>
        public string IccProfileFileName
        {
            get => _conversionOptions.IccProfileFileName;
            set => _conversionOptions.IccProfileFileName = value;
        }

        /// <summary>
        /// Every value without its own case maps to PDF_A_1B, and that includes Default.
        /// BuildConversionOptions handles Default before calling this. When a standard version is
        /// added, this switch and ToStandardVersion must both get a case.
        /// </summary>
        private static PdfFormat ConvertFrom(PdfAStandardVersion convStandardVersion)
        {
            switch (convStandardVersion)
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
        /// Any format that is not one of the listed PDF/A formats maps back to PDF_A_1B. So a
        /// result of PDF_A_1B does not show whether the input really was PDF/A-1b.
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

        internal PdfFormatConversionOptions BuildConversionOptions(Document document)
        {
            // With Default, the format comes from the document's own PDF/A version, and PDF_A_1B
            // is used when the document reports none.
            if (PdfAVersion == PdfAStandardVersion.Default)
            {
                _conversionOptions.Format = document.ExtractPdfAVersion() ?? PdfFormat.PDF_A_1B;
            }
            else
            {
                _conversionOptions.Format = ConvertFrom(PdfAVersion);
            }
            // Both log targets are cleared on every build because _conversionOptions is reused.
            // Otherwise a log file or stream from an earlier call would stay attached after
            // LogOutputSource was changed or set to null.
            _conversionOptions.LogFileName = null;
            _conversionOptions.LogStream = null;
            
            if (LogOutputSource != null)
            {
                // Only File and Stream sources attach a log. Any other DataType leaves both
                // targets null, so no log is written.
                switch (LogOutputSource.DataType)
                {
                    case DataType.File:
                        _conversionOptions.LogFileName = (LogOutputSource as FileDataSource).Path;
                        break;
                    case DataType.Stream:
                        _conversionOptions.LogStream = (LogOutputSource as StreamDataSource).Data;
                        break;
                }
            }

            // This is the same instance this options object keeps, not a copy. Changes made to it
            // by the caller show up in later builds and through the forwarding properties.
            return _conversionOptions;
        }
    }
}

namespace DraneZo.Plugins
{
    /// <summary>
    /// Represents the result of a PDF/A validation conversion.
    /// </summary>
    /// <remarks>
    /// This class contains information about the validity of a PDF/A conversion
    /// performed using DraneZo.Plugins.
    /// </remarks>
    public sealed class PdfAValidationResult
    {
        /// <summary>
        /// Gets the data source related to the converted PDF document.
        /// </summary>
        /// <remarks>
        /// Provides access to the input or output data source linked
        /// to the converted document.
        /// </remarks>
        public readonly IDataSource DataSource;

        /// <summary>
        /// Gets the PDF/A standard version that was validated.
        /// </summary>
        /// <remarks>
        /// Indicates the PDF/A standard version against which the document
        /// validation was performed.
        /// </remarks>
        public readonly PdfAStandardVersion StandardVersion;

        /// <summary>
        /// Gets a value indicating whether the document complies with the specified PDF/A standard.
        /// </summary>
        /// <remarks>
        /// This property indicates whether the document conforms to the PDF/A standard
        /// </remarks>
        public readonly bool IsValid;

        /// <summary>
        /// All three fields are readonly, so a result never changes after it is created.
        /// </summary>
        internal PdfAValidationResult(IDataSource dataSource, PdfAStandardVersion standardVersion, bool isValid)
        {
            DataSource = dataSource;
            StandardVersion = standardVersion;
            IsValid = isValid;
        }
    }
}

namespace DraneZo.Plugins
{
    /// <summary>
    /// Converter base class.
    /// </summary>
    public abstract class PdfConverterOptions : IPluginOptions, IInputOptions, IOperationOptions
    {
        /// <summary>
        /// List of inputs.
        /// </summary>
        private List<IDataSource> _inputs;

        /// <summary>
        /// List of outputs.
        /// </summary>
        private List<IDataSource> _outputs;

        /// <summary>
        /// Converter base class constructor.
        /// </summary>
        internal PdfConverterOptions()
        {
            _inputs = new List<IDataSource>();
            _outputs = new List<IDataSource>();
        }
        /// <summary>
        /// Collection of inputs
        /// </summary>
        public List<IDataSource> Inputs
        {
            get { return _inputs; }
        }

        /// <summary>
        /// Adds a data source into the inputs collection.
        /// </summary>
        /// <param name="dataSource">A data source to be added.</param>
        public void AddInput(IDataSource dataSource)
        {
            // The source is added as given, so null and duplicate entries are kept.
            Inputs.Add(dataSource);
        }

        /// <summary>
        /// Collection of outputs
        /// </summary>
        public List<IDataSource> Outputs
        {
            get { return _outputs; }
        }

        /// <summary>
        /// Adds a data source into the outputs collection
        /// </summary>
        /// <param name="saveDataSource">A data source to be added.</param>
        public void AddOutput(IDataSource saveDataSource)
        {
            // Outputs are matched to inputs only by position, through the index passed to
            // OpenOutputStream.
            Outputs.Add(saveDataSource);
        }

        /// <summary>
        /// For a File source a new stream is opened, and the caller owns it. For a Stream source
        /// the caller-supplied stream itself is returned, so disposing the result also closes the
        /// user's stream. An index out of range throws from the list.
        /// </summary>
        internal Stream OpenInputStream(int i)
        {
            switch (Inputs[i].DataType)
            {
                case DataType.File:
                    return File.OpenRead(((FileDataSource) Inputs[i]).Path);
                case DataType.Stream:
                    return ((StreamDataSource) Inputs[i]).Data;
                default:
                    throw new System.ArgumentException("Input have unsupported type");
            }
        }

        internal Stream OpenOutputStream(int i)
        {
            switch (Outputs[i].DataType)
            {
                case DataType.File:
                    return File.Create(((FileDataSource) Outputs[i]).Path);
                case DataType.Stream:
                    return ((StreamDataSource) Outputs[i]).Data;
                default:
                    throw new System.ArgumentException("Input have unsupported type");
            }
        }

        /// <summary>
        /// Gets operation name for plugin manager.
        /// </summary>
        public abstract string OperationName { get; }
    }
}

namespace DraneZo.Plugins
{
    /// <summary>
    /// Handles operation of extracting textual content from PDF document.
    /// </summary>
    public abstract class PdfExtractor : IPlugin, IDisposable
    {
        /// <summary>
        /// Process inputs by operation AbstractOptions.
        /// </summary>
        /// <param name="pdfExtractorOptions">AbstractOptions for document processing.</param>
        /// <returns>Result of operation.</returns>
        public ResultContainer Process(IPluginOptions pdfExtractorOptions)
        {
            // TextExtractorOptions is checked before ImageExtractorOptions. Any other options type
            // throws. The inputs are read through IInputOptions.
            ResultContainer resultContainer = new ResultContainer();
            var textOptions = pdfExtractorOptions as TextExtractorOptions;
            if(textOptions != null)
                ExtractText((pdfExtractorOptions as IInputOptions).Inputs, textOptions, resultContainer);
            else if (pdfExtractorOptions is ImageExtractorOptions)
                ExtractImages((pdfExtractorOptions as IInputOptions).Inputs, resultContainer);
            else
                throw new InvalidOperationException("Unsupported extractor options");
            return resultContainer;
        }

        /// <summary>
        /// Returns null for any DataType other than File or Stream. In that case ExtractText skips
        /// the source, and ExtractImages throws.
        /// </summary>
        private Document CreateDocumentFromSource(IDataSource inputSource)
        {
            Document document = null;
            switch (inputSource.DataType)
            {
                case DataType.File:
                    document = new Document((inputSource as FileDataSource).Path);
                    break;
                case DataType.Stream:
                    document = new Document((inputSource as StreamDataSource).Data);
                    break;
            }
            return document;
        }

        private void ExtractText(List<IDataSource> inputSources, TextExtractorOptions textOptions, ResultContainer resultContainer)
        {
            
            // One StringResult is added per input that opened. Skipped sources add nothing, so
            // result positions line up with input positions only when every input is File or
            // Stream.
            foreach (var src in inputSources)
            {
                using Document pdfDocument = CreateDocumentFromSource(src);
                if(pdfDocument == null)
                    continue;

                pdfDocument.ApplyPluginFlags(DocumentFlags.TextExtractor);
                // FormattingMode is cast across enums by its numeric value, so both enums must
                // keep the same numbering for each mode.
                var textAbsorber = new TextAbsorber(new TextExtractionOptions((TextExtractionOptions.TextFormattingMode)textOptions.FormattingMode));
                textAbsorber.Visit(pdfDocument);
                resultContainer.ResultCollection.Add(new StringResult(textAbsorber.Text));
            }
        }

        /// <summary>
        /// The index is zero-padded to at least three digits: prefix "MyPdf", index 7 gives
        /// "MyPdf_007.png", 42 gives "MyPdf_042.png". Indexes of 1000 or more are not cut, so 1234
        /// gives "MyPdf_1234.png".
        /// </summary>
        private string CreateIndexedFileName(string fileNamePrefix, int index, string fileExtension)
        {
            string path = fileNamePrefix + "_";
            if (index < 10)
                path += "00";
            else if (index < 100)
                path += "0";
            return path + index.ToString() + fileExtension;
        }

        /// <summary>
        /// Images will be exported as png. If a directory for images extraction is specified - images will be saved directly as files.
        /// Filename consists of the prefix <code>pdf_source_file_name_</code><br/>
        /// and a three-digit index with the postfix <code>.png</code>.<br/>
        /// Example: <code>MyPdf_000.png</code><br/>filename in this example will be "MyPdf".
        /// </summary>
        /// <param name="inputSources">Inputs - the document and optionally a directory to save images.</param>
        /// <param name="resultContainer">outputs.</param>
        private void ExtractImages(List<IDataSource> inputSources, ResultContainer resultContainer)
        {
            // The first input is always the document. An optional second input names the folder
            // for the image files. Zero inputs or more than two inputs throw.
            if (inputSources.Count < 1 || inputSources.Count > 2)
                throw new System.ArgumentException("There should be at least one and not more than two inputs", "inputs");
            if (inputSources.Count == 2)
            {
                FileDataSource directory = null;
                // The second input counts as a folder only when it is a File source. Its Path is
                // used as the folder, and the folder is created if missing.
                if (inputSources[1].DataType == DataType.File)
                    directory = inputSources[1] as FileDataSource;

                if (directory != null)
                {
                    if (!Directory.Exists(directory.Path))
                        Directory.CreateDirectory(directory.Path);
                }
                else
                    throw new ArgumentException("Second input contraint is invalid. Second input should be a directory to save images", "inputs");
            }


            // True when no folder was given. Images are then returned as PNG streams in the
            // results instead of being written to disk.
            bool fileMode = inputSources.Count == 1;
            using var document = CreateDocumentFromSource(inputSources[0]);
            if (document == null)
                throw new ArgumentException("File is not specified or does not exist.");

            document.ApplyPluginFlags(DocumentFlags.ImageExtractor);
            ImagePlacementAbsorber imageAbsorber = new ImagePlacementAbsorber();
            document.Pages.Accept(imageAbsorber);
            // A document without images yields one StringResult holding a message, not an
            // exception. Callers must tell this apart from stream or file results.
            if (imageAbsorber.ImagePlacements.Count == 0)
            {
                resultContainer.ResultCollection.Add(new StringResult("File does not contain any images."));
                return;
            }

            if (fileMode)
            {
                // One PNG is produced per placement, so an image drawn in several places is saved
                // once per placement.
                foreach (var image in imageAbsorber.ImagePlacements)
                {
                    MemoryStream stream = new MemoryStream();
                    image.Image.Save(stream, ImageFormat.Png);
                    stream.Position = 0;
                    resultContainer.ResultCollection.Add(new StreamResult(stream));
                }
            }
            else
            {
                // Only the source file's name without folder or extension is used, joined to the
                // image folder: a source "docs/MyPdf.pdf" gives the prefix "<folder>/MyPdf". A
                // null FileName is turned into an empty prefix.
                string filePath = Path.Combine((inputSources[1] as FileDataSource).Path, Path.GetFileNameWithoutExtension(document.FileName) ?? string.Empty);
                int i = 0;
                foreach (var placement in imageAbsorber.ImagePlacements)
                {
                    var filename = CreateIndexedFileName(filePath, i, ".png");

                    // FileMode.Create replaces an existing file of the same name, so running again
                    // on the same document overwrites earlier images.
                    using (FileStream stream = new FileStream(filename, FileMode.Create))
                        placement.Image.Save(stream, ImageFormat.Png);
                    resultContainer.ResultCollection.Add(new FileResult(filename));
                    ++i;
                }
            }
        }

        /// <summary>
        /// Nothing is held between calls, because each Document is disposed inside the extraction
        /// methods.
        /// </summary>
        public void Dispose()
        {
        }
    }
}

namespace DraneZo.Plugins
{
    /// <summary>
    /// Defines the base class for options used by extractor operations.
    /// </summary>
    public abstract class PdfExtractorOptions : IPluginOptions, IInputOptions
    {
        private readonly List<IDataSource> _inputs;
        private readonly string _operationName;
        /// <summary>
        /// Creates a new instance of the PdfExtractorOptions class.
        /// </summary>
        internal PdfExtractorOptions()
        {
            _inputs = new List<IDataSource>();
        }

        /// <summary>
        /// Gets the inputs as a list of IDataSource.
        /// </summary>
        public List<IDataSource> Inputs
        {
            get { return _inputs; }
        }

        /// <summary>
        /// Adds a data source into the inputs collection.
        /// </summary>
        /// <param name="dataSource">A data source to be added.</param>
        public void AddInput(IDataSource dataSource)
        {
            // The source is added as given, so null and duplicate entries are kept.
            Inputs.Add(dataSource);
        }

        /// <summary>
        /// Gets operation name for plugin manager.
        /// </summary>
        public virtual string OperationName
        {
            get { return _operationName; }
        }
    }
}

namespace DraneZo.Plugins
{
    /// <summary>
    /// Base options for generating PDF documents.
    /// </summary>
    public abstract class PdfGeneratorOptions : IPluginOptions, IInputOptions, IOperationOptions
    {
        /// <summary>
        /// List of inputs.
        /// </summary>
        private List<IDataSource> _inputs;

        /// <summary>
        /// List of outputs.
        /// </summary>
        private List<IDataSource> _outputs;

        /// <summary>
        /// Generator base class constructor.
        /// </summary>
        internal PdfGeneratorOptions()
        {
            _inputs = new List<IDataSource>();
            _outputs = new List<IDataSource>();
        }

        internal bool HasFileInput()
        {
            // Only the first input is checked. GetFirstInputPath relies on this returning true
            // first; otherwise it fails on an empty list or a non-file source.
            return _inputs.Count >= 1 && _inputs[0] is FileDataSource;
        }
        
        internal string GetFirstInputPath()
        {
            return (_inputs[0] as FileDataSource).Path;
        }

        /// <summary>
        /// Collection of inputs
        /// </summary>
        public List<IDataSource> Inputs
        {
            get { return _inputs; }
        }

        /// <summary>
        /// Adds a data source into the inputs collection.
        /// </summary>
        /// <param name="dataSource">A data source to be added.</param>
        public void AddInput(IDataSource dataSource)
        {
            // The source is added as given. Only the first entry is examined by HasFileInput.
            Inputs.Add(dataSource);
        }

        /// <summary>
        /// Collection of outputs
        /// </summary>
        public List<IDataSource> Outputs
        {
            get { return _outputs; }
        }

        /// <summary>
        /// Adds a data source into the outputs collection
        /// </summary>
        /// <param name="saveDataSource">A data source to be added.</param>
        public void AddOutput(IDataSource saveDataSource)
        {
            Outputs.Add(saveDataSource);
        }
    }
}

namespace DraneZo.Plugins
{
    /// <summary>
    /// Converts a pdf document to a DOC or DOCX document.
    /// </summary>
    /// <remarks>Options for conversion between output formats.
    ///  <code>
    /// var processor = new PdfProcessor();
    /// var convertOptions = new PdfToDocOptions();
    /// convertOptions.AddInput(new FileDataSource(inputFileName));
    /// convertOptions.AddOutput(new FileDataSource(outputFileName));
    /// processor.Process(convertOptions);
    ///  </code></remarks>
    public sealed class PdfToDocOptions : PdfConverterOptions
    {
        /// <summary>
        /// Format for convertor options
        /// </summary>
        private DocSaveOptions _useOptions;

        /// <summary>
        /// Output format
        /// </summary>
        private SaveFormat _saveFormat;

        /// <summary>
        /// Conversion mode
        /// </summary>
        private ConversionMode _conversionMode;
     
        /// <summary>
        /// Creates a new instance of the <see cref="PdfToDocOptions"/> class.
        /// </summary>
        public PdfToDocOptions()
        {
            // The fields are set directly here, without SetFormat or SetMode, so
            // _useOptions.Format and Mode keep whatever values a new DocSaveOptions starts with.
            _useOptions = new();
            _saveFormat = SaveFormat.Doc;
            _conversionMode = ConversionMode.TextBox;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="PdfToDocOptions"/> class.
        /// </summary>
        public PdfToDocOptions(SaveFormat format, ConversionMode mode)
        {
            // _useOptions must exist before SetFormat and SetMode run, because both write into it.
            _useOptions = new();
            SetFormat(format);
            SetMode(mode);
        }
        
        /// <summary>
        /// Returns the live instance, so later changes to SaveFormat or ConversionMode are visible
        /// through it.
        /// </summary>
        internal DocSaveOptions GetDocSaveOptions()
        {
            return _useOptions;
        }

        /// <summary>
        /// Output format property: <code>SaveFormat.Doc</code> <br/>
        /// This property takes values of the <see cref="SaveFormat"/> enumeration, 
        /// which specifies options for saving a file in DOCX or DOC format.
        /// The default value is <code>SaveFormat.Doc</code>
        /// </summary>
        public SaveFormat SaveFormat { get => _saveFormat; set => SetFormat(value); }

        /// <summary>
        /// Conversion mode: <code>ConversionMode.TextBox</code> <br/>
        /// This property takes values of the <see cref="ConversionMode"/> enumeration, 
        /// which specifies options for saving a file in DOCX or DOC format.
        /// The default value is <code>ConversionMode.TextBox</code>
        /// </summary>
        public ConversionMode ConversionMode { get => _conversionMode; set => SetMode(value); }
        
        /// <summary> 
        /// Gets operation name for plugin manager. 
        /// </summary> 
        public override string OperationName => "PdfToDoc";
        
        /// <summary>
        /// Sets the output format for the conversion process.
        /// </summary>
        /// <param name="format">New format which is member of SaveFormat enumeration</param>
        private void SetFormat(SaveFormat format)
        {
            _saveFormat = format;
            // A format without a case here is still stored in _saveFormat, but it leaves
            // _useOptions.Format unchanged.
            switch (format)
            {
                case SaveFormat.Doc:
                    _useOptions.Format = DocSaveOptions.DocFormat.Doc;
                    break;
                case SaveFormat.DocX:
                    _useOptions.Format = DocSaveOptions.DocFormat.DocX;
                    break;
            }
        }

        /// <summary>
        /// Sets the conversion mode for the output document.
        /// </summary>
        /// <param name="mode">New mode which is member of ConversionMode enumeration</param>
        private void SetMode(ConversionMode mode)
        {
            _conversionMode = mode;
            // A mode without a case here is still stored in _conversionMode, but it leaves
            // _useOptions.Mode unchanged.
            switch (mode)
            {
                case ConversionMode.TextBox:
                    _useOptions.Mode = DocSaveOptions.RecognitionMode.Textbox;
                    break;
                case ConversionMode.Flow:
                    _useOptions.Mode = DocSaveOptions.RecognitionMode.Flow;
                    break;
                case ConversionMode.EnhancedFlow:
                    _useOptions.Mode = DocSaveOptions.RecognitionMode.EnhancedFlow;
                    break;
            }
        }
    }
}
