using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using DraneZo.Security;

namespace DraneZo.Facades
{
	/// <summary>
	/// This class provides features to get/set PDF document properties.
	/// </summary>
	public sealed class PdfFileInfo : SaveableFacade
	{
		/// <summary>
		/// Input PDF document as a file.
		/// </summary>
		/// <remarks>Deprecated. Use parametrized constructor or BindPdf() method with corresponding arguments to initialize an instance of the class.</remarks>
		private string inputFile;

		/// <summary>
		/// Input PDF document as a stream.
		/// </summary>
		/// <remarks>Deprecated. Use parametrized constructor or BindPdf() method with corresponding arguments to initialize an instance of the class.</remarks>
		private Stream inputStream;

		/// <summary>
		/// Indicates is the file valid.
		/// </summary>
		private bool isValid;

		/// <summary>
		/// Stores exception message if exception ocqured.
		/// </summary>
		private string exceptionMessage;

		/// <summary>
		/// Information saved in file Document Information Section.
		/// </summary>
		private Dictionary<string, string> headerInfo;

		/// <summary>
		/// Indicates is invalid password encounterd.
		/// </summary>
		private bool invalidPassword;

		/// <summary>
		/// Determines whether use some checks to validate if it's a pdf file or not.
		/// If true then not only document can be opened, also the file content is checked.
		/// If false then just try to open PDF document.
		/// </summary>
		private bool strictValidation;

        public PdfFileInfo(Stream inputStream, string password)
        {
            // The input is stored before binding so AssertDocument can name the file if binding
            // fails.
            this.inputStream = inputStream;
            BindPdf(inputStream, password);
        }
        
		public PdfFileInfo(Stream inputStream, string password, ICustomSecurityHandler customSecurityHandler)
        {
            this.inputStream = inputStream;
            BindPdf(inputStream, password, customSecurityHandler);
        }
        
		public PdfFileInfo(string inputFile, string password)
        {
            this.inputFile = inputFile;
            BindPdf(inputFile, password);
        }
        
