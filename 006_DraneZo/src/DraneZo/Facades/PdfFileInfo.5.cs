using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using DraneZo.Annotations;
using DraneZo.Collections;
using DraneZo.Security;
using sysnio=System.IO;

namespace DraneZo.Facades
{
	/// <summary>
	/// Responsible for obtaining various information about PDF-document, its pages and attached files.
	/// </summary>
	public sealed class PdfFileInfo : SaveableFacade
	{
		/// <summary>
		/// Path to input PDF-document. 
		/// </summary>
		private string inputFile;

		/// <summary>
		/// Input PDF-document whose info is obtained. 
		/// </summary>
		private sysnio.Stream inputStream;

		/// <summary>
		/// Determines is document valid.
		/// </summary>
		private bool isPdfFile = false;

		/// <summary>
		/// Message of the last error occurred while binding the document.
		/// </summary>
		private string errorMessage;

		/// <summary>
		/// Information about document 's header: file sizes, creation date etc.
		/// </summary>
		private Dictionary<String, String> header = null;

		/// <summary>
		/// Indicates that the document could not be opened with the given password.
		/// </summary>
		private bool encrypted;

        /// <summary>
        /// Use strict validation rule.
        /// </summary>
        private bool useStrictValidation;

		//constructors
		/// <summary>
		/// Creates an instance of the PdfFileInfo object and binds it to input pdf-stream with the specified password. 
		/// </summary>
		/// <param name="inputStream">Input pdf-stream which contains pdf-document. 
		/// The caller is responsible for closing it when it is no longer needed.</param>
		/// <param name="password">Password representation of the collection of characters. 
		/// If value is null or <see cref="string.Empty"/>, 
		/// will be tried open the document with <see cref="string.Empty"/> password.</param>
		public PdfFileInfo(sysnio.Stream inputStream, string password)
		{
			// The caller keeps ownership of the stream, and this facade never closes it.
			this.inputStream = inputStream;

			BindPdf(inputStream, password);
		}

		/// <summary>
		/// Creates an instance of the PdfFileInfo object and binds it to input pdf-stream with the specified password. 
		/// </summary>
		/// <param name="inputStream">Input pdf-stream which contains pdf-document. 
		/// The caller is responsible for closing it when it is no longer needed.</param>
		/// <param name="password">Password representation of the collection of characters. 
		/// If value is null or <see cref="string.Empty"/>, 
		/// will be tried open the document with <see cref="string.Empty"/> password.</param>
		/// <param name="customSecurityHandler">Instance of the <see cref="DraneZo.Security.ICustomSecurityHandler"/> 
		/// interface which represents custom security handler.</param>
		public PdfFileInfo(sysnio.Stream inputStream, string password, ICustomSecurityHandler customSecurityHandler)
		{
			this.inputStream = inputStream;

			BindPdf(inputStream, password, customSecurityHandler);
		}

		/// <summary>
		/// Creates an instance of the PdfFileInfo object and binds it to input pdf-file with the specified password. 
		/// </summary>
		/// <param name="inputFile">Full path to input pdf-file.</param>
		/// <param name="password">Password representation of the collection of characters. 
		/// If value is null or <see cref="string.Empty"/>, 
		/// will be tried open the document with <see cref="string.Empty"/> password.</param>
		public PdfFileInfo(string inputFile, string password)
		{
			this.inputFile = inputFile;

			BindPdf(inputFile, password);
		}

		/// <summary>
		/// Creates an instance of the PdfFileInfo object and binds it to input pdf-file with the specified password. 
		/// </summary>
		/// <param name="inputFile">Full path to input pdf-file.</param>
		/// <param name="password">Password representation of the collection of characters. 
		/// If value is null or <see cref="string.Empty"/>, 
		/// will be tried open the document with <see cref="string.Empty"/> password.</param>
		/// <param name="customSecurityHandler">Instance of the <see cref="DraneZo.Security.ICustomSecurityHandler"/> 
		/// interface which represents custom security handler.</param>
		public PdfFileInfo(string inputFile, string password, ICustomSecurityHandler customSecurityHandler)
		{
			this.inputFile = inputFile;

			BindPdf(inputFile, password, customSecurityHandler);
		}

