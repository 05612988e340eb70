using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using DraneZo.Security;

namespace DraneZo.Facades
{
    /// <summary>
    /// The PdfFileInfo class provides different methods to get information from PDF documents.
    /// For example, the number of pages, the width of the first page, producer of the PDF file, etc.
    /// </summary>
	public sealed class PdfFileInfo : SaveableFacade
	{
		private string inputFile;            // InputFile
	    private Stream inputStream;          // InputStream
        private bool isPdfFile;             // isPdfFile
        private string errorMessage;           // error message
        private Dictionary<string, string> customProperties; // storage for custom defined document properties

		private bool isInaccessible;
		private bool useStrictValidation;    // useStrictValidation

        /// <summary>
        /// Initializes a new instance of the PdfFileInfo class 
        /// with the existing document loaded from stream. Allows setting the access password.
        /// </summary>
        /// <param name="inputStream">Input stream with PDF document.</param>
        /// <param name="password">Document access password.</param>
        public PdfFileInfo(Stream inputStream, string password)
        {
            // The source is stored before binding so that AssertDocument can name it even when
            // binding fails.
            this.inputStream = inputStream;
            BindPdf(inputStream, password);
        }

        /// <summary>
        /// Initializes a new instance of the PdfFileInfo class 
        /// with the existing document and custom security handler using stream. Allows setting the access password.
        /// </summary>
        /// <param name="inputStream">Input stream with PDF document.</param>
        /// <param name="password">Document access password.</param>
        /// <param name="customSecurityHandler">Custom security handler.</param>
        public PdfFileInfo(Stream inputStream, string password, ICustomSecurityHandler customSecurityHandler)
        {
            this.inputStream = inputStream;
            BindPdf(inputStream, password, customSecurityHandler);
        }

        /// <summary>
        /// Initializes a new instance of the PdfFileInfo class
        /// with the existing document loaded from file. Allows to set the access password.
        /// </summary>
        /// <param name="inputFile">Path to the input PDF file.</param>
        /// <param name="password">Document access password.</param>
        public PdfFileInfo(string inputFile, string password)
        {
            this.inputFile = inputFile;
            BindPdf(inputFile, password);
        }

        /// <summary>
        /// Initializes a new instance of the PdfFileInfo class
        /// with the existing document and custom security handler from file. Allows to set the access password.
        /// </summary>
        /// <param name="inputFile">Path to the input PDF file.</param>
        /// <param name="password">Document access password.</param>
        /// <param name="customSecurityHandler">Custom security handler.</param>
        public PdfFileInfo(string inputFile, string password, ICustomSecurityHandler customSecurityHandler)
        {
            this.inputFile = inputFile;
            BindPdf(inputFile, password, customSecurityHandler);
        }


        /// <summary>
        /// Initializes a new instance of the PdfFileInfo class 
        /// with the existing PDF document represented by document object model.
        /// </summary>
        /// <param name="document">An object containing PDF document properties.</param>
        public PdfFileInfo(Document document) : base(document)
        {
            isPdfFile = true;
            customProperties = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> keyAndValue in Document.Info)
                if (!DocumentInfo.IsPredefinedKey(keyAndValue.Key))
                    customProperties.Add(keyAndValue.Key, keyAndValue.Value);
        }


        #region Facade initialization methods
        /// <summary>
        /// Binds existing PDF document to facade from given stream.
        /// </summary>
        /// <remarks>
        /// Notice, that after initialization you need to call Save() method to 
        /// initialize destination(file or stream), properties of which you requested
        /// to work with. 
        /// </remarks>
        /// <param name="srcStream">Source PDF document stream.</param>
        /// <param name="password">Document access password.</param>
        protected override void BindPdf(Stream srcStream, string password)
        {
            // Binding errors are not thrown from here. A wrong password marks the document
            // inaccessible, and any other error marks it as not a PDF. In both cases the message
            // is kept for AssertDocument to report. The specific catch has to stay before the
            // general one.
            try
            {
                base.BindPdf(srcStream, password);
                InternalBindPdf();
            }
            catch (InvalidPasswordException e)
            {
                // isPdfFile is left unchanged here. The Document stays unbound, so IsEncrypted and
                // PasswordType must check isInaccessible before touching it.
                errorMessage = e.Message;
                isInaccessible = true;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                isPdfFile = false;
            }
        }


