using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using DraneZo.Security;

namespace DraneZo.Facades;

/// <summary>
/// Provides access to information stored in a PDF document. Allows to extract information about PDF document and also supports document information customization, privilege management and encryption.
/// </summary>
public sealed class PdfFileInfo : SaveableFacade
{
	private string inputFile;

	private Stream inputStream;

	private bool isValidPdfFile;

	private string exceptionMessage;

	private Dictionary<string, string> headerDictionary;

	private bool isPasswordExceptionFlag;

	private bool isStructNotFoundExceptionFlag;

	public PdfFileInfo(Stream inputStream, string password)
	{
		this.inputStream = inputStream;
		BindPdf(inputStream, password);
	}

	/// <summary>
	/// The class constructor which takes stream with pdf document as parameter.
	/// </summary>
	/// <param name="inputStream">Stream in which PDF document is located.</param>
	/// <param name="password">User's password for opening encrypted document.</param>
	public PdfFileInfo(Stream inputStream, string password, ICustomSecurityHandler customSecurityHandler)
	{
		this.inputStream = inputStream;
		BindPdf(inputStream, password, customSecurityHandler);
	}

	/// <summary>
	/// The class constructor which takes file path to pdf document as parameter.
	/// </summary>
	/// <param name="inputFile">The full path to the pdf document which should be processed.</param>
	/// <param name="password">User's password for opening encrypted document.</param>
	public PdfFileInfo(string inputFile, string password)
	{
		this.inputFile = inputFile;
		BindPdf(inputFile, password);
	}

	/// <summary>
	/// The class constructor which takes file path to pdf document as parameter.
	/// </summary>
	/// <param name="inputFile">The full path to the pdf document which should be processed.</param>
	/// <param name="password">User's password for opening encrypted document.</param>
	public PdfFileInfo(string inputFile, string password, ICustomSecurityHandler customSecurityHandler)
	{
		this.inputFile = inputFile;
		BindPdf(inputFile, password, customSecurityHandler);
	}

	/// <summary>
	/// The class constructor which takes document stream as parameter.
	/// </summary>
	/// <param name="document">Document object with processed pdf.</param>
	public PdfFileInfo(Document document)
		: base(document)
	{
		isValidPdfFile = true;
		headerDictionary = new Dictionary<string, string>();
		foreach (KeyValuePair<string, string> item in base.Document.Info)
		{
			if (!DocumentInfo.IsPredefinedKey(item.Key))
			{
				headerDictionary.Add(item.Key, item.Value);
			}
		}
	}

	protected override void BindPdf(Stream srcStream, string password)
	{
		try
		{
			base.BindPdf(srcStream, password);
			BindPdfInternal();
		}
		catch (InvalidPasswordException ex)
		{
			exceptionMessage = ex.Message;
			isPasswordExceptionFlag = true;
		}
		catch (Exception ex2)
		{
			exceptionMessage = ex2.Message;
			isValidPdfFile = false;
		}
	}

	protected override void BindPdf(string srcFile, string password)
	{
		try
		{
			base.BindPdf(srcFile, password);
			BindPdfInternal();
		}
		catch (InvalidPasswordException ex)
		{
			exceptionMessage = ex.Message;
			isPasswordExceptionFlag = true;
		}
		catch (Exception ex2)
		{
			exceptionMessage = ex2.Message;
			isValidPdfFile = false;
		}
	}

	protected override void BindPdf(Stream srcStream, string password, ICustomSecurityHandler customSecurityHandler)
	{
		try
		{
			base.BindPdf(srcStream, password, customSecurityHandler);
			BindPdfInternal();
		}
		catch (InvalidPasswordException ex)
		{
			exceptionMessage = ex.Message;
			isPasswordExceptionFlag = true;
		}
		catch (Exception ex2)
		{
			exceptionMessage = ex2.Message;
			isValidPdfFile = false;
		}
	}

