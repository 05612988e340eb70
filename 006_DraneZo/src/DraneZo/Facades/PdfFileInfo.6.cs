using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DraneZo;
using DraneZo.Security;

namespace DraneZo.Facades
{
    /// <summary>
    /// A facade over one document that reports page, version and security facts and edits Info
    /// entries. Custom entries are kept in _header and written back on Save.
    /// </summary>
    public sealed class PdfFileInfo : SaveableFacade
    {
        string       _inputFile = null;
        Stream       _inputStream = null;
        bool         _isPdfFile = false;
        string       _exception = null;
        Dictionary<string, string> _header = null;
        bool         _isEncrypted = false;
        bool         _useStrictValidation = false;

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
        /// Initializes a new instance of PdfFileInfo.
        /// </summary>
        /// <param name="document">A Document to create facade on. 
        /// The facade captures a reference to the document; subsequent changes to the 
        /// document's contents are reflected in the facade's methods.</param>
        public PdfFileInfo(Document document)
            : base(document)
        {
            _isPdfFile = true;
            _header = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> kvp in Document.Info)
            {
                if (!DraneZo.DocumentInfo.IsPredefinedKey(kvp.Key))
                {
                    _header.Add(kvp.Key, kvp.Value);
                }
            }
        }

        /// <summary>
        /// A wrong password is recorded rather than thrown, so the constructors always return.
        /// IsEncrypted and PasswordType report it through _isEncrypted, and AssertDocument adds the
        /// stored message to its error.
        /// </summary>
        protected override void BindPdf(Stream srcStream, string password)
        {
            try
            {
                base.BindPdf(srcStream, password);
                init();
            }
            catch (InvalidPasswordException ex)
            {
                _exception = ex.Message;
                _isEncrypted = true;
            }
            catch (Exception e)
            {
                _exception = e.Message;
                _isPdfFile = false;
            }
        }

        protected override void BindPdf(string srcFile, string password)
        {
            try
            {
                base.BindPdf(srcFile, password);
                init();
            }
            catch (InvalidPasswordException ex)
            {
                _exception = ex.Message;
                _isEncrypted = true;
            }
            catch (Exception e)
            {
                _exception = e.Message;
                _isPdfFile = false;
            }
        }

        protected override void BindPdf(Stream srcStream, string password, ICustomSecurityHandler customSecurityHandler)
        {
            try
            {
                base.BindPdf(srcStream, password, customSecurityHandler);
                init();
            }
            catch (InvalidPasswordException ex)
            {
                _exception = ex.Message;
                _isEncrypted = true;
            }
            catch (Exception e)
            {
                _exception = e.Message;
                _isPdfFile = false;
            }
        }

        protected override void BindPdf(string srcFile, string password, ICustomSecurityHandler customSecurityHandler)
        {
            try
            {
                base.BindPdf(srcFile, password, customSecurityHandler);
                init();
            }
            catch (InvalidPasswordException ex)
            {
                _exception = ex.Message;
                _isEncrypted = true;
            }
            catch (Exception e)
            {
                _exception = e.Message;
                _isPdfFile = false;
            }
        }

        public override void BindPdf(Document srcDoc)
        {
            base.BindPdf(srcDoc);
            init();
        }

