/*
 * Reads and edits a PDF's metadata through a facade bound to a file, stream or document. Each
 * BindPdf overload loads the document and catches load failures; it records the failure as either
 * a bad password or an invalid file rather than throwing. Standard properties such as Title or
 * Author read and write the bound document's Info directly. Custom entries are copied into a
 * separate dictionary and only written back into Info by Save. Most members call AssertDocument
 * first, so using them after a failed bind raises an exception whose message includes the source
 * path and the recorded load error. Strict validation and password queries read the loaded
 * document's raw stream and security handler.
 */
using DraneZo;
using DraneZo.Security;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using DraneZo.Facades;


namespace DraneZo.Facades
{
    public sealed class PdfFileInfo : SaveableFacade
    {
        /// <summary>
        /// Kept for the obsolete InputFile getter, for the error text built by AssertDocument, and
        /// as the file that SaveNewInfoWithXmp re-reads.
        /// </summary>
        private string sourceFile;
        private Stream sourceStream;
        /// <summary>
        /// Set true by a successful load and false by a non-password failure; a password failure
        /// leaves it at its previous value, which is false on a new instance.
        /// </summary>
        private bool isValidPdf;
        private string loadErrorMessage;
        /// <summary>
        /// Holds the non-predefined Info entries; it is the same field Header exposes, so edits
        /// through either are the same edits.
        /// </summary>
        private Dictionary<string, string> customInfo;
        private bool isPasswordInvalid;
        private bool useStrictValidation;
        public PdfFileInfo(Stream inputStream, string password)
        {
            sourceStream = inputStream;
            BindPdf(inputStream, password);
        }

        public PdfFileInfo(Stream inputStream, string password, ICustomSecurityHandler customSecurityHandler)
        {
            sourceStream = inputStream;
            BindPdf(inputStream, password, customSecurityHandler);
        }

        public PdfFileInfo(string inputFile, string password)
        {
            sourceFile = inputFile;
            BindPdf(inputFile, password);
        }

        public PdfFileInfo(string inputFile, string password, ICustomSecurityHandler customSecurityHandler)
        {
            sourceFile = inputFile;
            BindPdf(inputFile, password, customSecurityHandler);
        }

        /// <summary>
        /// Copies the custom entries the same way LoadDocumentInfo does, but does not probe the
        /// first page and catches nothing.
        /// </summary>
        public PdfFileInfo(Document document) : base(document)
        {
            isValidPdf = true;
            customInfo = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> item in Document.Info)
            {
                if (!DocumentInfo.IsPredefinedKey(item.Key))
                {
                    customInfo.Add(item.Key, item.Value);
                }
            }
        }

        /// <summary>
        /// A wrong password sets isPasswordInvalid and leaves Document unset, so IsEncrypted and
        /// PasswordType still answer while other members throw from AssertDocument. Any other
        /// exception marks the file invalid and keeps its message for the AssertDocument error
        /// text.
        /// </summary>
        protected override void BindPdf(Stream srcStream, string password)
        {
            try
            {
                base.BindPdf(srcStream, password);
                LoadDocumentInfo();
            }
            catch (InvalidPasswordException ex)
            {
                loadErrorMessage = ex.Message;
                isPasswordInvalid = true;
            }
            catch (Exception ex2)
            {
                loadErrorMessage = ex2.Message;
                isValidPdf = false;
            }
        }