	protected override void BindPdf(string srcFile, string password, ICustomSecurityHandler customSecurityHandler)
	{
		try
		{
			base.BindPdf(srcFile, password, customSecurityHandler);
			BindPdfInternal();
		}
		catch (InvalidPasswordException ex)
		{
			exceptionMessage = ex.Message;
			isPasswordExceptionFlag = true;
		}
		catch (Exception ex2)
		{
			exceptionMessage = ex2.Message;
			isValidPdfFile = false;
		}
	}

	/// <summary>
	/// Binds facade to Document instance.
	/// </summary>
	/// <param name="srcDoc">Document instance</param>
	/// <remarks>After this operation the facade is tied on source document.</remarks>
	public override void BindPdf(Document srcDoc)
	{
		base.BindPdf(srcDoc);
		BindPdfInternal();
	}

	private void BindPdfInternal()
	{
		AssertDocument();
		isValidPdfFile = true;
		isPasswordExceptionFlag = false;
		headerDictionary = new Dictionary<string, string>();
		// Only custom keys go into headerDictionary; the predefined fields are always read live
		// from Document.Info. Save writes this dictionary back, so it is the single source for
		// custom fields.
		foreach (KeyValuePair<string, string> item in base.Document.Info)
		{
			if (!DocumentInfo.IsPredefinedKey(item.Key))
			{
				headerDictionary.Add(item.Key, item.Value);
			}
		}
		// Touching page 1 makes a document whose first page cannot be read throw here, inside the
		// caller's try block. That catch then sets isValidPdfFile back to false, undoing the true
		// set above.
		_ = base.Document.Pages[1];
	}

	/// <summary>
	/// Ensures that the document object has already been set. Otherwise exception is thrown.
	/// </summary>
	protected override void AssertDocument()
	{
		if (base.Document == null)
		{
			string text = "Document object has not been initialized.";
			if (inputFile != null)
			{
				text = text + " '" + inputFile + "'.";
			}
			if (exceptionMessage != null)
			{
				text = text + " Next exception was thrown: '" + exceptionMessage + "'.";
			}
			// For example: "Document object has not been initialized. 'a.pdf'. Next exception was
			// thrown: '<load error>'."
			throw new NullReferenceException(text);
		}
	}

	/// <summary>
	/// Gets or sets author of the document.
	/// </summary>
	/// <remarks>
	///  If set to null then the value is removed from internal document info.
	///  If set to String.Empty then the value is not removed from internal document info but it becomes equal to empty string.
	/// </remarks>
	public string Author
	{
		get
		{
			AssertDocument();
			return base.Document.Info.Author;
		}
		set
		{
			AssertDocument();
			base.Document.Info.Author = value;
		}
	}

	/// <summary>
	/// Determines whether the input stream asked opeartion via method without password and gets PasswordException.
	/// </summary>
	public bool IsEncrypted
	{
		get
		{
			// This flag is checked before AssertDocument because a password failure leaves
			// Document null, and the assert would throw.
			if (isPasswordExceptionFlag)
			{
				return true;
			}
			AssertDocument();
			return base.Document.IsEncrypted;
		}
	}

	/// <summary>
	/// Determines whether the file in InputStream/InputFile is valid PDF file.
	/// </summary>
	public bool IsPdfFile
	{
		get
		{
			// The strict check reads the document's inner stream, so it only runs after a
			// successful bind.
			if (UseStrictValidation)
			{
				if (isValidPdfFile)
				{
					return !IsInvalidPdfWithoutTrailer();
				}
				return false;
			}
			return isValidPdfFile;
		}
	}

	/// <summary>
	/// Gets or sets a value indicating whether strict validation rule should be applied or not.
	/// </summary>
	/// <remarks>
	/// Removing whitespaces from the end of the document wiht EOF marker could lead to invalid document structure error.
	/// Checking the ending of document for presence of trailer markers could lead to potential problems with wrongly formatted valid documents.
	/// </remarks>
	public bool UseStrictValidation
	{
		get
		{
			// This flag is not cleared by Close, so the setting carries over to the next bind.
			return isStructNotFoundExceptionFlag;
		}
		set
		{
			isStructNotFoundExceptionFlag = value;
		}
	}

