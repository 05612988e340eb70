using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using DraneZo.Security;

namespace DraneZo.Facades
{
    /// <summary>
    /// Provides methods for obtaining PDF file information
    /// </summary>
    public sealed class PdfFileInfo : SaveableFacade
    {
        // Path of the file containing the document
        private string _inputFile;

        // Input stream
        private Stream _inputStream;

        // Indicates whether the bound file was opened as a PDF document
        private bool _isOurPdfFile;

        // Message of the error raised while binding the document
        private string _invalidPasswordMes;

        // Custom meta info entries
        private Dictionary<string, string> _header;

        // Indicates whether the document could not be opened because of the password
        private bool _isInvalidPassowrd;

        private bool _useStrictValidation;

        /// <summary>
        /// Initializes new object on base of the input stream.
        /// </summary>
        /// <param name="inputStream">Input stream</param>
        /// <param name="password">Password of the document</param>
        public PdfFileInfo(Stream inputStream, string password)
        {
            // Binding errors are caught inside BindPdf, so the constructor never throws for a bad
            // file or password. The failure shows up later through IsPdfFile, IsEncrypted,
            // PasswordType or the exception from AssertDocument.
            _inputStream = inputStream;
            BindPdf(inputStream, password);
        }

        /// <summary>
        /// Initializes new object on base of the input stream using a custom security handler.
        /// </summary>
        /// <param name="inputStream">Input stream</param>
        /// <param name="password">Password of the document</param>
        /// <param name="customSecurityHandler">Custom security handler</param>
        public PdfFileInfo(Stream inputStream, string password, ICustomSecurityHandler customSecurityHandler)
        {
            _inputStream = inputStream;
            BindPdf(inputStream, password, customSecurityHandler);
        }

        /// <summary>
        /// Initializes new object on base of the input file.
        /// </summary>
        /// <param name="inputFile">Path of the input file</param>
        /// <param name="password">Password of the document</param>
        public PdfFileInfo(string inputFile, string password)
        {
            _inputFile = inputFile;
            BindPdf(inputFile, password);
        }

        /// <summary>
        /// Initializes new object on base of the input file using a custom security handler.
        /// </summary>
        /// <param name="inputFile">Path of the input file</param>
        /// <param name="password">Password of the document</param>
        /// <param name="customSecurityHandler">Custom security handler</param>
        public PdfFileInfo(string inputFile, string password, ICustomSecurityHandler customSecurityHandler)
        {
            _inputFile = inputFile;
            BindPdf(inputFile, password, customSecurityHandler);
        }

        /// <summary>
        /// Initializes new object on base of the document.
        /// </summary>
        /// <param name="document">Source document</param>
        public PdfFileInfo(Document document) : base(document)
        {
            _isOurPdfFile = true;
            _header = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> pair in Document.Info)
            {
                if (!DocumentInfo.IsPredefinedKey(pair.Key))
                    _header.Add(pair.Key, pair.Value);
            }
        }

        /// <summary>
        /// The password catch must stay ahead of the general catch. A rejected password sets only
        /// the password flag, while any other failure marks the input as not a PDF. Both keep the
        /// message so AssertDocument can report it.
        /// </summary>
        protected override void BindPdf(Stream srcStream, string password)
        {
            try
            {
                base.BindPdf(srcStream, password);
                InitializeInfo();
            }
            catch (InvalidPasswordException ex)
            {
                _invalidPasswordMes = ex.Message;
                _isInvalidPassowrd = true;
            }
            catch (Exception ex)
            {
                _invalidPasswordMes = ex.Message;
                _isOurPdfFile = false;
            }
        }

        protected override void BindPdf(string srcFile, string password)
        {
            try
            {
                base.BindPdf(srcFile, password);
                InitializeInfo();
            }
            catch (InvalidPasswordException ex)
            {
                _invalidPasswordMes = ex.Message;
                _isInvalidPassowrd = true;
            }
            catch (Exception ex)
            {
                _invalidPasswordMes = ex.Message;
                _isOurPdfFile = false;
            }
        }

