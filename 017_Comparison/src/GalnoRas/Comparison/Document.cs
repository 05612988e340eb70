namespace GalnoRas.Comparison
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using DraneZo.Devices;
    using ZenbeMex;
    using ZenbeMex.Saving;
    using IO = System.IO;
    using System.Drawing.Imaging;
    using GalnoRas.Comparison.Interfaces;
    using GalnoRas.Comparison.Options;
    using Result;
    
    /// <summary>
    /// Defines the document class
    /// </summary>
    public class Document
    {
        #region Fields

        /// <summary>
        /// Document changes
        /// </summary>
        private List<ChangeInfo> changes;

        /// <summary>
        /// Document name
        /// </summary>
        private string name;

        /// <summary>
        /// Document stream
        /// </summary>
        private readonly IO.Stream stream;

        /// <summary>
        /// Document password
        /// </summary>
        private readonly string password;

        #endregion Fields

        #region Init

        /// <summary>
        /// Initializes a new instance of the Document class
        /// </summary>
        /// <param name="stream">Document stream</param>
        public Document(IO.Stream stream)
            : this(stream, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the Document class
        /// </summary>
        /// <param name="filePath">Document path</param>
        public Document(string filePath)
            : this(filePath, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the Document class with password
        /// </summary>
        /// <param name="filePath">Document path</param>
        /// <param name="password">Document password</param>
        public Document(string filePath, string password)
        {
            // The file is copied into a stream and the handle is closed when the constructor
            // returns, so the file stays unlocked afterwards. The path is kept in Name so the
            // format can be detected from its extension.
            using (IO.FileStream fs = IO.File.OpenRead(filePath))
            {
                this.name = fs.Name;
                this.stream = FileFormatHelper.CopyStream(fs, 0);
                this.password = password;
                this.changes = new List<ChangeInfo>();
            }
        }

        /// <summary>
        /// Initializes a new instance of the Document class with password
        /// </summary>
        /// <param name="stream">Document stream</param>
        /// <param name="password">Document password</param>
        public Document(IO.Stream stream, string password)
        {
            // The caller's stream is kept as is, not copied, and its position is not reset. Only a
            // FileStream supplies a name, so any other stream has its format detected from its
            // content.
            this.stream = stream;
            var fs = stream as IO.FileStream;
            this.name = fs != null ? fs.Name : null;
            this.password = password;
            this.changes = new List<ChangeInfo>();
        }

        /// <summary>
        /// Initializes a new instance of the Document class with password
        /// </summary>
        /// <param name="source">Document path or Document Text body</param>
        /// <param name="isText">Document Text flag</param>
        internal Document(string source, bool isText)
        {
            if (isText)
            {
                this.name = null;
                // The text is stored as UTF-8 bytes. Name stays null, so detection always reads
                // the stream rather than a file extension.
                this.stream = new IO.MemoryStream(Encoding.UTF8.GetBytes(source));
                this.password = null;
                this.changes = new List<ChangeInfo>();
            }
            else
            {
                using (IO.FileStream fs = IO.File.OpenRead(source))
                {
                    this.name = fs.Name;
                    this.stream = FileFormatHelper.CopyStream(fs, 0);
                    this.password = null;
                    this.changes = new List<ChangeInfo>();
                }
            }
        }

        #endregion Init

        #region Properties
        
        /// <summary>
        /// Document changes
        /// </summary>
        public List<ChangeInfo> Changes
        {
            get
            {
                return changes;
            }

            set
            {
                this.changes = value;
            }
        }

        /// <summary>
        /// Document name
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Document type
        /// </summary>
        public FileType FileType
        {
            get
            {
                // Every read runs format detection again and builds a new info object, so it can
                // throw ApplicationException like GetDocumentInfo.
                return this.GetDocumentInfo().FileType;
            }
        }

        /// <summary>
        /// Document stream
        /// </summary>
        public IO.Stream Stream
        {
            get
            {
                return this.stream;
            }
        }

        /// <summary>
        /// Document password
        /// </summary>
        public string Password
        {
            get
            {
                return this.password;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Generates document thumbnail
        /// </summary>
        /// <param name="previewOptions">Preview options</param>
        public void GeneratePreview(PreviewOptions previewOptions)
        {
            // Only these four formats are rendered. Any other detected format returns without
            // writing a preview.
            switch (this.GetDocumentInfoByFormat())
            {
                case DocumentFormat.Words:
                    Render(WordsConverter.ConvertToWord(this), previewOptions);
                    break;
                case DocumentFormat.Text:
                    Render(new TextDocument(this).ConvertToWord(), previewOptions);
                    break;
                case DocumentFormat.Html:
                    Aspose.Html.HTMLDocument document = new Aspose.Html.HTMLDocument(this.Stream, System.String.Empty);
                    HtmlLicenser.ApplyLicense(document, License.IsLicensedMode || License.IsTrialMode);
                    Render(document, previewOptions);
                    break;
                case DocumentFormat.Pdf:
                    {
                        DraneZo.Document document1 = PdfConverter.ConvertToPdf(this);
                        RuntimeKeyLoader.ApplyLicense(document1, License.IsLicensedMode || License.IsTrialMode);
                        Render(document1, previewOptions);
                        break;
                    }
            }
        }

        /// <summary>
        /// Gets document info
        /// </summary>
        /// <returns>Document info</returns>
        public IDocumentInfo GetDocumentInfo()
        {
            return this.GetDocumentInfo(this.GetDocumentInfoByFormat());
        }

        #endregion Methods

        #region Internal Methods

        /// <summary>
        /// Renders document into provided stream 
        /// </summary>
        /// <param name="doc">Word document</param>
        /// <param name="previewOptions">Preview options</param>
        private static void Render(ZenbeMex.Document doc, PreviewOptions previewOptions)
        {
            // In trial mode each render call reports one metered unit before any page is produced.
            if (License.IsTrialMode)
            {
                Metered.ReportSingleUnit();
                MeteredAuthenticator.GetInstance().Authenticate();
            }
            
            int pageCount = doc.PageCount;
            ImageSaveOptions imgOpts = new ImageSaveOptions(GetSaveFormat(GetImageFormat(previewOptions)))
            {
                // 144 dpi is twice the 72 dpi point grid, so an A4 page of 595 x 842 points
                // renders at about 1190 x 1684 pixels.
                HorizontalResolution = 144,
                VerticalResolution = 144
            };
            // The missing page list is written back into the caller's options. Reusing the same
            // options for another document keeps this document's page list.
            if (previewOptions.PageNumbers == null)
            {
                previewOptions.PageNumbers = UpTo(pageCount);
            }

            foreach (int page in previewOptions.PageNumbers)
            {
                // Page numbers are 1-based. Zero or a negative number maps to the first page, and
                // numbers past the end are skipped. For example, page 3 uses index 2.
                int index = page > 0 ? page - 1 : 0;
                if (index < pageCount)
                {
                    // One stream is requested per page and handed back to the options once that
                    // page is saved.
                    IO.Stream stream = previewOptions.CreatePageStream(page);
                    imgOpts.PageSet = new PageSet(index);
                    doc.Save(stream, imgOpts);
                    ReleaseStream(stream, page, previewOptions);
                }
            }
        }

        /// <summary>
        /// Renders document into provided stream 
        /// </summary>
        /// <param name="doc">PDF document</param>
        /// <param name="previewOptions">Preview options</param>
        private static void Render(DraneZo.Document doc, PreviewOptions previewOptions)
        {
            if (License.IsTrialMode)
            {
                Metered.ReportSingleUnit();
                MeteredAuthenticator.GetInstance().Authenticate();
            }
            
            int pageCount = doc.Pages.Count;
            if (previewOptions.PageNumbers == null)
            {
                previewOptions.PageNumbers = UpTo(pageCount);
            }

            foreach (int page in previewOptions.PageNumbers)
            {
                // DraneZo page collections are 1-based, so a positive page number is used directly
                // as the index. Zero or a negative number maps to the first page.
                int index = page > 0 ? page : 1;
                if (index <= pageCount)
                {
                    IO.Stream pageStream = previewOptions.CreatePageStream(page);
                    // A requested width or height replaces the page's MediaBox. That box then also
                    // decides whether a fixed resolution is used.
                    if (previewOptions.Width > 0 || previewOptions.Height > 0)
                    {
                        DraneZo.Rectangle rectangle = new DraneZo.Rectangle(0, 0, previewOptions.Width, previewOptions.Height, true);
                        doc.Pages[index].MediaBox = rectangle;
                    }

                    ImageDevice imageDevice = GetImageDevice(GetImageFormat(previewOptions), doc.Pages[index].MediaBox);
                    imageDevice.Process(doc.Pages[index], pageStream);

                    ReleaseStream(pageStream, page, previewOptions);
                }
            }

            // The PDF document is disposed only after every requested page has been rendered.
            doc.Dispose();
        }

        /// <summary>
        /// Renders document into provided stream 
        /// </summary>
        /// <param name="document">HTML document</param>
        /// <param name="previewOptions">The preview options</param>
        private static void Render(Aspose.Html.HTMLDocument document, PreviewOptions previewOptions)
        {
            if (License.IsTrialMode)
            {
                Metered.ReportSingleUnit();
                MeteredAuthenticator.GetInstance().Authenticate();
            }

            // This path always writes PNG and renders every page, whatever PreviewFormat and
            // PageNumbers hold.
            Aspose.Html.Saving.ImageSaveOptions saveOptions = new Aspose.Html.Saving.ImageSaveOptions(Aspose.Html.Rendering.Image.ImageFormat.Png);
            // The converter writes numbered files next to this base name, which is unique per run,
            // such as images<id>_1.png and images<id>_2.png, in the temp folder.
            string fileName = System.IO.Path.GetTempPath() + "images" + Guid.NewGuid().ToString("N");            
            Aspose.Html.Converters.Converter.ConvertHTML(document, saveOptions, fileName + ".png");
            // Pages are read in order until the first missing number. Each file is deleted after
            // it is copied, so the next run starts without it.
            for (int i = 1; System.IO.File.Exists(fileName + "_" + i.ToString() + ".png"); i++)
            {
                IO.Stream pageStream = previewOptions.CreatePageStream(i);

                IO.FileStream image1FileStream = new IO.FileStream(fileName + "_" + i.ToString() + ".png", IO.FileMode.Open);
                FileFormatHelper.CopyStream(image1FileStream, pageStream);

                // The position is rewound so the consumer reads the image from its start.
                pageStream.Position = 0;
                ReleaseStream(pageStream, i, previewOptions);
                
                image1FileStream.Dispose();
                System.IO.File.Delete(fileName + "_" + i.ToString() + ".png");
            }

            document.Dispose();
        }

        /// <summary>
        /// Gets the array from 1 to 'pageCount'
        /// </summary>
        /// <param name="pageCount">Int number</param>
        /// <returns>Array from 1 to 'pageCount'</returns>
        private static int[] UpTo(int pageCount)
        {
            // A page count of zero gives an empty array, so no page is rendered.
            int[] list = new int[pageCount];
            for (int i = 1; i <= pageCount; i++)
            {
                list[i - 1] = i;
            }

            return list;
        }

        /// <summary>
        /// Gets image format from preview options
        /// </summary>
        /// <param name="previewOptions">Preview options</param>
        /// <returns>Image format</returns>
        private static ImageFormat GetImageFormat(PreviewOptions previewOptions)
        {
            switch (previewOptions.PreviewFormat)
            {
                case PreviewFormats.BMP:
                    return ImageFormat.Bmp;       
                case PreviewFormats.JPEG:
                    return ImageFormat.Jpeg;
                case PreviewFormats.PNG:
                    return ImageFormat.Png;
                // Unrecognised preview formats fall back to PNG.
                default:
                    return ImageFormat.Png;
            }
        }

        /// <summary>
        /// Gets 'Words' save format for provided image format
        /// </summary>
        /// <param name="imageFormat">Image format</param>
        /// <returns>'Words' save format</returns>
        private static SaveFormat GetSaveFormat(ImageFormat imageFormat)
        {
            if (imageFormat.Equals(ImageFormat.Png))
            {
                return SaveFormat.Png;
            }
            else if (imageFormat.Equals(ImageFormat.Jpeg))
            {
                return SaveFormat.Jpeg;
            }
            else if (imageFormat.Equals(ImageFormat.Bmp))
            {
                return SaveFormat.Bmp;
            }

            // Formats other than the three listed fall back to PNG, matching GetImageFormat.
            return SaveFormat.Png;
        }

        /// <summary>
        /// Gets 'Html' save format for provided image format
        /// </summary>
        /// <param name="imageFormat">Image format</param>
        /// <returns>'Html' save format</returns>
        private static Aspose.Html.Rendering.Image.ImageFormat GetRenderingFormat(System.Drawing.Imaging.ImageFormat imageFormat)
        {
            if (imageFormat.Equals(ImageFormat.Png))
            {
                return Aspose.Html.Rendering.Image.ImageFormat.Png;
            }
            else if (imageFormat.Equals(ImageFormat.Jpeg))
            {
                return Aspose.Html.Rendering.Image.ImageFormat.Jpeg;
            }
            else if (imageFormat.Equals(ImageFormat.Bmp))
            {
                return Aspose.Html.Rendering.Image.ImageFormat.Bmp;
            }

            return Aspose.Html.Rendering.Image.ImageFormat.Png;
        }

        /// <summary>
        /// Gets image device based on image format and page size
        /// </summary>
        /// <param name="imageFormat">Image format</param>
        /// <param name="rectangle">Page rectangle</param>
        /// <returns>Image device</returns>
        private static ImageDevice GetImageDevice(ImageFormat imageFormat, DraneZo.Rectangle rectangle)
        {
            // The fixed 144 dpi applies only when the box lacks a positive whole-number width or
            // height. Sizes are truncated, so a width of 0.5 counts as zero.
            Resolution resolution = (int)rectangle.Width > 0 && (int)rectangle.Height > 0 ? null : new Resolution(144);
            if (imageFormat.Equals(ImageFormat.Png))
            {
                return new PngDevice(resolution);
            }
            else if (imageFormat.Equals(ImageFormat.Jpeg))
            {
                return new JpegDevice(resolution);
            }
            else if (imageFormat.Equals(ImageFormat.Bmp))
            {
                return new BmpDevice(resolution);
            }

            // This is only reached for an image format other than PNG, JPEG or BMP.
            return new PngDevice((int)rectangle.Width, (int)rectangle.Height);
        }

        /// <summary>
        /// Gets supported format from the file name or the input stream
        /// </summary>
        /// <returns>Supported format</returns>
        private DocumentFormat GetDocumentInfoByFormat()
        {
            try
            {
                // When Name is an existing file, its extension decides the format. Otherwise the
                // stream content is inspected, using the password for protected documents.
                if (FileFormatHelper.IsFileExists(this.Name))
                {
                    return FileFormatHelper.GetDocumentFormat(this.Name);
                }
                else
                {
                    ComparisonMarker fileType = new ComparisonMarker();
                    return FileFormatHelper.GetDocumentFormat(fileType.GetFileType(new StreamWrapper(this.Stream), this.Password).ToString());
                }
            }
            catch (Exception ex)
            {
                // The original exception is logged only. Callers receive a generic message with no
                // inner exception attached.
                ErrorLogger.LogError("Document.GetDocumentInfo: ", ex);
                throw new ApplicationException("Cannot get document information.");
            }
        }

        /// <summary>
        /// Gets document info
        /// </summary>
        /// <param name="supportedFormat">Supported format</param>
        /// <returns>Document info</returns>
        private IDocumentInfo GetDocumentInfo(DocumentFormat supportedFormat)
        {
            switch (supportedFormat)
            {
                case DocumentFormat.Pdf:
                    return new PdfDocumentInfo(this);
                case DocumentFormat.Words:
                    return new WordsDocumentInfo(this);
                case DocumentFormat.Html:
                    return new HtmlDocumentInfo(this);
                case DocumentFormat.Text:
                    return new TextDocument(this);
                default:
                    // Formats without an info class fail with the same message used when detection
                    // fails.
                    throw new ApplicationException("Cannot get document information.");
            }
        }

        /// <summary>
        /// Dispose page stream
        /// </summary>
        /// <param name="stream">Page stream</param>
        /// <param name="pageNumber">Page number</param>
        /// <param name="options">Preview options</param>
        private static void ReleaseStream(IO.Stream stream, int pageNumber, PreviewOptions options)
        {
            // Ownership of the page stream goes back to the preview options, which decide how to
            // finish with it.
            options.ReleasePageStream(pageNumber, stream);
        }

        #endregion Internal Methods
    }
}