	/// <summary>
	/// Gets or sets document creation date.
	/// </summary>
	/// <remarks>
	/// If set to null then the value is removed from internal document info.
	/// If set to String.Empty then the value is not removed from internal document info but it becomes equal to empty string.
	/// </remarks> 
	public string CreationDate
	{
		get
		{
			AssertDocument();
			if (base.Document.Info.ContainsKey("CreationDate"))
			{
				// This returns the raw stored string, or null when the key is absent. It never
				// returns an empty string for a missing key.
				return base.Document.Info["CreationDate"];
			}
			return null;
		}
		set
		{
			AssertDocument();
			// The value is parsed as a PDF object in the context of the converted document, and
			// the parsed result is stored. It is not stored as the plain string.
			base.Document.Info.CreationDate = FontFactory.Parse(new ContentStream2(base.Document.DocumentBase.GetConvertedDocument(), value)).GetValue();
		}
	}

	/// <summary>
	/// Gets or sets creator of the document.
	/// </summary>
	/// <remarks>
	///  If set to null then the value is removed from internal document info.
	///  If set to String.Empty then the value is not removed from internal document info but becomes empty string.
	/// </remarks>
	public string Creator
	{
		get
		{
			AssertDocument();
			return base.Document.Info.Creator;
		}
		set
		{
			AssertDocument();
			base.Document.Info.Creator = value;
		}
	}

	/// <summary>
	/// Gets value indicating whether the document has collection dictionary.
	/// </summary>
	public bool HasCollection
	{
		get
		{
			AssertDocument();
			return base.Document.Collection != null;
		}
	}

	/// <summary>
	/// Gets document custom header fields with crossponding values.
	/// </summary>
	public Dictionary<string, string> Header
	{
		get
		{
			// This is the live dictionary, null before a successful bind and after Close. The
			// setter replaces it wholesale, and Save writes exactly what it holds, so it must not
			// be null at save time.
			return headerDictionary;
		}
		set
		{
			headerDictionary = value;
		}
	}

