/*
 * Collects the options and plugin classes of a low-code conversion layer: PDF-to-HTML,
 * PDF-to-image, PDF-to-Excel, resize, rotate, encryption and signing. A caller fills an options
 * object with inputs and, where allowed, an output, then passes it to a plugin's Process. Process
 * checks the options type, loads each input as a Document, applies one action and appends every
 * output to a ResultContainer that it returns. PdfToImage needs exactly one input, and its options
 * keep a single output slot that is null until AddOutput fills it. When HTML is saved as a stream
 * with embedded resources, page markup goes into one static stream shared by every
 * PdfToHtmlOptions instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using DraneZo;

namespace DraneZo.LowCode {

    /// <summary>
    /// Wraps one HtmlSaveOptions whose settings are fixed by the SaveDataType chosen at
    /// construction. OutputDataType only reports that choice and changes nothing.
    /// </summary>
    public sealed class PdfToHtmlOptions : PdfConverterOptions
    {
        public enum SaveDataType
        {
            FileWithExternalResources,
            FileWithEmbeddedResources,
            StreamWithEmbeddedResources
        }

        /// <summary>
        /// Created by every constructor. GetHtmlSaveOptions returns this same instance rather than
        /// a copy.
        /// </summary>
        private HtmlSaveOptions htmlSaveOptions;

        private SaveDataType saveDataType;

        /// <summary>
        /// Static, so a single MemoryStream is created once and shared by all instances.
        /// WriteMarkupToOutput appends to it, and nothing in this class rewinds or clears it.
        /// </summary>
        internal static Stream htmlOutputStream = new MemoryStream();

        public override string OperationName => ResourceStrings.amnu(-292989962);

        /// <summary>
        /// Gets output data type.
        /// </summary>
        public SaveDataType OutputDataType => saveDataType;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DraneZo.LowCode.PdfToHtmlOptions" /> class.
        /// </summary>
        public PdfToHtmlOptions()
        {
            htmlSaveOptions = new HtmlSaveOptions();
            // Gives the same result as passing FileWithExternalResources to the other constructor,
            // because that value has no case in its switch and keeps the defaults.
            saveDataType = SaveDataType.FileWithExternalResources;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DraneZo.LowCode.PdfToHtmlOptions" /> class.
        /// </summary>
        public PdfToHtmlOptions(SaveDataType outputDataType)
        {
            htmlSaveOptions = new HtmlSaveOptions();
            saveDataType = outputDataType;
            // FileWithExternalResources keeps the defaults. Both embedded types put every part
            // into the HTML and raster images into the PNG page background. The stream type also
            // forces WOFF fonts, writes all markup, and installs a strategy that redirects page
            // markup into the static stream.
            switch (outputDataType)
            {
                case SaveDataType.FileWithEmbeddedResources:
                    htmlSaveOptions.PartsEmbeddingMode = HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml;
                    htmlSaveOptions.RasterImagesSavingMode = HtmlSaveOptions.RasterImagesSavingModes.AsEmbeddedPartsOfPngPageBackground;
                    break;
                case SaveDataType.StreamWithEmbeddedResources:
                    htmlSaveOptions.RasterImagesSavingMode = HtmlSaveOptions.RasterImagesSavingModes.AsEmbeddedPartsOfPngPageBackground;
                    htmlSaveOptions.FontSavingMode = HtmlSaveOptions.FontSavingModes.AlwaysSaveAsWOFF;
                    htmlSaveOptions.PartsEmbeddingMode = HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml;
                    htmlSaveOptions.HtmlMarkupGenerationMode = HtmlSaveOptions.HtmlMarkupGenerationModes.WriteAllHtml;
                    // The method group becomes the saving callback, so each page's markup goes to
                    // WriteMarkupToOutput instead of a file.
                    htmlSaveOptions.CustomHtmlSavingStrategy = WriteMarkupToOutput;
                    break;
            }
        }

        /// <summary>
        /// Sizes a buffer from ContentStream.Length, reads into it from the current position and
        /// appends it to the shared stream. For example, a 4096-byte page gives a 4096-byte buffer,
        /// and the shared stream grows by 4096 bytes.
        /// </summary>
        private static void WriteMarkupToOutput(HtmlSaveOptions.HtmlPageMarkupSavingInfo savingInfo)
        {
            byte[] array = new byte[savingInfo.ContentStream.Length];
            savingInfo.ContentStream.Read(array, 0, array.Length);
            htmlOutputStream.Write(array, 0, array.Length);
        }

        internal HtmlSaveOptions GetHtmlSaveOptions()
        {
            return htmlSaveOptions;
        }
    }

    /// <summary>
    /// Base plugin for image conversion. Subclasses supply the file extension and may override
    /// ConfigureDocument to tag the document with a more specific action.
    /// </summary>
    public abstract class PdfToImage : IPlugin, IDisposable
    {
        internal abstract string GetFileExtension();

        /// <summary>
        /// Only PdfToImageOptions is accepted. A null or any other options type fails the pattern
        /// test and raises InvalidOperationException. Results collect in a new container on each
        /// call.
        /// </summary>
        public ResultContainer Process(IPluginOptions pdfImageOptions)
        {
            ResultContainer resultContainer = new ResultContainer();
            if (pdfImageOptions is PdfToImageOptions pdfToImageOptions)
            {
                ConvertPages(pdfToImageOptions, resultContainer);
                return resultContainer;
            }
            throw new InvalidOperationException(ResourceStrings.amnu(-292987880));
        }

        /// <summary>
        /// Returns null for any DataType other than File or Stream, and ConvertPages turns that
        /// null into an ArgumentException. Each cast assumes the DataType matches the source's
        /// concrete class.
        /// </summary>
        private Document LoadDocument(IDataSource dataSource)
        {
            Document result = null;
            switch (dataSource.DataType)
            {
                case DataType.File:
                    result = new Document(((FileDataSource)dataSource).Path);
                    break;
                case DataType.Stream:
                    result = new Document(((StreamDataSource)dataSource).Data);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Builds base + separator + padding + page + extension. The padding is one resource string
        /// for pages below 10, another for 10 to 99, and none from 100 up. For example, page 7
        /// takes the first, page 42 the second and page 250 neither.
        /// </summary>
        private static string BuildFileName(string baseName, int pageNumber, string extension)
        {
            return new StringBuilder(baseName).Append(ResourceStrings.amnu(-292987793)).Append((pageNumber < 10) ? ResourceStrings.amnu(-293239448) : ((pageNumber < 100) ? ResourceStrings.amnu(-293219337) : string.Empty)).Append(pageNumber).Append(extension)
                .ToString();
        }

        /// <summary>
        /// Used in single-file mode. It formats the first and last page numbers into a
        /// two-placeholder format string between the separator and the extension.
        /// </summary>
        private static string BuildFileName(string baseName, int firstPage, int lastPage, string extension)
        {
            return new StringBuilder(baseName).Append(ResourceStrings.amnu(-292987793)).Append(string.Format(ResourceStrings.amnu(-293187657), firstPage, lastPage))
                .Append(extension)
                .ToString();
        }

        /// <summary>
        /// Validates the input, loads it, fixes the page list, then writes pages either to memory
        /// streams or to files in the output folder. It writes all pages to one output in
        /// single-file mode, and one page per output otherwise.
        /// </summary>
        private void ConvertPages(PdfToImageOptions options, ResultContainer resultContainer)
        {
            List<IDataSource> inputs = options.Inputs;
            // Zero inputs or several inputs both throw before any folder is created or any
            // document is loaded.
            if (inputs.Count != 1)
            {
                throw new ArgumentException(ResourceStrings.amnu(-292987779));
            }
            // The output folder is created before the document loads, so it exists even if loading
            // or validation fails later.
            if (options.GetOutputFolder() != null && !Directory.Exists(options.GetOutputFolder().Path))
            {
                Directory.CreateDirectory(options.GetOutputFolder().Path);
            }
            Document document = LoadDocument(inputs[0]);
            if (document == null)
            {
                throw new ArgumentException(ResourceStrings.amnu(-292990040));
            }
            // The finally block disposes the document on every path, including the early returns
            // in the stream branch and the page-validation exception.
            try
            {
                // This is the virtual hook. The base tags the document with PdfToImage, and Png
                // overrides it to use PdfToPng.
                ConfigureDocument(document);
                List<int> list = options.PageList;
                // A null or empty list means every page, numbered from 1. A 3-page document gives
                // [1, 2, 3]. This list is local and is not stored back into the options.
                if (list == null || list.Count == 0)
                {
                    list = new List<int>();
                    for (int i = 1; i <= document.Pages.Count; i++)
                    {
                        list.Add(i);
                    }
                }
                else
                {
                    // The whole list is checked before anything is written, so a 4-page document
                    // with [2, 5] throws without producing output. Order and duplicates are not
                    // checked, so [2, 2] converts page 2 twice.
                    foreach (int item in list)
                    {
                        if (item < 1 || item > document.Pages.Count)
                        {
                            throw new ArgumentException(ResourceStrings.amnu(-292987744));
                        }
                    }
                }
                DraneZo.Devices.PageDevice pageDevice = options.CreatePageDevice();
                // In single-file mode the device must be a TiffDevice, because both single-file
                // branches below cast to it.
                bool isOneFile = options.IsSingleFile();
                FileDataSource fileDataSource = options.GetOutputFolder();
                // If AddOutput was never called, the slot is still null and results are returned
                // as MemoryStreams rather than files.
                if (fileDataSource == null)
                {
                    if (isOneFile)
                    {
                        MemoryStream memoryStream = new MemoryStream();
                        ((DraneZo.Devices.TiffDevice)pageDevice).WritePages(document, list, memoryStream);
                        resultContainer.ResultCollection.Add(new StreamResult(memoryStream));
                        return;
                    }
                    foreach (int item2 in list)
                    {
                        // Each page gets its own stream, added in the same order as the page list.
                        MemoryStream memoryStream2 = new MemoryStream();
                        pageDevice.Process(document.Pages[item2], memoryStream2);
                        resultContainer.ResultCollection.Add(new StreamResult(memoryStream2));
                    }
                    return;
                }
                // The base path joins the output folder with the source file name minus its
                // extension. Every generated name starts with it.
                string text = Path.Combine(fileDataSource.Path, Path.GetFileNameWithoutExtension(document.FileName));
                if (isOneFile)
                {
                    DraneZo.Devices.TiffDevice tiffDevice = (DraneZo.Devices.TiffDevice)pageDevice;
                    int count = list.Count;
                    // The range comes from the first and last list entries, not the lowest and
                    // highest. The list [5, 2, 9] is named as the range 5 to 9.
                    string file = BuildFileName(text, list[0], list[count - 1], GetFileExtension());
                    // FileMode.Create replaces any existing file with the same name.
                    FileStream fileStream = new FileStream(file, FileMode.Create);
                    try
                    {
                        tiffDevice.WritePages(document, list, fileStream);
                    }
                    finally
                    {
                        // The stream is closed before the result is recorded, so a reported file
                        // is complete, and it is still closed if writing throws.
                        fileStream.Dispose();
                    }
                    resultContainer.ResultCollection.Add(new FileResult(file));
                }
                else
                {
                    foreach (int item3 in list)
                    {
                        // Page 7 with base "out/report" gives that base plus separator, the
                        // under-10 padding, "7" and the extension.
                        string text2 = BuildFileName(text, item3, GetFileExtension());
                        FileStream fileStream2 = new FileStream(text2, FileMode.Create);
                        try
                        {
                            pageDevice.Process(document.Pages[item3], fileStream2);
                        }
                        finally
                        {
                            fileStream2.Dispose();
                        }
                        resultContainer.ResultCollection.Add(new FileResult(text2));
                    }
                }
            }
            finally
            {
                // The document cannot be null here, because a null load threw before the try
                // began.
                IDisposable disposable = document;
                disposable?.Dispose();
            }
        }

        internal virtual void ConfigureDocument(Document document)
        {
            // Passes the generic image action to the document before any page is rendered.
            document.hbxu(DocumentAction.PdfToImage);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Holds the inputs, a single output slot, the page list and the resolution that PdfToImage
    /// reads. Subclasses supply the rendering device.
    /// </summary>
    public abstract class PdfToImageOptions : IPluginOptions, IConversionOptions, IOutputProvider
    {
        public enum ImageConversionMode
        {
            None
        }

        private readonly List<IDataSource> inputs;

        /// <summary>
        /// This list always holds exactly one entry. Index 0 is either the output folder or null.
        /// </summary>
        private List<IDataSource> outputs;

        private readonly string operationName;

        private List<int> pageList;

        /// <summary>
        /// Starts at 0. PngOptions treats any value that is not positive as 300.
        /// </summary>
        private int outputResolution;

        /// <summary>
        /// Default value for <see cref="P:DraneZo.LowCode.PdfToImageOptions.OutputResolution" /> property.
        /// </summary>
        protected const int defaultOutputImageResolution = 300;

        /// <summary>
        /// Default value for <see cref="P:DraneZo.LowCode.PdfToJpgOptions.OutputJpegQuality" /> property.
        /// </summary>
        protected const int defaultOutputImageJpegQuality = 100;

        public List<IDataSource> Inputs => inputs;

        public virtual string OperationName => operationName;

        public List<IDataSource> Outputs => outputs;

        /// <summary>
        /// Returns None every time, whatever else is set.
        /// </summary>
        public ImageConversionMode ConversionMode
        {
            get
            {
                return ImageConversionMode.None;
            }
        }

        /// <summary>
        /// Gets or sets the list of pages for conversion.
        /// </summary>
        public List<int> PageList
        {
            get
            {
                return pageList;
            }
            set
            {
                pageList = value;
            }
        }

        /// <summary>
        /// Gets or sets the Image resolution value.
        /// </summary>
        public int OutputResolution
        {
            get
            {
                return outputResolution;
            }
            set
            {
                outputResolution = value;
            }
        }

        internal abstract DraneZo.Devices.PageDevice CreatePageDevice();

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DraneZo.LowCode.PdfToImageOptions" /> class.
        /// </summary>
        internal PdfToImageOptions()
        {
            inputs = new List<IDataSource>();
            outputs = new List<IDataSource>();
            // Seeded with null so that index 0 exists. AddOutput overwrites it, and a null there
            // makes ConvertPages return streams.
            outputs.Add(null);
        }

        /// <summary>
        /// Method for adding input document.
        /// </summary>
        /// <param name="dataSource">Input file is represented by 
        /// <see cref="T:DraneZo.LowCode.FileDataSource" />.</param>
        public void AddInput(IDataSource dataSource)
        {
            // Nothing is checked here. ConvertPages later throws unless exactly one input was
            // added.
            Inputs.Add(dataSource);
        }

        /// <summary>
        /// Method for adding output document.
        /// </summary>
        /// <param name="saveDataSource">Output file is represented by 
        /// <see cref="T:DraneZo.LowCode.FileDataSource" />.</param>
        public void AddOutput(IDataSource saveDataSource)
        {
            // Stream outputs are refused because the slot is read back as a FileDataSource folder.
            // Each accepted call replaces the previous output.
            if (saveDataSource is StreamDataSource)
            {
                throw new ArgumentException(ResourceStrings.amnu(-292987633));
            }
            outputs[0] = saveDataSource;
        }

        /// <summary>
        /// The base returns false. When true, ConvertPages writes every selected page into one
        /// output through a TiffDevice.
        /// </summary>
        internal virtual bool IsSingleFile()
        {
            return false;
        }

        internal FileDataSource GetOutputFolder()
        {
            return (FileDataSource)outputs[0];
        }
    }

    /// <summary>
    /// Plain settings holder. The constructor sets the defaults: one worksheet per page, no blank
    /// leading column, and XLSX.
    /// </summary>
    public sealed class PdfToXlsOptions : PdfConverterOptions
    {
        public enum ExcelFormat
        {
            XMLSpreadSheet2003,
            XLSX,
            CSV,
            XLSM,
            ODS
        }

        private bool minimizeTheNumberOfWorksheets;

        private bool insertBlankColumnAtFirst;

        private ExcelFormat format;

        public override string OperationName => ResourceStrings.amnu(-292987591);

        /// <summary>
        /// set or get option to generate all workbooks on a single page
        /// </summary>
        public bool MinimizeTheNumberOfWorksheets
        {
            get
            {
                return minimizeTheNumberOfWorksheets;
            }
            set
            {
                minimizeTheNumberOfWorksheets = value;
            }
        }

        /// <summary>
        /// set or get option to insert blank column at first
        /// </summary>
        public bool InsertBlankColumnAtFirst
        {
            get
            {
                return insertBlankColumnAtFirst;
            }
            set
            {
                insertBlankColumnAtFirst = value;
            }
        }

        /// <summary>
        /// Gets or sets excel format.
        /// </summary>
        public ExcelFormat Format
        {
            get
            {
                return format;
            }
            set
            {
                format = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DraneZo.LowCode.PdfToXlsOptions" /> class.
        /// </summary>
        public PdfToXlsOptions()
        {
            MinimizeTheNumberOfWorksheets = false;
            InsertBlankColumnAtFirst = false;
            // XLSX is set explicitly. Without this line the field would default to the first
            // member, XMLSpreadSheet2003.
            Format = ExcelFormat.XLSX;
        }
    }

    /// <summary>
    /// PNG flavour of PdfToImage. It takes its extension from a resource string and tags the
    /// document with PdfToPng.
    /// </summary>
    public sealed class Png : PdfToImage
    {
        [SpecialName]
        internal override string GetFileExtension()
        {
            return ResourceStrings.amnu(-293211813);
        }

        internal override void ConfigureDocument(Document document)
        {
            document.hbxu(DocumentAction.PdfToPng);
        }
    }

    public sealed class PngOptions : PdfToImageOptions
    {
        public override string OperationName => ResourceStrings.amnu(-292987582);

        internal override DraneZo.Devices.PageDevice CreatePageDevice()
        {
            // A non-positive resolution falls back to 300. For example, 150 stays 150, while 0 or
            // -1 becomes 300.
            int num = ((base.OutputResolution > 0) ? base.OutputResolution : 300);
            return new DraneZo.Devices.PngDevice(new DraneZo.Devices.Resolution(num));
        }
    }

    public sealed class ResizeOptions : OrganizerBaseOptions
    {
        private PageSize pageSize;

        /// <summary>
        /// Size of the page.
        /// </summary>
        public PageSize PageSize
        {
            get
            {
                return pageSize;
            }
            set
            {
                pageSize = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DraneZo.LowCode.ResizeOptions" /> class.
        /// </summary>
        public ResizeOptions()
        {
            // New resize options target A4 until PageSize is changed.
            PageSize = DraneZo.PageSize.A4;
        }
    }

    /// <summary>
    /// The constructor is internal, so only the plugins here create containers. They append results
    /// straight to the exposed list.
    /// </summary>
    public class ResultContainer
    {
        private List<IOperationResult> resultCollection;

        /// <summary>
        /// Operation results.
        /// </summary>
        public List<IOperationResult> ResultCollection => resultCollection;

        internal ResultContainer()
        {
            resultCollection = new List<IOperationResult>();
        }
    }

    public sealed class RotateOptions : OrganizerBaseOptions
    {
        private Rotation rotation;

        /// <summary>
        /// Gets or sets the Rotation direction.
        /// </summary>
        public Rotation Rotation
        {
            get
            {
                return rotation;
            }
            set
            {
                rotation = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DraneZo.LowCode.RotateOptions" /> class.
        /// </summary>
        public RotateOptions()
        {
            // By default nothing is rotated until Rotation is set.
            Rotation = DraneZo.Rotation.None;
        }
    }

    /// <summary>
    /// Routes EncryptionOptions to Encrypt and DecryptionOptions to Decrypt. Both share the same
    /// per-input loop.
    /// </summary>
    public sealed class Security : IPlugin
    {
        public ResultContainer Process(IPluginOptions options)
        {
            // Null raises ArgumentException, and any options type other than the two matched below
            // raises InvalidOperationException.
            if (options == null)
            {
                throw new ArgumentException(ResourceStrings.amnu(-292686583), ResourceStrings.amnu(-292987565));
            }
            if (options is EncryptionOptions)
            {
                return Encrypt(options as EncryptionOptions);
            }
            if (options is DecryptionOptions)
            {
                return Decrypt(options as DecryptionOptions);
            }
            throw new InvalidOperationException(ResourceStrings.amnu(-292987546));
        }

        /// <summary>
        /// The method encrypts the document using the options.
        /// </summary>
        /// <param name="options">The options contains input and output streams, passwords and privileges.</param>
        private ResultContainer Encrypt(EncryptionOptions options)
        {
            ResultContainer resultContainer = new ResultContainer();
            // Each input is handled on its own and recorded with index i, so results keep input
            // order. An exception stops the loop, and the container built so far is not returned.
            for (int i = 0; i < options.Inputs.Count; i++)
            {
                Stream stream = null;
                Stream documentStream = null;
                Document document = null;
                try
                {
                    // Steps run in this order: obtain a stream for input i, load it as a document
                    // tagged for security with no password, encrypt it, then save it to the output
                    // stream for the same index and record it.
                    stream = options.hfox(options.Inputs[i]);
                    document = options.hfot(stream, DocumentAction.Security, null);
                    Encrypt(document, options);
                    documentStream = options.hfpa(i);
                    document.Save(documentStream);
                    options.hfoy(resultContainer, options, documentStream, i);
                }
                finally
                {
                    ((IDisposable)document)?.Dispose();
                    // The document is disposed first. Streams are closed only when the matching
                    // flag is set; otherwise they stay open for the caller.
                    if (options.CloseInputStreams)
                    {
                        options.hfow(stream);
                    }
                    if (options.CloseOutputStreams)
                    {
                        options.hfow(documentStream);
                    }
                }
            }
            return resultContainer;
        }

        private void Encrypt(Document document, EncryptionOptions options)
        {
            // Applies both passwords, the privileges and the crypto algorithm from the options in
            // one call.
            document.Encrypt(options.UserPassword, options.OwnerPassword, options.DocumentPrivilege, options.CryptoAlgorithm, true);
        }

        /// <summary>
        /// The method decrypts document using options. 
        /// </summary>
        /// <param name="options">The options contains input and output streams and passwords.</param>
        private ResultContainer Decrypt(DecryptionOptions options)
        {
            ResultContainer resultContainer = new ResultContainer();
            for (int i = 0; i < options.Inputs.Count; i++)
            {
                Stream stream = null;
                Stream documentStream = null;
                Document document = null;
                try
                {
                    stream = options.hfox(options.Inputs[i]);
                    // The owner password is supplied when loading, so the encrypted input can be
                    // opened before Decrypt runs.
                    document = options.hfot(stream, DocumentAction.Security, options.OwnerPassword);
                    Decrypt(document);
                    documentStream = options.hfpa(i);
                    document.Save(documentStream);
                    options.hfoy(resultContainer, options, documentStream, i);
                }
                finally
                {
                    ((IDisposable)document)?.Dispose();
                    if (options.CloseInputStreams)
                    {
                        options.hfow(stream);
                    }
                    if (options.CloseOutputStreams)
                    {
                        options.hfow(documentStream);
                    }
                }
            }
            return resultContainer;
        }

        private void Decrypt(Document document)
        {
            document.Decrypt();
        }
    }

    /// <summary>
    /// Holds certificate data and signature settings for the Signature plugin, which reads the two
    /// internal fields directly.
    /// </summary>
    public sealed class SignOptions : OrganizerBaseOptions
    {
        /// <summary>
        /// Read by Signature for every input. The path constructor fills it from the file, and the
        /// stream constructor stores the caller's stream.
        /// </summary>
        internal Stream pfxStream;

        internal string pfxPassword;

        private int pageNumber;

        private bool visible;

        private Rectangle rectangle;

        private string reason;

        private string contact;

        private string location;

        private string name;

        /// <summary>
        /// Gets or sets the page number where signature fiel located.
        /// </summary>
        public int PageNumber
        {
            get
            {
                return pageNumber;
            }
            set
            {
                pageNumber = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="T:DraneZo.LowCode.SignOptions" />
        /// signature is visible.
        /// </summary>
        public bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                visible = value;
            }
        }

        /// <summary>
        /// Gets or sets the rectangle of the signature. Parameter is ignored
        /// if <see cref="P:DraneZo.LowCode.SignOptions.Visible" /> is <c>false</c>.
        /// </summary>
        public Rectangle Rectangle
        {
            get
            {
                return rectangle;
            }
            set
            {
                rectangle = value;
            }
        }

        /// <summary>
        /// The signature's reason
        /// </summary>
        public string Reason
        {
            get
            {
                return reason;
            }
            set
            {
                reason = value;
            }
        }

        /// <summary>
        /// The signature's contact info
        /// </summary>
        public string Contact
        {
            get
            {
                return contact;
            }
            set
            {
                contact = value;
            }
        }

        /// <summary>
        /// The signature's location
        /// </summary>
        public string Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the field where signature will be attached. Value
        /// is <c>null</c> if field not exists and should be created.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// Both public constructors chain here for the defaults: page 1, visible, a 10 to 110
        /// rectangle, empty texts, and a null name, which means a new field is created.
        /// </summary>
        private SignOptions()
        {
            PageNumber = 1;
            Visible = true;
            Rectangle = new Rectangle(10.0, 10.0, 110.0, 110.0, true);
            Reason = string.Empty;
            Contact = string.Empty;
            Location = string.Empty;
            Name = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DraneZo.LowCode.SignOptions" />
        /// class using the file path and the password.
        /// </summary>
        /// <param name="pfx">Path to the pfx file.</param>
        /// <param name="password">The password to the pfx file.
        /// </param>
        public SignOptions(string pfx, string password) : this()
        {
            // The file is read into memory here, when the options are constructed, so no file
            // handle stays open.
            pfxStream = new MemoryStream(File.ReadAllBytes(pfx));
            pfxPassword = password;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DraneZo.LowCode.SignOptions" />
        /// using the stream and password. The stream remains open after signing.
        /// </summary>
        /// <param name="pfx">Stream containing pfx file.</param>
        /// <param name="password">The password to the pfx file.</param>
        public SignOptions(Stream pfx, string password) : this()
        {
            // The caller's stream is stored as given, and the caller keeps ownership of it.
            pfxStream = pfx;
            pfxPassword = password;
        }
    }

    /// <summary>
    /// Signs every input of SignOptions with a detached PKCS7 signature and records each signed
    /// output.
    /// </summary>
    public sealed class Signature : IPlugin
    {
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new ArgumentException(ResourceStrings.amnu(-292686583), ResourceStrings.amnu(-292987449));
            }
            if (options is SignOptions)
            {
                return SignDocuments(options as SignOptions);
            }
            throw new InvalidOperationException(ResourceStrings.amnu(-292987430));
        }

        private ResultContainer SignDocuments(SignOptions options)
        {
            ResultContainer resultContainer = new ResultContainer();
            for (int i = 0; i < options.Inputs.Count; i++)
            {
                Stream stream = null;
                Stream documentStream = null;
                Document document = null;
                try
                {
                    // The input is copied into the output stream, and the document is loaded from
                    // that copy, so signing changes the output and leaves the input stream as it
                    // was.
                    stream = options.hfox(options.Inputs[i]);
                    documentStream = options.hfpa(i);
                    StreamCopier.eiwj(stream, documentStream);
                    document = options.hfot(documentStream, DocumentAction.Signature, null);
                    // A new signature object is built from the shared pfx data for each input,
                    // carrying the reason, contact and location texts.
                    DraneZo.Forms.PKCS7Detached signature = new DraneZo.Forms.PKCS7Detached(options.pfxStream, options.pfxPassword)
                    {
                        Reason = options.Reason,
                        ContactInfo = options.Contact,
                        Location = options.Location
                    };
                    ApplySignature(document, options, signature);
                    options.hfoy(resultContainer, options, documentStream, i);
                }
                finally
                {
                    ((IDisposable)document)?.Dispose();
                    if (options.CloseInputStreams)
                    {
                        options.hfow(stream);
                    }
                    if (options.CloseOutputStreams)
                    {
                        options.hfow(documentStream);
                    }
                }
            }
            return resultContainer;
        }

        private void ApplySignature(Document document, SignOptions options, DraneZo.Forms.PKCS7Detached signature)
        {
            DraneZo.Forms.SignatureField signatureField = null;
            // If no field has the given name, or the field is not a signature field, the cast
            // yields null and a new field is created below.
            if (options.Name != null)
            {
                signatureField = document.Form[options.Name] as DraneZo.Forms.SignatureField;
                if (signatureField != null)
                {
                    // A hidden signature gets Rectangle.Trivial. A visible one gets
                    // options.Rectangle, and a null Rectangle keeps the field's existing
                    // placement.
                    if (!options.Visible)
                    {
                        signatureField.Rect = Rectangle.Trivial;
                    }
                    else if (options.Rectangle != null)
                    {
                        signatureField.Rect = options.Rectangle;
                    }
                }
            }
            if (signatureField == null)
            {
                // When no name is given, or no signature field has that name, a new field is
                // created on PageNumber using Visible and Rectangle.
                signatureField = AddSignatureField(document, options);
            }
            signatureField.Sign(signature);
        }

        private static DraneZo.Forms.SignatureField AddSignatureField(Document document, SignOptions options)
        {
            // Creates the field on PageNumber, counted from 1, using Visible and Rectangle, then
            // gives it a generated unique name.
            DraneZo.Forms.SignatureField result = DraneZo.Facades.PdfFileSignature.CreateSignatureField(document.Pages[options.PageNumber], options.Visible, options.Rectangle);
            string text = DraneZo.Facades.PdfFileSignature.GenerateSignatureName(document);
            result.PartialName = text;
            document.Form.Add(result, options.PageNumber);
            document.hbwy.__n15451daff450b1898ae8a708(false);
            // The document is saved after the field is added. The field is then read back from the
            // form by its generated name, so the object returned is the one held by the form.
            document.Save();
            return document.Form[text] as DraneZo.Forms.SignatureField;
        }
    }
}