        /// <summary>
        /// Builds _header from the custom Info entries only. Predefined keys go through the typed
        /// properties instead. Any exception thrown here is caught by the stream and file BindPdf
        /// overloads and leaves IsPdfFile false.
        /// </summary>
        private void init()
        {
            AssertDocument();
            _isPdfFile = true;
            _isEncrypted = false;
            _header = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> kvp in Document.Info)
            {
                if (!DraneZo.DocumentInfo.IsPredefinedKey(kvp.Key))
                {
                    _header.Add(kvp.Key, kvp.Value);
                }
            }
            DraneZo.Page firstPage = Document.Pages[1];
        }

        protected override void AssertDocument()
        {
            if (Document == null)
            {
                // The input file and any stored bind exception are added so a failed bind can be
                // traced from the later call that failed.
                string message = Strings.FacadeDocumentIsNull;
                if (_inputFile != null)
                    message += Strings.FacadeInputFileIs + _inputFile + Strings.FacadeSource;
                if (_exception != null)
                    message += Strings.FacadeExceptionThrown + _exception + Strings.FacadeSource;
                throw new NullReferenceException(message);
            } // if ()
        } // void AssertDocument()

        /// <summary>
        /// Gets or sets author value of document information dictionary
        /// </summary>
        public string Author
        {
            get
            {
                AssertDocument();
                return Document.Info.Author;
            } // get
            set
            {
                AssertDocument();
                Document.Info.Author = value;
            } // set
        } // string Author

        public bool IsEncrypted
        {
            get
            {
                // Checked before AssertDocument: after a wrong password no document is bound, so
                // AssertDocument would throw instead of reporting true.
                if (_isEncrypted)
                    return true;
                AssertDocument();
                return Document.IsEncrypted;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the file passed to the constructor
        /// appears to be a valid PDF document.
        /// </summary>
        public bool IsPdfFile
        {
            get
            {
                // Strict mode adds a full read of the file through IsManuallyModified on every
                // call.
                if (UseStrictValidation)
                {
                    if (!_isPdfFile)
                        return false;
                    else
                        return !IsManuallyModified();
                }
                else
                    return _isPdfFile;
            }
        }

        public bool UseStrictValidation
        {
            get { return _useStrictValidation; }
            set { _useStrictValidation = value; }
        }

        /// <summary>
        /// Gets or sets CreationDate value of document information dictionary
        /// </summary>
        public string CreationDate
        {
            get
            {
                AssertDocument();
                // Returns the raw dictionary text, or null when the key is absent.
                if (Document.Info.ContainsKey("CreationDate") == true)
                    return Document.Info["CreationDate"];
                else
                    return null;
            } // get
            set
            {
                AssertDocument();
                // The string is parsed into a DateTime, so reading back may not return the exact
                // text set.
                Document.Info.CreationDate = FontLoader.ParseDate(new ContentStream2(Document.FormsXObjectsHandler.GetTrailer(), value)).Value();
            } // set
        } // string CreationDate

        /// <summary>
        /// Gets or sets Creator value of document information dictionary
        /// </summary>
        public string Creator
        {
            get
            {
                AssertDocument();
                return Document.Info.Creator;
            } // get
            set
            {
                AssertDocument();
                Document.Info.Creator = value;
            } // set
        } // string Creator

        public bool HasCollection
        {
            get
            {
                AssertDocument();
                return this.Document.Collection != null;
            }
        }

        /// <summary>
        /// Gets or sets the header of the document. Header contains the document information dictionary keys/values.
        /// </summary>
        public Dictionary<string, string> Header
        {
            // Has no AssertDocument check, so it is null when binding failed or after Close. The
            // dictionary it holds is what Save writes as custom entries.
            get { return _header; } // get
            set { _header = value; } // set
        } // Dictionary<string, string> Header

        [Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
        /// <summary>
        /// Gets or sets file name of PDF file.
        /// </summary>
        public string InputFile
        {
            get
            {
                return _inputFile;
            } // get
            set
            {
                _inputFile = value;
                // Rebinding with a null password; a wrong-password or parse failure is recorded,
                // not thrown.
                BindPdf(value, null);
            } // set
        } // string InputFile

        [Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
        /// <summary>
        /// Gets or sets the input stream of PDF document.
        /// </summary>
        public Stream InputStream
        {
            get
            {
                return _inputStream;
            } // get
            set
            {
                _inputStream = value;
                BindPdf(value, null);
            } // set
        } // Stream InputStream

        /// <summary>
        /// Gets or sets Keywords value of document information dictionary
        /// </summary>
        public string Keywords
        {
            get
            {
                AssertDocument();
                return Document.Info.Keywords;
            } // get
            set
            {
                AssertDocument();
                Document.Info.Keywords = value;
            } // set
        } // string Keywords

        /// <summary>
        /// Gets or sets ModDate value of document information dictionary
        /// </summary>
        public string ModDate
        {
            get
            {
                AssertDocument();
                if (Document.Info.ContainsKey("ModDate") == true)
                    return Document.Info["ModDate"];
                else
                    return null;
            } // get
            set
            {
                AssertDocument();
                Document.Info.ModDate = FontLoader.ParseDate(new ContentStream2(Document.FormsXObjectsHandler.GetTrailer(), value)).Value();
            } // set
        } // string ModDate

        /// <summary>
        /// Gets number of pages in the PDF file.
        /// </summary>
        public int NumberOfPages
        {
            get
            {
                AssertDocument();
                return Document.Pages.Count;
            } // get
        } // int NumberOfPages

        /// <summary>
        /// Gets Producer value of document information dictionary
        /// </summary>
        public string Producer
        {
            get
            {
                AssertDocument();
                return Document.Info.Producer;
            } // get
        } // string Producer

        /// <summary>
        /// Gets or sets Subject value of document information dictionary
        /// </summary>
        public string Subject
        {
            get
            {
                AssertDocument();
                return Document.Info.Subject;
            } // get
            set
            {
                AssertDocument();
                Document.Info.Subject = value;
            } // set
        } // string Subject

        /// <summary>
        /// Gets or sets Title value of document information dictionary
        /// </summary>
        public string Title
        {
            get
            {
                AssertDocument();
                return Document.Info.Title;
            } // get
            set
            {
                AssertDocument();
                Document.Info.Title = value;
            } // set
        } // string Title

        /// <summary>
        /// Clears the document information dictionary.
        /// </summary>
        public void ClearInfo()
        {
            AssertDocument();
            Document.Info.Clear();
            // _header is cleared too; otherwise Save would write the old custom entries back.
            _header.Clear();
        }

        /// <summary>
        /// Returns document restrict information from the encrypted document. 
        /// </summary>
        /// <returns>Returns document restriction by the file path.</returns>
        public DocumentPrivilege GetDocumentPrivilege()
        {
            AssertDocument();
            DocumentPrivilege privilege = new DocumentPrivilege(Document.Permissions);
            return privilege;
        }

        /// <summary>
        /// Returns the document information entry of the specified field out of the Information dictionary object.
        /// </summary>
        /// <param name="name">Key of the document information.</param>
        /// <returns>Returns a string with the contents of the information variable.</returns>
        public string GetMetaInfo(string name)
        {
            AssertDocument();
            // Predefined keys always give an empty string even when present. A missing custom key
            // also gives an empty string, never null.
            if (DraneZo.DocumentInfo.IsPredefinedKey(name))
                return String.Empty;
            if (_header.ContainsKey(name))
                return _header[name];
            return String.Empty;
        }

        /// <summary>
        /// Returns the page height for the specified page.
        /// </summary>
        /// <param name="pageNum">The number of the page.</param>
        /// <returns>Returns the height of the specified page.</returns>
        public float GetPageHeight(int pageNum)
        {
            AssertDocument();
            // pageNum follows the numbering of Document.Pages, where init reads the first page as
            // Pages[1]. The size is measured after applying the page's Rotate value, not from the
            // raw Rect.
            DraneZo.Rectangle r = Document.Pages[pageNum].Rect;
            r.Rotate(Document.Pages[pageNum].Rotate);
            float height = (float)r.Height;
            return height;
        }

        public int GetPageRotation(int pageNum)
        {
            AssertDocument();
            switch (Document.Pages[pageNum].Rotate)
            {
                case Rotation.on90:
                    return 90;
                case Rotation.on180:
                    return 180;
                case Rotation.on270:
                    return 270;
                case Rotation.None:
                    return 0;
            }
            // Reached only for a Rotation value without a case above, which reports 0.
            return 0;
        }

        /// <summary>
        /// Returns the width of the page.
        /// </summary>
        /// <param name="pageNum">The number of the page.</param>
        /// <returns>Returns the width of the specified page.</returns>
        public float GetPageWidth(int pageNum)
        {
            AssertDocument();
            DraneZo.Rectangle r = Document.Pages[pageNum].Rect;
            r.Rotate(Document.Pages[pageNum].Rotate);
            float width = (float)r.Width;
            return width;
        }

        /// <summary>
        /// Returns the X offsets of the page.
        /// </summary>
        /// <param name="pageNum">The page number.</param>
        /// <returns>Returns the X offsets of the page.</returns>
        public float GetPageXOffset(int pageNum)
        {
            AssertDocument();
            DraneZo.Rectangle r = Document.Pages[pageNum].Rect;
            r.Rotate(Document.Pages[pageNum].Rotate);
            // The offset is taken from the rectangle after rotation, not from the raw Rect.
            float X_Offset = (float)r.LLX;
            return X_Offset;
        }

        /// <summary>
        /// Returns the Y offsets of the specified page.
        /// </summary>
        /// <param name="pageNum">The page number.</param>
        /// <returns>Returns the Y offsets of the page.</returns>
        public float GetPageYOffset(int pageNum)
        {
            AssertDocument();
            DraneZo.Rectangle r = Document.Pages[pageNum].Rect;
            r.Rotate(Document.Pages[pageNum].Rotate);
            float Y_Offset = (float)r.LLY;
            return Y_Offset;
        }

        /// <summary>
        /// Returns the Pdf version.
        /// </summary>
        /// <returns>Returns a string that contains the PDF version.</returns>
        public string GetPdfVersion()
        {
            AssertDocument();
            return Document.Version;
        }

        [Obsolete("Use Save(destination) method for saving facade results.")]
        /// <summary>
        /// Changes PDF document information dictionary and saves merged file to output stream.
        /// </summary>
        /// <param name="outputStream">Output stream that stores the merged PDF file.</param>
        /// <returns>Returns a value that indicates if the new information was saved correctly.</returns>
        public bool SaveNewInfo(Stream outputStream)
        {
            AssertDocument();
            // Only save failures become false. AssertDocument is outside the try, so an unbound
            // facade still throws.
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
        /// Changes PDF document information dictionary and saves merged file to output stream.
        /// </summary>
        /// <param name="outputFile">Path for output file that stores the merged PDF file.</param>
        /// <returns>Returns a value that indicates if the new information was saved correctly.</returns>
        public bool SaveNewInfo(string outputFile)
        {
            // The file is created or truncated before the save is tried, so a false result can
            // leave an empty or partial file.
            using (Stream stream = File.Create(outputFile))
            {
                bool ret = SaveNewInfo(stream);

                return ret;
            }
        }

        public override void Save(Stream destStream)
        {
            // _header edits reach Document.Info only at this point.
            updateDocumentInfo();
            this.Document.Save(destStream); 
        }

        public override void Save(string destFile)
        {
            updateDocumentInfo();
            this.Document.Save(destFile);
        }

        /// <summary>
        /// Custom data is cleared before re-adding, so keys removed from Header are also dropped
        /// from the saved file, and re-added keys never clash.
        /// </summary>
        private void updateDocumentInfo()
        {
            AssertDocument();
            Document.Info.ClearCustomData();
            foreach (KeyValuePair<string, string> kvp in Header)
                Document.Info.Add(kvp.Key, kvp.Value);
        }

        /// <summary>
        /// Sets a new document info value. If the name is a standard entry (such as title or subject) it will be overwritten
        /// with the new value.
        /// </summary>
        /// <param name="name">The name of the entry.</param>
        /// <param name="value">The value of the entry.</param>
        public void SetMetaInfo(string name, string value)
        {
            AssertDocument();
            // Remove before Add replaces an existing key; Dictionary.Add alone would throw on a
            // duplicate. Only _header changes here, and Save writes it into the document.
            if (_header.ContainsKey(name))
                _header.Remove(name);
            _header.Add(name, value);
        }

        /// <summary>
        /// Deprecated. In order to save document information in XMP metadata use <see cref="DraneZo.PdfXmpMetadata.Save(string)"/> method.
        /// 
        /// Changes PDF document information and XMP metadata stream and saves merged file.
        /// </summary>
        /// <param name="outputFileName">Path to the output file which stores the merged PDF</param>
        /// <returns>True if new information was saved successfully.</returns>
        public bool SaveNewInfoWithXmp(string outputFileName)
        {
            // Works from a fresh copy of _inputFile, so it needs a facade bound from a file path.
            // Only the fields copied below carry over from this.Document.
            PdfXmpMetadata xmp=new PdfXmpMetadata();
            xmp.BindPdf(_inputFile);
            DraneZo.Document doc = xmp.Document;

            this.Document.Metadata.RegisterNamespaceUri("pdfaid","http://www.aiim.org/pdfa/ns/id/");
            if (Author != null)
            {
                doc.Info.Author = Author;
                // Author, Subject and Title are written as single-element arrays; Creator and
                // Keywords are plain values.
                xmp["xmp:Author"] = new XmpValue(new XmpValue[] {new XmpValue(Author, true)});
            }
            if (Creator != null)
            {
                doc.Info.Creator = Creator;
                xmp["pdf:Creator"] = new XmpValue(Creator, true);
            }
            if (Keywords != null)
            {
                doc.Info.Keywords = Keywords;
                xmp["pdf:Keywords"] = new XmpValue(Keywords, true);
            }
            if (Subject != null)
            {
                doc.Info.Subject = Subject;
                xmp["xmp:Subject"] = new XmpValue(new XmpValue[] { new XmpValue(Subject, true) });
            }
            if (Title != null)
            {
                doc.Info.Title = Title;
                xmp["xmp:Title"] = new XmpValue(new XmpValue[]{new XmpValue(Title, true)});
            }
            // CreatorTool is written on every call, whatever the document held.
            xmp["xmp:CreatorTool"] = new XmpValue("Aspose");
            
            // Presence is tested on the raw Info string, but the value copied is the parsed
            // DateTime.
            if (CreationDate != null)
            {
                doc.Info.CreationDate = this.Document.Info.CreationDate;
                xmp["xmp:CreateDate"] = new XmpValue(toXmpDateString(this.Document.Info.CreationDate));
            }
            if (ModDate != null)
            {
                doc.Info.ModDate = this.Document.Info.ModDate;
                xmp["xmp:ModifyDate"] = new XmpValue(toXmpDateString(this.Document.Info.ModDate));
            }
            // Custom entries go both to XMP under the customschema prefix and to doc.Info.
            foreach (KeyValuePair<string, string> kvp in _header)
            {
                
                xmp.RegisterNamespaceURI("customschema", "http://DraneZo/Files");
                xmp.Add("customschema:" + kvp.Key, new XmpValue(kvp.Value, true));
            }
            // Existing keys are removed first so the following Add cannot clash with entries
            // already in the copy.
            foreach (string key in Header.Keys)
                doc.Info.Remove(key);
            foreach (KeyValuePair<string, string> kvp in Header)
                doc.Info.Add(kvp.Key, kvp.Value); 
            doc.Save(outputFileName); 
            xmp.Close();

            // Never returns false; any failure throws.
            return true;
        }

        private static string toXmpDateString(DateTime date)
        {
            // Gives yyyy-MM-ddTHH:mm:ss with no time zone offset. Both parts use the
            // invariant culture.
            return date.ToString("yyyy-MM-dd", System.Globalization.DateTimeFormatInfo.InvariantInfo) + date.ToString("THH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
        }

        public PasswordType PasswordType
        {
            get
            {
                // A wrong password at bind time reports Inaccessible before IsEncrypted is read.
                if (_isEncrypted)
                    return PasswordType.Inaccessible;
                if (this.Document != null)
                {
                    if (IsEncrypted)
                    {
                        var security = this.Document.FormsXObjectsHandler.GetTrailer().GetOwner();
                        // Reports User when the stored user password also passes the
                        // owner-password check, and Owner otherwise.
                        if (security.CheckOwnerPassword(security.GetUserPassword()))
                        {
                            return PasswordType.User;
                        }
                        else
                        {
                            return PasswordType.Owner;
                        }
                    }
                }
                return PasswordType.None;
            }
        }

        public bool HasOpenPassword
        {
            get
            {
                // security stays null when no document is bound; it is only read in the User and
                // Owner cases, which need a bound document.
                var security = this.Document != null ? this.Document.FormsXObjectsHandler.GetTrailer().GetOwner() : null;

                switch (PasswordType)
                {
                    case PasswordType.Inaccessible:
                        return true;
                    case PasswordType.User:
                        // An empty user password means the file opens without one.
                        return security.GetUserPassword() != String.Empty;
                    case PasswordType.Owner:
                        return !security.CheckOwnerPassword(String.Empty);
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
                    case PasswordType.Inaccessible:
                        // An inaccessible document throws here, where HasOpenPassword returns
                        // true.
                        throw new InvalidPasswordException("Inaccessible document");
                    case PasswordType.User:
                        var security = this.Document.FormsXObjectsHandler.GetTrailer().GetOwner();
                        return !security.AuthenticateOwner(security.GetUserPassword());
                    case PasswordType.Owner:
                        return true;
                    case PasswordType.None:
                        return false;
                }
                return false;
            }
        }

        public override void Close()
        {
            base.Close();
            // Clears the fields so the facade reports not encrypted, not a PDF, and Header null.
            _inputStream = null;
            _inputFile = null;
            _header = null;
            _isPdfFile = false;
            _isEncrypted = false;
            _exception = null;
        }

        bool IsManuallyModified()
        {
            // Reads the whole base stream from the start, whatever its current position.
            Stream streamPDF = Document.FormsXObjectsHandler.GetBaseStream();
            streamPDF.Seek(0, SeekOrigin.Begin);
            string inputText = String.Empty;
            using (var reader = new StreamReader(streamPDF, System.Text.Encoding.UTF8, true, 1024, true))
            {
                inputText = reader.ReadToEnd();
            }

            return IsManuallyModified(inputText);
        }
        /// <summary>
        /// Only the text before the first "startxref" is checked. A file with no "startxref" at all
        /// counts as not modified.
        /// </summary>
        bool IsManuallyModified(string file)
        {
            int index = file.IndexOf("startxref");

            if (index == -1)
                return false;
            string checkPart = file.Substring(0, index);
            // The allowed set is '[', ']', '<', '>', '/', line feed and carriage return.
            return IsManuallyModified(checkPart, "[]<>/\n" + '\r');
        }
        /// <summary>
        /// Returns true as soon as any character is outside validChars; an empty string returns
        /// false.
        /// </summary>
        bool IsManuallyModified(string file, string validChars)
        {
            foreach (char ch in file)
            {
                if (!validChars.Contains(ch.ToString()))
                    return true;
            }
            return false;
        }
    }
}