        protected override void BindPdf(Stream srcStream, string password, ICustomSecurityHandler customSecurityHandler)
        {
            try
            {
                base.BindPdf(srcStream, password, customSecurityHandler);
                InitializeInfo();
            }
            catch (InvalidPasswordException ex)
            {
                _invalidPasswordMes = ex.Message;
                _isInvalidPassowrd = true;
            }
            catch (Exception ex)
            {
                _invalidPasswordMes = ex.Message;
                _isOurPdfFile = false;
            }
        }

        protected override void BindPdf(string srcFile, string password, ICustomSecurityHandler customSecurityHandler)
        {
            try
            {
                base.BindPdf(srcFile, password, customSecurityHandler);
                InitializeInfo();
            }
            catch (InvalidPasswordException ex)
            {
                _invalidPasswordMes = ex.Message;
                _isInvalidPassowrd = true;
            }
            catch (Exception ex)
            {
                _invalidPasswordMes = ex.Message;
                _isOurPdfFile = false;
            }
        }

        /// <summary>
        /// Binds the facade to the document.
        /// </summary>
        /// <param name="srcDoc">Source document</param>
        public override void BindPdf(Document srcDoc)
        {
            base.BindPdf(srcDoc);
            InitializeInfo();
        }

        // Reads the custom meta info entries of the bound document
        private void InitializeInfo()
        {
            AssertDocument();
            _isInvalidPassowrd = false;
            // This flag is set before the first page is touched. If that access throws, the
            // general catch in the caller resets it to false.
            _isOurPdfFile = true;
            // A new dictionary is built on every bind so entries from a previously bound document
            // do not carry over. Predefined keys are skipped, so it holds custom entries only.
            _header = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> pair in Document.Info)
            {
                if (!DocumentInfo.IsPredefinedKey(pair.Key))
                    _header.Add(pair.Key, pair.Value);
            }
            // Accessing the first page validates the page tree
            _ = Document.Pages[1];
        }

        /// <summary>
        /// The exception message grows with what is known. Example: "Document is not initialized.
        /// File: a.pdf. Reason: &lt;bind error&gt;."
        /// </summary>
        protected override void AssertDocument()
        {
            if (Document == null)
            {
                string message = "Document is not initialized.";
                if (_inputFile != null)
                    message = message + " File: " + _inputFile + ".";
                if (_invalidPasswordMes != null)
                    message = message + " Reason: " + _invalidPasswordMes + ".";
                throw new NullReferenceException(message);
            }
        }

        /// <summary>
        /// Gets file path
        /// </summary>
        [Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
        public string InputFile
        {
            get { return _inputFile; }
            set
            {
                _inputFile = value;
                // Setting the path rebinds at once with no password.
                BindPdf(value, null);
            }
        }

        /// <summary>
        /// Gets input stream
        /// </summary>
        [Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
        public Stream InputStream
        {
            get { return _inputStream; }
            set
            {
                _inputStream = value;
                // Setting the stream rebinds at once with no password.
                BindPdf(value, null);
            }
        }

        /// <summary>
        /// Gets the indication of encryption.
        /// </summary>
        public bool IsEncrypted
        {
            get
            {
                // A document rejected for its password counts as encrypted without touching
                // Document, which may not be set.
                if (_isInvalidPassowrd)
                    return true;
                AssertDocument();
                return Document.IsEncrypted;
            }
        }

        /// <summary>
        /// Gets the flag indicating the whether the Output file is a PDF file
        /// </summary>
        public bool IsPdfFile
        {
            get
            {
                // Without strict validation this is only the result of binding. With it, the raw
                // content is also scanned.
                if (UseStrictValidation == false)
                {
                    return _isOurPdfFile;
                }
                else
                {
                    if (_isOurPdfFile)
                    {
                        return !IsWordPrintedPdf();
                    }
                    return false;
                }
            }
        }

        // Indicates whether document is derived from Word
        private bool IsWordPrintedPdf()
        {
            // The stream is rewound so the whole file is read as text from the start, whatever
            // position earlier reads left.
            Stream file = Document.EngineDoc.GetStream();
            file.Seek(0, SeekOrigin.Begin);
            string content = string.Empty;
            using (StreamReader sr = new StreamReader(file, System.Text.Encoding.UTF8, true, 1024, true))
                content = sr.ReadToEnd();
            return checkForWordRestriction(content);
        }

        private bool checkForWordRestriction(string content)
        {
            // This returns true only when the marker exists and the text before it holds a
            // character that is not a digit. Examples: "ab%%InitialPage:" gives true,
            // "12%%InitialPage:" gives false. A missing marker, or one at the very start, gives
            // false.
            int pos = content.IndexOf("%%InitialPage:");
            if (pos == -1)
                return false;
            String firstLine = content.Substring(0, pos);
            return ContainsOnlyFrom(firstLine, "0123456789");
        }

        private bool ContainsOnlyFrom(string firstLine, string onlyFrom)
        {
            // This returns true as soon as one character is outside onlyFrom. An empty string
            // gives false.
            string str = firstLine;
            foreach (char c in str)
            {
                if (!onlyFrom.Contains(c.ToString()))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets or sets a flag allowing to use strict validation rules. Some valid PDF file can be considered as a
        /// corrupted file because of these rules, therefore use of them is NOT recommended.
        /// </summary>
        public bool UseStrictValidation
        {
            get { return _useStrictValidation; }
            set { _useStrictValidation = value; }
        }

        /// <summary>
        /// Gets or sets the creation date of the document
        /// </summary>
        public string CreationDate
        {
            get
            {
                AssertDocument();
                // An absent entry gives null rather than an empty string.
                if (Document.Info.ContainsKey("CreationDate"))
                    return Document.Info["CreationDate"];
                else
                    return null;
            }
            set
            {
                AssertDocument();
                // The text is wrapped as a PDF string and converted to a date before storing, so
                // it must be in PDF date form.
                Document.Info.CreationDate = PdfObjectFactory.ToDate(new PdfString(Document.EngineDoc.GetRootObject(), value)).GetTag();
            }
        }

        /// <summary>
        /// Gets or sets the Creator of the document.
        /// </summary>
        public string Creator
        {
            get
            {
                AssertDocument();
                return Document.Info.Creator;
            }
            set
            {
                AssertDocument();
                Document.Info.Creator = value;
            }
        }

        /// <summary>
        /// Gets flag indicating the PDF document has Collection object.
        /// </summary>
        public bool HasCollection
        {
            get
            {
                AssertDocument();
                return Document.Collection != null;
            }
        }

        /// <summary>
        /// Gets or sets the header information like PdfVersion, custom headers etc.
        /// </summary>
        public Dictionary<string, string> Header
        {
            // This is the live dictionary. Its entries replace all custom info entries only when
            // the document is saved.
            get { return _header; }
            set { _header = value; }
        }

        /// <summary>
        /// Gets or sets the Keywords of the document
        /// </summary>
        public string Keywords
        {
            get
            {
                AssertDocument();
                return Document.Info.Keywords;
            }
            set
            {
                AssertDocument();
                Document.Info.Keywords = value;
            }
        }

        /// <summary>
        /// Gets or sets the ModDate of the document
        /// </summary>
        public string ModDate
        {
            get
            {
                AssertDocument();
                if (Document.Info.ContainsKey("ModDate"))
                    return Document.Info["ModDate"];
                else
                    return null;
            }
            set
            {
                AssertDocument();
                Document.Info.ModDate = PdfObjectFactory.ToDate(new PdfString(Document.EngineDoc.GetRootObject(), value)).GetTag();
            }
        }

        /// <summary>
        /// Gets the Number of Pages of the document
        /// </summary>
        public int NumberOfPages
        {
            get
            {
                AssertDocument();
                return Document.Pages.Count;
            }
        }

        /// <summary>
        /// Gets the Producer of the document
        /// </summary>
        public string Producer
        {
            get
            {
                AssertDocument();
                return Document.Info.Producer;
            }
        }

        /// <summary>
        /// Gets or sets the Subject of the document
        /// </summary>
        public string Subject
        {
            get
            {
                AssertDocument();
                return Document.Info.Subject;
            }
            set
            {
                AssertDocument();
                Document.Info.Subject = value;
            }
        }

        /// <summary>
        /// Gets or sets the title of the document
        /// </summary>
        public string Title
        {
            get
            {
                AssertDocument();
                return Document.Info.Title;
            }
            set
            {
                AssertDocument();
                Document.Info.Title = value;
            }
        }

        /// <summary>
        /// Gets or sets the Author of the document
        /// </summary>
        public string Author
        {
            get
            {
                AssertDocument();
                return Document.Info.Author;
            }
            set
            {
                AssertDocument();
                Document.Info.Author = value;
            }
        }

        /// <summary>
        /// Clears the document info except header information
        /// </summary>
        public void ClearInfo()
        {
            AssertDocument();
            Document.Info.Clear();
            // Custom entries are dropped as well, so a later save writes none.
            _header.Clear();
        }

        /// <summary>
        /// Gets the Document Privilege Settings
        /// </summary>
        public DocumentPrivilege GetDocumentPrivilege()
        {
            AssertDocument();
            return new DocumentPrivilege(Document.Permissions);
        }

        /// <summary>
        /// Gets the value of custom meta info
        /// </summary>
        /// <param name="name">Name of the custom meta info entry</param>
        public string GetMetaInfo(string name)
        {
            AssertDocument();

            // Predefined names always give an empty string, even when present. A missing custom
            // name also gives an empty string, not null.
            if (!DocumentInfo.IsPredefinedKey(name) && _header.ContainsKey(name))
                return _header[name];

            return string.Empty;
        }

        /// <summary>
        /// Gets the length and height of the specified page
        /// </summary>
        /// <param name="pageNum">Number of the page</param>
        public float GetPageHeight(int pageNum)
        {
            AssertDocument();
            // Page numbers start at 1. Rect is rotated by the page's Rotate value before it is
            // read, so the result can differ from the unrotated box.
            Rectangle rect = Document.Pages[pageNum].Rect;
            rect.Rotate(Document.Pages[pageNum].Rotate);
            return (float) rect.Height;
        }

        /// <summary>
        /// Gets the page rotation of the input PDF file. Accepted values 0, 90, 180, 270
        /// </summary>
        /// <param name="pageNum">Number of the page</param>
        public int GetPageRotation(int pageNum)
        {
            AssertDocument();

            // Any rotation outside the four known values is reported as 0.
            switch (Document.Pages[pageNum].Rotate)
            {
                case (Rotation.None):
                    return 0;
                case (Rotation.on90):
                    return 90;
                case (Rotation.on180):
                    return 180;
                case (Rotation.on270):
                    return 270;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Gets the length and width of the specified page
        /// </summary>
        /// <param name="pageNum">Number of the page</param>
        public float GetPageWidth(int pageNum)
        {
            AssertDocument();
            // Page numbers start at 1, and the rect is rotated by the page's Rotate value first.
            Rectangle rect = Document.Pages[pageNum].Rect;
            rect.Rotate(Document.Pages[pageNum].Rotate);
            return (float) rect.Width;
        }

        /// <summary>
        /// Gets the x-coordinate of the left bottom corner of the specified page
        /// </summary>
        /// <param name="pageNum">Number of the page</param>
        public float GetPageXOffset(int pageNum)
        {
            AssertDocument();
            // Page numbers start at 1, and the rect is rotated by the page's Rotate value first.
            Rectangle rect = Document.Pages[pageNum].Rect;
            rect.Rotate(Document.Pages[pageNum].Rotate);
            return (float) rect.LLX;
        }

        /// <summary>
        /// Gets the y-coordinate of the left bottom corner of the specified page
        /// </summary>
        /// <param name="pageNum">Number of the page</param>
        public float GetPageYOffset(int pageNum)
        {
            AssertDocument();
            // Page numbers start at 1, and the rect is rotated by the page's Rotate value first.
            Rectangle rect = Document.Pages[pageNum].Rect;
            rect.Rotate(Document.Pages[pageNum].Rotate);
            return (float) rect.LLY;
        }

        /// <summary>
        /// Gets the PDF version
        /// </summary>
        public string GetPdfVersion()
        {
            AssertDocument();
            return Document.Version;
        }

        /// <summary>
        /// Set new Meta Information to the output stream
        /// </summary>
        /// <param name="outputStream">Output stream</param>
        /// <returns>Indication of success saving</returns>
        [Obsolete("Use Save(destination) method for saving facade results.")]
        public bool SaveNewInfo(Stream outputStream)
        {
            // This check sits outside the try, so an unbound facade throws instead of returning
            // false. Any error during saving becomes false.
            AssertDocument();
            try
            {
                Save(outputStream);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Set new Meta Information to the file
        /// </summary>
        /// <param name="outputFile">Path of the output file</param>
        /// <returns>Indication of success saving</returns>
        public bool SaveNewInfo(string outputFile)
        {
            // The output file is created, or truncated if it exists, before saving is attempted.
            // It is left in place even when the save reports false.
            Stream fs = File.Create(outputFile);
            bool result;
            try
            {
                result = SaveNewInfo(fs);
            }
            finally
            {
                fs.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Saves the document to output stream.
        /// </summary>
        /// <param name="destStream">Output stream</param>
        public override void Save(Stream destStream)
        {
            // Custom entries reach the document only here. Edits made through SetMetaInfo or
            // Header have no effect until a save.
            UpdateDocumentInfo();
            Document.Save(destStream);
        }

        /// <summary>
        /// Saves the document to path.
        /// </summary>
        /// <param name="destFile">Path</param>
        public override void Save(string destFile)
        {
            UpdateDocumentInfo();
            Document.Save(destFile);
        }

        private void UpdateDocumentInfo()
        {
            AssertDocument();

            // Existing custom entries are removed first, so keys taken out of Header do not
            // survive in the saved file.
            Document.Info.ClearCustomData();

            foreach (var pair in Header)
                Document.Info.Add(pair.Key, pair.Value);
        }

        /// <summary>
        /// Sets the value of the custom meta info
        /// </summary>
        /// <param name="name">Name of the entry</param>
        /// <param name="value">Value of the entry</param>
        public void SetMetaInfo(string name, string value)
        {
            AssertDocument();
            // Dictionary.Add throws on a duplicate key, so an existing entry is removed to let the
            // new value replace it. Predefined names are accepted here, although GetMetaInfo never
            // returns them.
            if (_header.ContainsKey(name))
                _header.Remove(name);
            _header.Add(name, value);
        }

        /// <summary>
        /// Saves XMP info to the destination file
        /// </summary>
        /// <param name="outputFileName">Path of the output file</param>
        public bool SaveNewInfoWithXmp(string outputFileName)
        {
            // A second copy is opened from the input path. Pages come from the file on disk, while
            // descriptive values come from this facade. A facade bound from a stream has no path
            // here.
            PdfXmpMetadata metadata = new PdfXmpMetadata();
            metadata.BindPdf(_inputFile);
            Document doc = metadata.Document;
            this.Document.Metadata.RegisterNamespaceUri("pdfaSchema","http://www.aiim.org/pdfa/ns/schema#");
            CopyInfoToXmp(doc, metadata);

            foreach (KeyValuePair<String, String> pair in _header)
            {
                metadata.RegisterNamespaceURI("sourceSchema", "http://ns.adobe.com/pdfx/1.3/");
                // Each custom entry also becomes an XMP property whose name is the key prefixed
                // with "doc:".
                metadata.Add("doc:" + pair.Key, new XmpValue(pair.Value, true));
            }
            // Keys are removed before adding so Info.Add does not collide with entries already in
            // the copy.
            foreach (String key in this.Header.Keys)
                doc.Info.Remove(key);
            foreach (KeyValuePair<String, String> pair in this.Header)
                doc.Info.Add(pair.Key, pair.Value);
            // Success always returns true, and failures surface as exceptions instead of false.
            doc.Save(outputFileName);
            metadata.Close();
            return true;
        }


        private void CopyInfoToXmp(Document doc, PdfXmpMetadata metadata)
        {
            // Only fields that are not null are copied, both into the copy's info and into XMP.
            if (Author != null)
            {
                doc.Info.Author = Author;
                metadata["dc:creator"] = new XmpValue(new XmpValue[] { new XmpValue(Author, true) });
            }
            if (Creator != null)
            {
                doc.Info.Creator = Creator;
                metadata["xmp:CreatorTool"] = new XmpValue(Creator, true);
            }
            if (Keywords != null)
            {
                doc.Info.Keywords = Keywords;
                metadata["pdf:Keywords"] = new XmpValue(Keywords, true);
            }
            if (Subject != null)
            {
                doc.Info.Subject = Subject;
                metadata["dc:description"] = new XmpValue(new XmpValue[] { new XmpValue(Subject, true) });
            }
            if (Title != null)
            {
                doc.Info.Title = Title;
                metadata["dc:title"] = new XmpValue(new XmpValue[] { new XmpValue(Title, true) });
            }
            // XMP Producer is always set to fixed text, whatever the document's own producer is.
            metadata["pdf:Producer"] = new XmpValue("PDF Producer");
            // The null test uses the string entry, but the value copied is the date held by this
            // document's Info.
            if (CreationDate != null)
            {
                doc.Info.CreationDate = this.Document.Info.CreationDate;
                metadata["xmp:CreateDate"] = new XmpValue(XmpDateString(Document.Info.CreationDate));
            }
            if (ModDate != null)
            {
                doc.Info.ModDate = this.Document.Info.ModDate;
                metadata["xmp:ModifyDate"] = new XmpValue(XmpDateString(Document.Info.ModDate));
            }
        }

        private static string XmpDateString(DateTime date)
        {
            // The output is local date and time followed by the offset. Example:
            // "...T14:05:09+02:00".
            return (date.ToString("yyyy-MM-ddTHH:mm:ss", DateTimeFormatInfo.InvariantInfo)) + (date.ToString("zzz", DateTimeFormatInfo.InvariantInfo));
        }



        /// <summary>
        /// Gets flag indicating the PDF document has OpenPassword or EditPassword.
        /// </summary>
        public PasswordType PasswordType
        {
            get
            {
                // Inaccessible is returned first, so no security data is read when the password
                // was rejected and Document may not be set.
                if (_isInvalidPassowrd)
                    return PasswordType.Inaccessible;

                if (Document == null || IsEncrypted == false)
                    return PasswordType.None;

                if (Document != null)
                {
                    IDocumentSecurity security = Document.EngineDoc.GetRootObject().GetInfo2();
                    // User is reported when the stored user password passes the user check, and
                    // Owner otherwise.
                    if (security.CheckUserPassword(security.GetUserPassword()))
                        return PasswordType.User;
                    return PasswordType.Owner;
                }

                return PasswordType.None;
            }
        }

        /// <summary>
        /// Gets flag indicating the PDF document has OpenPassword.
        /// </summary>
        public bool HasOpenPassword
        {
            get
            {
                // The security object is fetched only when Document is set. The branches that need
                // it are reached only after a successful bind.
                IDocumentSecurity security = Document != null ? Document.EngineDoc.GetRootObject().GetInfo2() : null;
                switch (PasswordType)
                {
                    case PasswordType.Inaccessible:
                        return true;
                    case PasswordType.User:
                        return security.GetUserPassword() != string.Empty;
                    case PasswordType.Owner:
                        // With owner access, an open password exists only when an empty user
                        // password is rejected.
                        return !security.CheckUserPassword(string.Empty);
                    case PasswordType.None:
                        return false;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets flag indicating the PDF document has EditPassword.
        /// </summary>
        public bool HasEditPassword
        {
            get
            {
                switch (PasswordType)
                {
                    case PasswordType.User:
                        IDocumentSecurity security = Document.EngineDoc.GetRootObject().GetInfo2();
                        // With user access, an edit password is reported when the stored user
                        // password fails Authenticate.
                        return !security.Authenticate(security.GetUserPassword());
                    case PasswordType.Inaccessible:
                        // Unlike HasOpenPassword, this throws for a document whose password was
                        // rejected instead of returning a flag.
                        throw new InvalidPasswordException("Document was encrypted with unknown security handler.");
                    case PasswordType.Owner:
                        return true;
                    case PasswordType.None:
                        return false;
                }

                return false;
            }
        }

        /// <summary>
        /// Closes the facade. All resources are released.
        /// </summary>
        public override void Close()
        {
            // The base close runs first. Then every bind result is reset, so a later bind starts
            // from the same state as a new object.
            base.Close();

            _inputStream = null;
            _inputFile = null;
            _header = null;
            _isOurPdfFile = false;
            _isInvalidPassowrd = false;
            _invalidPasswordMes = null;
        }
    }
}
