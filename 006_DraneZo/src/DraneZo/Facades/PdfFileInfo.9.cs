using DraneZo.Security;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

#nullable disable
namespace DraneZo.Facades;

/// <summary>Represents the functionality related to PDF document information..</summary>
public sealed class PdfFileInfo : SaveableFacade
{
  private string lastInputFile;
  private Stream lastInputStream;
  private bool isPdfFile;
  private string lastExceptionMessage;
  private Dictionary<string, string> customInfo;
  private bool isInaccessible;
  private bool useStrictValidation;

  /// <summary>
  /// Initializes a new instance of the <see cref="T:DraneZo.Facades.PdfFileInfo" /> class using the specified input stream.
  /// </summary>
  /// <param name="inputStream">Input stream.</param>
  /// <param name="password">Password used for encryption / decryption..</param>
  public PdfFileInfo(Stream inputStream, string password)
  {
    // Kept before binding so the facade still holds the stream it was given even when loading
    // fails.
    this.lastInputStream = inputStream;
    this.BindPdf(inputStream, password);
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="T:DraneZo.Facades.PdfFileInfo" /> class using the specified input stream.
  /// </summary>
  /// <param name="inputStream">Input stream.</param>
  /// <param name="password">Password used for encryption / decryption..</param>
  /// <param name="customSecurityHandler">Custom security handler for encrypt/description document </param>
  public PdfFileInfo(
    Stream inputStream,
    string password,
    ICustomSecurityHandler customSecurityHandler)
  {
    this.lastInputStream = inputStream;
    this.BindPdf(inputStream, password, customSecurityHandler);
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="T:DraneZo.Facades.PdfFileInfo" /> class using the specified input file.
  /// </summary>
  /// <param name="inputFile">Input file.</param>
  /// <param name="password">Password used for encryption / decryption..</param>
  public PdfFileInfo(string inputFile, string password)
  {
    // The path is kept before binding so AssertDocument can name it and SaveNewInfoWithXmp can
    // reload from it.
    this.lastInputFile = inputFile;
    this.BindPdf(inputFile, password);
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="T:DraneZo.Facades.PdfFileInfo" /> class using the specified input file.
  /// </summary>
  /// <param name="inputFile">Input file.</param>
  /// <param name="password">Password used for encryption / decryption..</param>
  /// <param name="customSecurityHandler">Custom security handler for encrypt/description document </param>
  public PdfFileInfo(string inputFile, string password, ICustomSecurityHandler customSecurityHandler)
  {
    this.lastInputFile = inputFile;
    this.BindPdf(inputFile, password, customSecurityHandler);
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="T:DraneZo.Facades.PdfFileInfo" /> class based on the existing instance of Document.
  /// </summary>
  /// <param name="document">The Document instance..</param>
  public PdfFileInfo(Document document)
    : base(document)
  {
    // The given Document is taken as already loaded, so no page check runs before IsPdfFile
    // reports true.
    this.isPdfFile = true;
    this.customInfo = new Dictionary<string, string>();
    foreach (KeyValuePair<string, string> keyValuePair in this.Document.Info)
    {
      if (!DraneZo.DocumentInfo.IsPredefinedKey(keyValuePair.Key))
        this.customInfo.Add(keyValuePair.Key, keyValuePair.Value);
    }
  }

  /// <summary>Initializes the specified input file in the facade.</summary>
  /// <param name="srcStream">The input stream containing document to bind.</param>
  /// <param name="password">Password used for encryption / decryption..</param>
  protected override void BindPdf(Stream srcStream, string password)
  {
    // Loading problems are recorded, not thrown. A rejected password marks the facade
    // inaccessible, and any other failure marks it as not a PDF. Callers check IsPdfFile,
    // IsEncrypted or PasswordType, and the stored message appears in the AssertDocument exception.
    // The other path and stream overloads handle errors the same way.
    try
    {
      base.BindPdf(srcStream, password);
      this.LoadInfo();
    }
    catch (InvalidPasswordException ex)
    {
      this.lastExceptionMessage = ex.Message;
      this.isInaccessible = true;
    }
    catch (Exception ex)
    {
      this.lastExceptionMessage = ex.Message;
      this.isPdfFile = false;
    }
  }

  /// <summary>Initializes the specified input file in the facade.</summary>
  /// <param name="srcFile">The path to the input file for binding.</param>
  /// <param name="password">Password used for encryption / decryption..</param>
  protected override void BindPdf(string srcFile, string password)
  {
    try
    {
      base.BindPdf(srcFile, password);
      this.LoadInfo();
    }
    catch (InvalidPasswordException ex)
    {
      this.lastExceptionMessage = ex.Message;
      this.isInaccessible = true;
    }
    catch (Exception ex)
    {
      this.lastExceptionMessage = ex.Message;
      this.isPdfFile = false;
    }
  }

  /// <summary>Initializes the specified input file in the facade.</summary>
  /// <param name="srcStream">The input stream containing document to bind.</param>
  /// <param name="password">Password used for encryption / decryption..</param>
  /// <param name="customSecurityHandler">Custom security handler for encrypt/description document </param>
  protected override void BindPdf(
    Stream srcStream,
    string password,
    ICustomSecurityHandler customSecurityHandler)
  {
    try
    {
      base.BindPdf(srcStream, password, customSecurityHandler);
      this.LoadInfo();
    }
    catch (InvalidPasswordException ex)
    {
      this.lastExceptionMessage = ex.Message;
      this.isInaccessible = true;
    }
    catch (Exception ex)
    {
      this.lastExceptionMessage = ex.Message;
      this.isPdfFile = false;
    }
  }

  /// <summary>Initializes the specified input file in the facade.</summary>
  /// <param name="srcFile">The path to the input file for binding.</param>
  /// <param name="password">Password used for encryption / decryption..</param>
  /// <param name="customSecurityHandler">Custom security handler for encrypt/description document </param>
  protected override void BindPdf(
    string srcFile,
    string password,
    ICustomSecurityHandler customSecurityHandler)
  {
    try
    {
      base.BindPdf(srcFile, password, customSecurityHandler);
      this.LoadInfo();
    }
    catch (InvalidPasswordException ex)
    {
      this.lastExceptionMessage = ex.Message;
      this.isInaccessible = true;
    }
    catch (Exception ex)
    {
      this.lastExceptionMessage = ex.Message;
      this.isPdfFile = false;
    }
  }

  /// <summary>Binds the pdf.</summary>
  /// <param name="srcDoc">The src doc.</param>
  public override void BindPdf(Document srcDoc)
  {
    // Unlike the path and stream overloads, failures here are not caught and reach the caller.
    base.BindPdf(srcDoc);
    this.LoadInfo();
  }

  private void LoadInfo()
  {
    this.AssertDocument();
    // Set before the page check so that a failure at the page access is what turns it back to
    // false.
    this.isPdfFile = true;
    this.isInaccessible = false;
    // Rebuilt on each load from the non-predefined Info entries, so custom edits made before a
    // rebind are lost.
    this.customInfo = new Dictionary<string, string>();
    foreach (KeyValuePair<string, string> keyValuePair in this.Document.Info)
    {
      if (!DraneZo.DocumentInfo.IsPredefinedKey(keyValuePair.Key))
        this.customInfo.Add(keyValuePair.Key, keyValuePair.Value);
    }
    // Touches the first page so that a document whose pages cannot be read fails here, inside the
    // caller's try. The catch then sets isPdfFile back to false. Pages are numbered from 1.
    _ = this.Document.Pages[1];
  }

  /// <summary>Asserts document.</summary>
  protected override void AssertDocument()
  {
    if (this.Document == null)
    {
      // The message names the last input file and the last load error, when known, to show why no
      // document is bound.
      string str = "Document property is null.";
      if (this.lastInputFile != null)
        str = str + "Last input file: " + this.lastInputFile + ".";
      if (this.lastExceptionMessage != null)
        str = str + "Last exception: " + this.lastExceptionMessage + ".";
      throw new NullReferenceException(str);
    }
  }

  /// <summary>Gets or sets the Author property of the PDF.</summary>
  /// <value>The author.</value>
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

  /// <summary>Gets a value indicating whether document is encrypted.</summary>
  /// <value>True if this instance is encrypted; otherwise, False.</value>
  public bool IsEncrypted
  {
    get
    {
      // Checked before AssertDocument because after a rejected password there may be no document
      // to ask. An inaccessible file counts as encrypted.
      if (this.isInaccessible)
        return true;
      this.AssertDocument();
      return this.Document.IsEncrypted;
    }
  }

  /// <summary>Checks if the document is a PDF document.</summary>
  public bool IsPdfFile
  {
    get
    {
      // Without strict validation this is just the load result. With it, a loaded file can still
      // be rejected by the content scan.
      if (!this.UseStrictValidation)
        return this.isPdfFile;
      if (!this.isPdfFile)
        return false;
      return !this.HasInvalidContent();
    }
  }

  /// <summary>Gets or sets a value indicating whether to use strict validation.</summary>
  /// <value><c>true</c> if use strict validation; otherwise, <c>false</c>.</value>
  public bool UseStrictValidation
  {
    get => this.useStrictValidation;
    set => this.useStrictValidation = value;
  }

  /// <summary>
  /// Gets or sets the CreationDate property of the PDF file.
  /// </summary>
  public string CreationDate
  {
    get
    {
      this.AssertDocument();
      // Returns null when the entry is absent; otherwise it returns the stored string, not a
      // parsed date.
      return !this.Document.Info.ContainsKey("CreationDate") ? (string) null : this.Document.Info["CreationDate"];
    }
    set
    {
      this.AssertDocument();
      // The given string passes through the PDF date parser before storing, so the stored form may
      // differ from what was passed.
      this.Document.Info.CreationDate = PdfFontFactory.ParseDate((ITextBuffer) new CosStringObject((PdfContext) this.Document.EngineDocument.GetContext(), value)).GetLineText();
    }
  }

  /// <summary>
  /// Gets or sets the Application brand/name that created the PDF file given
  /// to the constructor method.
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
  /// checks if the PDF file has a collection/portfolio attached or not,
  /// returns true if the PDF file has a collection/portfolio otherwise false.
  /// </summary>
  public bool HasCollection
  {
    get
    {
      this.AssertDocument();
      return this.Document.Collection != null;
    }
  }

  /// <summary>Gets or sets the header.</summary>
  public Dictionary<string, string> Header
  {
    // This is the same map that GetMetaInfo, SetMetaInfo and Save use. Assigning a new one
    // replaces what Save will write.
    get => this.customInfo;
    set => this.customInfo = value;
  }

  /// <summary>Gets or sets the input file.</summary>
  /// <value>The input file.</value>
  [Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
  public string InputFile
  {
    get => this.lastInputFile;
    set
    {
      this.lastInputFile = value;
      // Rebinds with no password. Load errors are recorded as in the constructors.
      this.BindPdf(value, (string) null);
    }
  }

  /// <summary>Gets or sets the input stream.</summary>
  /// <value>The input stream.</value>
  [Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
  public Stream InputStream
  {
    get => this.lastInputStream;
    set
    {
      this.lastInputStream = value;
      this.BindPdf(value, (string) null);
    }
  }

  /// <summary>
  /// Gets or sets the Keywords property of the PDF file given
  /// to the constructor method.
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
  /// Gets or sets the ModDate property of the PDF file given
  /// to the constructor method.
  /// </summary>
  public string ModDate
  {
    get
    {
      this.AssertDocument();
      return !this.Document.Info.ContainsKey("ModDate") ? (string) null : this.Document.Info["ModDate"];
    }
    set
    {
      this.AssertDocument();
      this.Document.Info.ModDate = PdfFontFactory.ParseDate((ITextBuffer) new CosStringObject((PdfContext) this.Document.EngineDocument.GetContext(), value)).GetLineText();
    }
  }

  /// <summary>Returns the number of pages in the source pdf file.</summary>
  public int NumberOfPages
  {
    get
    {
      this.AssertDocument();
      return this.Document.Pages.Count;
    }
  }

  /// <summary>
  /// Application brand/name that finally produced hte PDF with file given
  /// to the constructor method.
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
  /// Gets or sets the Subject property of the PDF file given
  /// to the constructor method.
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
  /// Gets or sets the Title property of the PDF file given
  /// to the constructor method.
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

  /// <summary>Clears the document info.</summary>
  public void ClearInfo()
  {
    this.AssertDocument();
    this.Document.Info.Clear();
    this.customInfo.Clear();
  }

  /// <summary>
  /// Fetches the printing and editing priviledges for the given PDF file.
  /// </summary>
  /// <returns>A structure that contains boolean priviledges for
  /// printing/editing</returns>
  public DocumentPrivilege GetDocumentPrivilege()
  {
    this.AssertDocument();
    return new DocumentPrivilege(this.Document.Permissions);
  }

  /// <summary>Gets the meta info.</summary>
  /// <param name="name">The name.</param>
  /// <returns>The value of the custom entry, or an empty string.</returns>
  public string GetMetaInfo(string name)
  {
    this.AssertDocument();
    // Predefined keys always yield an empty string, even if the map holds them. A missing key also
    // yields an empty string, never null.
    return !DraneZo.DocumentInfo.IsPredefinedKey(name) && this.customInfo.ContainsKey(name) ? this.customInfo[name] : string.Empty;
  }

  /// <summary>
  /// Returns the page height for the given page number of the existing PDF file.
  /// </summary>
  /// <param name="pageNum">Page number of the existing PDF file</param>
  /// <returns>The height of the required page</returns>
  public float GetPageHeight(int pageNum)
  {
    this.AssertDocument();
    // Measured after applying the page rotation, so the result describes the page as displayed
    // rather than its unrotated rectangle. The same applies to the width and offset getters.
    Rectangle rect = this.Document.Pages[pageNum].Rect;
    rect.Rotate(this.Document.Pages[pageNum].Rotate);
    return (float) rect.Height;
  }

  /// <summary>
  /// Returns the page rotation for the given page number of the existing pdf file.
  /// </summary>
  /// <param name="pageNum">Page number of the existing PDF file</param>
  /// <returns>The page rotation for the given page number.</returns>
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
      // Any rotation value outside the four listed ones is reported as 0.
      default:
        return 0;
    }
  }

  /// <summary>
  /// Returns the page width for the given page number of the existing pdf file.
  /// </summary>
  /// <param name="pageNum">Page number of the existing PDF file</param>
  /// <returns>The page width for the given page number</returns>
  public float GetPageWidth(int pageNum)
  {
    this.AssertDocument();
    Rectangle rect = this.Document.Pages[pageNum].Rect;
    rect.Rotate(this.Document.Pages[pageNum].Rotate);
    return (float) rect.Width;
  }

  /// <summary>
  /// Returns the X-axix offset of the page for the given page number of the existing pdf file.
  /// </summary>
  /// <param name="pageNum">Page number of the existing PDF file</param>
  /// <returns>The page X-offset for the given page number</returns>
  public float GetPageXOffset(int pageNum)
  {
    this.AssertDocument();
    Rectangle rect = this.Document.Pages[pageNum].Rect;
    rect.Rotate(this.Document.Pages[pageNum].Rotate);
    return (float) rect.LLX;
  }

  /// <summary>
  /// Returns the Y-axix offset of the page for the given page number of the existing pdf file.
  /// </summary>
  /// <param name="pageNum">Page number of the existing PDF file</param>
  /// <returns>The page Y-offset for the given page number</returns>
  public float GetPageYOffset(int pageNum)
  {
    this.AssertDocument();
    Rectangle rect = this.Document.Pages[pageNum].Rect;
    rect.Rotate(this.Document.Pages[pageNum].Rotate);
    return (float) rect.LLY;
  }

  /// <summary>
  /// Returns the pdf version of the pdf file taken as input.
  /// </summary>
  /// <returns>The version identification for the input PDF file</returns>
  public string GetPdfVersion()
  {
    this.AssertDocument();
    return this.Document.Version;
  }

  /// <summary>
  /// Saves the modified PDF file along with the given info in a output stream.
  /// </summary>
  /// <param name="outputStream">The output stream where the output <see cref="T:DraneZo.Document">pdf file</see> would be saved.</param>
  /// <returns>Returns true if the save was successful</returns>
  [Obsolete("Use Save(destination) method for saving facade results.")]
  public bool SaveNewInfo(Stream outputStream)
  {
    this.AssertDocument();
    // AssertDocument sits outside the try, so a missing document still throws. Every error raised
    // while saving becomes false.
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
  /// Saves the modified PDF file along with the given info in a output file.
  /// </summary>
  /// <param name="outputFile">The string specifing the output file <see cref="T:DraneZo.Document">pdf file</see> would be saved.</param>
  /// <returns>Returns true if the save was successful</returns>
  public bool SaveNewInfo(string outputFile)
  {
    // File.Create truncates an existing file. If the save returns false, that file is left behind
    // with whatever was written.
    using (Stream outputStream = (Stream) System.IO.File.Create(outputFile))
      return this.SaveNewInfo(outputStream);
  }

  /// <summary>Saves the document's info data to a Stream instance.</summary>
  /// <param name="destStream">The destination stream.</param>
  public override void Save(Stream destStream)
  {
    // Custom entries live only in the in-memory map until a save copies them into the document.
    this.ApplyCustomInfo();
    this.Document.Save(destStream);
  }

  /// <summary>Saves the document's info data to a file.</summary>
  /// <param name="destFile">The destination file.</param>
  public override void Save(string destFile)
  {
    this.ApplyCustomInfo();
    this.Document.Save(destFile);
  }

  private void ApplyCustomInfo()
  {
    this.AssertDocument();
    // Custom entries are cleared and rewritten from Header, so a key removed from Header does not
    // reach the saved file.
    this.Document.Info.ClearCustomData();
    foreach (KeyValuePair<string, string> keyValuePair in this.Header)
      this.Document.Info.Add(keyValuePair.Key, keyValuePair.Value);
  }

  /// <summary>Sets the meta info.</summary>
  /// <param name="name">The name.</param>
  /// <param name="value">The value.</param>
  public void SetMetaInfo(string name, string value)
  {
    this.AssertDocument();
    // Replaces any existing value for the name. The change reaches the document only on Save. A
    // null name throws from the dictionary.
    if (this.customInfo.ContainsKey(name))
      this.customInfo.Remove(name);
    this.customInfo.Add(name, value);
  }

  /// <summary>Saves the new info with XMP.</summary>
  /// <param name="outputFileName">Name of the output file.</param>
  /// <returns>
  ///   <c>true</c> if [is save new info with XMP] [the specified output file name]; otherwise, <c>false</c>.</returns>
  public bool SaveNewInfoWithXmp(string outputFileName)
  {
    PdfXmpMetadata pdfXmpMetadata = new PdfXmpMetadata();
    // Reloads the source from the path remembered at binding and copies values onto that fresh
    // copy. The only change to this.Document is the namespace registration below.
    pdfXmpMetadata.BindPdf(this.lastInputFile);
    Document document = pdfXmpMetadata.Document;
    this.Document.Metadata.RegisterNamespaceUri("xml", "http://www.w3.org/XML/1998/namespace");
    // Each non-null standard field goes into the copy's Info dictionary and into the matching XMP
    // property. Null fields keep whatever the reloaded file has.
    if (this.Author != null)
    {
      document.Info.Author = this.Author;
      // In XMP, Dublin Core creator, title and description are array values, hence the one-element
      // arrays for Author, Subject and Title.
      pdfXmpMetadata["dc:creator"] = new XmpValue(new XmpValue[] { new XmpValue(this.Author, true) });
    }
    if (this.Creator != null)
    {
      document.Info.Creator = this.Creator;
      pdfXmpMetadata["xmp:CreatorTool"] = new XmpValue(this.Creator, true);
    }
    if (this.Keywords != null)
    {
      document.Info.Keywords = this.Keywords;
      pdfXmpMetadata["pdf:Keywords"] = new XmpValue(this.Keywords, true);
    }
    if (this.Subject != null)
    {
      document.Info.Subject = this.Subject;
      pdfXmpMetadata["dc:description"] = new XmpValue(new XmpValue[] { new XmpValue(this.Subject, true) });
    }
    if (this.Title != null)
    {
      document.Info.Title = this.Title;
      pdfXmpMetadata["dc:title"] = new XmpValue(new XmpValue[] { new XmpValue(this.Title, true) });
    }
    pdfXmpMetadata["xmp:MetadataDate"] = new XmpValue(StringTable.GetString(8476055));
    if (this.CreationDate != null)
    {
      document.Info.CreationDate = this.Document.Info.CreationDate;
      pdfXmpMetadata["xmp:CreateDate"] = new XmpValue(PdfFileInfo.FormatXmpDate(this.Document.Info.CreationDate));
    }
    if (this.ModDate != null)
    {
      document.Info.ModDate = this.Document.Info.ModDate;
      pdfXmpMetadata["xmp:ModifyDate"] = new XmpValue(PdfFileInfo.FormatXmpDate(this.Document.Info.ModDate));
    }
    // Each custom entry becomes an XMP property named ans:info/ans: followed by its key.
    foreach (KeyValuePair<string, string> keyValuePair in this.customInfo)
    {
      pdfXmpMetadata.RegisterNamespaceURI("ans", "http://ns.adobe.com/pdfinfoxmp/1.0/");
      pdfXmpMetadata.Add("ans:info/ans:" + keyValuePair.Key, new XmpValue(keyValuePair.Value, true));
    }
    // Removed first so that keys already present in the reloaded file are replaced rather than
    // added a second time.
    foreach (string key in this.Header.Keys)
      document.Info.Remove(key);
    foreach (KeyValuePair<string, string> keyValuePair in this.Header)
      document.Info.Add(keyValuePair.Key, keyValuePair.Value);
    // Unlike SaveNewInfo, errors here are not caught, so when the method returns, the result is
    // always true.
    document.Save(outputFileName);
    pdfXmpMetadata.Close();
    return true;
  }

  private static string FormatXmpDate(DateTime dateTime)
  {
    // Seconds precision followed by the UTC offset in +hh:mm form, for example a suffix of
    // "+02:00".
    return dateTime.ToString("yyyy-MM-ddTHH:mm:ss", (IFormatProvider) DateTimeFormatInfo.InvariantInfo) + dateTime.ToString("zzz", (IFormatProvider) DateTimeFormatInfo.InvariantInfo);
  }

  /// <summary>Gets the type of the permission specified.</summary>
  /// <value>The type of the password.</value>
  public PasswordType PasswordType
  {
    get
    {
      // As in IsEncrypted, the inaccessible state is answered before anything touches Document.
      if (this.isInaccessible)
        return DraneZo.PasswordType.Inaccessible;
      if (this.Document != null && this.IsEncrypted)
      {
        IEncryptionHelper encryptionHelper = this.Document.EngineDocument.GetContext().GetIterator();
        if (encryptionHelper.CheckOwnerPassword(encryptionHelper.GetOwnerPassword()))
          return DraneZo.PasswordType.User;
        return DraneZo.PasswordType.Owner;
      }
      return DraneZo.PasswordType.None;
    }
  }

  /// <summary>Gets a value indicating whether [has open password].</summary>
  /// <value>
  ///   <c>true</c> if [has open password]; otherwise, <c>false</c>.</value>
  public bool HasOpenPassword
  {
    get
    {
      // Null when no document is bound. It is only dereferenced in the User and Owner cases, which
      // PasswordType returns only when a document is present.
      IEncryptionHelper encryptionHelper = this.Document?.EngineDocument.GetContext().GetIterator();
      switch (this.PasswordType)
      {
        case DraneZo.PasswordType.User:
          return encryptionHelper.GetOwnerPassword() != string.Empty;
        case DraneZo.PasswordType.Owner:
          return !encryptionHelper.CheckOwnerPassword(string.Empty);
        // A rejected password means the file needs one to be opened.
        case DraneZo.PasswordType.Inaccessible:
          return true;
        default:
          return false;
      }
    }
  }

  /// <summary>Gets a value indicating whether password has edit permission.</summary>
  /// <value>
  ///   <c>true</c> if [has edit password]; otherwise, <c>false</c>.</value>
  public bool HasEditPassword
  {
    get
    {
      switch (this.PasswordType)
      {
        case DraneZo.PasswordType.User:
          IEncryptionHelper encryptionHelper = this.Document.EngineDocument.GetContext().GetIterator();
          return !encryptionHelper.CheckUserPassword(encryptionHelper.GetOwnerPassword());
        case DraneZo.PasswordType.Inaccessible:
          // An inaccessible document gives no way to read its permissions, so this throws instead
          // of returning a guess.
          throw new InvalidPasswordException("PdfFileInfo has state Inaccessible. Password does not provide access to this document.");
        case DraneZo.PasswordType.Owner:
          return true;
        default:
          return false;
      }
    }
  }

  /// <summary>Closes this instance.</summary>
  public override void Close()
  {
    base.Close();
    this.lastInputStream = (Stream) null;
    this.lastInputFile = (string) null;
    // Also clears isInaccessible, so IsEncrypted and PasswordType no longer answer without
    // Document.
    this.customInfo = (Dictionary<string, string>) null;
    this.isPdfFile = false;
    this.isInaccessible = false;
    this.lastExceptionMessage = (string) null;
  }

  private bool HasInvalidContent()
  {
    string str1;
    Stream stream = this.Document.EngineDocument.GetInputStream();
    // Loading may leave the stream at any position, so reading starts from the beginning to scan
    // the whole file.
    stream.Seek(0L, SeekOrigin.Begin);
    StreamReader streamReader = new StreamReader(stream);
    str1 = streamReader.ReadToEnd();
    return this.HasInvalidContent(str1);
  }

  private bool HasInvalidContent(string content)
  {
    // Only text before the first "%%EOF" is examined. Content with no marker is not flagged.
    int length = content.IndexOf("%%EOF");
    if (length == -1)
      return false;
    string str = content.Substring(0, length);
    return this.ContainsCharsOutside(str, "0123456789AEBDEw <>");
  }

  private bool ContainsCharsOutside(string text, string allowed)
  {
    foreach (char ch in text)
    {
      if (!allowed.Contains(ch.ToString()))
        return true;
    }
    return false;
  }
}
