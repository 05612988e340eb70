using DraneZo.Forms;
using DraneZo.Security;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using DraneZo.Text;

namespace DraneZo.Facades
{
    /// <summary>
    /// This class defines the information contained in a PDF file.
    /// </summary>
    public sealed class PdfFileInfo : SaveableFacade
    {
        #region Private Fields

        // Information about a PDF file.

        /// <summary>Holds a name of the input file.</summary>
        private string fileName;
        /// <summary>Holds an input file stream.</summary>
        private Stream stream;
        /// <summary>Flag means that the current instance is valid - it has been initialized with a valid
        /// PDF file stream or local file.</summary>
        private bool isPdfFile;
        /// <summary>An error message if any.</summary>
        private string message;
        /// <summary>A dictionary that stores the custom header information.</summary>
        private Dictionary<string, string> header;
        /// <summary>True if document has been opened with the empty user password.</summary>
        private bool isEncryptedWithEmptyString;
        private bool _useStrictValidation;

        #endregion

        #region Constructors
        
        /// <summary>
        /// Creates an instance of <see cref="T:DraneZo.Facades.PdfFileInfo" /> class from the specified input stream.
        /// </summary>
        /// <param name="inputStream">An input PDF file stream.</param>
        /// <param name="password">Password to open the document.</param>
        public PdfFileInfo(System.IO.Stream inputStream, string password)
        {
            // Stored before binding so that AssertDocument and the obsolete InputStream getter can
            // see it even if the bind fails.
            this.stream = inputStream;
            BindPdf(inputStream, password);
        }

        /// <summary>
        /// Creates an instance of <see cref="T:DraneZo.Facades.PdfFileInfo" /> class from the specified input stream.
        /// </summary>
        /// <param name="inputStream">An input PDF file stream.</param>
        /// <param name="password">Password to open the document.</param>
        /// <param name="customSecurityHandler">Security handler that is responsible for overriding the default encryption procedure. If you want to use it, you have to  implement the ICustomSecurityHandler interface.</param>
        public PdfFileInfo(System.IO.Stream inputStream, string password, ICustomSecurityHandler customSecurityHandler)
        {
            this.stream = inputStream;
            BindPdf(inputStream, password, customSecurityHandler);
        }
        
        /// <summary>
        /// Creates an instance of <see cref="T:DraneZo.Facades.PdfFileInfo" /> class from the specified input file.
        /// </summary>
        /// <param name="inputFile">An input PDF file.</param>
        /// <param name="password">Password to open the document.</param>
        public PdfFileInfo(string inputFile, string password)
        {
            // Stored before binding so that a later AssertDocument message can name the file, and
            // so that SaveNewInfoWithXmp can reopen it.
            this.fileName = inputFile;
            BindPdf(inputFile, password);
        }

        /// <summary>
        /// Creates an instance of <see cref="T:DraneZo.Facades.PdfFileInfo" /> class from the specified input file.
        /// </summary>
        /// <param name="inputFile">An input PDF file.</param>
        /// <param name="password">Password to open the document.</param>
        /// <param name="customSecurityHandler">Security handler that is responsible for overriding the default encryption procedure. If you want to use it, you have to  implement the ICustomSecurityHandler interface.</param>
        public PdfFileInfo(string inputFile, string password, ICustomSecurityHandler customSecurityHandler)
        {
            this.fileName = inputFile;
            BindPdf(inputFile, password, customSecurityHandler);
        }
  
        /// <summary>
        /// Creates an instance of PdfFileInfo from a document object
        /// </summary>
        /// <param name="document">Document object</param>
        public PdfFileInfo(Document document)
            : base(document)
        {
            // No bind runs here, so isPdfFile is set directly and InitInternalData is not called;
            // the header info is filled here instead.
            this.isPdfFile = true;
            this.header = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> keyValue in this.Document.Info)
            {
                if (!DocumentInfo.IsPredefinedKey(keyValue.Key))
                {
                    this.header.Add(keyValue.Key, keyValue.Value);
                }
            }
        }
        #endregion

        #region Protected Methods - Overridden - SaveableFacade

