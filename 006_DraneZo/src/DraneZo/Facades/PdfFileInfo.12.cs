/*
 * Wraps a loaded PDF document to read and edit its info entries, page geometry, encryption state
 * and XMP metadata. Each constructor, BindPdf overload and the obsolete InputFile/InputStream
 * setters load through an overload that catches load errors into lastError, isPasswordInvalid and
 * isValidPdf, so construction itself does not throw on a bad file. After a successful load,
 * LoadCustomHeaders copies the non-predefined info keys into customHeaders, which SetMetaInfo,
 * GetMetaInfo and Header then edit in memory. Those edits reach the document only when Save or
 * SaveNewInfoWithXmp writes them back. Most members call AssertDocument first, so they throw a
 * descriptive NullReferenceException when nothing is loaded.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using DraneZo.Security;

namespace DraneZo.Facades {
  public sealed class PdfFileInfo : SaveableFacade {
    private string sourceFile;

    private Stream sourceStream;

    /// <summary>
    /// Set true by a successful load and false when loading throws anything other than
    /// InvalidPasswordException; IsPdfFile reports it.
    /// </summary>
    private bool isValidPdf;

    /// <summary>
    /// Message of the last exception caught while loading; AssertDocument appends it to its error
    /// text.
    /// </summary>
    private string lastError;

    /// <summary>
    /// Info entries whose keys are not predefined; this map, not Document.Info, is the source that
    /// Save writes back as custom data.
    /// </summary>
    private Dictionary<string, string> customHeaders;

    /// <summary>
    /// True when loading failed with InvalidPasswordException; IsEncrypted and PasswordType then
    /// answer without needing a loaded document.
    /// </summary>
    private bool isPasswordInvalid;

    private bool useStrictValidation;

    public PdfFileInfo(Stream inputStream, string password) {
      sourceStream = inputStream;
      BindPdf(inputStream, password);
    }

    public PdfFileInfo(Stream inputStream, string password, ICustomSecurityHandler customSecurityHandler) {
      sourceStream = inputStream;
      BindPdf(inputStream, password, customSecurityHandler);
    }

    public PdfFileInfo(string inputFile, string password) {
      sourceFile = inputFile;
      BindPdf(inputFile, password);
    }

    public PdfFileInfo(string inputFile, string password, ICustomSecurityHandler customSecurityHandler) {
      sourceFile = inputFile;
      BindPdf(inputFile, password, customSecurityHandler);
    }

    /// <summary>
    /// Loads the headers inline instead of calling LoadCustomHeaders, so it skips the page lookup
    /// that the other load paths use as a readability check.
    /// </summary>
    public PdfFileInfo(Document document): base(document) {
      isValidPdf = true;
      customHeaders = new Dictionary<string, string>();
      foreach (KeyValuePair<string, string> kVP in Document.Info) {
        if (!DocumentInfo.IsPredefinedKey(kVP.Key))
          customHeaders.Add(kVP.Key, kVP.Value);
      }
    }

    /// <summary>
    /// Errors are recorded, not rethrown, so the facade stays usable for IsPdfFile, IsEncrypted and
    /// PasswordType checks; the three overloads below follow the same pattern.
    /// </summary>
    protected override void BindPdf(Stream srcStream, string password) {
      try {
        base.BindPdf(srcStream, password);
        LoadCustomHeaders();
      } catch (InvalidPasswordException invalidPasswordException) {
        lastError = invalidPasswordException.Message;
        isPasswordInvalid = true;
      } catch (Exception exception) {
        lastError = exception.Message;
        isValidPdf = false;
      }
    }

    protected override void BindPdf(string srcFile, string password) {
      try {
        base.BindPdf(srcFile, password);
        LoadCustomHeaders();
      } catch (InvalidPasswordException invalidPasswordException) {
        lastError = invalidPasswordException.Message;
        isPasswordInvalid = true;
      } catch (Exception exception) {
        lastError = exception.Message;
        isValidPdf = false;
      }
    }

    protected override void BindPdf(Stream srcStream, string password, ICustomSecurityHandler customSecurityHandler) {
      try {
        base.BindPdf(srcStream, password, customSecurityHandler);
        LoadCustomHeaders();
      } catch (InvalidPasswordException invalidPasswordException) {
        lastError = invalidPasswordException.Message;
        isPasswordInvalid = true;
      } catch (Exception exception) {
        lastError = exception.Message;
        isValidPdf = false;
      }
    }

    protected override void BindPdf(string srcFile, string password, ICustomSecurityHandler customSecurityHandler) {
      try {
        base.BindPdf(srcFile, password, customSecurityHandler);
        LoadCustomHeaders();
      } catch (InvalidPasswordException invalidPasswordException) {
        lastError = invalidPasswordException.Message;
        isPasswordInvalid = true;
      } catch (Exception exception) {
        lastError = exception.Message;
        isValidPdf = false;
      }
    }

    /// <summary>
    /// Unlike the overloads above, this one has no catch, so an exception from loading or from
    /// LoadCustomHeaders reaches the caller.
    /// </summary>
    public override void BindPdf(Document srcDoc) {
      base.BindPdf(srcDoc);
      LoadCustomHeaders();
    }

    private void LoadCustomHeaders() {
      AssertDocument();
      // These flags are set before the page lookup below; if that lookup throws, the caller's
      // catch sets isValidPdf back to false.
      isValidPdf = true;
      isPasswordInvalid = false;
      customHeaders = new Dictionary<string, string>();
      foreach (KeyValuePair<string, string> kVP in Document.Info) {
        if (!DocumentInfo.IsPredefinedKey(kVP.Key))
          customHeaders.Add(kVP.Key, kVP.Value);
      }
      // Accesses the page at index 1 only for its side effect, so any exception from that lookup
      // counts as a failed load in the calling BindPdf.
      _ = Document.Pages[1];
    }

    protected override void AssertDocument() {
      if (Document == null) {
        string text = "Document is not loaded";
        if (sourceFile != null)
          text = text + " from file " + sourceFile + ".";
        if (lastError != null)
          text = text + " Error: " + lastError + ".";
        throw new NullReferenceException(text);
      }
    }

    public string Author {
      get {
        AssertDocument();
        return Document.Info.Author;
      }
      set {
        AssertDocument();
        Document.Info.Author = value;
      }
    }

    public bool IsEncrypted {
      get {
        // Checked before AssertDocument, because a wrong password leaves no document, and such a
        // file is reported as encrypted.
        if (isPasswordInvalid)
          return true;
        AssertDocument();
        return Document.IsEncrypted;
      }
    }

    public bool IsPdfFile {
      get {
        // Strict mode adds a scan of the raw stream; that scan only runs when the load succeeded,
        // so Document is set by then.
        if (UseStrictValidation) {
          if (!isValidPdf)
            return false;
          return !HasInvalidContent();
        }
        return isValidPdf;
      }
    }

    public bool UseStrictValidation {
      get {
        return useStrictValidation;
      }
      set {
        useStrictValidation = value;
      }
    }

    public string CreationDate {
      get {
        AssertDocument();
        // Returns the raw stored string, or null when the key is absent, rather than a parsed
        // date.
        if (Document.Info.ContainsKey("CreationDate"))
          return Document.Info["CreationDate"];
        return null;
      }
      set {
        AssertDocument();
        // The incoming text is parsed as a PDF date through a string bound to the trailer, and the
        // parsed object's raw value is stored.
        Document.Info.CreationDate = PdfObjectFactory.ParseDate(new PdfString(Document.coreDocument.GetTrailer(), value)).RawValue();
      }
    }

    public string Creator {
      get {
        AssertDocument();
        return Document.Info.Creator;
      }
      set {
        AssertDocument();
        Document.Info.Creator = value;
      }
    }

    public bool HasCollection {
      get {
        AssertDocument();
        return Document.Collection != null;
      }
    }

    /// <summary>
    /// Hands out the live dictionary, so changes made by callers show up on the next Save; the
    /// setter replaces the whole map.
    /// </summary>
    public Dictionary<string, string> Header {
      get {
        return customHeaders;
      }
      set {
        customHeaders = value;
      }
    }

    [Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
    public string InputFile {
      get {
        return sourceFile;
      }
      set {
        sourceFile = value;
        // Passing null as the password goes through the catching overload, so a failed load only
        // sets the error fields.
        BindPdf(value, null);
      }
    }

    [Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
    public Stream InputStream {
      get {
        return sourceStream;
      }
      set {
        sourceStream = value;
        BindPdf(value, null);
      }
    }

    public string Keywords {
      get {
        AssertDocument();
        return Document.Info.Keywords;
      }
      set {
        AssertDocument();
        Document.Info.Keywords = value;
      }
    }

    public string ModDate {
      get {
        AssertDocument();
        if (Document.Info.ContainsKey("ModDate"))
          return Document.Info["ModDate"];
        return null;
      }
      set {
        AssertDocument();
        Document.Info.ModDate = PdfObjectFactory.ParseDate(new PdfString(Document.coreDocument.GetTrailer(), value)).RawValue();
      }
    }

    public int NumberOfPages {
      get {
        AssertDocument();
        return Document.Pages.Count;
      }
    }

    public string Producer {
      get {
        AssertDocument();
        return Document.Info.Producer;
      }
    }

    public string Subject {
      get {
        AssertDocument();
        return Document.Info.Subject;
      }
      set {
        AssertDocument();
        Document.Info.Subject = value;
      }
    }

    public string Title {
      get {
        AssertDocument();
        return Document.Info.Title;
      }
      set {
        AssertDocument();
        Document.Info.Title = value;
      }
    }

    public void ClearInfo() {
      AssertDocument();
      Document.Info.Clear();
      customHeaders.Clear();
    }

    public DocumentPrivilege GetDocumentPrivilege() {
      AssertDocument();
      return new DocumentPrivilege(Document.Permissions);
    }

    public string GetMetaInfo(string name) {
      AssertDocument();
      // Predefined keys always yield an empty string, even when SetMetaInfo stored one of them in
      // customHeaders.
      if (DocumentInfo.IsPredefinedKey(name))
        return string.Empty;
      if (customHeaders.ContainsKey(name))
        return customHeaders[name];
      return string.Empty;
    }

    public float GetPageHeight(int pageNum) {
      AssertDocument();
      // Rotating the page rectangle by the page's own rotation makes the size and offsets reported
      // by these four methods follow that rotation.
      Rectangle rectangle = Document.Pages[pageNum].Rect;
      rectangle.Rotate(Document.Pages[pageNum].Rotate);
      return (float)rectangle.Height;
    }

    public int GetPageRotation(int pageNum) {
      AssertDocument();
      // Any rotation other than the three listed maps to 0.
      return Document.Pages[pageNum].Rotate switch {
        Rotation.on90 => 90, 
        Rotation.on180 => 180, 
        Rotation.on270 => 270, 
        _ => 0, 
      };
    }

    public float GetPageWidth(int pageNum) {
      AssertDocument();
      Rectangle rectangle = Document.Pages[pageNum].Rect;
      rectangle.Rotate(Document.Pages[pageNum].Rotate);
      return (float)rectangle.Width;
    }

    public float GetPageXOffset(int pageNum) {
      AssertDocument();
      Rectangle rectangle = Document.Pages[pageNum].Rect;
      rectangle.Rotate(Document.Pages[pageNum].Rotate);
      return (float)rectangle.LLX;
    }

    public float GetPageYOffset(int pageNum) {
      AssertDocument();
      Rectangle rectangle = Document.Pages[pageNum].Rect;
      rectangle.Rotate(Document.Pages[pageNum].Rotate);
      return (float)rectangle.LLY;
    }

    public string GetPdfVersion() {
      AssertDocument();
      return Document.Version;
    }

    [Obsolete("Use Save(destination) method for saving facade results.")]
    public bool SaveNewInfo(Stream outputStream) {
      bool flag;
      // AssertDocument sits outside the try, so a missing document throws here while save errors
      // become false.
      AssertDocument();
      try {
        Save(outputStream);
        flag = true;
      } catch (Exception) {
        flag = false;
      }
      return flag;
    }

    public bool SaveNewInfo(string outputFile) {
      // The output file is created before saving and exists even when SaveNewInfo returns false.
      using (Stream stream = File.Create(outputFile)) {
        return SaveNewInfo(stream);
      }
    }

    public override void Save(Stream destStream) {
      ApplyCustomHeaders();
      Document.Save(destStream);
    }

    public override void Save(string destFile) {
      ApplyCustomHeaders();
      Document.Save(destFile);
    }

    private void ApplyCustomHeaders() {
      AssertDocument();
      // Custom data is cleared first, so keys removed from Header disappear from the saved
      // document instead of keeping their old values.
      Document.Info.ClearCustomData();
      foreach (KeyValuePair<string, string> item in Header) {
        Document.Info.Add(item.Key, item.Value);
      }
    }

    public void SetMetaInfo(string name, string value) {
      AssertDocument();
      // Removing before adding turns Add into an overwrite; without it a duplicate key would make
      // Add throw.
      if (customHeaders.ContainsKey(name))
        customHeaders.Remove(name);
      customHeaders.Add(name, value);
    }

    /// <summary>
    /// Reloads the file at sourceFile as a second document and copies this facade's non-null info
    /// values into both its Info dictionary and matching XMP properties, then saves that copy. It
    /// returns true unless an exception escapes.
    /// </summary>
    public bool SaveNewInfoWithXmp(string outputFileName) {
      PdfXmpMetadata pdfXmpMetadata = new PdfXmpMetadata();
      pdfXmpMetadata.BindPdf(sourceFile);
      Document document = pdfXmpMetadata.Document;
      Document.Metadata.RegisterNamespaceUri("x", "adobe:ns:meta/");
      if (Author != null) {
        document.Info.Author = Author;
        pdfXmpMetadata["dc:creator"] = new XmpValue(new XmpValue[] { new XmpValue(Author, isTrusted: true) });
      }
      if (Creator != null) {
        document.Info.Creator = Creator;
        pdfXmpMetadata["xmp:CreatorTool"] = new XmpValue(Creator, isTrusted: true);
      }
      if (Keywords != null) {
        document.Info.Keywords = Keywords;
        pdfXmpMetadata["pdf:Keywords"] = new XmpValue(Keywords, isTrusted: true);
      }
      if (Subject != null) {
        document.Info.Subject = Subject;
        pdfXmpMetadata["dc:description"] = new XmpValue(new XmpValue[] { new XmpValue(Subject, isTrusted: true) });
      }
      if (Title != null) {
        document.Info.Title = Title;
        pdfXmpMetadata["dc:title"] = new XmpValue(new XmpValue[] { new XmpValue(Title, isTrusted: true) });
      }
      // Without a Creator, the XMP creator tool gets a fixed default and Info.Creator is left as
      // it was.
      if (Creator == null)
        pdfXmpMetadata["xmp:CreatorTool"] = new XmpValue("DraneZo");
      if (CreationDate != null) {
        document.Info.CreationDate = Document.Info.CreationDate;
        pdfXmpMetadata["xmp:CreateDate"] = new XmpValue(FormatXmpDate(Document.Info.CreationDate));
      }
      if (ModDate != null) {
        document.Info.ModDate = Document.Info.ModDate;
        pdfXmpMetadata["xmp:ModifyDate"] = new XmpValue(FormatXmpDate(Document.Info.ModDate));
      }
      foreach (KeyValuePair<string, string> item in customHeaders) {
        // The namespace is registered again for every header; custom headers are written under the
        // "Custom:" prefix.
        pdfXmpMetadata.RegisterNamespaceURI("Custom", "http://ns.adobe.com/");
        pdfXmpMetadata.Add("Custom:" + item.Key, new XmpValue(item.Value, isTrusted: true));
      }
      // Existing entries are removed before adding them again, so Header values replace matching
      // keys in the copy instead of colliding with them.
      foreach (string key in Header.Keys) {
        document.Info.Remove(key);
      }
      foreach (KeyValuePair<string, string> item2 in Header) {
        document.Info.Add(item2.Key, item2.Value);
      }
      document.Save(outputFileName);
      pdfXmpMetadata.Close();
      return true;
    }

    private static string FormatXmpDate(DateTime dt) {
      // The sortable "s" pattern gives year-month-dayThh:mm:ss, and "zzz" appends an offset such
      // as +02:00, which together form an XMP timestamp.
      return dt.ToString("s") + dt.ToString("zzz", DateTimeFormatInfo.InvariantInfo);
    }

    public PasswordType PasswordType {
      get {
        if (isPasswordInvalid)
          return PasswordType.Inaccessible;
        if (Document != null && IsEncrypted) {
          IEncryptionInfo encryptionInfo = Document.coreDocument.GetTrailer().EncryptionInfo();
          // Whether the password used to open the file is allowed to edit decides between User and
          // Owner.
          if (encryptionInfo.CanEdit(encryptionInfo.GetPassword()))
            return PasswordType.User;
          return PasswordType.Owner;
        }
        return PasswordType.None;
      }
    }

    public bool HasOpenPassword {
      get {
        // With no document loaded the result is false, including after a wrong password, before
        // PasswordType is even read.
        IEncryptionInfo encryptionInfo = Document?.coreDocument.GetTrailer().EncryptionInfo();
        if (encryptionInfo != null) {
          switch (PasswordType) {
            case PasswordType.Inaccessible:
              return true;
            case PasswordType.User:
              // User: true when the password used to open the file was not empty.
              return encryptionInfo.GetPassword() != string.Empty;
            case PasswordType.Owner:
              // Owner: true when the empty password does not grant editing.
              return !encryptionInfo.CanEdit(string.Empty);
            case PasswordType.None:
              return false;
          }
        }
        return false;
      }
    }

    public bool HasEditPassword {
      get {
        switch (PasswordType) {
          case PasswordType.User: {
            IEncryptionInfo encryptionInfo = Document.coreDocument.GetTrailer().EncryptionInfo();
            // User: true unless the password used to open the file is itself the owner password.
            return !encryptionInfo.IsOwnerPassword(encryptionInfo.GetPassword());
          }
          case PasswordType.Inaccessible:
            throw new InvalidPasswordException("Document is inaccessible.");
          case PasswordType.Owner:
            return true;
          case PasswordType.None:
            return false;
        }
        return false;
      }
    }

    /// <summary>
    /// Resets the load state so a later BindPdf starts clean; UseStrictValidation keeps its value.
    /// </summary>
    public override void Close() {
      base.Close();
      sourceStream = null;
      sourceFile = null;
      customHeaders = null;
      isValidPdf = false;
      isPasswordInvalid = false;
      lastError = null;
    }

    private bool HasInvalidContent() {
      Stream stream = Document.coreDocument.GetStream();
      // Rewinds the document's underlying stream before the scan, and leaveOpen keeps that stream
      // usable after the reader is disposed.
      stream.Seek(0L, SeekOrigin.Begin);
      string data = string.Empty;
      using (StreamReader streamReader = new StreamReader(stream, System.Text.Encoding.UTF8, true, 1024, true)) {
        data = streamReader.ReadToEnd();
      }
      return CheckContent(data);
    }

    private bool CheckContent(string data) {
      int num = data.IndexOf("%%EOF");
      // A file with no "%%EOF" marker counts as having no invalid content.
      if (num == -1)
        return false;
      string data2 = data.Substring(0, num);
      // Only the text before the first "%%EOF" is checked; for example "abc%%EOF" gives false and
      // "aB%%EOF" gives true because of 'B'.
      return ContainsDisallowedCharacters(data2, "abcdefghijklmnopqrstuvwxyz");
    }

    private bool ContainsDisallowedCharacters(string data, string allowed) {
      // Returns at the first character not in allowed; an empty string yields false.
      foreach (char c in data) {
        if (!allowed.Contains(c.ToString()))
          return true;
      }
      return false;
    }
  }
}
