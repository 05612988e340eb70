using __n06f85e01a4252386aac3d3ac6;
using __n4002aa9b725a7fe4197ef000;
using __n9e5f5d5d7a8042da18192185;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DraneZo.Plugins {
    /// <summary> Represents common logic of Generator and Optimizer options. For internal use only.
    /// </summary>
    public abstract class PdfGeneratorOptions : IPluginOptions, zea, spk {
        private List<IDataSource> inputs;

        private List<IDataSource> outputs;

        internal PdfGeneratorOptions() {
            // Both lists are created empty here and are never reassigned, so Inputs and Outputs
            // never return null.
            inputs = new List<IDataSource>();
            outputs = new List<IDataSource>();
        }

        ///<summary>
        /// If the input is set as FileDataSource.
        ///</summary>
        internal bool IsInputFile() {
            // An empty Inputs list returns false. Only the first input is examined, and any later
            // inputs are ignored.
            if (Inputs.Count < 1) {
                return false;
            }

            return Inputs[0] is FileDataSource;
        }

        ///<summary>
        /// Path to the input file.
        ///</summary>
        internal string GetInputFilePath() {
            // Callers must first check IsInputFile. With no inputs the indexer throws, and with a
            // non-file first input the "as" cast yields null and the property access throws.
            return (Inputs[0] as FileDataSource).Path;
        }

        /// <summary> List of input data sources for processing.
        ///</summary>
        public List<IDataSource> Inputs {
            get {
                return inputs;
            }
        }

        ///<summary>
        /// Adds a data source to the list of Inputs.
        ///</summary>
        public void AddInput(IDataSource dataSource) {
            // Inputs returns the live list and not a copy, so this is equivalent to calling
            // Inputs.Add directly.
            Inputs.Add(dataSource);
        }

        /// <summary> List of the output data sources.
        ///</summary>
        public List<IDataSource> Outputs {
            get {
                return outputs;
            }
        }

        ///<summary>
        /// Add saveDataSource to the output collection.
        ///</summary>
        public void AddOutput(IDataSource saveDataSource) {
            Outputs.Add(saveDataSource);
        }
    }


    /// <summary>
    /// Options for converting the document to the Microsoft Word DOC format.
    /// </summary>
    public sealed class PdfToDocOptions : PdfConverterOptions {
        private DocSaveOptions saveOptions;

        private SaveFormat saveFormat;

        private ConversionMode conversionMode;

        /// <summary>
        /// Creates a new instance of conversion to Word options.
        /// </summary>
        public PdfToDocOptions() {
            saveOptions = new DocSaveOptions();
            saveFormat = SaveFormat.Doc;
            conversionMode = ConversionMode.TextBox;
        }

        /// <summary>
        /// Creates new instance of conversion to Word options.
        /// </summary>
        /// <param name="format">Output format.</param>
        /// <param name="mode">Conversion mode.</param>
        public PdfToDocOptions(SaveFormat format, ConversionMode mode) {
            // This constructor routes both values through the Apply methods so that saveOptions
            // stays in step with the public properties. The parameterless constructor sets the
            // same pair directly.
            saveOptions = new DocSaveOptions();
            ApplySaveFormat(format);
            ApplyConversionMode(mode);
        }

        ///<summary>
        /// Word save options.
        ///</summary>
        internal DocSaveOptions GetSaveOptions() {
            return saveOptions;
        }

        /// <summary>
        /// Output file save format.
        /// </summary>
        public SaveFormat SaveFormat {
            get {
                return saveFormat;
            }

            set {
                ApplySaveFormat(value);
            }
        }

        /// <summary>
        /// Mode for conversion to Word.
        /// </summary>
        public ConversionMode ConversionMode {
            get {
                return conversionMode;
            }

            set {
                ApplyConversionMode(value);
            }
        }

        /// <summary> Name of the used operation.
        ///</summary>
        public override string OperationName {
            get { return bfc.anux(515623646); }
        }

        private void ApplySaveFormat(SaveFormat format) {
            saveFormat = format;
            // A format other than Doc or DocX is still stored in saveFormat, but
            // saveOptions.Format keeps its previous value.
            switch (format) {
                case SaveFormat.Doc:
                    saveOptions.Format = DocSaveOptions.DocFormat.Doc;
                    break;
                case SaveFormat.DocX:
                    saveOptions.Format = DocSaveOptions.DocFormat.DocX;
                    break;
            }
        }

        private void ApplyConversionMode(ConversionMode mode) {
            conversionMode = mode;
            // A mode outside the three listed is stored in conversionMode, but saveOptions.Mode is
            // left unchanged.
            switch (mode) {
                case ConversionMode.TextBox:
                    saveOptions.Mode = DocSaveOptions.RecognitionMode.Textbox;
                    break;
                case ConversionMode.Flow:
                    saveOptions.Mode = DocSaveOptions.RecognitionMode.Flow;
                    break;
                case ConversionMode.EnhancedFlow:
                    saveOptions.Mode = DocSaveOptions.RecognitionMode.EnhancedFlow;
                    break;
            }
        }
    }


    /// <summary>
    /// Options for converting the document to the HTML format.
    /// </summary>
    public sealed class PdfToHtmlOptions : PdfConverterOptions {
        private HtmlSaveOptions saveOptions;

        private SaveDataType outputDataType;

        /// <summary>
        /// Creates new instance of converting to HTML options.
        /// </summary>
        /// <remarks>
        /// Creates options for working with a type of SaveDataType.FileWithExternalResources.
        /// </remarks>
        public PdfToHtmlOptions() {
            saveOptions = new HtmlSaveOptions();
            outputDataType = SaveDataType.FileWithExternalResources;
        }

        ///<summary>
        /// Creates HTML generation options with the specified HTML implementation.
        ///</summary>
        ///<param name="outputDataType">HTML implementation.</param>
        public PdfToHtmlOptions(SaveDataType outputDataType) {
            saveOptions = new HtmlSaveOptions();
            this.outputDataType = outputDataType;
            // FileWithExternalResources has no case here, so it keeps the HtmlSaveOptions
            // defaults, as the parameterless constructor does.
            switch (outputDataType) {
                case SaveDataType.FileWithEmbeddedResources:
                    saveOptions.PartsEmbeddingMode = HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml;
                    saveOptions.RasterImagesSavingMode = HtmlSaveOptions.RasterImagesSavingModes.AsEmbeddedPartsOfPngPageBackground;
                    break;
                case SaveDataType.StreamWithEmbeddedResources:
                    saveOptions.RasterImagesSavingMode = HtmlSaveOptions.RasterImagesSavingModes.AsEmbeddedPartsOfPngPageBackground;
                    saveOptions.FontSavingMode = HtmlSaveOptions.FontSavingModes.AlwaysSaveAsWOFF;
                    saveOptions.PartsEmbeddingMode = HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml;
                    saveOptions.HtmlMarkupGenerationMode = HtmlSaveOptions.HtmlMarkupGenerationModes.WriteAllHtml;
                    // Each page's markup is passed to SaveHtmlPageMarkup, which appends it to the
                    // static htmlStream. All instances in this mode therefore write into that same
                    // stream.
                    saveOptions.CustomHtmlSavingStrategy = SaveHtmlPageMarkup;
                    break;
            }
        }

        internal static Stream htmlStream = new MemoryStream();

        private static void SaveHtmlPageMarkup(HtmlSaveOptions.HtmlPageMarkupSavingInfo savingInfo) {
            // The buffer is sized from the full stream length, and reading starts at the stream's
            // current position.
            byte[] buffer = new byte[savingInfo.ContentStream.Length];
            savingInfo.ContentStream.Read(buffer, 0, buffer.Length);
            htmlStream.Write(buffer, 0, buffer.Length);
        }

        ///<summary>
        /// Additional conversion options.
        ///</summary>
        internal HtmlSaveOptions GetSaveOptions() {
            return saveOptions;
        }

        /// <summary> Name of the used operation.
        ///</summary>
        public override string OperationName {
            get { return bfc.anux(515623675); }
        }

        /// <summary>
        /// Output data format.
        /// </summary>
        /// <remarks>Separate files or single stream.</remarks>
        public SaveDataType OutputDataType {
            get {
                return outputDataType;
            }
        }


        /// <summary> Types of saving data.
        ///</summary>
        public enum SaveDataType {
            /// <summary> Save HTML file with external resources.
            ///</summary>
            FileWithExternalResources = 0,
            /// <summary> Save HTML file with embedded resources.
            ///</summary>
            FileWithEmbeddedResources = 1,
            /// <summary> Save to HTML stream with embedded resources.
            ///</summary>
            StreamWithEmbeddedResources = 2,
        }
    }


    /// <summary>
    /// Base class to access the PDF to the Image conversion functionality independently.
    /// </summary>
    public abstract class PdfToImage : IPlugin, global::System.IDisposable {
        internal abstract string GetFileExtension();

        /// <summary>
        /// Method to execute the operation synchronously independently from the file processor.
        /// </summary>
        /// <param name="pdfImageOptions">Operation settings.</param>
        /// <returns>Operation results.</returns>
        public ResultContainer Process(IPluginOptions pdfImageOptions) {
            var result = new ResultContainer();
            // A null argument, or options of any type other than PdfToImageOptions, throws
            // InvalidOperationException and not an argument exception.
            PdfToImageOptions options = pdfImageOptions as PdfToImageOptions;
            if (options == null) {
                throw new InvalidOperationException(bfc.anux(515623581));
            }

            Convert(options, result);
            return result;
        }

        private Document LoadDocument(IDataSource dataSource) {
            Document document = null;
            switch (dataSource.DataType) {
                case DataType.FileName:
                    document = new Document((dataSource as FileDataSource).Path);
                    break;
                case DataType.Stream:
                    document = new Document((dataSource as StreamDataSource).Data);
                    break;
            }

            return document;
        }

        private static string BuildFileName(string basePath, int pageNumber, string extension) {
            var builder = new StringBuilder(basePath).Append(bfc.anux(515623532));
            string padding;
            // The padding depends on how many digits the page number has. Pages below 10 and pages
            // below 100 each get their own prefix, and from 100 on no padding is added.
            if (pageNumber < 10) {
                padding = bfc.anux(515323259);
            } else if (pageNumber < 100) {
                padding = bfc.anux(515335419);
            } else {
                padding = string.Empty;
            }

            return builder.Append(padding).Append(pageNumber).Append(extension).ToString();
        }

        private static string BuildFileName(string basePath, int firstPage, int lastPage, string extension) {
            var builder = new StringBuilder(basePath).Append(bfc.anux(515623532));
            string format = bfc.anux(515177734);
            return builder.Append(string.Format(format, firstPage, lastPage)).Append(extension).ToString();
        }

        private void Convert(PdfToImageOptions options, ResultContainer result) {
            List<IDataSource> inputs = options.Inputs;
            // Exactly one input is required. Zero inputs or several inputs both throw.
            if (inputs.Count != 1) {
                throw new ArgumentException(bfc.anux(515623538));
            }

            // The directory is created before the document is loaded. It therefore exists even if
            // loading or page validation fails afterwards.
            if (options.GetOutputDirectory() != null && !System.IO.Directory.Exists(options.GetOutputDirectory().Path)) {
                System.IO.Directory.CreateDirectory(options.GetOutputDirectory().Path);
            }

            Document document = LoadDocument(inputs[0]);
            // LoadDocument returns null for data types other than FileName and Stream.
            if (document == null) {
                throw new ArgumentException(bfc.anux(515623213));
            }

            using (document) {
                PrepareDocument(document);

                List<int> pages = options.PageList;
                // A null or empty page list means every page, numbered from 1 to Pages.Count
                // inclusive.
                if (pages == null || pages.Count == 0) {
                    pages = new List<int>();
                    for (int pageNumber = 1; pageNumber <= document.Pages.Count; pageNumber++) {
                        pages.Add(pageNumber);
                    }
                } else {
                    foreach (int pageNumber in pages) {
                        // Every requested page is checked against the 1-based page range before
                        // the device is created or anything is written, so one bad entry produces
                        // no output at all. Duplicates are not rejected: a page listed twice is
                        // rendered twice.
                        if (pageNumber < 1 || pageNumber > document.Pages.Count) {
                            throw new ArgumentException(bfc.anux(515623477));
                        }
                    }
                }

                Devices.PageDevice device = options.CreateDevice();
                bool isMultiPageOutput = options.IsMultiPageOutput();

                if (options.GetOutputDirectory() == null) {
                    // In multi-page mode every page goes into one stream. The cast requires that
                    // CreateDevice returns a TiffDevice whenever IsMultiPageOutput is true; any
                    // other device throws InvalidCastException.
                    if (isMultiPageOutput) {
                        var stream = new MemoryStream();
                        ((Devices.TiffDevice)device).gymg(document, pages, stream);
                        result.ResultCollection.Add(new StreamResult(stream));
                        return;
                    }

                    foreach (int pageNumber in pages) {
                        var stream = new MemoryStream();
                        device.Process(document.Pages[pageNumber], stream);
                        result.ResultCollection.Add(new StreamResult(stream));
                    }

                    return;
                }

                // The base name joins the output directory with the document file name without its
                // extension. For example, directory "out" and file "in/report.pdf" give
                // "out/report", and page numbers and the extension are appended to that.
                string basePath = System.IO.Path.Combine(options.GetOutputDirectory().Path, System.IO.Path.GetFileNameWithoutExtension(document.FileName));

                if (isMultiPageOutput) {
                    // The name uses the first and last entries of the page list as given, not the
                    // smallest and largest page numbers. For example, pages {3, 1, 7} give the
                    // range 3 to 7.
                    string filePath = BuildFileName(basePath, pages[0], pages[pages.Count - 1], GetFileExtension());
                    using (FileStream stream = new FileStream(filePath, FileMode.Create)) {
                        ((Devices.TiffDevice)device).gymg(document, pages, stream);
                    }

                    result.ResultCollection.Add(new FileResult(filePath));
                    return;
                }

                foreach (int pageNumber in pages) {
                    string filePath = BuildFileName(basePath, pageNumber, GetFileExtension());
                    // FileMode.Create overwrites any existing file with the same name. A page
                    // listed twice therefore rewrites the same file and adds a second FileResult
                    // for it.
                    using (FileStream stream = new FileStream(filePath, FileMode.Create)) {
                        device.Process(document.Pages[pageNumber], stream);
                    }

                    result.ResultCollection.Add(new FileResult(filePath));
                }
            }
        }

        /// <summary>
        /// Subclasses replace this preparation step rather than extend it. For example, Png passes
        /// a different value and does not call the base.
        /// </summary>
        internal virtual void PrepareDocument(Document document) {
            document.gypx((iqd)7);
        }

        /// <summary>
        /// Dispose current instance.
        /// </summary>
        public void Dispose() {
        }
    }


    /// <summary>
    /// Base class for all PDF to Image plugins options.
    /// </summary>
    public abstract class PdfToImageOptions : IPluginOptions, zea, spk {
        private readonly List<IDataSource> inputs;

        private List<IDataSource> outputs;

        private readonly string operationName;

        /// <summary> Output image default resolution.
        ///</summary>
        protected const int defaultOutputImageResolution = 300;
        /// <summary> Output image default JPEG quality.
        ///</summary>
        protected const int defaultOutputImageJpegQuality = 100;

        /// <summary> List of page numbers to process.
        ///</summary>
        private List<int> pageList;

        private int outputResolution;

        ///<summary>
        /// Return the specified PageDevice.
        ///</summary>
        internal abstract Devices.PageDevice CreateDevice();

        /// <summary>
        /// Creates an options instance.
        /// </summary>
        internal PdfToImageOptions() {
            inputs = new List<IDataSource>();
            outputs = new List<IDataSource>();
            // The list always starts with one null slot, so Outputs.Count is never zero. AddOutput
            // replaces slot 0 and GetOutputDirectory reads it, and a null slot tells Convert to
            // return memory streams instead of writing files.
            outputs.Add(null);
        }

        /// <summary> List of input data sources for processing.
        ///</summary>
        public List<IDataSource> Inputs {
            get {
                return inputs;
            }
        }

        ///<summary>
        /// Adds a data source to the list of Inputs.
        ///</summary>
        public void AddInput(IDataSource dataSource) {
            Inputs.Add(dataSource);
        }

        ///<summary>
        /// Sets saveDataSource as the output directory.
        ///</summary>
        public void AddOutput(IDataSource saveDataSource) {
            if (saveDataSource is StreamDataSource) {
                throw new ArgumentException(bfc.anux(515623820));
            }

            // This replaces rather than appends, so only the most recently added output is kept.
            // Stream sources are rejected because the output here is a directory that receives
            // numbered files.
            outputs[0] = saveDataSource;
        }

        /// <summary> Name of the used operation.
        ///</summary>
        public virtual string OperationName {
            get {
                return operationName;
            }
        }

        /// <summary> List of the output data sources.
        ///</summary>
        public List<IDataSource> Outputs {
            get {
                return outputs;
            }
        }

        internal virtual bool IsMultiPageOutput() {
            return false;
        }

        ///<summary>
        /// Output directory.
        ///</summary>
        internal FileDataSource GetOutputDirectory() {
            // A null slot returns null. Convert relies on that null to choose memory-stream
            // output.
            return (FileDataSource)outputs[0];
        }

        /// <summary> Image conversion mode.
        ///</summary>
        public PdfToImageOptions.ImageConversionMode ConversionMode {
            // This always reports None and has no setter; None is the only mode the enum defines.
            get {
                return PdfToImageOptions.ImageConversionMode.None;
            }
        }

        ///<summary>
        /// List of page numbers to process.
        ///</summary>
        public List<int> PageList {
            get {
                return pageList;
            }

            set {
                pageList = value;
            }
        }

        /// <summary> Used for rendering images with certain resolution.
        ///</summary>
        public int OutputResolution {
            get {
                return outputResolution;
            }

            set {
                outputResolution = value;
            }
        }


        /// <summary> Modes of image format conversion.
        ///</summary>
        public enum ImageConversionMode {
            /// <summary> No conversion.
            ///</summary>
            None = 0,
        }
    }


    /// <summary>
    /// Options for converting the document to the Spreadsheet XLS format.
    /// </summary>
    public sealed class PdfToXlsOptions : PdfConverterOptions {
        private bool minimizeTheNumberOfWorksheets;

        private bool insertBlankColumnAtFirst;

        private ExcelFormat format;

        /// <summary> Creates a new instance of converting to Spreadsheet XLS options.
        ///</summary>
        public PdfToXlsOptions() {
            // The defaults are assigned through the property setters: no extra worksheet handling,
            // no blank first column, and XLSX output.
            MinimizeTheNumberOfWorksheets = false;
            InsertBlankColumnAtFirst = false;
            Format = ExcelFormat.XLSX;
        }

        /// <summary> Name of the used operation.
        ///</summary>
        public override string OperationName {
            get { return bfc.anux(515623870); }
        }

        ///<summary>
        /// Gets or sets whether to minimize the number of output sheets.
        ///</summary>
        public bool MinimizeTheNumberOfWorksheets {
            get {
                return minimizeTheNumberOfWorksheets;
            }

            set {
                minimizeTheNumberOfWorksheets = value;
            }
        }

        ///<summary>
        /// Gets or sets whether to insert blank column in the beginning of the worksheet.
        ///</summary>
        public bool InsertBlankColumnAtFirst {
            get {
                return insertBlankColumnAtFirst;
            }

            set {
                insertBlankColumnAtFirst = value;
            }
        }

        ///<summary>
        /// Gets or sets the output target format.
        ///</summary>
        public ExcelFormat Format {
            get {
                return format;
            }

            set {
                format = value;
            }
        }


        /// <summary>
        /// Export format to Excel.
        /// </summary>
        public enum ExcelFormat {
            /// <summary> Data will be exported to a xml spreadsheet 2003 file.
            ///</summary>
            XMLSpreadSheet2003 = 0,
            /// <summary> Excel 2007 or higher spreadsheet.
            ///</summary>
            XLSX = 1,
            /// <summary> CSV file.
            ///</summary>
            CSV = 2,
            /// <summary> Excel 2007 or higher spreadsheet with macros.
            ///</summary>
            XLSM = 3,
            /// <summary> A spreadsheet which represents a document in the OpenDocument Format.
            ///</summary>
            ODS = 4,
        }
    }


    /// <summary> Conversion from PDF to PNG.
    ///</summary>
    public sealed class Png : PdfToImage {
        internal override string GetFileExtension() {
            return bfc.anux(515326326);
        }

        /// <summary>
        /// This overrides the base preparation completely, so only this value is applied for PNG
        /// output.
        /// </summary>
        internal override void PrepareDocument(Document document) {
            document.gypx((iqd)11);
        }
    }


    /// <summary> Options for converting PDF to PNG.
    ///</summary>
    public sealed class PngOptions : PdfToImageOptions {
        /// <summary> Name of the used operation.
        ///</summary>
        public override string OperationName {
            get { return bfc.anux(515623767); }
        }

        internal override Devices.PageDevice CreateDevice() {
            int resolution;
            // Zero or negative values fall back to 300 dpi. OutputResolution is never initialised,
            // so it starts at 0 and PNG output defaults to 300 dpi.
            if (OutputResolution <= 0) {
                resolution = defaultOutputImageResolution;
            } else {
                resolution = OutputResolution;
            }

            return new Devices.PngDevice(new Devices.Resolution(resolution));
        }
    }


    /// <summary>
    /// Options for resizing a document.
    /// </summary>
    public sealed class ResizeOptions : OrganizerBaseOptions {
        private PageSize pageSize;

        ///<summary>
        /// Creates a new instance of ResizeOptions class with default PageSize value.
        ///</summary>
        public ResizeOptions() {
            PageSize = PageSize.A4;
        }

        /// <summary>
        /// Desired size of the output document.
        /// </summary>
        public PageSize PageSize {
            get {
                return pageSize;
            }

            set {
                pageSize = value;
            }
        }
    }


    /// <summary>
    /// Result of operation execution.
    /// </summary>
    public class ResultContainer {
        private List<IOperationResult> resultCollection;

        internal ResultContainer() {
            resultCollection = new List<IOperationResult>();
        }

        ///<summary>
        /// All generated output
        ///</summary>
        public List<IOperationResult> ResultCollection {
            get {
                return resultCollection;
            }
        }
    }


    /// <summary>
    /// Options for rotating pages of a PDF document.
    /// </summary>
    public sealed class RotateOptions : OrganizerBaseOptions {
        private Rotation rotation;

        ///<summary>
        /// Creates a new instance of RotateOptions class with default Rotation value.
        ///</summary>
        public RotateOptions() {
            Rotation = Rotation.None;
        }

        /// <summary>
        /// Pages rotation.
        /// </summary>
        public Rotation Rotation {
            get {
                return rotation;
            }

            set {
                rotation = value;
            }
        }
    }


    /// <summary> Provides functionality for security processing.
    ///</summary>
    public sealed class Security : IPlugin {
        /// <summary> Processes the specified options.
        ///</summary>
        /// <param name="options">Instance of a EncryptOptions/DecryptOptions class.</param>
        /// <returns>Operation results.</returns>
        public ResultContainer Process(IPluginOptions options) {
            // A null argument throws ArgumentException rather than ArgumentNullException.
            // EncryptionOptions is tested before DecryptionOptions.
            if (options == null) {
                throw new ArgumentException(bfc.anux(515862918), bfc.anux(515623776));
            }

            if (options is EncryptionOptions) {
                return Encrypt(options as EncryptionOptions);
            }

            if (options is DecryptionOptions)
            {
                return Decrypt(options as DecryptionOptions);
            }
            throw new InvalidOperationException(bfc.anux(515623787));
        }

        private ResultContainer Encrypt(EncryptionOptions options) {
            var result = new ResultContainer();
            // Inputs are handled in order, and each one produces one output by index. An exception
            // ends the loop and propagates, so results gathered for earlier inputs are not
            // returned.
            for (int index = 0; index < options.Inputs.Count; index++)
            {
                Stream inputStream = null;
                Stream outputStream = null;
                Document document = null;
                try
                {
                    inputStream = options.hddg(options.Inputs[index]);

                    document = options.hddc(inputStream, (iqd)20, null);

                    Encrypt(document, options);

                    // The output stream is requested only after encryption succeeds. If an earlier
                    // step throws, outputStream is still null when the finally block runs.
                    outputStream = options.hddj(index);
                    document.Save(outputStream);

                    options.hddh(result, options, outputStream, index);
                }
                finally
                {
                    document?.Dispose();
                    // Streams are closed only when the matching flag is set; otherwise the caller
                    // keeps ownership. Closing runs even when processing throws.
                    if (options.CloseInputStreams)
                    {
                        options.hddf(inputStream);
                    }

                    if (options.CloseOutputStreams)
                    {
                        options.hddf(outputStream);
                    }
                }
            }


            return result;
        }

        private void Encrypt(Document document, EncryptionOptions options) {
            document.Encrypt(options.UserPassword, options.OwnerPassword, options.DocumentPrivilege, options.CryptoAlgorithm, true);
        }

        private ResultContainer Decrypt(DecryptionOptions options) {
            var result = new ResultContainer();
            // The loop mirrors Encrypt: one output per input by index, and an exception discards
            // earlier results.
            for (int index = 0; index < options.Inputs.Count; index++)
            {
                Stream inputStream = null;
                Stream outputStream = null;
                Document document = null;
                try
                {
                    inputStream = options.hddg(options.Inputs[index]);

                    // The document is opened with the owner password before Decrypt is called, and
                    // the user password is not used here.
                    document = options.hddc(inputStream, (iqd)20, options.OwnerPassword);
                    Decrypt(document);

                    outputStream = options.hddj(index);
                    document.Save(outputStream);

                    options.hddh(result, options, outputStream, index);
                }
                finally
                {
                    document?.Dispose();
                    // As in Encrypt, the input and output streams are closed only when their flags
                    // request it, whether or not processing succeeded.
                    if (options.CloseInputStreams)
                    {
                        options.hddf(inputStream);
                    }

                    if (options.CloseOutputStreams)
                    {
                        options.hddf(outputStream);
                    }
                }
            }

            return result;
        }

        private void Decrypt(Document document) {
            document.Decrypt();
        }
    }
}
