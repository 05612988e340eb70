/*
 * Wraps a bound PDF document to read and edit its information entries, page geometry, permissions
 * and password state. Each stream or file constructor stores its source and calls a BindPdf
 * override; on success LoadHeader copies the non-predefined info entries into the header
 * dictionary. A password failure sets isInaccessible, and any other failure clears isPdfFile, and
 * both keep the exception message for AssertDocument's error text. Most accessors call
 * AssertDocument first, so they throw while no document is bound. Custom entries live in header
 * until Save runs ApplyHeader or SaveNewInfoWithXmp writes them to a fresh copy of inputFile.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using DraneZo.Security;
namespace DraneZo.Facades
{
	public sealed class PdfFileInfo : SaveableFacade
	{
		private string inputFile;
		private Stream inputStream;
		/// <summary>
		/// True once a document is bound and its info read; false after a non-password load failure
		/// or Close.
		/// </summary>
		private bool isPdfFile;
		private string errorMessage;
		/// <summary>
		/// Custom info entries by name; edits here reach the document only when it is saved.
		/// </summary>
		private Dictionary<string, string> header;
		/// <summary>
		/// Set when loading threw InvalidPasswordException, which leaves no document; IsEncrypted
		/// and PasswordType answer from it without touching Document.
		/// </summary>
		private bool isInaccessible;
		/// <summary>
		/// When true, IsPdfFile also scans the raw file text before the header marker.
		/// </summary>
		private bool useStrictValidation;
		/// <summary>
		/// Load errors are not thrown from the constructors; the BindPdf overrides record them, so
		/// callers check IsPdfFile or IsEncrypted afterwards.
		/// </summary>
		public PdfFileInfo(Stream inputStream, string password)
		{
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
		/// Builds header straight from the open document without LoadHeader, so the first-page
		/// check is skipped and isInaccessible stays false.
		/// </summary>
		public PdfFileInfo(Document document)
			: base(document)
		{
			isPdfFile = true;
			header = new Dictionary<string, string>();
			foreach (KeyValuePair<string, string> item in Document.Info)
			{
				if (!DocumentInfo.IsPredefinedKey(item.Key))
				{
					header.Add(item.Key, item.Value);
				}
			}
		}
		/// <summary>
		/// After a password failure isPdfFile keeps its earlier value, false on a new instance, so
		/// a file opened with a wrong password reports IsPdfFile false but IsEncrypted true.
		/// </summary>
		protected override void BindPdf(Stream srcStream, string password)
		{
			try
			{
				base.BindPdf(srcStream, password);
				LoadHeader();
			}
			catch (InvalidPasswordException ex)
			{
				errorMessage = ex.Message;
				isInaccessible = true;
			}
			catch (Exception ex2)
			{
				errorMessage = ex2.Message;
				isPdfFile = false;
			}
		}
		protected override void BindPdf(string srcFile, string password)
		{
			try
			{
				base.BindPdf(srcFile, password);
				LoadHeader();
			}
			catch (InvalidPasswordException ex)
			{
				errorMessage = ex.Message;
				isInaccessible = true;
			}
			catch (Exception ex2)
			{
				errorMessage = ex2.Message;
				isPdfFile = false;
			}
		}
		protected override void BindPdf(Stream srcStream, string password, ICustomSecurityHandler customSecurityHandler)
		{
			try
			{
				base.BindPdf(srcStream, password, customSecurityHandler);
				LoadHeader();
			}
			catch (InvalidPasswordException ex)
			{
				errorMessage = ex.Message;
				isInaccessible = true;
			}
			catch (Exception ex2)
			{
				errorMessage = ex2.Message;
				isPdfFile = false;
			}
		}
		protected override void BindPdf(string srcFile, string password, ICustomSecurityHandler customSecurityHandler)
		{
			try
			{
				base.BindPdf(srcFile, password, customSecurityHandler);
				LoadHeader();
			}
			catch (InvalidPasswordException ex)
			{
				errorMessage = ex.Message;
				isInaccessible = true;
			}
			catch (Exception ex2)
			{
				errorMessage = ex2.Message;
				isPdfFile = false;
			}
		}
		/// <summary>
		/// Unlike the other overloads, any exception from binding or LoadHeader reaches the caller.
		/// </summary>
		public override void BindPdf(Document srcDoc)
		{
			base.BindPdf(srcDoc);
			LoadHeader();
		}
		/// <summary>
		/// If reading the info or the first page throws, the calling BindPdf catch sets isPdfFile
		/// back to false, so a document whose first page cannot be read counts as not a PDF.
		/// </summary>
		private void LoadHeader()
		{
			AssertDocument();
			isPdfFile = true;
			isInaccessible = false;
			header = new Dictionary<string, string>();
			using (var enumerator = Document.Info.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<string, string> current = enumerator.Current;
					if (!DocumentInfo.IsPredefinedKey(current.Key))
					{
						header.Add(current.Key, current.Value);
					}
				}
			}
			// Pages are numbered from 1; touching page 1 here makes an error in reading it surface
			// inside the binding try block.
			_ = Document.Pages[1];
		}
		/// <summary>
		/// The message adds inputFile and the stored load error when present, so the reason a load
		/// failed shows up in every later accessor error.
		/// </summary>
		protected override void AssertDocument()
		{
			if (Document == null)
			{
				string text = ResourceStrings.GetString(1336234122);
				if (inputFile != null)
				{
					text = text + ResourceStrings.GetString(1336234003) + inputFile + ResourceStrings.GetString(1336913681);
				}
				if (errorMessage != null)
				{
					text = text + ResourceStrings.GetString(1336233986) + errorMessage + ResourceStrings.GetString(1336913681);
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
				// Checked before AssertDocument because a wrong password leaves no document to
				// ask.
				if (isInaccessible)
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
				// Strict mode only narrows the answer: a document that loaded still reports false
				// when the text before the header marker holds a character outside the allowed
				// set.
				if (UseStrictValidation)
				{
					if (!isPdfFile)
					{
						return false;
					}
					return !HasInvalidHeaderPrefix();
				}
				return isPdfFile;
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
				// Returns the raw stored string of the info entry, or null when the key is absent;
				// the setter instead converts its argument through DateValue in the document's
				// context.
				if (!Document.Info.ContainsKey(ResourceStrings.GetString(1336414801)))
				{
					return null;
				}
				return Document.Info[ResourceStrings.GetString(1336414801)];
			}
			set
			{
				AssertDocument();
				Document.Info.CreationDate = FontFactory2.Resolve(new DateValue(Document.EngineDocument.GetContext(), value)).Value();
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
		/// The setter replaces the whole dictionary, and Save writes whatever it then holds as the
		/// custom entries.
		/// </summary>
		public Dictionary<string, string> Header
		{
			get
			{
				return header;
			}
			set
			{
				header = value;
			}
		}
		[Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
		public string InputFile
		{
			get
			{
				return inputFile;
			}
			// Setting rebinds immediately with no password, with the same error capture as the
			// constructors.
			set
			{
				inputFile = value;
				BindPdf(value, null);
			}
		}
		[Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
		public Stream InputStream
		{
			get
			{
				return inputStream;
			}
			set
			{
				inputStream = value;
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
				if (!Document.Info.ContainsKey(ResourceStrings.GetString(1336414796)))
				{
					return null;
				}
				return Document.Info[ResourceStrings.GetString(1336414796)];
			}
			set
			{
				AssertDocument();
				Document.Info.ModDate = FontFactory2.Resolve(new DateValue(Document.EngineDocument.GetContext(), value)).Value();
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
		/// Clears both the document info and header, so a later Save writes no custom entries
		/// either.
		/// </summary>
		public void ClearInfo()
		{
			AssertDocument();
			Document.Info.Clear();
			header.Clear();
		}
		public DocumentPrivilege GetDocumentPrivilege()
		{
			AssertDocument();
			return new DocumentPrivilege(Document.Permissions);
		}
		/// <summary>
		/// Reads header, so it sees unsaved SetMetaInfo values; predefined or unknown names give an
		/// empty string, never null.
		/// </summary>
		public string GetMetaInfo(string name)
		{
			AssertDocument();
			if (!DocumentInfo.IsPredefinedKey(name) && header.ContainsKey(name))
			{
				return header[name];
			}
			return string.Empty;
		}
		/// <summary>
		/// The page number is 1-based; the page rectangle is rotated by the page's own rotation
		/// before its height is read, and the width and offset getters below do the same.
		/// </summary>
		public float GetPageHeight(int pageNum)
		{
			AssertDocument();
			Rectangle rect = Document.Pages[pageNum].Rect;
			rect.Rotate(Document.Pages[pageNum].Rotate);
			return (float)rect.Height;
		}
		public int GetPageRotation(int pageNum)
		{
			AssertDocument();
			// Rotation values other than the three listed, including no rotation, map to 0.
			switch (Document.Pages[pageNum].Rotate)
			{
			case Rotation.on90:
				return 90;
			case Rotation.on180:
				return 180;
			case Rotation.on270:
				return 270;
			default:
				return 0;
			}
		}
		public float GetPageWidth(int pageNum)
		{
			AssertDocument();
			Rectangle rect = Document.Pages[pageNum].Rect;
			rect.Rotate(Document.Pages[pageNum].Rotate);
			return (float)rect.Width;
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
		/// <summary>
		/// Save failures are caught and returned as false, but AssertDocument runs outside the try,
		/// so an unbound facade still throws.
		/// </summary>
		[Obsolete("Use Save(destination) method for saving facade results.")]
		public bool SaveNewInfo(Stream outputStream)
		{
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
			// File.Create replaces an existing file; the stream is disposed after saving whether
			// or not the save succeeded.
			using (Stream stream = File.Create(outputFile))
			{
				return SaveNewInfo(stream);
			}
		}
		public override void Save(Stream destStream)
		{
			ApplyHeader();
			Document.Save(destStream);
		}
		public override void Save(string destFile)
		{
			ApplyHeader();
			Document.Save(destFile);
		}
		/// <summary>
		/// ClearCustomData runs first so entries removed from header do not survive in the saved
		/// file; each header entry is then added back.
		/// </summary>
		private void ApplyHeader()
		{
			AssertDocument();
			Document.Info.ClearCustomData();
			foreach (KeyValuePair<string, string> entry in Header)
			{
				Document.Info.Add(entry.Key, entry.Value);
			}
		}
		/// <summary>
		/// Remove before Add replaces an existing name instead of letting Dictionary.Add throw on a
		/// duplicate; predefined names are stored here even though GetMetaInfo will not return
		/// them.
		/// </summary>
		public void SetMetaInfo(string name, string value)
		{
			AssertDocument();
			if (header.ContainsKey(name))
			{
				header.Remove(name);
			}
			header.Add(name, value);
		}
		/// <summary>
		/// Reopens inputFile through PdfXmpMetadata and copies each non-null standard field of this
		/// instance into the copy's info and XMP properties; dates come from this document's info.
		/// Exceptions propagate, and true is returned whenever it finishes.
		/// </summary>
		public bool SaveNewInfoWithXmp(string outputFileName)
		{
			PdfXmpMetadata pdfXmpMetadata = new PdfXmpMetadata();
			pdfXmpMetadata.BindPdf(inputFile);
			Document document = pdfXmpMetadata.Document;
			Document.Metadata.RegisterNamespaceUri(ResourceStrings.GetString(1336581201), ResourceStrings.GetString(1336390800));
			if (Author != null)
			{
				document.Info.Author = Author;
				pdfXmpMetadata[ResourceStrings.GetString(1336670651)] = new XmpValue(new XmpValue[1]
				{
					new XmpValue(Author, true)
				});
			}
			if (Creator != null)
			{
				document.Info.Creator = Creator;
				pdfXmpMetadata[ResourceStrings.GetString(1336454866)] = new XmpValue(Creator, true);
			}
			if (Keywords != null)
			{
				document.Info.Keywords = Keywords;
				pdfXmpMetadata[ResourceStrings.GetString(1336454719)] = new XmpValue(Keywords, true);
			}
			if (Subject != null)
			{
				document.Info.Subject = Subject;
				pdfXmpMetadata[ResourceStrings.GetString(1336670534)] = new XmpValue(new XmpValue[1]
				{
					new XmpValue(Subject, true)
				});
			}
			if (Title != null)
			{
				document.Info.Title = Title;
				pdfXmpMetadata[ResourceStrings.GetString(1336670619)] = new XmpValue(new XmpValue[1]
				{
					new XmpValue(Title, true)
				});
			}
			pdfXmpMetadata[ResourceStrings.GetString(1336454698)] = new XmpValue(ResourceStrings.GetString(1336325841));
			if (CreationDate != null)
			{
				document.Info.CreationDate = Document.Info.CreationDate;
				pdfXmpMetadata[ResourceStrings.GetString(1336453388)] = new XmpValue(FormatXmpDate(Document.Info.CreationDate));
			}
			if (ModDate != null)
			{
				document.Info.ModDate = Document.Info.ModDate;
				pdfXmpMetadata[ResourceStrings.GetString(1336453433)] = new XmpValue(FormatXmpDate(Document.Info.ModDate));
			}
			using (var enumerator = header.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<string, string> current = enumerator.Current;
					// Registration runs once per header entry, so with an empty header no
					// namespace is registered here.
					pdfXmpMetadata.RegisterNamespaceURI(ResourceStrings.GetString(1336234035), ResourceStrings.GetString(1336234022));
					pdfXmpMetadata.Add(ResourceStrings.GetString(1336234434) + current.Key, new XmpValue(current.Value, true));
				}
			}
			// Each custom key is removed from the copy's info before being added again, so the
			// saved entry carries this instance's value.
			using (var enumerator = Header.Keys.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					string current2 = enumerator.Current;
					document.Info.Remove(current2);
				}
			}
			foreach (KeyValuePair<string, string> entry in Header)
			{
				document.Info.Add(entry.Key, entry.Value);
			}
			document.Save(outputFileName);
			pdfXmpMetadata.Close();
			return true;
		}
		/// <summary>
		/// Joins two invariant-culture renderings of the same date, so the result does not depend
		/// on the current culture.
		/// </summary>
		private static string FormatXmpDate(DateTime date)
		{
			return date.ToString(ResourceStrings.GetString(1336234486), DateTimeFormatInfo.InvariantInfo) + date.ToString(ResourceStrings.GetString(1336327482), DateTimeFormatInfo.InvariantInfo);
		}
		/// <summary>
		/// An unbound or unencrypted document gives None; otherwise the settings' stored owner
		/// password is checked against itself, giving User when it passes and Owner when it does
		/// not.
		/// </summary>
		public PasswordType PasswordType
		{
			get
			{
				if (isInaccessible)
				{
					return DraneZo.PasswordType.Inaccessible;
				}
				if (Document != null && IsEncrypted)
				{
					IEncryptionSettings settings = Document.EngineDocument.GetContext().GetEncryptionSettings();
					if (settings.CheckOwnerPassword(settings.GetOwnerPassword()))
					{
						return DraneZo.PasswordType.User;
					}
					return DraneZo.PasswordType.Owner;
				}
				return DraneZo.PasswordType.None;
			}
		}
		/// <summary>
		/// Inaccessible gives true; User checks that the stored owner password is not empty; Owner
		/// checks that an empty owner password is rejected.
		/// </summary>
		public bool HasOpenPassword
		{
			get
			{
				IEncryptionSettings settings = Document != null ? Document.EngineDocument.GetContext().GetEncryptionSettings() : null;
				switch (PasswordType)
				{
				case DraneZo.PasswordType.Inaccessible:
					return true;
				case DraneZo.PasswordType.User:
					return settings.GetOwnerPassword() != string.Empty;
				case DraneZo.PasswordType.Owner:
					return !settings.CheckOwnerPassword(string.Empty);
				case DraneZo.PasswordType.None:
					return false;
				}
				return false;
			}
		}
		/// <summary>
		/// Inaccessible throws because there is no document to inspect; in the User case the result
		/// is true when the stored owner password fails as a user password.
		/// </summary>
		public bool HasEditPassword
		{
			get
			{
				switch (PasswordType)
				{
				case DraneZo.PasswordType.User:
					{
						IEncryptionSettings settings = Document.EngineDocument.GetContext().GetEncryptionSettings();
						return !settings.CheckUserPassword(settings.GetOwnerPassword());
					}
				case DraneZo.PasswordType.Inaccessible:
					throw new InvalidPasswordException(ResourceStrings.GetString(1336234391));
				case DraneZo.PasswordType.Owner:
					return true;
				case DraneZo.PasswordType.None:
					return false;
				}
				return false;
			}
		}
		/// <summary>
		/// Resets all load state so IsPdfFile reads false; header becomes null until a new BindPdf,
		/// while useStrictValidation keeps its value.
		/// </summary>
		public override void Close()
		{
			base.Close();
			inputStream = null;
			inputFile = null;
			header = null;
			isPdfFile = false;
			isInaccessible = false;
			errorMessage = null;
		}
		/// <summary>
		/// Rewinds the document's stream and reads all of it as text with the reader's default
		/// encoding, leaving the stream positioned at its end.
		/// </summary>
		private bool HasInvalidHeaderPrefix()
		{
			Stream stream = Document.EngineDocument.GetStream();
			stream.Seek(0L, SeekOrigin.Begin);
			string text = string.Empty;
			// The reader is not disposed, so the document's stream stays open.
			StreamReader streamReader = new StreamReader(stream);
			text = streamReader.ReadToEnd();
			return HasInvalidPrefix(text);
		}
		private bool HasInvalidPrefix(string text)
		{
			// When the marker is missing the text counts as valid; a marker at index 0 gives an
			// empty prefix, which also passes.
			int num = text.IndexOf(ResourceStrings.GetString(1336438288));
			if (num == -1)
			{
				return false;
			}
			string prefix = text.Substring(0, num);
			return ContainsCharOutside(prefix, ResourceStrings.GetString(1336898580));
		}
		/// <summary>
		/// Returns true at the first character not found in allowed; an empty text gives false.
		/// </summary>
		private bool ContainsCharOutside(string text, string allowed)
		{
			foreach (char c in text)
			{
				if (!allowed.Contains(c.ToString()))
				{
					return true;
				}
			}
			return false;
		}
	}
}