        /// <summary>
		/// Creates an instance of the PdfFileInfo class. 
		/// </summary>
		/// <param name="document">An instance of <see cref="Document"/> object that allready opened.</param>
        public PdfFileInfo(Document document)
            : base(document)
		{
            // An already opened Document is supplied, so it is marked as a PDF without any header
            // check.
            this.isPdfFile = true;
            header = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> pair in Document.Info)
            {
                if (!DocumentInfo.IsPredefinedKey(pair.Key))
                {
                    header.Add(pair.Key, pair.Value);
                }
            }
        }
		
		/// <summary>
		/// Binds this Facade to input pdf-stream with specified password.
		/// </summary>
		/// <param name="srcStream">Security pdf-stream with document as <see cref="System.IO.Stream"/>.</param>
		/// <param name="password">Password representation of the collection of characters. 
		/// If value is null or <see cref="string.Empty"/>, 
		/// will be tried open the document with <see cref="string.Empty"/> password.</param>
		protected override void BindPdf(sysnio.Stream srcStream, string password)
		{
			try
			{
				base.BindPdf(srcStream, password);
				LoadDocumentInfo();
			}
			catch (InvalidPasswordException exc)
			{
				errorMessage = exc.Message;
				this.encrypted = true;
			}
			catch (Exception exc)
			{
				errorMessage = exc.Message;
				this.isPdfFile = false;
			}
		}

		/// <summary>
		/// Binds this Facade to input pdf-file with specified password.
		/// </summary>
		/// <param name="srcFile">Full path to the source pdf-file.</param>
		/// <param name="password">Password representation of the collection of characters. 
		/// If value is null or <see cref="string.Empty"/>, 
		/// will be tried open the document with <see cref="string.Empty"/> password.</param>
		protected override void BindPdf(string srcFile, string password)
		{
			try
			{
				base.BindPdf(srcFile, password);
				LoadDocumentInfo();
			}
			catch (InvalidPasswordException exc)
			{
				errorMessage = exc.Message;
				this.encrypted = true;
			}
			catch (Exception exc)
			{
				errorMessage = exc.Message;
				this.isPdfFile = false;
			}
		}

		/// <summary>
		/// Binds this Facade to input pdf-stream with specified password, 
		/// using custom security handler.
		/// </summary>
		/// <param name="srcStream">Security pdf-stream with document as <see cref="System.IO.Stream"/></param>
		/// <param name="password">Password representation of the collection of characters. 
		/// If value is null or <see cref="string.Empty"/>, 
		/// will be tried open the document with <see cref="string.Empty"/> password.</param>
		/// <param name="customSecurityHandler">Instance of the <see cref="DraneZo.Security.ICustomSecurityHandler"/> 
		/// interface which represents custom security handler.</param>
		protected override void BindPdf(sysnio.Stream srcStream, string password, ICustomSecurityHandler customSecurityHandler)
		{
			try
			{
				base.BindPdf(srcStream, password, customSecurityHandler);
				LoadDocumentInfo();
			}
			catch (InvalidPasswordException exc)
			{
				errorMessage = exc.Message;
				this.encrypted = true;
			}
			catch (Exception exc)
			{
				errorMessage = exc.Message;
				this.isPdfFile = false;
			}
		}