		public PdfFileInfo(string inputFile, string password, ICustomSecurityHandler customSecurityHandler)
        {
            this.inputFile = inputFile;
            BindPdf(inputFile, password, customSecurityHandler);
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="PdfFileInfo"/> class with specific Document.
		/// </summary>
		/// <param name="document">Document object.</param>
		public PdfFileInfo(Document document) : base(document)
		{
			this.isValid = true;
			this.headerInfo = new Dictionary<string, string>();
			foreach (KeyValuePair<string, string> i in this.Document.Info)
			{
				if (!DocumentInfo.IsPredefinedKey(i.Key))
				{
					this.headerInfo.Add(i.Key, i.Value);
				}
			}
		}

        /// <summary>
		/// Binds current facade to PDF document and applies additional procedures for PdfFileInfo.
		/// </summary>
		/// <param name="srcStream">InputStream of a PDF file.</param>
        /// <param name="password">The password to the document if it was encrypted.</param>
        protected override void BindPdf(Stream srcStream, string password)
		{
			// Load failures are recorded rather than thrown, so a bad file or password never fails
			// the constructor. An invalid password sets invalidPassword, any other failure clears
			// isValid, and guarded members later report exceptionMessage through AssertDocument.
			try
			{
				base.BindPdf(srcStream, password);
				this.Initialize();
			}
			catch (InvalidPasswordException ex)
			{
				this.exceptionMessage = ex.Message;
				this.invalidPassword = true; 
			}
			catch (Exception ex)
			{
				this.exceptionMessage = ex.Message;
				this.isValid = false;
			}
		}

        /// <summary>
		/// Binds current facade to PDF document and applies additional procedures for PdfFileInfo.
		/// </summary>
		/// <param name="srcFile">The path to the source PDF file.</param>
        /// <param name="password">The password to the document if it was encrypted.</param>
        protected override void BindPdf(string srcFile, string password)
		{
			try
			{
				base.BindPdf(srcFile, password);
				this.Initialize();
			}
			catch (InvalidPasswordException ex)
			{
				this.exceptionMessage = ex.Message;
				this.invalidPassword = true;
			}
			catch (Exception ex)
			{
				this.exceptionMessage = ex.Message;
				this.isValid = false;
			}
		}

        /// <summary>
        /// Binds current facade to PDF document and applies additional procedures for PdfFileInfo.
        /// </summary>
        /// <param name="srcStream">InputStream of a PDF file.</param>
        /// <param name="password">The password to the document if it was encrypted.</param>
        /// <param name="customSecurityHandler">The custom security handler to decrypt the document. Use 'null' for standard security handler.</param>
        protected override void BindPdf(Stream srcStream, string password, ICustomSecurityHandler customSecurityHandler)
        {
            try
            {
                base.BindPdf(srcStream, password, customSecurityHandler);
                this.Initialize();
            }
            catch (InvalidPasswordException ex)
            {
				this.exceptionMessage = ex.Message;
				this.invalidPassword = true;
            }
            catch (Exception ex)
            {
				this.exceptionMessage = ex.Message;
                this.isValid = false;
            }
        }

        /// <summary>
        /// Binds current facade to PDF document and applies additional procedures for PdfFileInfo.
        /// </summary>
        /// <param name="srcFile">The path to the source PDF file.</param>
        /// <param name="password">The password to the document if it was encrypted.</param>
        /// <param name="customSecurityHandler">The custom security handler to decrypt the document. Use 'null' for standard security handler.</param>
        protected override void BindPdf(string srcFile, string password, ICustomSecurityHandler customSecurityHandler)
        {
            try
            {
                base.BindPdf(srcFile, password, customSecurityHandler);
                this.Initialize();
            }
            catch (InvalidPasswordException ex)
            {
				this.exceptionMessage = ex.Message;
				this.invalidPassword = true;
            }
            catch (Exception ex)
            {
				this.exceptionMessage = ex.Message;
                this.isValid = false;
            }
        }

        /// <summary>
        /// Binds current facade to PDF document.
        /// </summary>
        /// <param name="srcDoc">Source PDF document.</param>
        public override void BindPdf(Document srcDoc)
        {
            base.BindPdf(srcDoc);

            this.Initialize();
        }

		/// <summary>
		/// Method parse document and cache information about it.
		/// </summary>
		private void Initialize()
		{
			this.AssertDocument();
			this.isValid = true;
			this.invalidPassword = false;

			// Cache Header Information
			this.headerInfo = new Dictionary<string, string>();
			// Only custom entries are cached here. Predefined keys are left in Document.Info, and
			// MapHeader writes this dictionary back as the complete set of custom entries on Save.
			foreach (KeyValuePair<string, string> i in this.Document.Info)
			{
				if (!DocumentInfo.IsPredefinedKey(i.Key))
				{
					this.headerInfo.Add(i.Key, i.Value);
				}
			}

			//Don't remove string below. Need to trigger pages cache.
			if (this.Document.Pages[1] == null)
			{
			}
		}

		/// <summary>
		/// Causes core Document object to be not null.
		/// </summary>
		protected override void AssertDocument()
		{
			if (this.Document == null)
			{
				string exceptionString = "Document object didn't initialized.";
				// The path is included only for file-bound instances. Stream-bound ones report
				// just the stored exception message.
				if (this.inputFile != null)
				{
					exceptionString = exceptionString + " InputFile = " + this.inputFile + ".";
				}
				if (this.exceptionMessage != null)
				{
					exceptionString = exceptionString + " Exception message:" + this.exceptionMessage + ".";
				}

				throw new NullReferenceException(exceptionString);
			}
		}

		/// <summary>
		/// Gets or sets Author property of input PDF DocumentInfo.
		/// </summary>
		public string Author
		{
			get
			{
				this.AssertDocument();
				return this.Document.Info.Author;
			}

			set
			{
				this.AssertDocument();
				this.Document.Info.Author = value;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the PDF document is encrypted.
		/// </summary>
		public bool IsEncrypted
		{
			get
			{
				// Checked before AssertDocument because a wrong password leaves no document to
				// query, yet the file is known to be encrypted.
				if (this.invalidPassword)
				{
					return true;
				}
				this.AssertDocument();
				return this.Document.IsEncrypted;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the current document is a PDF-file.
		/// </summary>
		public bool IsPdfFile
		{
			get 
			{
				// Strict mode adds a content scan, and only for documents that loaded. A failed
				// load is false in either mode.
				if (UseStrictValidation)
				{
					if (this.isValid == true)
					{
						return this.IsInvalidPdfFile() == false;
					}

					return false;
				}

				return this.isValid;
			}
		}

		/// <summary>
		/// Gets a value indicating whether use strict validation when IsPdfFile is called or not.
		/// </summary>
		public bool UseStrictValidation
		{
			get { return this.strictValidation; }
			set { this.strictValidation = value; }
		}

		/// <summary>
		/// Gets or sets CreationDate property of input PDF DocumentInfo.
		/// </summary>
		public string CreationDate
		{
			get
			{
				this.AssertDocument();
				// A missing entry gives null rather than an empty string. SaveNewInfoWithXmp
				// relies on this to skip the date.
				if (this.Document.Info.ContainsKey("CreationDate"))
				{
					return this.Document.Info["CreationDate"];
				}
				else
				{
					return null;
				}
			}

			set
			{
				this.AssertDocument();
				// The text is parsed as a PDF date before being stored, while the getter returns
				// the raw string kept in Info, so the two can differ in form.
				this.Document.Info.CreationDate = ColorSpaceFactory.CreateDate((IElementNode)new PdfStringObject((IPropertyNode)this.Document.EngineDoc.GetFile(), value)).GetValue();
			}
		}

		/// <summary>
		/// Gets or sets Creator property of input PDF DocumentInfo.
		/// </summary>
		public string Creator
		{
			get
			{
				this.AssertDocument();
				return this.Document.Info.Creator;
			}

			set
			{
				this.AssertDocument();
				this.Document.Info.Creator = value;
			}
		}

		/// <summary>
		/// Has document collection or not
		/// </summary>
		public bool HasCollection
		{
			get
			{
				this.AssertDocument();
				return this.Document.Collection != null;
			}
		}

		/// <summary>
		/// Gets dictionary containing document attributes.
		/// </summary>
		public Dictionary<string, string> Header
		{
			get
			{
				return this.headerInfo;
			}

			// Whatever dictionary is assigned here becomes the full set of custom entries written
			// on the next Save.
			set
			{
				this.headerInfo = value;
			}
		}
		
		/// <summary>
		/// Gets or sets input PDF file path.
		/// </summary>
		[System.Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
		public string InputFile
		{
			get
			{
				return this.inputFile;
			}

			set
			{
				this.inputFile = value;
                this.BindPdf(value, null); // need to re-initialize facade
			}
		}

		/// <summary>
		/// Gets or sets input PDF file stream.
		/// </summary>
		[System.Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
		public Stream InputStream
		{
			get
			{
				return this.inputStream;
			}

			set
			{
				this.inputStream = value;
                this.BindPdf(value, null); // need to re-initialize facade
			}
		}

		/// <summary>
		/// Gets or sets Keywords property of input PDF DocumentInfo.
		/// </summary>
		public string Keywords
		{
			get
			{
				this.AssertDocument();
				return this.Document.Info.Keywords;
			}

			set
			{
				this.AssertDocument();
				this.Document.Info.Keywords = value;
			}
		}

		/// <summary>
		/// Gets or sets ModDate property of input PDF DocumentInfo.
		/// </summary>
		public string ModDate
		{
			get
			{
				this.AssertDocument();
				if (this.Document.Info.ContainsKey("ModDate"))
				{
					return this.Document.Info["ModDate"];
				}
				else
				{
					return null;
				}
			}

			set
			{
				this.AssertDocument();
				this.Document.Info.ModDate = ColorSpaceFactory.CreateDate((IElementNode)new PdfStringObject((IPropertyNode)this.Document.EngineDoc.GetFile(), value)).GetValue();
			}
		}

		/// <summary>
		/// Returns pages count
		/// </summary>
		public int NumberOfPages
		{
			get
			{
				this.AssertDocument();
				return this.Document.Pages.Count;
			}
		}

		/// <summary>
		/// Gets Producer property of input PDF DocumentInfo.
		/// </summary>
		public string Producer
		{
			get
			{
				this.AssertDocument();
				return this.Document.Info.Producer;
			}
		}

		/// <summary>
		/// Gets or sets Subject property of input PDF DocumentInfo.
		/// </summary>
		public string Subject
		{
			get
			{
				this.AssertDocument();
				return this.Document.Info.Subject;
			}

			set
			{
				this.AssertDocument();
				this.Document.Info.Subject = value;
			}
		}

		/// <summary>
		/// Gets or sets Title property of input PDF DocumentInfo.
		/// </summary>
		public string Title
		{
			get
			{
				this.AssertDocument();
				return this.Document.Info.Title;
			}

			set
			{
				this.AssertDocument();
				this.Document.Info.Title = value;
			}
		}

		/// <summary>
		/// Clears document information values.
		/// </summary>
		public void ClearInfo()
		{
			this.AssertDocument();
			this.Document.Info.Clear();
			// Both stores are cleared, so a later Save does not restore custom entries from the
			// cache.
			this.headerInfo.Clear();
		}

		/// <summary>
		/// Gets the permissions of a current document as a DocumentPrivilege object.
		/// </summary>
		/// <returns>Document privileges as DocumentPrivilege object.</returns>
		public DocumentPrivilege GetDocumentPrivilege()
		{
			this.AssertDocument();
			return new DocumentPrivilege(this.Document.Permissions);
		}

		/// <summary>
		/// Returns meta info value.
		/// </summary>
		/// <param name="name">Meta info name.</param>
		/// <returns>Meta info value.</returns>
		public string GetMetaInfo(string name)
		{
			this.AssertDocument();
			// Predefined keys are never served here, even when set, because headerInfo holds only
			// custom entries. Both predefined and unknown names give string.Empty, never null.
			if (DocumentInfo.IsPredefinedKey(name))
			{
				return string.Empty;
			}
			if (this.headerInfo.ContainsKey(name))
			{
				return this.headerInfo[name];
			}
			return string.Empty;
		}

		/// <summary>
		/// Gets the height of the specified page in the current PDF document.
		/// </summary>
		/// <param name="pageNum">Page number.</param>
		/// <returns>Height of the specified page in the current PDF document.</returns>
		public float GetPageHeight(int pageNum)
		{
			this.AssertDocument();
			// The box is rotated by the page's rotation before it is read, so width, height and
			// offsets follow the page's rotation rather than the stored box. pageNum uses the same
			// numbering as Pages, where Initialize reads the first page as 1.
			Rectangle r = this.Document.Pages[pageNum].Rect;
			r.Rotate(this.Document.Pages[pageNum].Rotate);

			return (float)r.Height;
		}

		/// <summary>
		/// Gets the rotation of the specified page in the current PDF document.
		/// </summary>
		/// <param name="pageNum">Page number.</param>
		/// <returns>Rotation of the specified page in the current PDF document.</returns>
		public int GetPageRotation(int pageNum)
		{
			this.AssertDocument();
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
				// Any rotation value outside the four listed is reported as 0.
				default:
					return 0;
			}
		}

		/// <summary>
		/// Gets the width of the specified page in the current PDF document.
		/// </summary>
		/// <param name="pageNum">Page number.</param>
		/// <returns>Width of the specified page in the current PDF document.</returns>
		public float GetPageWidth(int pageNum)
		{
			this.AssertDocument();
			Rectangle r = this.Document.Pages[pageNum].Rect;
			r.Rotate(this.Document.Pages[pageNum].Rotate);

			return (float)r.Width;
		}

		/// <summary>
		/// Gets the X - offset of the specified page in the current PDF document.
		/// </summary>
		/// <param name="pageNum">Page number.</param>
		/// <returns>X - offset of the specified page in the current PDF document.</returns>
		public float GetPageXOffset(int pageNum)
		{
			this.AssertDocument();
			Rectangle r = this.Document.Pages[pageNum].Rect;
			r.Rotate(this.Document.Pages[pageNum].Rotate);

			return (float)r.LowerLeftX;
		}

		/// <summary>
		/// Gets the Y - offset of the specified page in the current PDF document.
		/// </summary>
		/// <param name="pageNum">Page number.</param>
		/// <returns>Y - offset of the specified page in the current PDF document.</returns>
		public float GetPageYOffset(int pageNum)
		{
			this.AssertDocument();
			Rectangle r = this.Document.Pages[pageNum].Rect;
			r.Rotate(this.Document.Pages[pageNum].Rotate);

			return (float)r.LowerLeftY;
		}

		/// <summary>
		/// Gets the PDF version of the current document.
		/// </summary>
		/// <returns>PDF version of the current document.</returns>
		public string GetPdfVersion()
		{
			this.AssertDocument();
			return this.Document.Version;
		}

		/// <summary>
		/// Writes input PDF file with new document information into the specified output stream.
		/// </summary>
		/// <param name="outputStream">Output PDF document stream.</param>
		/// <returns>Bool value indicates whether the process is succeded or not.</returns>
		[System.Obsolete("Use Save(destination) method for saving facade results.")]
		public bool SaveNewInfo(Stream outputStream)
		{
			this.AssertDocument();
			// AssertDocument sits outside the try, so a missing document still throws, while
			// failures during the save itself become false.
			try
			{
				this.Save(outputStream);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Writes input PDF file with new document information into the specified output PDF file.
		/// </summary>
		/// <param name="outputFile">Output file path.</param>
		/// <returns>Bool value indicates whether the process is succeded or not.</returns>
		public bool SaveNewInfo(string outputFile)
		{
			// The file is created or truncated before the save runs, so a false result can leave
			// an empty or partial file.
			System.IO.Stream writer = System.IO.File.Create(outputFile);
			try
			{
				return this.SaveNewInfo(writer);
			}
			finally
			{
				writer.Dispose();
			}
		}
		
		/// <summary>
		/// Saves saveable result of the facades.
		/// </summary>
		/// <param name="destStream">Output stream to save facades result.</param>
		public override void Save(Stream destStream)
		{
			// MapHeader must run before the save, or edits made through SetMetaInfo, ClearInfo or
			// the Header setter would not reach the output.
			this.MapHeader();
			this.Document.Save(destStream);
		}

		/// <summary>
		/// Saves saveable result of the facades.
		/// </summary>
		/// <param name="destFile">Output file to save facades result.</param>
		public override void Save(string destFile)
		{
			this.MapHeader();
			this.Document.Save(destFile);
		}

		private void MapHeader()
		{
			this.AssertDocument();
			// Custom data is cleared first, so keys dropped from Header are removed from the saved
			// file rather than kept from the source.
			this.Document.Info.ClearCustomData();

			foreach (KeyValuePair<string, string> i in this.Header)
			{
				this.Document.Info.Add(i.Key, i.Value);
			}
		}

		/// <summary>
		/// Sets meta info value.
		/// </summary>
		/// <param name="name">Meta info name.</param>
		/// <param name="value">Meta info value.</param>
		public void SetMetaInfo(string name, string value)
		{
			this.AssertDocument();
			// An existing key is replaced, so each name holds a single value. The change reaches
			// the file only on Save.
			if (this.headerInfo.ContainsKey(name))
			{
				headerInfo.Remove(name);
			}
			this.headerInfo.Add(name, value);
		}

		public bool SaveNewInfoWithXmp(string outputFileName)
		{
			PdfXmpMetadata metaData = new PdfXmpMetadata();

			// The document is reopened from inputFile rather than using this.Document, so this
			// only works when the facade was bound by file path. Values set on this facade are
			// copied onto the reopened document below.
			metaData.BindPdf(this.inputFile);
			Document updatedDocument = metaData.Document;

			this.Document.Metadata.RegisterNamespaceUri("pdf", "http://ns.adobe.com/pdf/1.3/");

			if (this.Author != null)
			{
				updatedDocument.Info.Author = this.Author;
				metaData["dc:Author"] = new XmpValue(new XmpValue[] { new XmpValue(this.Author, true) });
			}

			if (this.Creator != null)
			{
				updatedDocument.Info.Creator = this.Creator;
				metaData["xmp:CreatorTool"] = new XmpValue(this.Creator, true);
			}

			if (this.Keywords != null)
			{
				updatedDocument.Info.Keywords = this.Keywords;
				metaData["pdf:Keywords"] = new XmpValue(this.Keywords, true);
			}

			if (this.Subject != null)
			{
				updatedDocument.Info.Subject = this.Subject;
				metaData["dc:description"] = new XmpValue(new XmpValue[] { new XmpValue(this.Subject, true) });
			}

			if (this.Title != null)
			{
				updatedDocument.Info.Title = this.Title;
				metaData["dc:title"] = new XmpValue(new XmpValue[] { new XmpValue(this.Title, true) });
			}

			// default version
			metaData["pdf:PDFVersion"] = new XmpValue("1.4");

			if (this.CreationDate != null)
			{
				// The dates are taken as parsed DateTime values from Document.Info, not as the raw
				// strings the properties return.
				updatedDocument.Info.CreationDate = this.Document.Info.CreationDate;
				metaData["xmp:CreateDate"] = new XmpValue(FormatDate(this.Document.Info.CreationDate));
			}

			if (this.ModDate != null)
			{
				updatedDocument.Info.ModDate = this.Document.Info.ModDate;
				metaData["xmp:ModifyDate"] = new XmpValue(FormatDate(this.Document.Info.ModDate));
			}

			// Each custom entry is also written to XMP under the "custom0" prefix, with its key
			// unchanged.
			foreach (KeyValuePair<string, string> meta in this.headerInfo)
			{
				metaData.RegisterNamespaceURI("custom0", "http://www.CustomTags.com/");
				metaData.Add("custom0:" + meta.Key, new XmpValue(meta.Value, true));
			}

			// Keys are removed before being added again, so each one ends up with this facade's
			// value rather than the one reopened from the file.
			foreach (string key in this.Header.Keys)
			{
				updatedDocument.Info.Remove(key);
			}

			foreach (KeyValuePair<string, string> item in this.Header)
			{
				updatedDocument.Info.Add(item.Key, item.Value);
			}
			updatedDocument.Save(outputFileName);
			metaData.Close();
			// Failures here surface as exceptions, so a normal return is always true.
			return true;
		}

		private static string FormatDate(DateTime value)
		{
			// Gives a date-time with a 'T' separator followed by a signed hours:minutes offset
			// such as "+02:00". "zzz" on a DateTime takes the offset from the machine's local time
			// zone.
			return value.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + value.ToString("zzz", CultureInfo.InvariantCulture.DateTimeFormat);
		}

		/// <summary>
		/// Gets Password Type of the document.
		/// </summary>
		public PasswordType PasswordType
		{
			get
			{
				if (invalidPassword)
				{
					return PasswordType.Inaccessible;
				}

				if (this.Document == null || IsEncrypted == false)
				{
					return PasswordType.None;
				}

				IEncryptionSettings security = this.Document.EngineDoc.GetFile().GetEncryptionSettings();

				// The result is User when the stored user password validates, and Owner in every
				// other encrypted case.
				if (security.CheckUserPassword(security.GetUserPassword()))
				{
					return PasswordType.User;
				}

				return PasswordType.Owner;
			}
		}
		
		/// <summary>
		/// Returns True - if one of the passwords is set.
		/// </summary>
		public bool HasOpenPassword
		{
			get 
			{
				// security is null only when no document is bound. In that case PasswordType
				// resolves to Inaccessible or None, so the branches that dereference it are not
				// reached.
				IEncryptionSettings security = this.Document == null ? null : this.Document.EngineDoc.GetFile().GetEncryptionSettings();

				switch (this.PasswordType)
				{
					case PasswordType.Inaccessible:
						return true;
					case PasswordType.User:
						return security.GetUserPassword() != string.Empty;
					case PasswordType.Owner:
						// Under owner access, an open password exists only if an empty user
						// password is rejected.
						return !security.CheckUserPassword(string.Empty);
					case PasswordType.None:
						return false;
				}
				return false;
			}
		}

		/// <summary>
		/// Returns True - if a separate password is used to control access of pdf file
		/// and user password string – Length should not be 0.
		/// Else returns False – no password will be asked for modifying the file, 
		/// because current code implies NullUserPassword-filled Document UP field,
		/// which is treated by other Reader only.Document.
		/// </summary>
		public bool HasEditPassword
		{
			get
			{
				switch (this.PasswordType)
				{
					case PasswordType.User:
						IEncryptionSettings security = this.Document.EngineDoc.GetFile().GetEncryptionSettings();
						// With user access, there is a separate edit password only when the user
						// password does not also pass as the owner password.
						return !security.CheckOwnerPassword(security.GetUserPassword());
					case PasswordType.Inaccessible:
						// Unlike HasOpenPassword, an unreadable password throws here instead of
						// returning a value.
						throw new InvalidPasswordException("Password can't be decharted");
					case PasswordType.Owner:
						return true;
					case PasswordType.None:
						return false;
				}

				return false;
			}
		}

        /// <summary>
        /// Cleans up resources (native and graphical) used by the PdfFileInfo.
        /// </summary>
        public override void Close()
        {
			base.Close();

			// After Close, IsPdfFile is false, and members guarded by AssertDocument throw unless
			// a new document is bound.
			isValid = false;
			inputStream = null;
			inputFile = null;
			exceptionMessage = null;
			headerInfo = null;
			invalidPassword = false;
        }
	
		/// <summary>
		/// Determines if the current PDF document is invalid.
		/// </summary>
		/// <returns>True value is the current PDF document is invalid. Otherwise False.</returns>
		private bool IsInvalidPdfFile()
		{
			string content;
			Stream docStream = this.Document.EngineDoc.GetStream();

			// The read starts from the beginning of the stream, whatever position earlier
			// processing left it at.
			docStream.Seek(0, SeekOrigin.Begin);

			using (StreamReader reader = new StreamReader(docStream, System.Text.Encoding.UTF8, true, 1024, true))
			{
				content = reader.ReadToEnd();
			}

			return this.GetInvalidContent(content);
		}

		/// <summary>
		/// Examines the first occurrence "endobj" text inside the provided string.
		/// </summary>
		/// <param name="content">String text based on the document, which should be the examined.</param>
		/// <returns>True value is the current PDF document is invalid. Otherwise False.</returns>
		private bool GetInvalidContent(string content)
		{
			// With no "endobj" in the text, the content scan never marks the file invalid.
			int index = content.IndexOf("endobj");
			if (index == -1)
			{
				return false;
			}

			string contentSubString = content.Substring(0, index);

			return this.DoesItContainMoreSymbols(contentSubString, "%%EOF\r\n");
		}

		/// <summary>
		/// Checks if the source value contains symbols in comparison with the allowed ones.
		/// </summary>
		/// <param name="source">Source value.</param>
		/// <param name="allowed">Allowed symbols for checking.</param>
		private bool DoesItContainMoreSymbols(string source, string allowed)
		{
			// An empty source has no characters to reject, so it yields false.
			foreach (char ch in source)
			{
				if (allowed.Contains(ch.ToString()))
				{
					continue;
				}

				return true;
			}

			return false;
		}
	}
}