        /// <summary>
        /// Inits internal data with the input PDF file.
        /// </summary>
        protected override void BindPdf(System.IO.Stream srcStream, string password)
        {
            try
            {
                base.BindPdf(srcStream, password);
                InitInternalData();
            }
            catch(InvalidPasswordException ex)
            {
                this.message = ex.Message;
                isEncryptedWithEmptyString = true;
            }
            catch (System.Exception ex)
            {
                this.message = ex.Message;
                this.isPdfFile = false;
            }
        }

        /// <summary>
        /// Inits internal data with the input PDF file.
        /// </summary>
        protected override void BindPdf(string srcFile, string password)
        {
            try
            {
                base.BindPdf(srcFile, password);
                InitInternalData();
            }
            catch(InvalidPasswordException ex)
            {
                this.message = ex.Message;
                isEncryptedWithEmptyString = true;
            }
            catch (System.Exception ex)
            {
                this.message = ex.Message;
                this.isPdfFile = false;
            }
        }

        /// <summary>
        /// Inits internal data with the input PDF file.
        /// </summary>
        protected override void BindPdf(System.IO.Stream srcStream, string password, ICustomSecurityHandler customSecurityHandler)
        {
            try
            {
                base.BindPdf(srcStream, password, customSecurityHandler);
                InitInternalData();
            }
            catch(InvalidPasswordException ex)
            {
                this.message = ex.Message;
                isEncryptedWithEmptyString = true;
            }
            catch (System.Exception ex)
            {
                this.message = ex.Message;
                this.isPdfFile = false;
            }
        }

        /// <summary>
        /// Inits internal data with the input PDF file.
        /// </summary>
        protected override void BindPdf(string srcFile, string password, ICustomSecurityHandler customSecurityHandler)
        {
            try
            {
                base.BindPdf(srcFile, password, customSecurityHandler);
                InitInternalData();
            }
            catch(InvalidPasswordException ex)
            {
                this.message = ex.Message;
                isEncryptedWithEmptyString = true;
            }
            catch (System.Exception ex)
            {
                this.message = ex.Message;
                this.isPdfFile = false;
            }
        }