        /// <summary>
        /// Binds existing PDF document to facade from given file.
        /// </summary>
        /// <remarks>
        /// Notice, that after initialization you need to call Save() method to 
        /// initialize destination(file or stream), properties of which you requested
        /// to work with. 
        /// </remarks>
        /// <param name="srcFile">Source PDF document file name.</param>
        /// <param name="password">Document access password.</param>
        protected override void BindPdf(string srcFile, string password)
        {
            try
            {
                base.BindPdf(srcFile, password);
                InternalBindPdf();
            }
            catch (InvalidPasswordException e)
            {
                errorMessage = e.Message;
                isInaccessible = true;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                isPdfFile = false;
            }
        }

        /// <summary>
        /// Binds existing PDF document to facade from given stream.
        /// </summary>
        /// <remarks>
        /// Notice, that after initialization you need to call Save() method to 
        /// initialize destination(file or stream), properties of which you requested
        /// to work with. 
        /// </remarks>
        /// <param name="srcStream">Source PDF document stream.</param>
        /// <param name="password">Document access password.</param>
        /// <param name="customSecurityHandler">Custom security handler.</param>
        protected override void BindPdf(Stream srcStream, string password, ICustomSecurityHandler customSecurityHandler)
        {
            try
            {
                base.BindPdf(srcStream, password, customSecurityHandler);
                InternalBindPdf();
            }
            catch (InvalidPasswordException e)
            {
                errorMessage = e.Message;
                isInaccessible = true;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                isPdfFile = false;
            }
        }


        /// <summary>
        /// Binds existing PDF document to facade from given file.
        /// </summary>
        /// <remarks>
        /// Notice, that after initialization you need to call Save() method to 
        /// initialize destination(file or stream), properties of which you requested
        /// to work with. 
        /// </remarks>
        /// <param name="srcFile">Source PDF document file name.</param>
        /// <param name="password">Document access password.</param>
        /// <param name="customSecurityHandler">Custom security handler.</param>
        protected override void BindPdf(string srcFile, string password, ICustomSecurityHandler customSecurityHandler)
        {
            try
            {
                base.BindPdf(srcFile, password, customSecurityHandler);
                InternalBindPdf();
            }
            catch (InvalidPasswordException e)
            {
                errorMessage = e.Message;
                isInaccessible = true;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                isPdfFile = false;
            }
        }

        /// <summary>
        /// Binds existing PDF document represented by Pdf.Document object to facade.
        /// </summary>
        /// <remarks>
        /// Notice, that after initialization you need to call Save() method to 
        /// initialize destination(file or stream) of output document.
        /// </remarks>
        /// <param name="srcDoc">Source PDF document.</param>
		public override void BindPdf(Document srcDoc)
        {
            base.BindPdf(srcDoc);
            InternalBindPdf();
        }

        private void InternalBindPdf()
        {
            AssertDocument();

            isPdfFile = true;
            isInaccessible = false;

            // Only keys that are not predefined are kept, so Header and the Get and Set meta info
            // methods never expose Author, Title and similar fields.
            customProperties = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> keyAndValue in Document.Info)
                if (!DocumentInfo.IsPredefinedKey(keyAndValue.Key))
                    customProperties.Add(keyAndValue.Key, keyAndValue.Value);