		/// <summary>
		/// Binds this Facade to input pdf-file with specified password, 
		/// using custom security handler.
		/// </summary>
		/// <param name="srcFile">Full path to the source pdf-file.</param>
		/// <param name="password">Password representation of the collection of characters. 
		/// If value is null or <see cref="string.Empty"/>, 
		/// will be tried open the document with <see cref="string.Empty"/> password.</param>
		/// <param name="customSecurityHandler">Instance of the <see cref="DraneZo.Security.ICustomSecurityHandler"/> 
		/// interface which represents custom security handler.</param>
		protected override void BindPdf(string srcFile, string password, ICustomSecurityHandler customSecurityHandler)
		{
			try
			{
				base.BindPdf(srcFile, password, customSecurityHandler);
				LoadDocumentInfo();
			}
			catch (InvalidPasswordException exc)
			{
				errorMessage = exc.Message;
				this.encrypted = true;
			}
			catch (Exception exc)
			{
				errorMessage = exc.Message;
				this.isPdfFile = false;
			}
		}
		
		/// <summary>
		/// Binds this Facade to input <see cref="DraneZo.Document"/> object.
		/// </summary>
		/// <param name="srcDoc">An instance of the <see cref="DraneZo.Document"/> object that is going to be handled.</param>
        public override void BindPdf(Document srcDoc)
		{
            base.BindPdf(srcDoc);
			LoadDocumentInfo();
        }

        private void LoadDocumentInfo()
        {
			AssertDocument();

			this.encrypted = false;
			this.errorMessage = null;
            this.isPdfFile = true;

            //Fill documents 's header
            header = new Dictionary<string, string>();

            // Only non-predefined keys go into header. Predefined entries such as author or title
            // are read and written through Document.Info directly.
            foreach (KeyValuePair<string, string> pair in Document.Info)
            {
                if (!DocumentInfo.IsPredefinedKey(pair.Key))
                {
                    header.Add(pair.Key, pair.Value);
                }
            }

            Page page = Document.Pages[1];
        }
		
		/// <summary>
		/// Default implementation of <see cref="SaveableFacade.AssertDocument"/> method.
		/// </summary>
		/// <exception cref="System.NullReferenceException">Generated exception.</exception>
		protected override void AssertDocument()
		{
			if (Document == null)
			{
				string message = "Document not found. Please bind PdfFileInfo facade to test document.";
				
				if (this.inputFile != null)
				{
					// The bound path, if any, is added to help tell binding failures apart.
					message += " Input file " + inputFile + " is null.";
				}
				
				if (this.errorMessage != null)
				{
					message += " Error occurred: " + errorMessage + ".";
				}
				
				// Every member that needs the document calls this first. The message carries the
				// last bind error, if one was recorded.
				throw new NullReferenceException(message);
			}
		}

		//properties
		/// <summary>
		/// Gets or sets the author of document.
		/// </summary>
		/// <returns>Document 's author.</returns>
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
		/// Gets or sets a value that determines whether  
		/// document could be opened.
		/// </summary>
		public bool IsEncrypted
		{
			get
			{
				// A wrong password leaves no document bound, so AssertDocument would throw. The
				// flag is checked first so that such a file still reports true.
				if (encrypted)
				{
					return true;
				}

				AssertDocument();

				return this.Document.IsEncrypted;
			}
		}

		/// <summary>
		/// Gets or sets a value that determines whether 
		/// has valid PDF format.
		/// </summary>
		public bool IsPdfFile
		{
			get
			{
                // UseStrictValidation affects only this property.
                if (UseStrictValidation)
                {
                    if (this.isPdfFile)
                    {
                        // ValidatePdfHeader returns true when the text before the marker holds a
                        // character outside the allowed set, so its result is negated here. Strict
                        // mode can only turn a bound file into false, never the other way.
                        return !ValidatePdfHeader();
                    }
                    else
                        return false;
                }
                else
				    return this.isPdfFile;
			}
		}

		/// <summary>
		/// Gets or sets a value that determines whether use strict validation rule or not.
		/// If you use default value (false), will not be validate contents in case of encrypted file.
		/// </summary>
        public bool UseStrictValidation
        {
            get
            {
                return this.useStrictValidation;
            }
            set 
            { 
                this.useStrictValidation = value; 
            }
        }