        /// <summary>
        /// Bind Pdf document object with the provided document object
        /// </summary>
        /// <param name="srcDoc"></param>
        public override void BindPdf(Document srcDoc)
        {
            base.BindPdf(srcDoc);
            InitInternalData();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Runs only after a successful base bind. isPdfFile becomes true only once AssertDocument
        /// passes. header starts as a copy of the non-predefined Info entries, and later edits go
        /// to header, not to Info, until a save.
        /// </summary>
        private void InitInternalData()
        {
            AssertDocument();

            //at this point PDF file opened successfully
            this.isPdfFile = true;
            this.isEncryptedWithEmptyString = false;

            //init header info
            this.header = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> keyValue in this.Document.Info)
            {
                if (!DocumentInfo.IsPredefinedKey(keyValue.Key))
                {
                    this.header.Add(keyValue.Key, keyValue.Value);
                }
            }

            //to build pages collection tree
            Page p = this.Document.Pages[1];
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Raises an error if the document is not open or initialized.
        /// </summary>
        protected override void AssertDocument()
        {
            if (this.Document == null)
            {
                string message = "Document is empty";
                if (this.fileName != null)
                {
                    message += " (File \"" + this.fileName + "\")";
                }
                if (this.message != null)
                {
                    message += " ( StackTrace: \"" + this.message + "\")";
                }
                // The message carries the file name, when known, and the error stored by a failed
                // bind, e.g. Document is empty (File "a.pdf") ( StackTrace: "..."). This makes a
                // swallowed bind failure visible on first use.
                throw new NullReferenceException(message);
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets file author.
        /// </summary>
        public string Author
        {
            get
            {
                AssertDocument();
                return this.Document.Info.Author;
            }
            set
            {
                AssertDocument();
                this.Document.Info.Author = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether PDF document is encrypted with password.
        /// </summary>
        /// <value>
        /// value is true, when document is encrypted with password.
        /// </value>
        public bool IsEncrypted
        {
            get
            {
                // Checked before AssertDocument so the answer does not depend on a bound document
                // after a password rejection.
                if (this.isEncryptedWithEmptyString)
                {
                    return true;
                }
                AssertDocument();
                return this.Document.IsEncrypted;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the instance is initialized with the valid PDF input file.
        /// </summary>
        /// <value> true if a PDF file is valid else false.</value>
        public bool IsPdfFile
        {
            get
            {
                if (!UseStrictValidation)
                    return isPdfFile;

                // With strict validation on, a document that opened reports false whenever
                // ValidateDocumentStream returns true, and each read rescans the whole file body.
                // With it off, only the bind result counts.
                if (isPdfFile && ValidateDocumentStream())
                    return false;
                else
                    return isPdfFile;
            }
        }

        /// <summary>
        /// Affects only IsPdfFile. Nothing else in this class reads it.
        /// </summary>
        public bool UseStrictValidation
        {
            get
            {
                return _useStrictValidation;
            }
            set
            {
                _useStrictValidation = value;
            }
        }

        /// <summary>
        /// Gets or sets the date and time the document was created.
        /// </summary>
        /// <value>Returns or sets a string representing the document creation date and time.</value>
        public string CreationDate
        {
            get
            {
                AssertDocument();
                // Returns the stored string as is, or null when the entry is absent. The setter
                // instead converts the input through DateValue into its caption form, so a value
                // read back may differ from the one set.
                return (this.Document.Info.ContainsKey("CreationDate")) ? this.Document.Info["CreationDate"] : null;
            }
            set
            {
                AssertDocument();
                this.Document.Info.CreationDate = ContentWriterFactory.CreateFragment(new DateValue(this.Document.EngineDocument.GetTrailer(), value)).GetCaption();
            }
        }

        /// <summary>
        /// Gets or sets the creator
        /// </summary>
        /// <value>Returns or sets a string representing the creator.</value>
        public string Creator
        {
            get
            {
                AssertDocument();
                return this.Document.Info.Creator;
            }
            set
            {
                AssertDocument();
                this.Document.Info.Creator = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the document contains collection.
        /// </summary>
        /// <value>
        /// true if the document contains collection; else false.
        /// </value>
        public bool HasCollection
        {
            get
            {
                AssertDocument();
                return this.Document.Collection != null;
            }
        }

        /// <summary>
        /// Gets or sets a dictionary of a custom header information.
        /// </summary>
        /// <value>
        /// Returns or sets a dictionary of a custom header information.
        /// </value>
        public Dictionary<string, string> Header
        {
            get { return this.header; }
            // Accepts null. A null Header makes the next save or SaveNewInfoWithXmp throw.
            set { this.header = value; }
        }

        /// <summary>
        /// Gets or sets the input file name.
        /// </summary>
        [Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
        public string InputFile
        {
            get { return this.fileName; }
            set 
            {
                this.fileName = value;
                // Binds with a null password. Failures are swallowed like those of any other bind
                // and surface through IsPdfFile or AssertDocument.
                BindPdf(value, null);
            }
        }
        
        /// <summary>
        /// Gets or sets an input PDF stream.
        /// </summary>
        [Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
        public Stream InputStream
        {
            get { return this.stream; }
            set 
            { 
                this.stream = value; 
                BindPdf(value, null);
            }
        }

        /// <summary>
        /// Gets or sets custom keywords representing the document.
        /// </summary>
        /// <value>Returns or sets a string representing the keywords.</value>
        public string Keywords
        {
            get
            {
                AssertDocument();
                return this.Document.Info.Keywords;
            }
            set
            {
                AssertDocument();
                this.Document.Info.Keywords = value;
            }
        }

        /// <summary>
        /// Gets or sets the date and time the document was most recently modified.
        /// </summary>
        /// <value>Returns or sets a string representing the document's modification 
        /// date and time.</value>
        public string ModDate
        {
            get
            {
                AssertDocument();
                return (this.Document.Info.ContainsKey("ModDate")) ? this.Document.Info["ModDate"] : null;
            }
            set
            {
                AssertDocument();
                this.Document.Info.ModDate = ContentWriterFactory.CreateFragment(new DateValue(this.Document.EngineDocument.GetTrailer(), value)).GetCaption();
            }
        }

        /// <summary>
        /// Gets number of pages within the document.
        /// </summary>
        public int NumberOfPages
        {
            get
            {
                AssertDocument();
                return this.Document.Pages.Count;
            }
        }

        /// <summary>
        /// Gets producer.
        /// </summary>
        public string Producer
        {
            get
            {
                AssertDocument();
                return this.Document.Info.Producer;
            }
        }

        /// <summary>
        /// Gets or sets the document's subject.
        /// </summary>
        /// <value>Returns or sets a string representing the subject.</value>
        public string Subject
        {
            get
            {
                AssertDocument();
                return this.Document.Info.Subject;
            }
            set
            {
                AssertDocument();
                this.Document.Info.Subject = value;
            }
        }

        /// <summary>
        /// Gets or sets the document's title.
        /// </summary>
        /// <value>Returns or sets a string representing the title.</value>
        public string Title
        {
            get
            {
                AssertDocument();
                return this.Document.Info.Title;
            }
            set
            {
                AssertDocument();
                this.Document.Info.Title = value;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Removes all predefined information entries from the document.
        /// </summary>
        public void ClearInfo()
        {
            AssertDocument();
            this.Document.Info.Clear();
            // Predefined entries are cleared in Info at once. Custom entries leave the file only
            // when a save rebuilds them from the now empty header.
            this.header.Clear();
        }

        /// <summary>
        /// Gets document privilege.
        /// </summary>
        /// <returns>
        /// A <see cref="DraneZo.Facades.DocumentPrivilege"/> object.
        /// </returns>
        public DocumentPrivilege GetDocumentPrivilege()
        {
            AssertDocument();
            return new DocumentPrivilege(this.Document.Permissions);
        }

        /// <summary>
        /// Gets a value from the PDF document information dictionary.
        /// </summary>
        /// <param name="name">A name of the entry to return.</param>
        /// <returns>A value for the specified entry name.</returns>
        public string GetMetaInfo(string name)
        {
            AssertDocument();

            // Predefined key.
            if (DocumentInfo.IsPredefinedKey(name))
            {
                return string.Empty;
            }

            // Custom key.
            if (this.header.ContainsKey(name))
            {
                return this.header[name];
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets a height of the specified PDF document page.
        /// </summary>
        /// <param name="pageNum">A number of the page which height is being retrieved.</param>
        /// <returns>
        /// Height of the specified PDF document page.
        /// </returns>
        public float GetPageHeight(int pageNum)
        {
            AssertDocument();
            // pageNum indexes Pages, whose first page is 1, as the Pages[1] read in
            // InitInternalData shows. Rect is passed through Rotate with the page's rotation
            // before the value is read, so all four page-geometry getters describe the rotated
            // box.
            Rectangle r = this.Document.Pages[pageNum].Rect;
            r.Rotate(this.Document.Pages[pageNum].Rotate);
            return (float)r.Height;
        }

        /// <summary>Gets page rotation from specified page.</summary>
        /// <param name="pageNum">Number of the page which rotation is determined.</param> 
        /// <returns>Page rotation</returns>
        /// <remarks>If the property is equal neither 90, nor 180, nor 270 method returns 0.</remarks>
        public int GetPageRotation(int pageNum)
        {
            AssertDocument();
            // Any rotation outside the four listed values is reported as 0.
            switch (this.Document.Pages[pageNum].Rotate)
            {
                case Rotation.None: return 0;
                case Rotation.on90: return 90;
                case Rotation.on180: return 180;
                case Rotation.on270: return 270;
                default: return 0;
            }
        }

        /// <summary>
        /// Gets a width of the specified PDF document page.
        /// </summary>
        /// <param name="pageNum">A number of the page which width is being retrieved.</param>
        /// <returns>
        /// Width of the specified PDF document page.
        /// </returns>
        public float GetPageWidth(int pageNum)
        {
            AssertDocument();
            Rectangle r = this.Document.Pages[pageNum].Rect;
            r.Rotate(this.Document.Pages[pageNum].Rotate);
            return (float)r.Width;
        }

        /// <summary>
        /// Gets a X-offset of the specified PDF document page.
        /// </summary>
        /// <param name="pageNum">A number of the page which offset is being retrieved.</param>
        /// <returns>
        /// X offset of the specified PDF document page.
        /// </returns>
        public float GetPageXOffset(int pageNum)
        {
            AssertDocument();
            Rectangle r = this.Document.Pages[pageNum].Rect;
            r.Rotate(this.Document.Pages[pageNum].Rotate);
            return (float)r.LLX;
        }

        /// <summary>
        /// Gets a Y-offset of the specified PDF document page.
        /// </summary>
        /// <param name="pageNum">Number of the page which offset is being retrieved.</param>
        /// <returns>
        /// Y offset of the specified PDF document page.
        /// </returns>
        public float GetPageYOffset(int pageNum)
        {
            AssertDocument();
            Rectangle r = this.Document.Pages[pageNum].Rect;
            r.Rotate(this.Document.Pages[pageNum].Rotate);
            return (float)r.LLY;
        }

        /// <summary>
        /// Gets the PDF file version.
        /// </summary>
        /// <returns>
        /// PDF file version.
        /// </returns>
        public string GetPdfVersion()
        {
            AssertDocument();
            return this.Document.Version;
        }

        /// <summary>Saves the result into the passed stream.</summary>
        /// <param name="outputStream">Output stream to save result PDF.</param> 
        /// <returns>True if a PDF file was created else false.</returns>
        [Obsolete("Use Save(destination) method for saving facade results.")]
        public bool SaveNewInfo(Stream outputStream)
        {
            // Outside the try, so an unbound document throws instead of returning false. Only save
            // failures become false.
            AssertDocument();
            try
            {
                this.Save(outputStream);
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Saves PDF file.
        /// </summary>
        /// <param name="outputFile">An output PDF file.</param>
        /// <returns>
        /// True on success.
        /// </returns>
        public bool SaveNewInfo(string outputFile)
        {
            // File.Create creates or truncates the output before any check runs.
            using (Stream stream = File.Create(outputFile))
            {
                return SaveNewInfo(stream);
            }
        }

        #endregion

        #region Protected Methods - Overridden - SaveableFacade

        /// <summary>
        /// Saves PDF document after processing has been done.
        /// </summary>
        /// <param name="destStream">Stream to which PDF document has to be written. Must be non-null.</param>
        public override void Save(Stream destStream)
        {
            // Custom header entries exist only in header until this call. It must run before
            // Document.Save or they are not written.
            WriteCustomInfo();
            this.Document.Save(destStream);
        }

        /// <summary>
        /// Saves PDF document after processing has been done.
        /// </summary>
        /// <param name="destFile">Full path to the document for saving.</param>
        public override void Save(string destFile)
        {
            WriteCustomInfo();
            this.Document.Save(destFile);
        }

        private void WriteCustomInfo()
        {
            AssertDocument();

            // Custom entries are cleared and rebuilt from Header, so keys removed from Header or
            // by ClearInfo are also gone from the saved file. Header must be non-null here.
            this.Document.Info.ClearCustomData();
            foreach (KeyValuePair<string, string> keyValue in Header)
            {
                this.Document.Info.Add(keyValue.Key, keyValue.Value);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Sets a value to the entry in the PDF document information dictionary.
        /// </summary>
        /// <param name="name">An entry name.</param>
        /// <param name="value">An entry value.</param>
        public void SetMetaInfo(string name, string value)
        {
            AssertDocument();
            // Replaces any existing value for name. The change lives in header only and is written
            // on the next save. A null name makes the dictionary throw.
            if (this.header.ContainsKey(name))
            {
                this.header.Remove(name);
            }
            this.header.Add(name, value);
        }

        /// <summary>
        /// Sets the header, and other info, and saves a new PDF file.
        /// </summary>
        /// <param name="outputFileName">An output PDF file.</param>
        /// <returns>True on success, otherwise false.</returns>
        public bool SaveNewInfoWithXmp(string outputFileName)
        {
            // A second copy is opened from fileName, and that copy is what gets saved. The output
            // therefore needs a file-bound instance. Edits made through this instance reach it
            // only through the values copied below.
            PdfXmpMetadata pdfXmpMetadata = new PdfXmpMetadata();

            // Open the PDF.
            pdfXmpMetadata.BindPdf(this.fileName);

            // Set the Document info values.
            Document pdfDocument = pdfXmpMetadata.Document;

            // Register the namespace of custom metadata.
            this.Document.Metadata.RegisterNamespaceUri("http://www.aspose.example", "aspose");

            // Each property read goes through AssertDocument. Null values leave the reopened
            // copy's entry and the matching XMP property unchanged.
            if (this.Author != null)
            {
                pdfDocument.Info.Author = this.Author;
                pdfXmpMetadata["dc:creator"] = new XmpValue(new XmpValue[] { new XmpValue(this.Author, true) });
            }

            if (this.Creator != null)
            {
                pdfDocument.Info.Creator = this.Creator;
                pdfXmpMetadata["xmp:CreatorTool"] = new XmpValue(this.Creator, true);
            }
            if (this.Keywords != null)
            {
                pdfDocument.Info.Keywords = this.Keywords;
                pdfXmpMetadata["pdf:Keywords"] = new XmpValue(this.Keywords, true);
            }
            if (this.Subject != null)
            {
                pdfDocument.Info.Subject = this.Subject;
                pdfXmpMetadata["dc:description"] = new XmpValue(new XmpValue[] { new XmpValue(this.Subject, true) });
            }
            if (this.Title != null)
            {
                pdfDocument.Info.Title = this.Title;
                pdfXmpMetadata["dc:title"] = new XmpValue(new XmpValue[] { new XmpValue(this.Title, true) });
            }

            // The XMP Producer is always overwritten with this fixed string, whatever the Info
            // Producer holds.
            pdfXmpMetadata["pdf:Producer"] = new XmpValue("DraneZo for .NET 4.5.0 (http://www.aspose.example)");

            if (this.CreationDate != null)
            {
                // Change the CreateDate also in the XMP-Metadata if it is changed in the document info.
                pdfDocument.Info.CreationDate = Document.Info.CreationDate;
                // Info.CreationDate is passed to DateTimeConvert as a DateTime, while the
                // CreationDate property returns the raw dictionary string. The null check only
                // tests whether the key exists.
                pdfXmpMetadata["xmp:CreateDate"] = new XmpValue(DateTimeConvert(Document.Info.CreationDate));
            }

            if (this.ModDate != null)
            {
                // Change the ModDate also in the XMP-Metadata if it is changed in the document info.
                pdfDocument.Info.ModDate = Document.Info.ModDate;
                pdfXmpMetadata["xmp:ModifyDate"] = new XmpValue(DateTimeConvert(Document.Info.ModDate));
            }

            // The namespace is registered once per entry, and only when Header has entries. Each
            // custom key becomes an aspose-prefixed XMP property.
            foreach (KeyValuePair<string, string> keyValue in this.Header)
            {
                pdfXmpMetadata.RegisterNamespaceURI("aspose", "aspose");
                pdfXmpMetadata.Add("aspose:" + keyValue.Key, new XmpValue(keyValue.Value, true));
            }

            // Delete all custom info and write the new one.
            foreach (string key in this.Header.Keys)
            {
                // Keys are removed before being added so that Add does not meet an entry the
                // reopened copy already holds.
                pdfDocument.Info.Remove(key);
            }

            foreach (KeyValuePair<string, string> keyValue in this.Header)
            {
                pdfDocument.Info.Add(keyValue.Key, keyValue.Value);
            }

            // Save the File.
            pdfDocument.Save(outputFileName);
            pdfXmpMetadata.Close();
            // Always true on return. Failures from binding or saving propagate as exceptions
            // instead of producing false.
            return true;
        }

        /// <summary>
        /// Converts the DateTime to XMP mentioned DateTime.
        /// </summary>
        /// <param name="dt">Date time</param>
        /// <returns>XMP date time</returns>
        private static string DateTimeConvert(DateTime dt)
        {
            // The result has the form yyyy-MM-ddTHH:mm:ss followed by the zzz offset, e.g. a
            // +02:00 suffix. Both parts use the invariant culture. For a DateTime, zzz
            // gives the local zone's offset.
            return dt.ToString("yyyy-MM-ddTHH:mm:ss", DateTimeFormatInfo.InvariantInfo) + dt.ToString("zzz", DateTimeFormatInfo.InvariantInfo);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the type of the password.
        /// </summary>
        /// <value>The type of the password.</value>
        public PasswordType PasswordType
        {
            get
            {
                // If we try to determine password type when invalid password had been already supplied then we shouldn't even try
                // because this case will result in an exception which will be thrown (that exception will be catched and displayed in message field).
                if (this.isEncryptedWithEmptyString)
                    return PasswordType.Inaccessible;
                if (this.Document != null && IsEncrypted)
                {
                    if (this.Document != null)
                    {
                        IEncryptor sec = this.Document.EngineDocument.GetTrailer().GetParent();
                        // Reached only when Document is non-null, so sec is always set in the User
                        // and Owner branches of HasOpenPassword and HasEditPassword. The result is
                        // User when IsUserPassword accepts the value GetName returns, otherwise
                        // Owner.
                        return sec.IsUserPassword(sec.GetName()) ? PasswordType.User : PasswordType.Owner;
                    }
                }
                return PasswordType.None;
            }
        }

        /// <summary>
        /// Indicates whether user password is set for document.
        /// </summary>
        public bool HasOpenPassword
        {
            get
            {
                IEncryptor sec = (this.Document != null) ? this.Document.EngineDocument.GetTrailer().GetParent() : null;

                // sec is null when no document is bound. Only the Inaccessible and None branches
                // can be reached in that case, and neither dereferences it.
                switch (PasswordType)
                {
                    case PasswordType.Inaccessible:
                        return true;
                    case PasswordType.User:
                        return (sec.GetName() != String.Empty);
                    case PasswordType.Owner:
                        return !(sec.IsUserPassword(string.Empty));
                    case PasswordType.None:
                        return false;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Indicates whether edit password is set for document.
        /// </summary>
        public bool HasEditPassword
        {
            get
            {
                switch (this.PasswordType)
                {
                    case PasswordType.User:
                        IEncryptor sec = Document.EngineDocument.GetTrailer().GetParent();
                        return !(sec.IsOwnerPassword(sec.GetName()));
                    case PasswordType.Inaccessible:
                        // Unlike HasOpenPassword, which returns true, this throws when the earlier
                        // bind rejected the password.
                        throw new InvalidPasswordException("Provided password is not valid.");
                    case PasswordType.Owner:
                        return true;
                    case PasswordType.None:
                        return false;
                }

                return false;
            }

        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Closes the PDF file.
        /// </summary>
        public override void Close()
        {
            base.Close();
            this.stream = null;
            this.fileName = null;
            this.header = null;
            this.isPdfFile = false;
            // Cleared so that IsEncrypted and PasswordType no longer report a password rejected
            // under the earlier binding.
            this.isEncryptedWithEmptyString = false;
            this.message = null;
        }

        #endregion
        private bool ValidateDocumentStream()
        {
            // Rewinds and reads the whole engine stream into one string, so the cost grows with
            // the file size on every strict IsPdfFile read.
            Stream documentStream = this.Document.EngineDocument.GetStream();
            documentStream.Seek(0L, SeekOrigin.Begin);
            string docContent;
            using (StreamReader reader = new StreamReader(documentStream, System.Text.Encoding.UTF8, true, 1024, true))
            {
                docContent = reader.ReadToEnd();
            }
            return ValidateResult(docContent);
        }

        private bool ValidateResult(string beforeEof)
        {
            // Only text before the first %%EOF is checked. If the marker is missing this returns
            // false, so strict validation does not lower IsPdfFile for that file.
            int posEof = beforeEof.IndexOf("%%EOF");
            if (posEof == -1) return false;
            string subStr = beforeEof.Substring(0, posEof);

            return InvalidCharExist(subStr, "ABCDWE");
        }

        private bool InvalidCharExist(string input, string symbols)
        {
            string str = input;

            // Returns true at the first character that is not in symbols. An empty input, or one
            // made only of listed characters, gives false.
            for (int i = 0; i < str.Length; ++i)
            {
                if (!symbols.Contains(str[i].ToString()))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
