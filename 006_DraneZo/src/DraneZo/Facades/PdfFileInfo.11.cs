/*
 * Reads and edits a PDF's document information (author, title, dates, custom entries), page
 * geometry and password state through a facade over a bound Document. Binding goes through BindPdf
 * overrides that catch load failures and record them in flags and an error message instead of
 * throwing, so constructors succeed even on bad input. After a successful bind, Init copies every
 * non-predefined Info entry into a private dictionary. That dictionary is edited in memory and
 * written back into Info only when Save or SaveNewInfo runs. Most members call AssertDocument
 * first, which turns a missing Document into an exception carrying the recorded input file and
 * load error.
 */
using DraneZo.Security;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace DraneZo.Facades
{
    public sealed class PdfFileInfo : SaveableFacade
    {
        /// <summary>
        /// Path of the source file; only the file-path constructors and the InputFile setter assign
        /// it, and SaveNewInfoWithXmp reloads the file from this path.
        /// </summary>
        private string _inputFile;
        private Stream _inputStream;
        private bool _isPdfFile;
        /// <summary>
        /// Message of the exception caught by the last failed BindPdf, appended to the
        /// AssertDocument error so a later property access explains why no document is bound.
        /// </summary>
        private string _validationError;
        /// <summary>
        /// Info entries whose keys are not predefined, kept apart from Document.Info; edits here
        /// reach the document only through AddCustomInfo at save time.
        /// </summary>
        private Dictionary<string, string> _customInfo;
        /// <summary>
        /// Set when binding failed with InvalidPasswordException; IsEncrypted and PasswordType
        /// answer from this flag without needing a Document.
        /// </summary>
        private bool _isPasswordInvalid;
        /// <summary>
        /// When true, IsPdfFile also scans the raw source bytes before the header marker.
        /// </summary>
        private bool _useStrictValidation;

        public PdfFileInfo(Stream inputStream, string password)
        {
            _inputStream = inputStream;
            BindPdf(inputStream, password);
        }

        public PdfFileInfo(Stream inputStream, string password, ICustomSecurityHandler customSecurityHandler)
        {
            _inputStream = inputStream;
            BindPdf(inputStream, password, customSecurityHandler);
        }

        public PdfFileInfo(string inputFile, string password)
        {
            _inputFile = inputFile;
            BindPdf(inputFile, password);
        }

        public PdfFileInfo(string inputFile, string password, ICustomSecurityHandler customSecurityHandler)
        {
            _inputFile = inputFile;
            BindPdf(inputFile, password, customSecurityHandler);
        }

        /// <summary>
        /// Binding an existing Document cannot fail with a password error, so the file is taken as
        /// valid and the custom entries are collected as Init does.
        /// </summary>
        public PdfFileInfo(Document document) : base(document)
        {
            _isPdfFile = true;
            _customInfo = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> kvp in Document.Info)
            {
                if (!DocumentInfo.IsPredefinedKey(kvp.Key))
                    _customInfo.Add(kvp.Key, kvp.Value);
            }
        }

        /// <summary>
        /// The InvalidPasswordException handler must come before the general one, since the general
        /// handler would otherwise catch it; on either failure Document stays unbound and the
        /// facade only records state.
        /// </summary>
        protected override void BindPdf(Stream srcStream, string password)
        {
            try
            {
                base.BindPdf(srcStream, password);
                // Init also runs inside the try, so if the base bind leaves Document null,
                // AssertDocument's exception lands in the general handler and marks the input as
                // not a PDF.
                Init();
            }
            catch (InvalidPasswordException ex)
            {
                _validationError = ex.Message;
                _isPasswordInvalid = true;
            }
            catch (Exception ex)
            {
                _validationError = ex.Message;
                _isPdfFile = false;
            }
        }

        protected override void BindPdf(string srcFile, string password)
        {
            try
            {
                base.BindPdf(srcFile, password);
                Init();
            }
            catch (InvalidPasswordException ex)
            {
                _validationError = ex.Message;
                _isPasswordInvalid = true;
            }
            catch (Exception ex)
            {
                _validationError = ex.Message;
                _isPdfFile = false;
            }
        }

        protected override void BindPdf(Stream srcStream, string password, ICustomSecurityHandler customSecurityHandler)
        {
            try
            {
                base.BindPdf(srcStream, password, customSecurityHandler);
                Init();
            }
            catch (InvalidPasswordException ex)
            {
                _validationError = ex.Message;
                _isPasswordInvalid = true;
            }
            catch (Exception ex)
            {
                _validationError = ex.Message;
                _isPdfFile = false;
            }
        }

        protected override void BindPdf(string srcFile, string password, ICustomSecurityHandler customSecurityHandler)
        {
            try
            {
                base.BindPdf(srcFile, password, customSecurityHandler);
                Init();
            }
            catch (InvalidPasswordException ex)
            {
                _validationError = ex.Message;
                _isPasswordInvalid = true;
            }
            catch (Exception ex)
            {
                _validationError = ex.Message;
                _isPdfFile = false;
            }
        }

        /// <summary>
        /// Unlike the stream and file overloads, this one has no handler, so any exception from
        /// binding or Init reaches the caller.
        /// </summary>
        public override void BindPdf(Document srcDoc)
        {
            base.BindPdf(srcDoc);
            Init();
        }

        /// <summary>
        /// Runs after each bind that does not throw, resetting both status flags and rebuilding the
        /// custom-entry dictionary from the freshly bound Info.
        /// </summary>
        private void Init()
        {
            AssertDocument();
            _isPdfFile = true;
            _isPasswordInvalid = false;

            // pick out the extension data
            _customInfo = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> kvp in Document.Info)
            {
                if (!DocumentInfo.IsPredefinedKey(kvp.Key))
                    _customInfo.Add(kvp.Key, kvp.Value);
            }

            var page = Document.Pages[1];
        }

        /// <summary>
        /// Throws NullReferenceException rather than returning, so every guarded member fails fast;
        /// the message grows with the input path and load error when known, e.g. a missing document
        /// bound from a file gets both.
        /// </summary>
        protected override void AssertDocument()
        {
            if (Document == null)
            {
                var message = "Document can not be null.";

                if (_inputFile != null)
                {
                    message += " InputFile: " + _inputFile + ".";
                }
                if (_validationError != null)
                {
                    message += " Validation error: " + _validationError + ".";
                }

                throw new NullReferenceException(message);
            }
        }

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
        /// A wrong password leaves Document unbound, so that case is answered as encrypted before
        /// AssertDocument could throw.
        /// </summary>
        public bool IsEncrypted
        {
            get
            {
                if (_isPasswordInvalid)
                {
                    return true;
                }

                AssertDocument();
                return Document.IsEncrypted;
            }
        }

        /// <summary>
        /// In strict mode a file must both have loaded and pass the source scan; with strict mode
        /// off only the load result counts.
        /// </summary>
        public bool IsPdfFile
        {
            get
            {
                if (UseStrictValidation)
                {
                    if (_isPdfFile)
                    {
                        // EnsureOnlyPrintableChars returns true when it finds an unexpected
                        // character, so the result is negated.
                        return !EnsureOnlyPrintableChars();
                    }

                    return false;
                }

                return _isPdfFile;
            }
        }

        public bool UseStrictValidation
        {
            get { return _useStrictValidation; }
            set { _useStrictValidation = value; }
        }

        public string CreationDate
        {
            get 
            {
                AssertDocument();

                // Reads the raw stored entry text and yields null when the key is absent, rather
                // than a parsed date.
                if (Document.Info.ContainsKey("CreationDate"))
                {
                    return Document.Info["CreationDate"];
                }
                else
                {
                    return null;
                }
            }
            set
            {
                AssertDocument();

                // The incoming string is wrapped in a NativeDateWrapper tied to the engine
                // trailer, resolved, and its name is what Info stores.
                Document.Info.CreationDate = NativeConverter.Resolve(new NativeDateWrapper((IChildCollection)Document.EngineDocument.GetTrailer(), value)).GetName();
            }
        }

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

        public bool HasCollection
        {
            get
            {
                AssertDocument();
                return Document.Collection != null;
            }
        }

        /// <summary>
        /// Exposes the live custom-entry dictionary itself, so callers' changes and a replaced
        /// dictionary both take effect at the next save.
        /// </summary>
        public Dictionary<string, string> Header
        {
            get { return _customInfo; }
            set { _customInfo = value; }
        }

        [Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
        public string InputFile
        {
            get { return _inputFile; }
            set
            {
                _inputFile = value;
                // Assigning rebinds immediately with no password; a load failure is recorded in
                // the status fields instead of throwing.
                BindPdf(value, null);
            }
        }

        [Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
        public Stream InputStream
        {
            get
            {
                return _inputStream;
            }
            set
            {
                _inputStream = value;
                BindPdf(value, null);
            }
        }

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

        public string ModDate
        {
            get 
            {
                AssertDocument();

                if (Document.Info.ContainsKey("ModDate"))
                {
                    return Document.Info["ModDate"];
                }
                else
                {
                    return null;
                }
            }
            set 
            {
                AssertDocument();
                Document.Info.ModDate = NativeConverter.Resolve(new NativeDateWrapper((IChildCollection)Document.EngineDocument.GetTrailer(), value)).GetName();
            }
        }

        public int NumberOfPages
        {
            get
            {
                AssertDocument();

                return Document.Pages.Count;
            }
        }

        public string Producer
        {
            get
            {
                AssertDocument();

                return Document.Info.Producer;
            }
        }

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

        public void ClearInfo()
        {
            AssertDocument();

            // Both the document Info and the pending custom entries are emptied, otherwise the
            // next save would write the custom entries back.
            Document.Info.Clear();

            _customInfo.Clear();
        }

        public DocumentPrivilege GetDocumentPrivilege()
        {
            AssertDocument();

            return new DocumentPrivilege(Document.Permissions);
        }

        public string GetMetaInfo(string name)
        {
            AssertDocument();

            // Predefined keys are served by the named properties, so this method returns an empty
            // string for them, as it does for unknown names.
            if (DocumentInfo.IsPredefinedKey(name))
            {
                return string.Empty;
            }

            if (_customInfo.ContainsKey(name))
            {
                return _customInfo[name];
            }

            return string.Empty;
        }

        public float GetPageHeight(int pageNum)
        {
            AssertDocument();
            // The page rectangle is passed through Rotate with the page's own rotation before
            // reading, so the result describes the rotated rectangle rather than the stored one;
            // the width and offset getters below do the same.
            var rect = Document.Pages[pageNum].Rect;
            rect.Rotate(Document.Pages[pageNum].Rotate);

            return (float)rect.Height;
        }

        public int GetPageRotation(int pageNum)
        {
            AssertDocument();

            // Maps the rotation enum to degrees; any value outside the four cases falls through to
            // 0.
            switch (Document.Pages[pageNum].Rotate)
            {
                case Rotation.None:
                    return 0;

                case Rotation.on90:
                    return 90;

                case Rotation.on180:
                    return 180;

                case Rotation.on270:
                    return 270;
            }

            return 0;
        }

        public float GetPageWidth(int pageNum)
        {
            AssertDocument();
            var rect = Document.Pages[pageNum].Rect;
            rect.Rotate(Document.Pages[pageNum].Rotate);

            return (float)rect.Width;
        }

        public float GetPageXOffset(int pageNum)
        {
            AssertDocument();
            var rect = Document.Pages[pageNum].Rect;
            rect.Rotate(Document.Pages[pageNum].Rotate);

            return (float)rect.LLX;
        }

        public float GetPageYOffset(int pageNum)
        {
            AssertDocument();
            var rect = Document.Pages[pageNum].Rect;
            rect.Rotate(Document.Pages[pageNum].Rotate);

            return (float)rect.LLY;
        }

        public string GetPdfVersion()
        {
            AssertDocument();

            return Document.Version;
        }

        [Obsolete("Use Save(destination) method for saving facade results.")]
        public bool SaveNewInfo(Stream outputStream)
        {
            // The document check sits outside the try, so a missing document still throws, while
            // any failure during Save is reported as false.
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

        public bool SaveNewInfo(string outputFile)
        {
            bool result;
            // File.Create makes or truncates the target before saving, so a failed save still
            // leaves a file there.
            using (Stream outputStream = File.Create(outputFile))
            {
                result = SaveNewInfo(outputStream);
            }

            return result;
        }

        public override void Save(Stream destStream)
        {
            // Custom entries must be pushed into Info before writing, or edits made through
            // SetMetaInfo and Header would be lost.
            AddCustomInfo();

            Document.Save(destStream);
        }

        public override void Save(string destFile)
        {
            AddCustomInfo();

            Document.Save(destFile);
        }

        private void AddCustomInfo()
        {
            AssertDocument();
            // Existing custom data is cleared first so keys removed from Header also disappear
            // from the saved file, and Add does not meet a key already present.
            Document.Info.ClearCustomData();
            foreach (KeyValuePair<string, string> kvp in Header)
            {
                Document.Info.Add(kvp.Key, kvp.Value);
            }
        }

        public void SetMetaInfo(string name, string value)
        {
            AssertDocument();

            // Dictionary.Add throws on a duplicate key, so an existing entry is removed first,
            // making this an insert-or-replace.
            if (_customInfo.ContainsKey(name))
            {
                _customInfo.Remove(name);
            }
            _customInfo.Add(name, value);
        }

        /// <summary>
        /// Writes a separate copy loaded again from the input path: each non-null standard field is
        /// set in that copy's Info and mirrored into XMP metadata. Custom entries become prefixed
        /// XMP properties, and the copy is saved, not this facade's document. It returns true
        /// whenever it completes; exceptions propagate.
        /// </summary>
        public bool SaveNewInfoWithXmp(string outputFileName)
        {
            PdfXmpMetadata meta = new PdfXmpMetadata();
            meta.BindPdf(_inputFile);
            Document xmpDocument = meta.Document;
            this.Document.Metadata.RegisterNamespaceUri("pdftest", "http://pdfvendor.example/pdf/test");
            if (Author != null)
            {
                xmpDocument.Info.Author = Author;
                meta["dc:creator"] = new XmpValue(new[] { new XmpValue(Author, true) });
            }
            if (Creator != null)
            {
                xmpDocument.Info.Creator = Creator;
                meta["xmp:CreatorTool"] = new XmpValue(Creator, true);
            }
            if (Keywords != null)
            {
                xmpDocument.Info.Keywords = Keywords;
                meta["pdf:Keywords"] = new XmpValue(Keywords, true);
            }
            if (Subject != null)
            {
                xmpDocument.Info.Subject = Subject;
                meta["dc:subject"] = new XmpValue(new[] { new XmpValue(Subject, true) });
            }
            if (Title != null)
            {
                xmpDocument.Info.Title = Title;
                meta["dc:title"] = new XmpValue(new[] { new XmpValue(Title, true) });
            }
            // The metadata date is always stamped with the current local time, whether or not any
            // other field is set.
            meta["xmp:MetadataDate"] = new XmpValue(ConvertToXMpDatePdfCompatible(DateTime.Now));
            if (CreationDate != null)
            {
                xmpDocument.Info.CreationDate = this.Document.Info.CreationDate;
                meta["xmp:CreateDate"] = new XmpValue(ConvertToXMpDatePdfCompatible(this.Document.Info.CreationDate));
            }
            if (ModDate != null)
            {
                xmpDocument.Info.ModDate = this.Document.Info.ModDate;
                meta["xmp:ModifyDate"] = new XmpValue(ConvertToXMpDatePdfCompatible(this.Document.Info.ModDate));
            }

            foreach (KeyValuePair<string, string> kvp in _customInfo)
            {
                // The prefix is registered on the metadata object before each add, so custom
                // properties use a namespace it knows.
                meta.RegisterNamespaceURI("pdftest", "http://pdfvendor.example/pdf/test");
                meta.Add("pdftest:" + kvp.Key, new XmpValue(kvp.Value, true));
            }

            // Header keys are removed and then added, so each custom entry replaces any same-named
            // entry the reloaded copy already had.
            foreach (var key in Header.Keys)
            {
                xmpDocument.Info.Remove(key);
            }

            foreach (KeyValuePair<string, string> kvp in Header)
            {
                xmpDocument.Info.Add(kvp.Key, kvp.Value);
            }

            xmpDocument.Save(outputFileName);
            meta.Close();

            return true;
        }

        /// <summary>
        /// Formats local date and time with invariant culture, then appends the offset, giving text
        /// such as 2-digit fields separated as yyyy-MM-ddTHH:mm:ss followed by an offset like
        /// +02:00.
        /// </summary>
        private static string ConvertToXMpDatePdfCompatible(DateTime dt)
        {
            return dt.ToString("yyyy-MM-ddTHH:mm:ss", DateTimeFormatInfo.InvariantInfo) + dt.ToString(@"zzz", DateTimeFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Inaccessible means the bind failed on the password; None covers no document or no
        /// encryption. Otherwise the encryption settings' stored owner password is tested against
        /// the owner check: passing yields User, failing yields Owner.
        /// </summary>
        public PasswordType PasswordType
        {
            get
            {
                if (_isPasswordInvalid)
                {
                    return PasswordType.Inaccessible;
                }

                if (Document == null || !IsEncrypted)
                {
                    return PasswordType.None;
                }

                IEncryptionSettings security = Document.EngineDocument.GetTrailer().GetEncryptionSettings();
                if (security.CheckOwnerPassword(security.GetOwnerPassword()))
                {
                    return PasswordType.User;
                }

                return PasswordType.Owner;
            }
        }

        public bool HasOpenPassword
        {
            get
            {
                // Settings are fetched only when a document is bound; in the Inaccessible and None
                // cases they are not used, so a null here is never dereferenced.
                IEncryptionSettings security = Document != null
                                                   ? Document.EngineDocument.GetTrailer().GetEncryptionSettings()
                                                   : null;

                switch (PasswordType)
                {
                    case PasswordType.Inaccessible:
                        return true;
                    case PasswordType.User:
                        // For User, an open password is reported when the stored owner password is
                        // not empty.
                        return security.GetOwnerPassword() != string.Empty;
                    case PasswordType.Owner:
                        // For Owner, an open password is reported when an empty string fails the
                        // owner check.
                        return !security.CheckOwnerPassword(string.Empty);
                    case PasswordType.None:
                        return false;
                }
                return false;
            }
        }

        public bool HasEditPassword
        {
            get
            {
                switch (PasswordType)
                {
                    case PasswordType.User:
                        {
                            IEncryptionSettings security = Document.EngineDocument.GetTrailer().GetEncryptionSettings();

                            return !security.CheckUserPassword(security.GetOwnerPassword());
                        }
                    case PasswordType.Inaccessible:
                        // With a rejected password the edit state cannot be determined, so this
                        // property throws rather than guessing, unlike HasOpenPassword which
                        // answers true.
                        throw new InvalidPasswordException("Insert the correct PDF password.");
                    case PasswordType.Owner:
                        return true;
                    case PasswordType.None:
                        return false;
                }
                return false;
            }
        }

        /// <summary>
        /// Close any open i/o resources with which the object might be associated.
        /// </summary>
        public override void Close()
        {
            // Fields are reset after the base close so a reused facade starts with no custom
            // entries and no stale load state; Header then returns null until the next successful
            // bind.
            base.Close();

            _inputStream = null;
            _inputFile = null;
            _customInfo = null;
            _isPdfFile = false;
            _isPasswordInvalid = false;
            _validationError = null;
        }

        /// <summary>
        /// Check is the source PDF file is contain unknown symbols.
        /// File content will be loaded for the validation.
        /// </summary>
        /// <returns>if contain unknown characters.</returns>
        private bool EnsureOnlyPrintableChars()
        {
            string value;

            // The engine's source stream may sit anywhere after parsing, so it is rewound before
            // the whole content is read.
            Stream stream = Document.EngineDocument.GetSourceStream();
            stream.Seek(0, SeekOrigin.Begin);
            // UTF-8 with byte-order-mark detection and a 1024-character buffer; the final true
            // leaves the engine's stream open after the reader is disposed.
            using (StreamReader reader = new StreamReader(stream, System.Text.Encoding.UTF8, true, 1024, true))
            {
                value = reader.ReadToEnd();
            }

            return EnsureHeader(value);
        }

        private bool EnsureHeader(string value)
        {
            // Only the text before the first header marker is checked.
            int offsetHeader = value.IndexOf("%PDF-");

            if (offsetHeader == -1)
            {
                return false;
            }

            var cutted = value.Substring(0, offsetHeader);

            // Example: a prefix of "\r\n  " holds only allowed characters, so EnsureRange returns
            // false and strict IsPdfFile stays true; a prefix of "abc" returns true and makes it
            // false.
            return EnsureRange(cutted, "\t\r\n ");
        }

        /// <summary>
        /// Returns true at the first character of value not found in range, and false when every
        /// character is allowed, including for an empty value.
        /// </summary>
        private bool EnsureRange(string value, string range)
        {
            foreach (var t in value)
            {
                if (!range.Contains(t.ToString()))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