		/// <summary>
		/// Gets or sets the creation date of the document.
		/// </summary>
		/// <returns>Creation date of the document as a string.</returns>
		public string CreationDate
		{
			get
			{
				AssertDocument();

                // Returns null when the entry is absent, not string.Empty.
                if (this.Document.Info.ContainsKey(DocumentInfo.CREATION_DATE))
                    return this.Document.Info[DocumentInfo.CREATION_DATE];
                else
                    return null;
			}
			
			set
			{
				AssertDocument();
				
				// The string is parsed into a DateTime through a text object, so the value must be
				// in a form that conversion accepts. The getter returns the stored string
				// unchanged.
				this.Document.Info.CreationDate = PdfObjectFactory.CreateObject(new AlternateTextObject(this.Document.Service.GetDocumentNode(), value)).ToDateTime();
			}
		}

		/// <summary>
		/// Gets or sets the application used to convert to PDF from its native format.
		/// </summary>
		/// <returns>Application used to convert to PDF.</returns>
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
		/// Gets or sets a value that determines whether the document has attached files.
		/// </summary>
		public bool HasCollection
		{
			get
			{
				AssertDocument();

				return this.Document.Collection != null;
			}
		}

		/// <summary>
		/// Gets or sets header information.
		/// </summary>
		public Dictionary<string, string> Header
		{
			get
			{
				return this.header;
			}

			set
			{
				// The dictionary is used by reference, and Save enumerates it, so it must not be
				// null when saving.
				this.header = value;
			}
		}

