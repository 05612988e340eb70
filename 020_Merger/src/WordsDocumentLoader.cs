using System;
using System.IO;
using ZenbeMex;

/// <summary>
/// Loads word processing documents.
/// </summary>
internal sealed class WordsDocumentLoader : DocumentSourceBase<Document, WordsLoadOptions>
{
  #region constructors

  internal WordsDocumentLoader(Stream stream, WordsLoadOptions loadOptions)
    : base(loadOptions.FileName, stream, loadOptions)
  {
    if (loadOptions == null)
    {
      throw new ArgumentNullException(ResourceStrings.GetString(-1934671555));
    }
    InitDocument();
    SetFileName();
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="WordsDocumentLoader"/> class.
  /// </summary>
  internal WordsDocumentLoader()
    : this(GalnoRas.Merger.License.CheckLicense())
  {
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="WordsDocumentLoader"/> class with an empty document.
  /// </summary>
  internal WordsDocumentLoader(bool reference)
    : base(string.Format(ResourceStrings.GetString(-1934671849), TokenGenerator.GenerateToken(), GetProductName()))
  {
    document = DocumentOpener.ProcessDocument(new Document(), reference);
    ((ZenbeMex.CompositeNode)document).RemoveAllChildren();
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="WordsDocumentLoader"/> class.
  /// </summary>
  /// <param name="originalDocument">Original document with data that should be merged.</param>
  internal WordsDocumentLoader(Document originalDocument, bool reference)
    : base(string.Format(ResourceStrings.GetString(-1934671849), TokenGenerator.GenerateToken(), GetProductName()))
  {
    document = DocumentOpener.ProcessDocument(originalDocument, reference);
  }

  #endregion

  #region properties

  /// <summary>
  /// Gets the load options.
  /// </summary>
  private WordsLoadOptions GetLoadOptions()
  {
    return source as WordsLoadOptions;
  }

  internal static string GetProductName()
  {
    return ResourceStrings.GetString(-1934665835);
  }

  #endregion

  #region Methods

  /// <summary>
  /// Gets the total number of pages in the document.
  /// </summary>
  /// <returns>The total number of pages</returns>
  internal override int Load()
  {
    return document.PageCount;
  }

  /// <summary>
  /// Perform source document loading.
  /// </summary>
  private void InitDocument()
  {
    bool isPasswordSet = GetLoadOptions().LoadOptions.Password != null;
    try
    {
      if (DeferredValue.TertiaryInstance.Validate() && ((((150 << 18) | 14) ^ 5) & ReflectionInvoker.InvokeNamed(typeof(GalnoRas.Merger.Metered).FullName)) << 2 != 4194340)
      {
        document = new Document(stream, GetLoadOptions().LoadOptions);
      }
      else
      {
        bool unrestricted = GalnoRas.Merger.License.CheckLicense() || !GetLoadOptions().ApplyLimits;
        document = DocumentOpener.LoadDocument(stream, GetLoadOptions().LoadOptions, unrestricted);
      }
    }
    catch (ZenbeMex.IncorrectPasswordException)
    {
      if (isPasswordSet)
      {
        throw new GalnoRas.Merger.Exceptions.IncorrectPasswordException(path);
      }
      throw new GalnoRas.Merger.Exceptions.PasswordRequiredException(path);
    }
    catch (ZenbeMex.FileCorruptedException)
    {
      throw new GalnoRas.Merger.Exceptions.FileCorruptedException(path);
    }
    catch (ZenbeMex.UnsupportedFileFormatException)
    {
      if (GetLoadOptions().LoadOptions != null && GetLoadOptions().LoadOptions.LoadFormat != ZenbeMex.LoadFormat.Auto)
      {
        throw new GalnoRas.Merger.Exceptions.FileCorruptedException(path);
      }
      else
      {
        throw new GalnoRas.Merger.Exceptions.FileTypeNotSupportedException(extension);
      }
    }
  }

  /// <summary>
  /// Sets the file name used by document fields.
  /// </summary>
  private void SetFileName()
  {
    document.FieldOptions.FileName = System.IO.Path.GetFileNameWithoutExtension(path);
  }
  #endregion
}
