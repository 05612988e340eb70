/*
 * Wraps a PDF Document so callers can read and edit its information entries, page geometry,
 * permissions and password state, then save the result. Each BindPdf overload that takes a file or
 * stream catches failures and records them in fields instead of throwing: a rejected password goes
 * to one flag, any other failure to another. LoadDocumentInfo then copies every non-predefined
 * information entry into a separate custom dictionary. Custom entries are edited only in that
 * dictionary and are written back into Document.Info just before each Save. Most accessors call
 * AssertDocument first, so use after a failed bind or after Close throws with the recorded error
 * text.
 */
namespace DraneZo.Facades
{
    public sealed class PdfFileInfo : SaveableFacade
    {
        /// <summary>
        /// Set by the file constructors and the InputFile setter. AssertDocument puts it in its
        /// error message, and SaveNewInfoWithXmp reopens this path instead of using the in-memory
        /// Document.
        /// </summary>
        private string sourceFile;

        /// <summary>
        /// Kept only so the InputStream getter can return it; binding does not read it back.
        /// </summary>
        private System.IO.Stream sourceStream;

        /// <summary>
        /// True after a successful LoadDocumentInfo or the Document constructor, and false after a
        /// non-password bind failure or Close. A rejected password leaves it unchanged, which on a
        /// fresh instance means false.
        /// </summary>
        private bool isValidFile;

        /// <summary>
        /// Message of the last caught bind exception, appended by AssertDocument so later calls
        /// explain why no document is bound.
        /// </summary>
        private string bindErrorMessage;

        /// <summary>
        /// Holds the information entries whose keys are not predefined. Edits here do not reach
        /// Document.Info until WriteCustomInfo runs during Save. It is null after Close.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> customInfo;

        /// <summary>
        /// Set when binding throws InvalidPasswordException. It makes IsEncrypted true and
        /// PasswordType Inaccessible without touching Document, which may be null in that state.
        /// </summary>
        private bool isPasswordRejected;

        /// <summary>
        /// Off by default; when on, IsPdfFile also scans the raw bytes before the header marker.
        /// </summary>
        private bool useStrictValidation;

        /// <summary>
        /// None of the file or stream constructors throws on a bind failure, so callers must check
        /// IsPdfFile or IsEncrypted afterwards.
        /// </summary>
        public PdfFileInfo(System.IO.Stream inputStream, string password)
        {
            sourceStream = inputStream;
            BindPdf(inputStream, password);
        }

        public PdfFileInfo(System.IO.Stream inputStream, string password, DraneZo.Security.ICustomSecurityHandler customSecurityHandler)
        {
            sourceStream = inputStream;
            BindPdf(inputStream, password, customSecurityHandler);
        }

        public PdfFileInfo(string inputFile, string password)
        {
            sourceFile = inputFile;
            BindPdf(inputFile, password);
        }

        public PdfFileInfo(string inputFile, string password, DraneZo.Security.ICustomSecurityHandler customSecurityHandler)
        {
            sourceFile = inputFile;
            BindPdf(inputFile, password, customSecurityHandler);
        }

        /// <summary>
        /// Repeats the custom-entry copy from LoadDocumentInfo but does not touch page 1, so an
        /// already open document is accepted as valid without that check.
        /// </summary>
        public PdfFileInfo(Document document)
            : base(document)
        {
            isValidFile = true;
            customInfo = new System.Collections.Generic.Dictionary<string, string>();
            foreach (System.Collections.Generic.KeyValuePair<string, string> entry in Document.Info)
            {
                if (!DocumentInfo.IsPredefinedKey(entry.Key))
                {
                    customInfo.Add(entry.Key, entry.Value);
                }
            }
        }