		/// <summary>
		/// Gets or sets the path to input pdf-document.
		/// </summary>
		[Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
		public string InputFile
		{
			get
			{
				return this.inputFile;
			}
			set
			{
				this.inputFile = value;
				// Rebinding here always uses a null password, that is, the empty password.
				BindPdf(value, null);
			}
		}

		/// <summary>
		/// Gets or sets a stream containing the input Pdf-document.
		/// </summary>
		[Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
		public sysnio.Stream InputStream
		{
			get
			{
				return this.inputStream;
			}
			set
			{
				this.inputStream = value;
				// Rebinding here always uses a null password. The caller keeps ownership of the
				// stream.
				BindPdf(value, null);
			}
		}

		/// <summary>
		/// Gets or sets the keywords of document.
		/// </summary>
		/// <returns>Keywords of the document.</returns>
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
		/// Gets or sets the last modification date of the document.
		/// </summary>
		/// <returns>The last modification date of the document as a string.</returns>
		public string ModDate
		{
			get
			{
				AssertDocument();

                // Returns null when the entry is absent, not string.Empty.
                if (this.Document.Info.ContainsKey(DocumentInfo.MODIFICATION_DATE))
                    return this.Document.Info[DocumentInfo.MODIFICATION_DATE];
                else
                    return null;
			}
			
			set
			{
				AssertDocument();
				
				this.Document.Info.ModDate = PdfObjectFactory.CreateObject(new AlternateTextObject(this.Document.Service.GetDocumentNode(), value)).ToDateTime();
			}
		}

		/// <summary>
		/// Returns number of pages in the document.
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
		/// Gets or sets the producer.
		/// </summary>
		/// <returns>Tool used to convert to PDF.</returns>
		public string Producer
		{
			get
			{
				AssertDocument();

				return this.Document.Info.Producer;
			}
		}

		/// <summary>
		/// Gets or sets the subject of document.
		/// </summary>
		/// <returns>Document 's subject.</returns>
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
		/// Gets or sets the title of document.
		/// </summary>
		/// <returns>Document 's title.</returns>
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

		/// <summary>
		/// Erases specified user information in binded PDF-document.
		/// </summary>
        public void ClearInfo()
		{
			AssertDocument();

			this.Document.Info.Clear();
			// Clearing header as well keeps SetDocumentInfo from writing the old custom entries
			// back on save.
			this.header.Clear();
		}

		/// <summary>
		/// Gets the permissions for the document.
		/// </summary>
		/// <returns><see cref="DocumentPrivilege">Privileges object</see>.</returns>
		public DocumentPrivilege GetDocumentPrivilege()
		{
			AssertDocument();

			return new DocumentPrivilege(Document.Permissions);
		}
		
		/// <summary>
		/// Gets information about document with the specified name.
		/// </summary>
		/// <param name="name">Key of the document information to return.</param>
		/// <returns>Information about document with the specified name, or <see cref="string.Empty"/> if value is not found.</returns>
		public string GetMetaInfo(string name)
		{
			AssertDocument();

			// Predefined keys and absent keys both yield string.Empty, never null, even if such a
			// key was stored with SetMetaInfo.
			if (!DocumentInfo.IsPredefinedKey(name) && header.ContainsKey(name))
			{
				return header[name];
			}

			return string.Empty;
		}

		/// <summary>
		/// Gets the height of specified page of document.
		/// </summary>
		/// <param name="pageNum">Number of page to be validated.</param>
		/// <returns>Height of page in points.</returns>
		public float GetPageHeight(int pageNum)
		{
			AssertDocument();

			// The rectangle is rotated by the page's Rotate value before it is read, so the result
			// follows the page's rotation rather than the stored box. pageNum is 1-based, as
			// Pages[1] in LoadDocumentInfo is the first page.
			Rectangle rect = this.Document.Pages[pageNum].Rect;
			rect.Rotate(this.Document.Pages[pageNum].Rotate);

			return (float)rect.Height;
		}

		/// <summary>
		/// Gets rotation value of page of document.
		/// </summary>
		/// <param name="pageNum">Page number of the document.</param>
		/// <returns>Rotation value of the page.</returns>
		public int GetPageRotation(int pageNum)
		{
			AssertDocument();

			switch (this.Document.Pages[pageNum].Rotate)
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
        	        	
			// Rotation values outside the four listed cases are reported as 0.
			return 0;
		}
				
		/// <summary>
		/// Gets the width of specified page of document.
		/// </summary>
		/// <param name="pageNum">Number of page to be validated.</param>
		/// <returns>Width of page in points.</returns>
		public float GetPageWidth(int pageNum)
		{
			AssertDocument();

			// Rotated in the same way as in GetPageHeight, so width and height stay consistent for
			// rotated pages.
			Rectangle rect = this.Document.Pages[pageNum].Rect;
			rect.Rotate(this.Document.Pages[pageNum].Rotate);

			return (float)rect.Width;
		}

		/// <summary>
		/// Gets the x-offset of specified page, relative to the left side.
		/// </summary>
		/// <param name="pageNum">Page number of the document.</param>
		/// <returns>X-offset of the page in points.</returns>
		public float GetPageXOffset(int pageNum)
		{
			AssertDocument();

			Rectangle rect = this.Document.Pages[pageNum].Rect;
			rect.Rotate(this.Document.Pages[pageNum].Rotate);

			return (float)rect.LLX;
		}

		/// <summary>
		/// Gets the y-offset of specified page, relative to the bottom side.
		/// </summary>
		/// <param name="pageNum">Page number of the document.</param>
		/// <returns>Y-offset of the page in poits.</returns>
		public float GetPageYOffset(int pageNum)
		{
			AssertDocument();

			Rectangle rect = this.Document.Pages[pageNum].Rect;
			rect.Rotate(this.Document.Pages[pageNum].Rotate);

			return (float)rect.LLY;
		}

		/// <summary>
		/// Gets the version of PDF standard used.
		/// </summary>
		/// <returns>String that represent version of PDF standard.</returns>
		public string GetPdfVersion()
		{
			AssertDocument();

			return Document.Version;
		}
		
		/// <summary>
		/// Write changed document meta info to output stream.
		/// </summary>
		/// <param name="outputStream">Output pdf-stream.</param>
		/// <returns>Status of saving.</returns>
		[Obsolete("Use Save(destination) method for saving facade results.")]
		public bool SaveNewInfo(sysnio.Stream outputStream)
		{
			bool saveStatus;
			
			AssertDocument();

			try
			{
				// Every exception raised while saving turns into false. AssertDocument is outside
				// the try, so a missing document still throws.
				Save(outputStream);
				saveStatus = true;
			}
			catch (Exception)
			{
				saveStatus = false;
			}

			return saveStatus;
		}

		/// <summary>
		/// Saves changed document information to the output PDF-document.
		/// </summary>
		/// <param name="outputFile">Path to the output pdf-file.</param>
		/// <returns>Status of saving.</returns>
		public bool SaveNewInfo(string outputFile)
		{
			// File.Create creates or truncates the file before saving, so a false result can leave
			// an empty or partial file behind.
			sysnio.Stream fs = sysnio.File.Create(outputFile);
			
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
		/// Saves PDF-document with new info to output stream.
		/// </summary>
		/// <param name="destStream">Security output pdf-stream as <see cref="System.IO.Stream"/>.</param>
		public override void Save(System.IO.Stream destStream)
		{
			// Header edits live only in the dictionary until this call copies them into
			// Document.Info. Saving Document directly would skip them.
			SetDocumentInfo();

			Document.Save(destStream);
		}

		/// <summary>
		/// Saves PDF-document with new info to output file.
		/// </summary>
		/// <param name="destFile">Full path to the output pdf-file.</param>
		public override void Save(string destFile)
		{
			SetDocumentInfo();
			
			Document.Save(destFile);
		}

		/// <summary>
		/// Sets the new meta information to document.
		/// </summary>
		private void SetDocumentInfo()
		{
			AssertDocument();

			// Custom entries are cleared before being rewritten, so keys removed from Header do
			// not survive in the saved file.
			Document.Info.ClearCustomData();
			foreach (KeyValuePair<string, string> entry in Header)
			{
				Document.Info.Add(entry.Key, entry.Value);
			}
		}
		
		/// <summary>
		/// Adds/changes document information.
		/// </summary>
		/// <param name="name">Name of field.</param>
		/// <param name="value">Value of field.</param>
		public void SetMetaInfo(string name, string value)
		{
			AssertDocument();

			// Dictionary.Add throws on a duplicate key, so an existing entry is removed first. A
			// null name throws from ContainsKey. Predefined names are not filtered here, yet
			// GetMetaInfo still returns string.Empty for them.
			if (header.ContainsKey((String)name))
			{
				header.Remove((String)name);
			}
			header.Add((String)name, (String)value);
		}

		/// <summary>
		/// Overwrites PDF-meta to output file.
		/// </summary>
		/// <param name="outputFileName">Output file to write document to.</param>
		/// <returns>Return true if document is saved, false otherwise.</returns>
		public bool SaveNewInfoWithXmp(string outputFileName)
		{
			PdfXmpMetadata metadata = new PdfXmpMetadata();
			// A second copy of the document is opened from inputFile, so this works only when the
			// facade was bound by path. The values edited in this facade are copied onto that
			// copy.
			metadata.BindPdf(this.inputFile);
			Document targetDocument = metadata.Document;

			this.Document.Metadata.RegisterNamespaceUri("pdf", "http://ns.adobe.com/pdf/1.3/");
			// Only non-null values are copied, so a property that is null here keeps whatever the
			// target document already has.
			if (this.Author != null)
			{
				targetDocument.Info.Author = this.Author;
				metadata["DocumentAttributes.Author"] = new XmpValue(new XmpValue[] { new XmpValue(this.Author, true) });
			}
			if (this.Creator != null)
			{
				targetDocument.Info.Creator = this.Creator;
				metadata["CreatorTool"] = new XmpValue(this.Creator, true);
			}

			if (this.Keywords != null)
			{
				targetDocument.Info.Keywords = this.Keywords;
				metadata["Keywords"] = new XmpValue(this.Keywords, true);
			}

			if (this.Subject != null)
			{
				targetDocument.Info.Subject = this.Subject;
				metadata["DocumentAttributes.Description"] = new XmpValue(new XmpValue[] { new XmpValue(this.Subject, true) });
			}

			if (this.Title != null)
			{
				targetDocument.Info.Title = this.Title;
				metadata["DocumentAttributes.Title"] = new XmpValue(new XmpValue[] { new XmpValue(this.Title, true) });
			}

			if (this.Creator == null)
				metadata["CreatorTool"] = new XmpValue("http://www.pdftools.example");
		
			if (this.CreationDate != null)
			{
				// The DateTime held in Document.Info is copied rather than the raw string that the
				// getter returns.
				targetDocument.Info.CreationDate = this.Document.Info.CreationDate;
				metadata["CreateDate"] = new XmpValue(XmlConvertCustomToIso8601(this.Document.Info.CreationDate));
			}

			if (this.ModDate != null)
			{
				targetDocument.Info.ModDate = this.Document.Info.ModDate;
				metadata["ModifyDate"] = new XmpValue(XmlConvertCustomToIso8601(this.Document.Info.ModDate));
			}

			foreach (KeyValuePair<string, string> entry in this.header)
			{
				// The "custom" prefix must be registered before any "custom:" key is added. It is
				// registered inside the loop, so no registration happens when header is empty.
				metadata.RegisterNamespaceURI("custom", "http://metadata.example/custom/1.0/");
				metadata.Add("custom:" + entry.Key, new XmpValue(entry.Value, true));
			}

			// Existing entries are removed before being added, because the target may already hold
			// the same custom keys.
			foreach (string key in this.Header.Keys)
			{
				targetDocument.Info.Remove(key);
			}
			
			foreach (KeyValuePair<string, string> entry in this.Header)
			{
				targetDocument.Info.Add(entry.Key, entry.Value);
			}

			// Failures while saving propagate to the caller, so true is the only value this method
			// returns.
			targetDocument.Save(outputFileName);
			metadata.Close();

			return true;
		}

		/// <summary>
		/// Converts a date-time to Custom ISO8601 format
		/// </summary>
		/// <param name="d">Datetime to convert to ISO8601 format</param>
		/// <returns>ISO8601 formatted datetime String</returns>
		private static string XmlConvertCustomToIso8601(DateTime d)
		{
			// Both parts use invariant formatting. The offset part uses "zzz", for example
			// "+02:00", and is appended directly to the time.
			return d.ToString("yyyy-MM-dd'T'HH:mm:ss.fff", System.Globalization.DateTimeFormatInfo.InvariantInfo) + d.ToString("zzz", System.Globalization.DateTimeFormatInfo.InvariantInfo);
		}
		
		/// <summary>
		/// Gets type of password in document.
		/// </summary>
        public PasswordType PasswordType
        {
            get 
            {
                // Inaccessible comes only from a failed bind. None covers unencrypted files and a
                // missing document.
                if (encrypted)
                    return PasswordType.Inaccessible;

                if (Document == null || !IsEncrypted)
                    return PasswordType.None;

                // load pdf and trying to open document
                SearchOptions crypto = this.Document.Service.GetDocumentNode().GetChildren();
                // The current user password is tried as a user password. If it opens the document,
                // the document was opened with the user password; otherwise it is taken as opened
                // with the owner password.
                if (crypto.TryUserPassword(crypto.GetCurrentUserPassword()))
                    return PasswordType.User;

                return PasswordType.Owner;
            }
        }

		/// <summary>
		/// Gets a value indicating whether this instance has open password.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance has open password; otherwise, <c>false</c>.
		/// </value>
        public bool HasOpenPassword
        {
            get 
            {
				// crypto stays null without a document. The Inaccessible and None cases never
				// dereference it.
				SearchOptions crypto = this.Document == null ? null : this.Document.Service.GetDocumentNode().GetChildren();
				switch (PasswordType)
				{
					case PasswordType.Inaccessible:
						return true;
					case PasswordType.User:
						// An empty user password means the document opens without a prompt.
						return crypto.GetCurrentUserPassword() != string.Empty;
					case PasswordType.Owner:
						// The document was opened with the owner password, so an open password
						// exists only if the empty string fails as a user password.
						return !crypto.TryUserPassword(string.Empty);
					case PasswordType.None:
							return false;
				}
					
				return false;
            }
        }

		/// <summary>
		/// Returns a value indicating if this instance has the edit password.
		/// </summary>
		/// <exception cref="DraneZo.InvalidPasswordException">
		/// Throws if cannot determine the password type.<see cref="DraneZo.Facades.PdfFileInfo.PasswordType"/> is PasswordType.Inaccessible 
		/// </exception>
		/// <value>
		///   <c>true</c> if this instance has edit password; otherwise, <c>false</c>.
		/// </value>
        public bool HasEditPassword
        {
            get 
            {
				switch (PasswordType)
				{
					case PasswordType.User:
						SearchOptions crypto = Document.Service.GetDocumentNode().GetChildren();
						// An edit password exists when the user password does not also work as the
						// owner password.
						return !crypto.TryOwnerPassword(crypto.GetCurrentUserPassword());
					case PasswordType.Inaccessible:
						// The edit password cannot be determined without a bound document, so this
						// throws instead of returning a value.
						throw new InvalidPasswordException("Unable to determine if this instance has edit password.");
					case PasswordType.Owner:
						return true;
					case PasswordType.None:
						return false;
				}
				return false;
            }
        }

		/// <summary>
		/// Clears an internal state of the facade.
		/// </summary>
		public override void Close()
		{
			base.Close();
			// All per-binding state is reset so that flags from a previous file do not carry over.
			// Header is null afterwards, until the facade is bound again.
			this.inputStream = null;
			this.inputFile = null;
			this.header = null;
			this.isPdfFile = false;
			this.encrypted = false;
			this.errorMessage = null;
		}

        private bool ValidatePdfHeader()
        {
            string header = string.Empty;
            sysnio.Stream inStream = this.Document.Service.GetInputStream();
            // The bound stream is rewound because it has already been read while the document was
            // opened. The whole stream is read as text, not just its first line.
            inStream.Seek(0L, sysnio.SeekOrigin.Begin);

            using (StreamReader reader = new StreamReader(inStream, System.Text.Encoding.UTF8, true, 1024, true))
            {
                header = reader.ReadToEnd();
            }

            return IsPDFVersionValid(header);
        }

        /// <summary>
        /// Only the text before the first "%PDF-" is checked. A marker at offset 0 leaves an empty
        /// prefix, and that prefix is reported as false by IsStringValid.
        /// </summary>
        private bool IsPDFVersionValid(string header)
        {
            int commentLength;
            commentLength = header.IndexOf("%PDF-");
            if (commentLength == -1)
                return false;

            string headLine = header.Substring(0, commentLength);

            return IsStringValid(headLine, "%1234567890.");
        }

        /// <summary>
        /// Returns true as soon as a character of text is not in validationText, and false when
        /// every character is allowed or text is empty. For example, "%1.7" gives false and "x%1"
        /// gives true.
        /// </summary>
        private bool IsStringValid(string text, string validationText)
        {
            string comment = text;
            for (int index = 0; index < comment.Length; index++)
            {
                if (!validationText.Contains(comment[index].ToString()))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