            // Reading page 1 makes a document whose first page cannot be loaded fail here, inside
            // the calling BindPdf's try block, so it is reported as not a PDF file instead of
            // failing later. Pages are numbered from 1.
            var k = Document.Pages[1];
        }
        #endregion


        #region Protected Methods
        /// <summary>
		/// Asserts, is document binded to facade or not. 
		/// </summary>
		protected override void AssertDocument()
		{
			// The exception message includes the input path and the stored bind error, which helps
			// explain why a constructor that did not throw left the facade unusable.
			if(Document == null)
			{
                string illegalOperationMessageText = "The facade is not initialized. Use one of BindPdf() methods.";
				if (inputFile != null)
					illegalOperationMessageText += "\n    Input file = " + inputFile + ".";
				if (errorMessage != null)
					illegalOperationMessageText += "\n    Error message = " + errorMessage + ".";

                throw new NullReferenceException(illegalOperationMessageText);
			}
		}
		#endregion
 

		#region Public properties
		/// <summary>
		/// Gets or sets the document author's string.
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
		/// Gets, is source document encrypted or not.
		/// </summary>
		public bool IsEncrypted
		{
			get
			{
				// An inaccessible document has no bound Document, so this answers without calling
				// AssertDocument.
				if (isInaccessible)
					return true;
				AssertDocument();
				return Document.IsEncrypted;
			}
		}

		/// <summary>
		/// Gets, is the file a real PDF file or not.
		/// </summary>
		public bool IsPdfFile
		{
			get
			{
				// In strict mode, a successful bind is not enough. The raw bytes must also have
				// nothing but version-like text before the header.
				if (UseStrictValidation)
				{
				    PdfFileInfo mine = this;
				    if ( mine.isPdfFile)
						return !HasGarbageBeforeHeader();
					return false;
				}
				
                return isPdfFile;
			}
		}

        /// <summary>
        /// Gets or sets flag which specifies use strict validation mode.
        /// </summary>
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
		/// Gets the date and time of the document's creation.
		/// </summary>
		public string CreationDate
		{
			get
			{
				AssertDocument();
				
				if (Document.Info.ContainsKey("CreationDate"))
					return Document.Info["CreationDate"];
				
                return null;
			}
			set
			{
				AssertDocument();
				
				// The value is parsed as a date string before it is stored. The getter returns the
				// raw stored entry, or null when the key is absent.
				Document.Info.CreationDate = PdfObjectFactory.CreateDate(new PdfContentString((IDocumentNode)Document.EngineDocument.GetPdfFile(), value)).ToDateTime();
			}
		}

		/// <summary>
		/// Gets or sets the document creator's string.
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
		/// Gets, does the document have collection or not.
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
		/// Gets the dictionary with file header records.
		/// </summary>
		public Dictionary<string, string> Header
		{
			// Returns the live dictionary. Edits made through it are what the next Save writes.
			get
			{
				return customProperties;
			}
			set
			{
				customProperties = value;
			}
		}

		/// <summary>
		/// Gets or sets the input file.
		/// </summary>
		[Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
		public string InputFile
		{
			get
			{
				var mine = this;
				return mine.inputFile;
			}
			set
			{
				// Setting this property rebinds from the new path with no password.
				inputFile = value;
				BindPdf(value, null);
			}
		}

		/// <summary>
		/// Gets or sets the input stream.
		/// </summary>
		[Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
		public Stream InputStream
		{
			get
			{
				var mine = this;
				return mine.inputStream;
			}
			set
			{
				inputStream = value;
				BindPdf(value, null);
			}
		}

		/// <summary>
		/// Gets or sets the document keywords string.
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
		/// Gets the date and time of the document's last modification.
		/// </summary>
		public string ModDate
		{
			get
			{
				AssertDocument();
				
				if (Document.Info.ContainsKey("ModDate"))
					return Document.Info["ModDate"];
				
                return null;
			}
			set
			{
				AssertDocument();
				
				Document.Info.ModDate = PdfObjectFactory.CreateDate(new PdfContentString((IDocumentNode)Document.EngineDocument.GetPdfFile(), value)).ToDateTime();
			}
		}

		/// <summary>
		/// Gets number of document's pages.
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
		/// Gets the document producer's string.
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
		/// Gets or sets the document subject's string.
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
		/// Gets or sets the document title's string.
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
		#endregion


		#region Public methods
		/// <summary>
		/// Removes all known info fields of the document.
		/// </summary>
		public void ClearInfo()
		{
			// Clears both the document's info and the custom property store, so the next Save also
			// writes no custom entries.
			AssertDocument();
			Document.Info.Clear();
            customProperties.Clear();
		}

	    /// <summary>
	    /// Gets document privilege
	    /// </summary>
	    public DocumentPrivilege GetDocumentPrivilege()
	    {
	        AssertDocument();
	        return new DocumentPrivilege(Document.Permissions);
	    }


	    /// <summary>
		/// Gets header key by key name.
		/// </summary>
		/// <param name="name">Name of the header record</param>
		/// <returns>Value of record with name equal to name</returns>
		public string GetMetaInfo(string name)
		{
			AssertDocument();
			// Returns String.Empty, never null, both for predefined names and for names that are
			// not stored.
			if(!DocumentInfo.IsPredefinedKey(name))
				if ( customProperties.ContainsKey(name) )
					return customProperties[name];
			return String.Empty;
		}

		/// <summary>
		/// Gets specified page height in points.
		/// </summary>
		public float GetPageHeight(int pageNum)
		{
			AssertDocument();
			
			// Size and offset are taken from the page rectangle after the page's rotation has been
			// applied to it.
			var rect = Document.Pages[pageNum].Rect;
			rect.Rotate(Document.Pages[pageNum].Rotate);
			
			return (float) rect.Height;
		}
		
		/// <summary>
		/// Gets specified page rotation angle.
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
				// Any rotation value not listed is reported as 0.
				default:
					break;
            }
		    return 0;
	    }

	    /// <summary>
		/// Gets specified page wight in points.
		/// </summary>
		public float GetPageWidth(int pageNum)
		{
			AssertDocument();
			
			var rect = Document.Pages[pageNum].Rect;
			rect.Rotate(Document.Pages[pageNum].Rotate);
			
			return (float) rect.Width;
		}
		
		/// <summary>
		/// Gets specified page X offset in points.
		/// </summary>
		public float GetPageXOffset(int pageNum)
		{
			AssertDocument();
			
			var rect = Document.Pages[pageNum].Rect;
			rect.Rotate(Document.Pages[pageNum].Rotate);
			
			return (float) rect.LLX;
		}

		/// <summary>
		/// Gets specified page Y offset in points.
		/// </summary>
		public float GetPageYOffset(int pageNum)
		{
			AssertDocument();
			
			var rect = Document.Pages[pageNum].Rect;
			rect.Rotate(Document.Pages[pageNum].Rotate);
			
			return (float) rect.LLY;
		}

		/// <summary>
		/// Gets the file's version.
		/// </summary>
		public string GetPdfVersion()
		{
			AssertDocument();
			
			return Document.Version;
		}

		/// <summary>
		/// Saves new document info.
		/// </summary>
		[Obsolete("Use Save(destination) method for saving facade results.")]
		public bool SaveNewInfo(Stream outputStream)
		{
			// An unbound facade throws here, while failures during saving are turned into a false
			// result.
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
		/// Saves document with new document info into the file.
		/// </summary>
		public bool SaveNewInfo(string outputFile)
		{
			// The file is created or truncated before saving is attempted, so a failed save leaves
			// an empty or partial file.
			using (var outputStream = File.Create(outputFile))
			{
				return SaveNewInfo(outputStream);
			}
		}


        #region Saveable methods
        /// <summary>
        /// Saves binded PDF document into stream.
        /// </summary>
        /// <param name="destStream">Destination output stream.</param>
		public override void Save(Stream destStream)
        {
            SaveHeader();

            Document.Save(destStream);
        }


	    /// <summary>
        /// Saves binded PDF document into file.
        /// </summary>
        /// <param name="destFile">Destination output PDF document file.</param>
        public override void Save(string destFile)
        {
            SaveHeader();

            Document.Save(destFile);
        }

        /// <summary>
        /// Custom entries in the info dictionary are wiped and rebuilt from Header. Custom
        /// properties removed from Header, or cleared by ClearInfo, therefore disappear from the
        /// saved file. Header must not be null at this point.
        /// </summary>
        private void SaveHeader()
        {
            AssertDocument();

            Document.Info.ClearCustomData();
            foreach (var keyAndValue in Header)
                Document.Info.Add(keyAndValue.Key, keyAndValue.Value);
        }
        #endregion


		/// <summary>
		/// Sets header key to "value".
		/// </summary>
		public void SetMetaInfo(string name, string value)
		{
			// Overwrites any existing value. A null name throws from the dictionary. Predefined
			// names are not filtered here.
			AssertDocument();
			
			if (customProperties.ContainsKey(name))
				customProperties.Remove(name);
			
			customProperties.Add(name, value);
		}

        /// <summary>
        /// Saves new document info with XMP and InfoDict
        /// </summary>
        public bool SaveNewInfoWithXmp(string outputFileName)
        {
            // Works on a fresh copy bound from inputFile, not on this facade's Document, so it
            // needs the facade to have been opened from a file path. Only the info values copied
            // below carry over to the output.
            PdfXmpMetadata xmpMetadata = new PdfXmpMetadata();
            xmpMetadata.BindPdf(inputFile);
            Document document = xmpMetadata.Document;
            this.Document.Metadata.RegisterNamespaceUri(NsStArea.Prefix, NsStArea.URL);
            if (Author != null)
            {
                document.Info.Author = Author;
                xmpMetadata[DocumentInfo.KeyAuthor] = new XmpValue(new XmpValue[] { new XmpValue(Author, true) });
            }
            if (Creator != null)
            {
                document.Info.Creator = Creator;
                xmpMetadata[DocumentInfo.KeyCreator] = new XmpValue(Creator, true);
            }
            if (Keywords != null)
            {
                document.Info.Keywords = Keywords;
                xmpMetadata[DocumentInfo.KeyKeywords] = new XmpValue(Keywords, true);
            }
            if (Subject != null)
            {
                document.Info.Subject = Subject;
                xmpMetadata[DocumentInfo.KeySubject] = new XmpValue(new XmpValue[] { new XmpValue(Subject, true) });
            }
            if (Title != null)
            {
                document.Info.Title = Title;
                xmpMetadata[DocumentInfo.KeyTitle] = new XmpValue(new XmpValue[] { new XmpValue(Title, true) });
            }
            // Producer is always written to XMP as the product name, whatever the source document
            // holds.
            xmpMetadata[DocumentInfo.KeyProducer] = new XmpValue(ProductInformation.Name);
            if (CreationDate != null)
            {
                document.Info.CreationDate = this.Document.Info.CreationDate;
                xmpMetadata[DocumentInfo.KeyCreationDate] = new XmpValue(ToXmpDateTimeString(this.Document.Info.CreationDate));
            }
            if (ModDate != null)
            {
                document.Info.ModDate = this.Document.Info.ModDate;
                xmpMetadata[DocumentInfo.KeyModDate] = new XmpValue(ToXmpDateTimeString(this.Document.Info.ModDate));
            }
            // Each custom property is written to XMP as "prefix:key" under the NsNVPDFx namespace,
            // and also to the info dictionary below.
            foreach (KeyValuePair<string, string> nameAndValue in customProperties)
            {
                xmpMetadata.RegisterNamespaceURI(NsNVPDFx.Prefix, NsNVPDFx.URL);
                xmpMetadata.Add(NsNVPDFx.Prefix + ":" + nameAndValue.Key, new XmpValue(nameAndValue.Value, true));
            }
            // Existing entries with the same keys are removed first, so the Add calls that follow
            // replace values instead of clashing with them.
            foreach (string keyValue in this.Header.Keys)
                document.Info.Remove(keyValue);
            foreach (var keyAndValue in Header)
                document.Info.Add(keyAndValue.Key, keyAndValue.Value);
            document.Save(outputFileName);
            xmpMetadata.Close();
            return true;
        }

        /// <summary>
        /// Appends the UTC offset as sign, hours and minutes, for example "+05:30", after the date
        /// and time part, as XMP date strings expect.
        /// </summary>
        private static string ToXmpDateTimeString(DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM-ddTHH:mm:ss", DateTimeFormatInfo.InvariantInfo) + dateTime.ToString("zzz", DateTimeFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Gets the type of the PdfFileInfo object password.
        /// </summary>
        public PasswordType PasswordType//(Password type: User, Owner, Inaccessible)
        {
            get
            {
                var mine = this;
                // Inaccessible is checked first because Document is null in that state.
                if (mine.isInaccessible)
                    return PasswordType.Inaccessible;
                if (Document != null)
                    if (IsEncrypted)
                    {
                        IEncryptionSettings encryptionSettings = Document.EngineDocument.GetPdfFile().GetEncryptionSettings();
                        if (encryptionSettings.IsOwnerPassword(encryptionSettings.GetOwnerPassword()))
                            return PasswordType.User;
                        else
                            return PasswordType.Owner;
                    }
                return PasswordType.None;
            }
        }

        /// <summary>
        /// Gets whether the document has an open password.
        /// </summary>
        public bool HasOpenPassword
        {
            get
            {
                IEncryptionSettings securityObject = Document != null ? Document.EngineDocument.GetPdfFile().GetEncryptionSettings() : null;
                switch (PasswordType)
                {
                    // A document that could not be opened is treated as having an open password.
                    case PasswordType.Inaccessible:
                        return true;
                    case PasswordType.User:
                        return securityObject.GetOwnerPassword() != String.Empty;
                    case PasswordType.Owner:
                        return !securityObject.IsOwnerPassword(String.Empty);
                    case PasswordType.None:
                        return false;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Gets whether the document has an edit password.
        /// </summary>
        public bool HasEditPassword
        {
            get
            {
                switch (PasswordType)
                {
                    case PasswordType.User:
                        IEncryptionSettings securityHandler = Document.EngineDocument.GetPdfFile().GetEncryptionSettings();
                        return !securityHandler.IsUserPassword(securityHandler.GetOwnerPassword());
                    case PasswordType.Inaccessible:
                        // No answer can be given without opening the document, so this throws
                        // instead of guessing.
                        throw new InvalidPasswordException("Password is not detected");
                    case (PasswordType.Owner):
                        return true;
                    case (PasswordType.None):
                        return false;
                }
                return false;
            }
        }

        /// <summary>
        /// Closes all resources related to loaded PDF document.
        /// </summary>
        public override void Close()
        {
            // Resets all bind state. Any use after this needs a new BindPdf call.
            base.Close();

            inputStream = null;
            inputFile = null;
            customProperties = null;
            isPdfFile = false;
            isInaccessible = false;
            errorMessage = null;
        }

		/// <summary>
		/// Rewinds the engine's input stream and reads all of it as text. The stream must therefore
		/// be seekable, and this costs a full read of the file each time strict validation is
		/// queried.
		/// </summary>
		private bool HasGarbageBeforeHeader()
		{
			var stream = Document.EngineDocument.GetInputStream();
            stream.Seek(0, SeekOrigin.Begin);
			var content = string.Empty;
			var reader = new StreamReader(stream);
			content = reader.ReadToEnd();

            return HasGarbageBeforeHeader(content);
		}

		/// <summary>
		/// Only digits, dots, spaces, CR and LF may come before the first "%PDF". For example,
		/// "1.0\r\n%PDF-1.4" passes, but "abc%PDF-1.4" counts as garbage. When no "%PDF" is found
		/// at all, the result is false.
		/// </summary>
		private bool HasGarbageBeforeHeader(string content)
		{
			var headerIndex = content.IndexOf("%PDF");
			if (headerIndex == -1)
				return false;
			var firstLine = content.Substring(0, headerIndex);
			return ContainsOtherChars(firstLine, "0123456789. \r\n");
		}

		/// <summary>
		/// Returns true as soon as one character of input is missing from chars. Empty input
		/// returns false.
		/// </summary>
		private bool ContainsOtherChars(string input, string chars)
		{
			for (var i = 0; i < input.Length; i++)
			{
				if (!chars.Contains(input[i].ToString()))
					return true;
			}

			return false;
		}
		#endregion
	}
}