        /// <summary>
        /// Same failure handling as the stream overload; the caller never sees the exception, only
        /// the flags and the stored message.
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
                loadErrorMessage = ex.Message;
                isPasswordInvalid = true;
            }
            catch (Exception ex2)
            {
                loadErrorMessage = ex2.Message;
                isValidPdf = false;
            }
        }

        protected override void BindPdf(Stream srcStream, string password, ICustomSecurityHandler customSecurityHandler)
        {
            try
            {
                base.BindPdf(srcStream, password, customSecurityHandler);
                LoadDocumentInfo();
            }
            catch (InvalidPasswordException ex)
            {
                loadErrorMessage = ex.Message;
                isPasswordInvalid = true;
            }
            catch (Exception ex2)
            {
                loadErrorMessage = ex2.Message;
                isValidPdf = false;
            }
        }

        protected override void BindPdf(string srcFile, string password, ICustomSecurityHandler customSecurityHandler)
        {
            try
            {
                base.BindPdf(srcFile, password, customSecurityHandler);
                LoadDocumentInfo();
            }
            catch (InvalidPasswordException ex)
            {
                loadErrorMessage = ex.Message;
                isPasswordInvalid = true;
            }
            catch (Exception ex2)
            {
                loadErrorMessage = ex2.Message;
                isValidPdf = false;
            }
        }

        /// <summary>
        /// Unlike the other overloads, this one catches nothing, so a failure in LoadDocumentInfo
        /// reaches the caller.
        /// </summary>
        public override void BindPdf(Document srcDoc)
        {
            base.BindPdf(srcDoc);
            LoadDocumentInfo();
        }

        /// <summary>
        /// Runs after a bind. It resets the status flags and rebuilds the custom dictionary from
        /// scratch, so entries from a previously bound document are dropped.
        /// </summary>
        private void LoadDocumentInfo()
        {
            AssertDocument();
            // Set before the page probe below, so if that probe throws, the catch in the calling
            // overload turns it back to false.
            isValidPdf = true;
            isPasswordInvalid = false;
            customInfo = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> item in Document.Info)
            {
                if (!DocumentInfo.IsPredefinedKey(item.Key))
                {
                    customInfo.Add(item.Key, item.Value);
                }
            }

            // Reads the first page only for its side effect: a document whose page tree cannot be
            // read fails here, inside the caller's try block, and is reported as not a valid PDF.
            _ = Document.Pages[1];
        }

        protected override void AssertDocument()
        {
            // The message grows in steps: a base text, then the source file if one is known, then
            // the stored load error if there is one. After Close both fields are null, so only the
            // base text remains.
            if (Document == null)
            {
                string text = StringTable5.Lookup(-844305011);
                if (sourceFile != null)
                {
                    text = text + StringTable5.Lookup(-844304780) + sourceFile + StringTable5.Lookup(-844758521);
                }

                if (loadErrorMessage != null)
                {
                    text = text + StringTable5.Lookup(-844304891) + loadErrorMessage + StringTable5.Lookup(-844758521);
                }

                throw new NullReferenceException(text);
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

        public bool IsEncrypted
        {
            get
            {
                // Checked before AssertDocument because a password failure leaves no Document;
                // without this early return the getter would throw instead of reporting
                // encryption.
                if (isPasswordInvalid)
                {
                    return true;
                }

                AssertDocument();
                return Document.IsEncrypted;
            }
        }

        public bool IsPdfFile
        {
            get
            {
                // With strict validation off, the result is only the load outcome. With it on, a
                // file that loaded must also pass the raw-stream check in HasInvalidFileStart.
                if (UseStrictValidation)
                {
                    if (!isValidPdf)
                    {
                        return false;
                    }

                    return !HasInvalidFileStart();
                }

                return isValidPdf;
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

        public string CreationDate
        {
            get
            {
                AssertDocument();
                // Reads the raw Info string by key and returns null when the entry is absent,
                // rather than going through a typed property.
                if (Document.Info.ContainsKey(StringTable5.Lookup(-845039177)))
                {
                    return Document.Info[StringTable5.Lookup(-845039177)];
                }

                return null;
            }

            set
            {
                AssertDocument();
                // Wraps the given text in a PdfString tied to the document root and stores the tag
                // produced by the factory.
                Document.Info.CreationDate = PdfObjectFactory.CreateTextRange(new PdfString(Document.coreDocument.GetRootNode(), value)).GetTag();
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
        /// Returns the live dictionary, not a copy, so callers can add or remove custom entries
        /// directly; assigning replaces the whole set that Save will write.
        /// </summary>
        public Dictionary<string, string> Header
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

        [Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
        public string InputFile
        {
            get
            {
                return sourceFile;
            }

            set
            {
                sourceFile = value;
                // Assigning the path rebinds at once with no password; errors are recorded the
                // same way as in the constructor.
                BindPdf(value, null);
            }
        }

        [Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
        public Stream InputStream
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
                if (Document.Info.ContainsKey(StringTable5.Lookup(-845039036)))
                {
                    return Document.Info[StringTable5.Lookup(-845039036)];
                }

                return null;
            }

            set
            {
                AssertDocument();
                // Same conversion as the CreationDate setter, applied to the modification date
                // entry.
                Document.Info.ModDate = PdfObjectFactory.CreateTextRange(new PdfString(Document.coreDocument.GetRootNode(), value)).GetTag();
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

        /// <summary>
        /// Clears both the document's Info and the pending custom entries, so a later Save writes
        /// no custom data back.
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
        /// Predefined keys always give an empty string, even when set, so this only serves custom
        /// entries. A missing key also gives an empty string, so it cannot be told apart from an
        /// entry whose value is empty.
        /// </summary>
        public string GetMetaInfo(string name)
        {
            AssertDocument();
            if (DocumentInfo.IsPredefinedKey(name))
            {
                return string.Empty;
            }

            if (customInfo.ContainsKey(name))
            {
                return customInfo[name];
            }

            return string.Empty;
        }

        public float GetPageHeight(int pageNum)
        {
            AssertDocument();
            // The page number is passed unchanged to Document.Pages. The page rectangle is passed
            // through Rotate with the page's own rotation before its height is read; the width and
            // offset getters below follow the same steps.
            Rectangle rectangle = Document.Pages[pageNum].Rect;
            rectangle.Rotate(Document.Pages[pageNum].Rotate);
            return (float)rectangle.Height;
        }

        public int GetPageRotation(int pageNum)
        {
            AssertDocument();
            // Maps the rotation enum to degrees; any value outside the four listed cases yields 0.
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
            Rectangle rectangle = Document.Pages[pageNum].Rect;
            rectangle.Rotate(Document.Pages[pageNum].Rotate);
            return (float)rectangle.Width;
        }

        public float GetPageXOffset(int pageNum)
        {
            AssertDocument();
            Rectangle rect = Document.Pages[pageNum].Rect;
            rect.Rotate(Document.Pages[pageNum].Rotate);
            return (float)rect.LowerLeftX;
        }

        public float GetPageYOffset(int pageNum)
        {
            AssertDocument();
            Rectangle rect = Document.Pages[pageNum].Rect;
            rect.Rotate(Document.Pages[pageNum].Rotate);
            return (float)rect.LowerLeftY;
        }

        public string GetPdfVersion()
        {
            AssertDocument();
            return Document.Version;
        }

        [Obsolete("Use Save(destination) method for saving facade results.")]
        public bool SaveNewInfo(Stream outputStream)
        {
            // Called outside the try, so an unbound facade still throws; only failures during Save
            // itself become a false result.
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
            // File.Create creates or truncates the target before saving, so a failed save returns
            // false and leaves that file behind. The using block closes the stream in both cases.
            using (FileStream fileStream = File.Create(outputFile))
            {
                bool result = SaveNewInfo(fileStream);
                return result;
            }
        }

        public override void Save(Stream destStream)
        {
            // Must run before Document.Save: custom entries live only in the Header dictionary
            // until this copies them into Info.
            ApplyCustomInfo();
            Document.Save(destStream);
        }

        public override void Save(string destFile)
        {
            ApplyCustomInfo();
            Document.Save(destFile);
        }

        private void ApplyCustomInfo()
        {
            AssertDocument();
            // Existing custom data in Info is cleared first, so entries removed from Header are
            // also absent from the saved file.
            Document.Info.ClearCustomData();
            foreach (KeyValuePair<string, string> item in Header)
            {
                Document.Info.Add(item.Key, item.Value);
            }
        }

        public void SetMetaInfo(string name, string value)
        {
            AssertDocument();
            // Removing before adding turns Add into an overwrite; without it, setting an existing
            // name again would throw on the duplicate key.
            if (customInfo.ContainsKey(name))
            {
                Header.Remove(name);
            }

            Header.Add(name, value);
        }

        public bool SaveNewInfoWithXmp(string outputFileName)
        {
            // Opens a second copy of the source file through the XMP facade. Values from this
            // instance are copied into that copy's Info and into XMP entries, and the copy is what
            // gets saved.
            PdfXmpMetadata pdfXmpMetadata = new PdfXmpMetadata();
            pdfXmpMetadata.BindPdf(sourceFile);
            Document metadataXmp = pdfXmpMetadata.Document;
            Document.Metadata.RegisterNamespaceUri(StringTable5.Lookup(-844942692), StringTable5.Lookup(-844224599));
            // Each standard property is copied only when non-null; some are wrapped in a
            // one-element array value and others stored as a single property value.
            if (Author != null)
            {
                metadataXmp.Info.Author = Author;
                pdfXmpMetadata[StringTable5.Lookup(-844999004)] = new XmpValue(new XmpValue[1] { new XmpValue(Author, isProperty: true) });
            }

            if (Creator != null)
            {
                metadataXmp.Info.Creator = Creator;
                pdfXmpMetadata[StringTable5.Lookup(-845085828)] = new XmpValue(Creator, isProperty: true);
            }

            if (Keywords != null)
            {
                metadataXmp.Info.Keywords = Keywords;
                pdfXmpMetadata[StringTable5.Lookup(-845083545)] = new XmpValue(Keywords, isProperty: true);
            }

            if (Subject != null)
            {
                metadataXmp.Info.Subject = Subject;
                pdfXmpMetadata[StringTable5.Lookup(-844998847)] = new XmpValue(new XmpValue[1] { new XmpValue(Subject, isProperty: true) });
            }

            if (Title != null)
            {
                metadataXmp.Info.Title = Title;
                pdfXmpMetadata[StringTable5.Lookup(-844999036)] = new XmpValue(new XmpValue[1] { new XmpValue(Title, isProperty: true) });
            }

            // This entry is written on every call, whatever the document's own properties hold.
            pdfXmpMetadata[StringTable5.Lookup(-845083532)] = new XmpValue(StringTable5.Lookup(-844167277));
            if (CreationDate != null)
            {
                // The date getters only decide whether to copy; the copied value is read from the
                // typed Info property and formatted by FormatXmpDate.
                metadataXmp.Info.CreationDate = Document.Info.CreationDate;
                pdfXmpMetadata[StringTable5.Lookup(-845085866)] = new XmpValue(FormatXmpDate(Document.Info.CreationDate));
            }

            if (ModDate != null)
            {
                metadataXmp.Info.ModDate = Document.Info.ModDate;
                pdfXmpMetadata[StringTable5.Lookup(-845085855)] = new XmpValue(FormatXmpDate(Document.Info.ModDate));
            }

            foreach (KeyValuePair<string, string> item in customInfo)
            {
                // The namespace is registered again on each pass; each custom entry is then added
                // under a fixed prefix joined to its key.
                pdfXmpMetadata.RegisterNamespaceURI(StringTable5.Lookup(-844304876), StringTable5.Lookup(-844304871));
                pdfXmpMetadata.Add(StringTable5.Lookup(-844304699) + item.Key, new XmpValue(item.Value, isProperty: true));
            }

            // Removing each key before re-adding it makes the custom entries replace any
            // same-named entries already in the copy's Info.
            foreach (string key in Header.Keys)
            {
                metadataXmp.Info.Remove(key);
            }

            foreach (KeyValuePair<string, string> item2 in Header)
            {
                metadataXmp.Info.Add(item2.Key, item2.Value);
            }

            metadataXmp.Save(outputFileName);
            pdfXmpMetadata.Close();
            // Exceptions are not caught here, so this always returns true when it returns at all.
            return true;
        }

        /// <summary>
        /// Both patterns use the invariant culture.
        /// </summary>
        private static string FormatXmpDate(DateTime d)
        {
            // The result joins two pieces formatted from the same DateTime, each with its own
            // pattern.
            return d.ToString(StringTable5.Lookup(-844304695), DateTimeFormatInfo.InvariantInfo) + d.ToString(StringTable5.Lookup(-844168081), DateTimeFormatInfo.InvariantInfo);
        }

        public PasswordType PasswordType
        {
            get
            {
                // A failed password short-circuits to Inaccessible before the security handler is
                // touched.
                if (isPasswordInvalid)
                {
                    return PasswordType.Inaccessible;
                }

                if (Document != null && IsEncrypted)
                {
                    ISecurityOptions security = Document.coreDocument.GetRootNode().GetSecurity();
                    // When the handler accepts its own stored owner password, the result is User;
                    // otherwise it is Owner.
                    if (security.CheckOwnerPassword(security.GetOwnerPassword()))
                    {
                        return PasswordType.User;
                    }

                    return PasswordType.Owner;
                }

                return PasswordType.None;
            }
        }

        public bool HasOpenPassword
        {
            get
            {
                // Security is null when no document is bound. That is only reached with
                // PasswordType None, which does not use it, or Inaccessible, which returns before
                // it is used.
                ISecurityOptions security = ((Document != null) ? Document.coreDocument.GetRootNode().GetSecurity() : null);
                switch (PasswordType)
                {
                    case PasswordType.Inaccessible:
                        return true;
                    case PasswordType.User:
                        // For User, the answer depends on whether the stored owner password is
                        // non-empty; for Owner, on whether an empty string fails the owner
                        // password check.
                        return security.GetOwnerPassword() != string.Empty;
                    case PasswordType.Owner:
                        return !security.CheckOwnerPassword(string.Empty);
                    case PasswordType.None:
                        return false;
                    default:
                        return false;
                }
            }
        }

        public bool HasEditPassword
        {
            get
            {
                switch (PasswordType)
                {
                    // Checks whether the stored owner password is rejected as a user password.
                    case PasswordType.User:
                        {
                            ISecurityOptions security = Document.coreDocument.GetRootNode().GetSecurity();
                            return !security.CheckUserPassword(security.GetOwnerPassword());
                        }
                    case PasswordType.Inaccessible:
                        // Unlike HasOpenPassword, which answers true for Inaccessible, this getter
                        // throws.
                        throw new InvalidPasswordException(StringTable5.Lookup(-844304664));
                    case PasswordType.Owner:
                        return true;
                    case PasswordType.None:
                        return false;
                }

                return false;
            }
        }

        /// <summary>
        /// Clears the source references, the custom entries and all status flags after the base
        /// class closes, so this instance must be rebound before further use.
        /// </summary>
        public override void Close()
        {
            base.Close();
            sourceStream = null;
            sourceFile = null;
            customInfo = null;
            isValidPdf = false;
            isPasswordInvalid = false;
            loadErrorMessage = null;
        }

        private bool HasInvalidFileStart()
        {
            string text = string.Empty;
            // Rewinds the loaded document's stream and reads all of it as text. The reader is
            // opened with leaveOpen set, so disposing it leaves the stream usable, though its
            // position is no longer at the start.
            Stream stream = Document.coreDocument.GetStream();
            stream.Seek(0L, SeekOrigin.Begin);
            using (StreamReader streamReader = new StreamReader(stream, Encoding.UTF8, true, 1024, true))
            {
                text = streamReader.ReadToEnd();
            }

            return HasInvalidHeaderPrefix(text);
        }

        private bool HasInvalidHeaderPrefix(string startXrefContent)
        {
            // When the marker is absent, the result is false, so the file is not flagged as
            // invalid.
            int num = startXrefContent.IndexOf(StringTable5.Lookup(-845033880));
            if (num == -1)
            {
                return false;
            }

            // Only the text before the first occurrence of the marker is checked; if the marker is
            // at index 0, that text is empty and the check returns false.
            string a = startXrefContent.Substring(0, num);
            return ContainsForeignChars(a, StringTable5.Lookup(-844702103));
        }

        private bool ContainsForeignChars(string result, string textToSearch)
        {
            // Returns true on the first character not found in textToSearch. For an empty string
            // the loop never runs and the result is false.
            foreach (char c in result)
            {
                if (!textToSearch.Contains(c.ToString()))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