        /// <summary>
        /// The password handler comes first because it is the more specific exception; the general
        /// handler also catches failures raised inside LoadDocumentInfo, such as a missing first
        /// page, and marks the file invalid.
        /// </summary>
        protected override void BindPdf(System.IO.Stream srcStream, string password)
        {
            try
            {
                base.BindPdf(srcStream, password);
                LoadDocumentInfo();
            }
            catch (InvalidPasswordException ex)
            {
                bindErrorMessage = ex.Message;
                isPasswordRejected = true;
            }
            catch (System.Exception ex)
            {
                bindErrorMessage = ex.Message;
                isValidFile = false;
            }
        }

        /// <summary>
        /// Same error handling as the stream overload, for a file path.
        /// </summary>
        protected override void BindPdf(string srcFile, string password)
        {
            try
            {
                base.BindPdf(srcFile, password);
                LoadDocumentInfo();
            }
            catch (InvalidPasswordException ex)
            {
                bindErrorMessage = ex.Message;
                isPasswordRejected = true;
            }
            catch (System.Exception ex)
            {
                bindErrorMessage = ex.Message;
                isValidFile = false;
            }
        }

        /// <summary>
        /// Same as the stream overload, with a custom security handler passed to the base bind.
        /// </summary>
        protected override void BindPdf(System.IO.Stream srcStream, string password, DraneZo.Security.ICustomSecurityHandler customSecurityHandler)
        {
            try
            {
                base.BindPdf(srcStream, password, customSecurityHandler);
                LoadDocumentInfo();
            }
            catch (InvalidPasswordException ex)
            {
                bindErrorMessage = ex.Message;
                isPasswordRejected = true;
            }
            catch (System.Exception ex)
            {
                bindErrorMessage = ex.Message;
                isValidFile = false;
            }
        }

        /// <summary>
        /// Same as the file overload, with a custom security handler passed to the base bind.
        /// </summary>
        protected override void BindPdf(string srcFile, string password, DraneZo.Security.ICustomSecurityHandler customSecurityHandler)
        {
            try
            {
                base.BindPdf(srcFile, password, customSecurityHandler);
                LoadDocumentInfo();
            }
            catch (InvalidPasswordException ex)
            {
                bindErrorMessage = ex.Message;
                isPasswordRejected = true;
            }
            catch (System.Exception ex)
            {
                bindErrorMessage = ex.Message;
                isValidFile = false;
            }
        }

        /// <summary>
        /// Unlike the other overloads, this one does not catch, so failures from the base bind or
        /// from LoadDocumentInfo reach the caller.
        /// </summary>
        public override void BindPdf(Document srcDoc)
        {
            base.BindPdf(srcDoc);
            LoadDocumentInfo();
        }

        /// <summary>
        /// Resets both flags and rebuilds customInfo from Document.Info. Any custom edits made
        /// before a rebind are discarded.
        /// </summary>
        private void LoadDocumentInfo()
        {
            AssertDocument();
            isValidFile = true;
            isPasswordRejected = false;
            customInfo = new System.Collections.Generic.Dictionary<string, string>();
            foreach (System.Collections.Generic.KeyValuePair<string, string> entry in Document.Info)
            {
                if (!DocumentInfo.IsPredefinedKey(entry.Key))
                {
                    customInfo.Add(entry.Key, entry.Value);
                }
            }

            // Reading page 1 forces the first page to load, so an unreadable file throws here and
            // the calling BindPdf records it as invalid.
            _ = Document.Pages[1];
        }