	[Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
	public string InputFile
	{
		get
		{
			return inputFile;
		}
		set
		{
			inputFile = value;
			// This rebinds without a password, so an encrypted file leaves the facade in the
			// password-failure state.
			BindPdf(value, (string)null);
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
			BindPdf(value, (string)null);
		}
	}

	/// <summary>
	/// Gets or sets keywords associated with the document.
	/// </summary>
	/// <remarks>
	///  If set to null then the value is removed from internal document info.
	///  If set to String.Empty then the value is not removed from internal document info but becomes empty string.
	/// </remarks>
	public string Keywords
	{
		get
		{
			AssertDocument();
			return base.Document.Info.Keywords;
		}
		set
		{
			AssertDocument();
			base.Document.Info.Keywords = value;
		}
	}

	/// <summary>
	/// Gets or sets document modification date.
	/// </summary>
	/// <remarks> 
	/// If set to null then the value is removed from internal document info.
	/// If set to String.Empty then the value is not removed from internal document info but becomes empty string.
	/// </remarks>
	public string ModDate
	{
		get
		{
			AssertDocument();
			if (base.Document.Info.ContainsKey("ModDate"))
			{
				return base.Document.Info["ModDate"];
			}
			return null;
		}
		set
		{
			AssertDocument();
			base.Document.Info.ModDate = FontFactory.Parse(new ContentStream2(base.Document.DocumentBase.GetConvertedDocument(), value)).GetValue();
		}
	}

	/// <summary>
	/// Gets the number of pages inside the document.
	/// </summary>
	public int NumberOfPages
	{
		get
		{
			AssertDocument();
			return base.Document.Pages.Count;
		}
	}

	/// <summary>
	/// Gets value indicating producer of the document.
	/// </summary>
	public string Producer
	{
		get
		{
			AssertDocument();
			return base.Document.Info.Producer;
		}
	}

	/// <summary>
	/// Gets or sets the subject of the document.
	/// </summary>
	/// <remarks>
	///  If set to null then the value is removed from internal document info.
	///  If set to String.Empty then the value is not removed from internal document info but becomes empty string.
	/// </remarks>
	public string Subject
	{
		get
		{
			AssertDocument();
			return base.Document.Info.Subject;
		}
		set
		{
			AssertDocument();
			base.Document.Info.Subject = value;
		}
	}

	/// <summary>
	/// Gets or sets the title of the document.
	/// </summary>
	/// <remarks>
	///  If set to null then the value is removed from internal document info.
	///  If set to String.Empty then the value is not removed from internal document info but becomes empty string.
	/// </remarks>
	public string Title
	{
		get
		{
			AssertDocument();
			return base.Document.Info.Title;
		}
		set
		{
			AssertDocument();
			base.Document.Info.Title = value;
		}
	}

	/// <summary>
	/// Clears internal document information including custom keys.
	/// </summary>
	public void ClearInfo()
	{
		AssertDocument();
		base.Document.Info.Clear();
		// Both stores are cleared; otherwise Save would re-add the custom keys still held in
		// headerDictionary.
		headerDictionary.Clear();
	}

	/// <summary>
	/// Gets value containing document privileges.
	/// </summary>
	/// <returns>Document privilege object.</returns>
	public DocumentPrivilege GetDocumentPrivilege()
	{
		AssertDocument();
		return new DocumentPrivilege(base.Document.Permissions);
	}

	/// <summary>
	/// Gets value of specified meta information (document info).
	/// </summary>
	/// <param name="name">Name of meta information.</param>
	/// <returns>Value of specified meta information. String.Empty if the value is not specified.</returns>
	public string GetMetaInfo(string name)
	{
		AssertDocument();
		// Predefined names always yield an empty string here, even when they are set; use the
		// matching property instead. A missing key and an empty value look the same to the caller.
		if (DocumentInfo.IsPredefinedKey(name))
		{
			return string.Empty;
		}
		if (headerDictionary.ContainsKey(name))
		{
			return headerDictionary[name];
		}
		return string.Empty;
	}

	/// <summary>Gets the height of the page.</summary>
	/// <param name="pageNum">The page number.</param>
	/// <returns>Returns height of the page with the specified number, the value is measured in user space units.</returns>
	public float GetPageHeight(int pageNum)
	{
		AssertDocument();
		Rectangle rect = base.Document.Pages[pageNum].Rect;
		// The box is turned by the page rotation before it is measured, so a quarter turn swaps
		// width and height. This applies to all four page-box getters.
		rect.Rotate(base.Document.Pages[pageNum].Rotate);
		return (float)rect.Height;
	}

	/// <summary>Gets the page rotation in case if it can be normalized to intuitive values equal to 0, 90, 180 or 270 degrees.</summary>
	/// <param name="pageNum">The page number.</param>
	/// <returns>Returns rotation for the page with the specified number, the value is measured in degrees.</returns>
	/// <remarks>
	/// The method may be useful in case page rotation is represented in PDF document with strongly customized value being within existing
	/// limits (e.g. 0, 90, 180 or 270).
	/// </remarks>
	public int GetPageRotation(int pageNum)
	{
		AssertDocument();
		// Any rotation value outside the four known ones is reported as 0.
		return base.Document.Pages[pageNum].Rotate switch
		{
			Rotation.None => 0, 
			Rotation.on90 => 90, 
			Rotation.on180 => 180, 
			Rotation.on270 => 270, 
			_ => 0, 
		};
	}

	/// <summary>Gets the width of the page.</summary>
	/// <param name="pageNum">The page number.</param>
	/// <returns>Returns width of the page with the specified number, the value is measured in user space units.</returns>
	public float GetPageWidth(int pageNum)
	{
		AssertDocument();
		Rectangle rect = base.Document.Pages[pageNum].Rect;
		rect.Rotate(base.Document.Pages[pageNum].Rotate);
		return (float)rect.Width;
	}

	/// <summary>Gets the horizontal coordinate of the lower left corner of the page art box. This is an activated left X coordinate.</summary>
	/// <param name="pageNum">The page number.</param>
	/// <returns>Returns the horizontal coordinate in user space units.</returns>
	public float GetPageXOffset(int pageNum)
	{
		AssertDocument();
		Rectangle rect = base.Document.Pages[pageNum].Rect;
		rect.Rotate(base.Document.Pages[pageNum].Rotate);
		return (float)rect.LLX;
	}

	/// <summary>Gets the vertical coordinate of the lower left corner of the art box. This is an activated left Y coordinate.</summary>
	/// <param name="pageNum">The page number.</param>
	/// <returns>Returns the vertical coordinate in user space units.</returns>
	public float GetPageYOffset(int pageNum)
	{
		AssertDocument();
		Rectangle rect = base.Document.Pages[pageNum].Rect;
		rect.Rotate(base.Document.Pages[pageNum].Rotate);
		return (float)rect.LLY;
	}

	/// <summary>Gets version of pdf specification which is used to store document.</summary>
	/// <returns>Pdf specification version.</returns>
	public string GetPdfVersion()
	{
		AssertDocument();
		return base.Document.Version;
	}

	/// <summary>
	/// Saves new pdf info in output stream.
	/// </summary>
	/// <param name="outputStream">Stream to save new pdf info.</param>
	[Obsolete("Use Save(destination) method for saving facade results.")]
	public bool SaveNewInfo(Stream outputStream)
	{
		// This sits outside the try, so an unbound facade throws instead of returning false; only
		// failures during saving map to false.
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
	/// Saves new pdf info to specified file.
	/// </summary>
	/// <param name="outputFile">File to save new info.</param>
	public bool SaveNewInfo(string outputFile)
	{
		// File.Create creates or truncates the file before saving, so a failed save returns false
		// and leaves an empty or partial file.
		using Stream stream = File.Create(outputFile);
		bool result = SaveNewInfo(stream);
		return result;
	}

	/// <summary>
	/// Saves pdf document to specified output stream.
	/// </summary>
	/// <param name="destStream">Stream to save pdf document.</param>
	public override void Save(Stream destStream)
	{
		// Custom fields must be merged into Document.Info before the document is written.
		SaveChangesInfoToDocument();
		base.Document.Save(destStream);
	}

	/// <summary>Saves document to the specified path.</summary>
	/// <param name="destFile">Full path to save document</param>
	public override void Save(string destFile)
	{
		SaveChangesInfoToDocument();
		base.Document.Save(destFile);
	}

	private void SaveChangesInfoToDocument()
	{
		AssertDocument();
		// Existing custom entries are dropped first, so keys removed from Header do not survive
		// into the saved file.
		base.Document.Info.ClearCustomData();
		KeyValuePair<string, string> keyValuePair = default(KeyValuePair<string, string>);
		foreach (KeyValuePair<string, string> item in Header)
		{
			keyValuePair = item;
			base.Document.Info.Add(keyValuePair.Key, keyValuePair.Value);
		}
	}

	/// <summary>
	/// Sets meta information (document info) for document.
	/// </summary>
	/// <param name="name">Name of document information.</param>
	/// <param name="value">Value of document information.</param>
	public void SetMetaInfo(string name, string value)
	{
		AssertDocument();
		// Removing then adding replaces an existing value. A predefined name stored here is still
		// not returned by GetMetaInfo.
		if (headerDictionary.ContainsKey(name))
		{
			headerDictionary.Remove(name);
		}
		headerDictionary.Add(name, value);
	}

	/// <summary>
	/// Saves pdf document with XMP metadata to specified file.
	/// </summary>
	/// <param name="outputFileName">Full file name for resulting pdf document.</param>
	public bool SaveNewInfoWithXmp(string outputFileName)
	{
		PdfXmpMetadata pdfXmpMetadata = new PdfXmpMetadata();
		// This reopens the file from inputFile rather than using the bound document. It therefore
		// needs the file-path binding, and values are copied from this facade into a second
		// Document.
		pdfXmpMetadata.BindPdf(inputFile);
		Document document = pdfXmpMetadata.Document;
		base.Document.Metadata.RegisterNamespaceUri("pdfaExtension", "http://www.aiim.org/pdfa/ns/extension/");
		// Fields that are null here are left as they are in the reopened file.
		if (Author != null)
		{
			document.Info.Author = Author;
			pdfXmpMetadata["dc:creator"] = new XmpValue(new XmpValue[] { new XmpValue(Author, true) });
		}
		if (Creator != null)
		{
			document.Info.Creator = Creator;
			pdfXmpMetadata["xmp:CreatorTool"] = new XmpValue(Creator, true);
		}
		if (Keywords != null)
		{
			document.Info.Keywords = Keywords;
			pdfXmpMetadata["pdf:Keywords"] = new XmpValue(Keywords, true);
		}
		if (Subject != null)
		{
			document.Info.Subject = Subject;
			pdfXmpMetadata["dc:description"] = new XmpValue(new XmpValue[] { new XmpValue(Subject, true) });
		}
		if (Title != null)
		{
			document.Info.Title = Title;
			pdfXmpMetadata["dc:title"] = new XmpValue(new XmpValue[] { new XmpValue(Title, true) });
		}
		// The XMP producer entry is always overwritten, whatever the document held.
		pdfXmpMetadata["pdf:Producer"] = new XmpValue("DraneZo");
		if (CreationDate != null)
		{
			// The parsed DateTime is copied, not the raw string from the getter above.
			document.Info.CreationDate = base.Document.Info.CreationDate;
			pdfXmpMetadata["xmp:CreateDate"] = new XmpValue(ConvertDateFormatToXMP(base.Document.Info.CreationDate));
		}
		if (ModDate != null)
		{
			document.Info.ModDate = base.Document.Info.ModDate;
			pdfXmpMetadata["xmp:ModifyDate"] = new XmpValue(ConvertDateFormatToXMP(base.Document.Info.ModDate));
		}
		foreach (KeyValuePair<string, string> item in headerDictionary)
		{
			KeyValuePair<string, string> keyValuePair = item;
			pdfXmpMetadata.RegisterNamespaceURI("pdfaid", "http://www.aiim.org/pdfa/ns/id/");
			// The property name is the prefix joined directly to the key, so key "Dept" becomes
			// "pdfaExtension:mdSchemaInfoDept".
			pdfXmpMetadata.Add("pdfaExtension:mdSchemaInfo" + keyValuePair.Key, new XmpValue(keyValuePair.Value, true));
		}
		// Each custom key is removed before it is added, so entries already present in the
		// reopened file are replaced rather than met as duplicates.
		foreach (string key in Header.Keys)
		{
			string key2 = key;
			document.Info.Remove(key2);
		}
		foreach (KeyValuePair<string, string> item2 in Header)
		{
			KeyValuePair<string, string> keyValuePair2 = item2;
			document.Info.Add(keyValuePair2.Key, keyValuePair2.Value);
		}
		// This only returns true; any failure propagates as an exception.
		try
		{
			document.Save(outputFileName);
		}
		finally
		{
			pdfXmpMetadata.Close();
		}
		return true;
	}

	private static string ConvertDateFormatToXMP(DateTime pdfDateTime)
	{
		// The "K" specifier gives "+02:00" for local times, "Z" for UTC and nothing for
		// unspecified kind, so a time part reads like "14:05:09+02:00".
		return pdfDateTime.ToString("yyyy-MM-ddT", DateTimeFormatInfo.InvariantInfo) + pdfDateTime.ToString("HH:mm:ssK", DateTimeFormatInfo.InvariantInfo);
	}

	/// <summary>
	/// Gets value containing type of the password that was accepted by document when it has been opened (read).
	/// </summary>
	public PasswordType PasswordType
	{
		get
		{
			// This must come before any Document access, because a password failure leaves
			// Document null.
			if (isPasswordExceptionFlag)
			{
				return PasswordType.Inaccessible;
			}
			if (base.Document == null || !IsEncrypted)
			{
				return PasswordType.None;
			}
			ISecurityOptions securityOptions = base.Document.DocumentBase.GetConvertedDocument().Settings();
			// If the stored password passes the user-password check, the document counts as opened
			// with the user password; otherwise it counts as opened with the owner password.
			if (securityOptions.ValidateUserPassword(securityOptions.GetUserPassword()))
			{
				return PasswordType.User;
			}
			return PasswordType.Owner;
		}
	}

	/// <summary>
	/// Gets value indicating whether document has open (user or owner) password.
	/// </summary>
	public bool HasOpenPassword
	{
		get
		{
			// This is null when Document is null. It is only dereferenced in the User and Owner
			// branches, which PasswordType reaches only with a bound Document.
			ISecurityOptions securityOptions = base.Document?.DocumentBase.GetConvertedDocument().Settings();
			switch (PasswordType)
			{
			default:
				return false;
			case PasswordType.Inaccessible:
				return true;
			case PasswordType.User:
				// A non-empty user password means opening the file needs a password.
				return securityOptions.GetUserPassword() != string.Empty;
			case PasswordType.Owner:
				// When opened with the owner password, the document has an open password unless an
				// empty string passes as the user password.
				return !securityOptions.ValidateUserPassword(string.Empty);
			case PasswordType.None:
				return false;
			}
		}
	}

	/// <summary>
	/// Gets value indicating whether document has edit (owner) password.
	/// </summary>
	public bool HasEditPassword
	{
		get
		{
			if (PasswordType == PasswordType.User)
			{
				ISecurityOptions securityOptions = base.Document.DocumentBase.GetConvertedDocument().Settings();
				// If the user password also passes as the owner password, there is no separate
				// edit password.
				return !securityOptions.ValidateOwnerPassword(securityOptions.GetUserPassword());
			}
			if (PasswordType == PasswordType.Inaccessible)
			{
				// The password state is unknown when the password check failed, so this throws
				// rather than guessing.
				throw new InvalidPasswordException("Unable to get type of document password (access denied).");
			}
			if (PasswordType != PasswordType.Owner)
			{
				return false;
			}
			return true;
		}
	}

	/// <summary>
	/// Reset data of FileInfo.
	/// </summary>
	public override void Close()
	{
		base.Close();
		inputStream = null;
		inputFile = null;
		headerDictionary = null;
		isValidPdfFile = false;
		isPasswordExceptionFlag = false;
		exceptionMessage = null;
	}

	private bool IsInvalidPdfWithoutTrailer()
	{
		string text = default(string);
		Stream stream = base.Document.DocumentBase.GetInnerStream();
		// Loading may leave the stream at any position, so it is rewound before the whole content
		// is read.
		stream.Seek(0L, SeekOrigin.Begin);
		string result = string.Empty;
		// Disposing the reader leaves the document's inner stream open.
		using (StreamReader streamReader = new StreamReader(stream, System.Text.Encoding.UTF8, true, 1024, true))
		{
			result = streamReader.ReadToEnd();
		}
		text = result;
		return IsValidPDFContent(text);
	}

	private bool IsValidPDFContent(string content)
	{
		// IndexOf finds the first "%%EOF", and only the text before it is examined. Content with
		// no marker gives false.
		int num = content.IndexOf("%%EOF");
		if (num == -1)
		{
			return false;
		}
		string content2 = content.Substring(0, num);
		return IsHavingLenghtatLast(content2, "% 	\r\n");
	}

	private bool IsHavingLenghtatLast(string content, string whiteSpace)
	{
		string text = content;
		// The scan runs from the start and returns true on the first character outside the set.
		// "%PDF" gives true at 'P'; "% \r\n" and an empty string give false.
		foreach (char c in text)
		{
			if (!whiteSpace.Contains(c.ToString()))
			{
				return true;
			}
		}
		return false;
	}
}