        /// <summary>
        /// Throws NullReferenceException when no document is bound. The message starts with fixed
        /// text and adds the source path and the last bind error only when each is known.
        /// </summary>
        protected override void AssertDocument()
        {
            if (Document == null)
            {
                var message = StringDecoder2.GetString(1581035417);
                if (sourceFile != null)
                {
                    message = message + StringDecoder2.GetString(1581035120) + sourceFile + StringDecoder2.GetString(1580704161);
                }

                if (bindErrorMessage != null)
                {
                    message = message + StringDecoder2.GetString(1581035009) + bindErrorMessage + StringDecoder2.GetString(1580704161);
                }

                throw new System.NullReferenceException(message);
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
        /// The rejected-password check comes before AssertDocument so this still answers true when
        /// the document could not be opened.
        /// </summary>
        public bool IsEncrypted
        {
            get
            {
                if (isPasswordRejected)
                {
                    return true;
                }

                AssertDocument();
                return Document.IsEncrypted;
            }
        }

        /// <summary>
        /// Without strict validation, the result is just isValidFile. With it, the file must also
        /// have nothing disallowed before the header marker. A failed bind returns false without
        /// any scan.
        /// </summary>
        public bool IsPdfFile
        {
            get
            {
                if (UseStrictValidation)
                {
                    if (isValidFile)
                    {
                        return !HasDataBeforeHeader();
                    }

                    return false;
                }

                return isValidFile;
            }
        }

        public bool UseStrictValidation
        {
            get
            {
                return useStrictValidation;
            }
            set
            {
                useStrictValidation = value;
            }
        }

        /// <summary>
        /// The getter returns the stored string for the entry, or null when it is absent. The
        /// setter passes the given text through a timestamp object and stores that object's text
        /// form, not the raw input.
        /// </summary>
        public string CreationDate
        {
            get
            {
                AssertDocument();
                if (Document.Info.ContainsKey(StringDecoder2.GetString(1580230178)))
                {
                    return Document.Info[StringDecoder2.GetString(1580230178)];
                }

                return null;
            }
            set
            {
                AssertDocument();
                Document.Info.CreationDate = PdfObjectFactory.CreateStringTimestamp(new EncodedText2(Document.rawDocument.__n269fb76b3df4cc1da017bd42(), value)).GetText();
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
        /// Returns the live customInfo dictionary rather than a copy. Assigning a new one replaces
        /// what GetMetaInfo, SetMetaInfo and Save use.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> Header
        {
            get
            {
                return customInfo;
            }
            set
            {
                customInfo = value;
            }
        }

        /// <summary>
        /// Setting this rebinds with a null password, replacing the document and discarding custom
        /// edits. Bind errors are recorded, not thrown.
        /// </summary>
        [System.Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
        public string InputFile
        {
            get
            {
                return sourceFile;
            }
            set
            {
                sourceFile = value;
                BindPdf(value, null);
            }
        }

        /// <summary>
        /// Same rebinding behaviour as InputFile, for a stream.
        /// </summary>
        [System.Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
        public System.IO.Stream InputStream
        {
            get
            {
                return sourceStream;
            }
            set
            {
                sourceStream = value;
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
                if (Document.Info.ContainsKey(StringDecoder2.GetString(1580230351)))
                {
                    return Document.Info[StringDecoder2.GetString(1580230351)];
                }

                return null;
            }
            set
            {
                AssertDocument();
                Document.Info.ModDate = PdfObjectFactory.CreateStringTimestamp(new EncodedText2(Document.rawDocument.__n269fb76b3df4cc1da017bd42(), value)).GetText();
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

        /// <summary>
        /// Read-only here, unlike the other standard information properties.
        /// </summary>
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

        /// <summary>
        /// Clears both stores; clearing only Document.Info would let Save write the custom entries
        /// back from customInfo.
        /// </summary>
        public void ClearInfo()
        {
            AssertDocument();
            Document.Info.Clear();
            customInfo.Clear();
        }

        public DocumentPrivilege GetDocumentPrivilege()
        {
            AssertDocument();
            return new DocumentPrivilege(Document.Permissions);
        }

        /// <summary>
        /// Returns an empty string, not null, for a missing key, and also for any predefined key
        /// even when customInfo holds it.
        /// </summary>
        public string GetMetaInfo(string name)
        {
            AssertDocument();
            if (!DocumentInfo.IsPredefinedKey(name) && customInfo.ContainsKey(name))
            {
                return customInfo[name];
            }

            return string.Empty;
        }

        /// <summary>
        /// The page rectangle is rotated by the page's own rotation before the height is read, so
        /// the value follows the page's rotation rather than the stored rectangle. The width and
        /// offset getters below do the same.
        /// </summary>
        public float GetPageHeight(int pageNum)
        {
            AssertDocument();
            var rect = Document.Pages[pageNum].Rect;
            rect.Rotate(Document.Pages[pageNum].Rotate);
            return (float)rect.Height;
        }

        /// <summary>
        /// Maps the rotation enum to degrees; any value outside the four listed cases gives 0.
        /// </summary>
        public int GetPageRotation(int pageNum)
        {
            AssertDocument();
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

        /// <summary>
        /// AssertDocument runs outside the try, so a missing document still throws; only exceptions
        /// raised by Save become false.
        /// </summary>
        [System.Obsolete("Use Save(destination) method for saving facade results.")]
        public bool SaveNewInfo(System.IO.Stream outputStream)
        {
            AssertDocument();
            try
            {
                Save(outputStream);
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// File.Create creates the file or truncates an existing one before saving, so the file
        /// exists even when the save reports false. The stream is disposed in the finally block on
        /// every path.
        /// </summary>
        public bool SaveNewInfo(string outputFile)
        {
            var stream = System.IO.File.Create(outputFile);
            try
            {
                var result = SaveNewInfo(stream);
                return result;
            }
            finally
            {
                stream.Dispose();
            }
        }

        /// <summary>
        /// Custom entries are written before saving so that changes made through Header or
        /// SetMetaInfo reach the output.
        /// </summary>
        public override void Save(System.IO.Stream destStream)
        {
            WriteCustomInfo();
            Document.Save(destStream);
        }

        public override void Save(string destFile)
        {
            WriteCustomInfo();
            Document.Save(destFile);
        }

        /// <summary>
        /// ClearCustomData runs first so keys removed from customInfo are also dropped from
        /// Document.Info; each entry in Header is then added back.
        /// </summary>
        private void WriteCustomInfo()
        {
            AssertDocument();
            Document.Info.ClearCustomData();
            foreach (System.Collections.Generic.KeyValuePair<string, string> entry in Header)
            {
                Document.Info.Add(entry.Key, entry.Value);
            }
        }

        /// <summary>
        /// Removing before adding turns this into an insert-or-replace, since Dictionary.Add throws
        /// on a duplicate key. Unlike GetMetaInfo, predefined keys are accepted here and written to
        /// Document.Info on save.
        /// </summary>
        public void SetMetaInfo(string name, string value)
        {
            AssertDocument();
            if (customInfo.ContainsKey(name))
            {
                customInfo.Remove(name);
            }

            customInfo.Add(name, value);
        }

        /// <summary>
        /// Opens a second copy through PdfXmpMetadata from sourceFile and builds its output from
        /// this facade's values. Each non-null standard property goes into both the copy's
        /// information dictionary and an XMP entry; author, subject and title are wrapped in a
        /// one-element array. Custom entries are then added, and the copy is saved to
        /// outputFileName. Exceptions propagate, so true is returned only on success, and the
        /// metadata object is closed in every case.
        /// </summary>
        public bool SaveNewInfoWithXmp(string outputFileName)
        {
            var xmpMetadata = new PdfXmpMetadata();
            try
            {
                xmpMetadata.BindPdf(sourceFile);
                var targetDocument = xmpMetadata.Document;
                Document.Metadata.RegisterNamespaceUri(StringDecoder2.GetString(1580374367), StringDecoder2.GetString(1581222951));
                if (Author != null)
                {
                    targetDocument.Info.Author = Author;
                    xmpMetadata[StringDecoder2.GetString(1580465420)] = new XmpValue(
                        new XmpValue[] { new XmpValue(Author, true), }
                    );
                }

                if (Creator != null)
                {
                    targetDocument.Info.Creator = Creator;
                    xmpMetadata[StringDecoder2.GetString(1580247318)] = new XmpValue(Creator, true);
                }

                if (Keywords != null)
                {
                    targetDocument.Info.Keywords = Keywords;
                    xmpMetadata[StringDecoder2.GetString(1580247053)] = new XmpValue(Keywords, true);
                }

                if (Subject != null)
                {
                    targetDocument.Info.Subject = Subject;
                    xmpMetadata[StringDecoder2.GetString(1580465449)] = new XmpValue(
                        new XmpValue[] { new XmpValue(Subject, true), }
                    );
                }

                if (Title != null)
                {
                    targetDocument.Info.Title = Title;
                    xmpMetadata[StringDecoder2.GetString(1580465516)] = new XmpValue(
                        new XmpValue[] { new XmpValue(Title, true), }
                    );
                }

                // This XMP entry is set on every call, whatever the document's own values are.
                xmpMetadata[StringDecoder2.GetString(1580247070)] = new XmpValue(StringDecoder2.GetString(1581158335));
                if (CreationDate != null)
                {
                    // The dates are copied from Document.Info as date values, not from the string
                    // properties tested in the condition, and FormatXmpDate converts them for XMP.
                    targetDocument.Info.CreationDate = Document.Info.CreationDate;
                    xmpMetadata[StringDecoder2.GetString(1580247420)] = new XmpValue(FormatXmpDate(Document.Info.CreationDate));
                }

                if (ModDate != null)
                {
                    targetDocument.Info.ModDate = Document.Info.ModDate;
                    xmpMetadata[StringDecoder2.GetString(1580247307)] = new XmpValue(FormatXmpDate(Document.Info.ModDate));
                }

                // A namespace is registered once per custom entry, so with no custom entries none
                // is registered. Each key is stored under a fixed prefix.
                foreach (System.Collections.Generic.KeyValuePair<string, string> entry in customInfo)
                {
                    xmpMetadata.RegisterNamespaceURI(StringDecoder2.GetString(1581035024), StringDecoder2.GetString(1581035045));
                    xmpMetadata.Add(StringDecoder2.GetString(1581035201) + entry.Key, new XmpValue(entry.Value, true));
                }

                // Every Header key is removed from the copy before being added again, so each ends
                // up with the value from Header.
                foreach (string key in Header.Keys)
                {
                    targetDocument.Info.Remove(key);
                }

                foreach (System.Collections.Generic.KeyValuePair<string, string> entry in Header)
                {
                    targetDocument.Info.Add(entry.Key, entry.Value);
                }

                targetDocument.Save(outputFileName);
                return true;
            }
            finally
            {
                xmpMetadata.Close();
            }
        }

        /// <summary>
        /// Both parts are formatted with the invariant culture.
        /// </summary>
        private static string FormatXmpDate(System.DateTime date)
        {
            // Both parts come from the same date value and are joined directly, with no separator
            // added here.
            return date.ToString(StringDecoder2.GetString(1581035221), System.Globalization.DateTimeFormatInfo.InvariantInfo) +
            (date.ToString(StringDecoder2.GetString(1581155226), System.Globalization.DateTimeFormatInfo.InvariantInfo));
        }

        /// <summary>
        /// Inaccessible wins when the password was rejected. The Document null check comes before
        /// IsEncrypted so an unbound facade gives None instead of throwing. For an encrypted
        /// document, User is reported when the security handler accepts the string returned by its
        /// own accessor, and Owner otherwise.
        /// </summary>
        public PasswordType PasswordType
        {
            get
            {
                if (isPasswordRejected)
                {
                    return PasswordType.Inaccessible;
                }

                if (Document != null && IsEncrypted)
                {
                    var securityHandler = Document.rawDocument.__n269fb76b3df4cc1da017bd42().__n0d151ce79dd53b92d7d52d31();
                    if (securityHandler.CanDecryptString(securityHandler.__nb22408591bd1f1f0b069bc39()))
                    {
                        return PasswordType.User;
                    }

                    return PasswordType.Owner;
                }

                return PasswordType.None;
            }
        }

        /// <summary>
        /// securityHandler is null only when Document is null, and then PasswordType is
        /// Inaccessible or None, so neither branch that uses the handler is reached. Every case
        /// returns, so the loop body runs once.
        /// </summary>
        public bool HasOpenPassword
        {
            get
            {
                var securityHandler = Document != null ? Document.rawDocument.__n269fb76b3df4cc1da017bd42().__n0d151ce79dd53b92d7d52d31() : null;
                while (true)
                {
                    switch (PasswordType)
                    {
                        case PasswordType.Inaccessible:
                            return true;
                        case PasswordType.User:
                            return securityHandler.__nb22408591bd1f1f0b069bc39() != string.Empty;
                        case PasswordType.Owner:
                            // For an Owner-opened file, an open password exists when the empty
                            // string does not decrypt.
                            return !securityHandler.CanDecryptString(string.Empty);
                        case PasswordType.None:
                            return false;
                    }

                    break;
                }

                return false;
            }
        }

        /// <summary>
        /// Unlike HasOpenPassword, a rejected password throws here instead of returning. Owner
        /// always counts as having an edit password.
        /// </summary>
        public bool HasEditPassword
        {
            get
            {
                switch (PasswordType)
                {
                    case PasswordType.User:
                        var securityHandler = Document.rawDocument.__n269fb76b3df4cc1da017bd42().__n0d151ce79dd53b92d7d52d31();
                        return !securityHandler.__n41d862b97227b4ecea5eb693(securityHandler.__nb22408591bd1f1f0b069bc39());
                    case PasswordType.Inaccessible:
                        throw new InvalidPasswordException(StringDecoder2.GetString(1581035252));
                    case PasswordType.Owner:
                        return true;
                    case PasswordType.None:
                        return false;
                }

                return false;
            }
        }

        /// <summary>
        /// Resets every field set by binding, so afterwards Header returns null and IsPdfFile
        /// returns false.
        /// </summary>
        public override void Close()
        {
            base.Close();
            sourceStream = null;
            sourceFile = null;
            customInfo = null;
            isValidFile = false;
            isPasswordRejected = false;
            bindErrorMessage = null;
        }

        /// <summary>
        /// Reads the whole underlying stream from offset 0 as text with StreamReader's default
        /// encoding. The reader leaves that stream open.
        /// </summary>
        private bool HasDataBeforeHeader()
        {
            var content = default(string);
            var stream = Document.rawDocument.__n43ef9cc534f75860a3461ee9();
            // Reading starts at offset 0 whatever the current position, and leaves the position
            // where ReadToEnd stopped.
            stream.Seek(0L, System.IO.SeekOrigin.Begin);
            // UTF-8 is the fallback, with byte-order-mark detection on. The last argument keeps
            // the document's stream open when the reader is disposed.
            using (var reader = new System.IO.StreamReader(stream, System.Text.Encoding.UTF8, true, 1024, true))
            {
                content = reader.ReadToEnd();
            }

            return HasDataBeforeMarker(content);
        }

        /// <summary>
        /// A file with no marker gives false, so it is not treated as having leading data.
        /// Otherwise only the text before the first marker is checked; a marker at index 0 gives an
        /// empty prefix and so false.
        /// </summary>
        private bool HasDataBeforeMarker(string content)
        {
            var markerIndex = content.IndexOf(StringDecoder2.GetString(1580231395));
            if (markerIndex == -1)
            {
                return false;
            }

            var prefix = content.Substring(0, markerIndex);
            return ContainsOtherChars(prefix, StringDecoder2.GetString(1580694430));
        }

        /// <summary>
        /// Returns true at the first character not found in allowedChars, and false for empty text.
        /// For example, text "ab" with allowed "a" passes index 0 and returns true at "b".
        /// </summary>
        private bool ContainsOtherChars(string text, string allowedChars)
        {
            string value = text;
            for (int i = 0; i < value.Length; i++)
            {
                var character = value[i];
                if (!allowedChars.Contains(character.ToString()))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
