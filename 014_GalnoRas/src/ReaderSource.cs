/*
 * Loads a word-processing document from the source stream, using options translated from the
 * conversion's load options, then post-processes its fields, layout, fonts, hyphenation and
 * barcodes. GetPageCount2 drives the load, while DetectEncryption and GetDocumentInfo read format
 * details separately, with the encryption result cached after its first detection. The font
 * folders passed to the constructor decide which font sources the loader uses. When requested, the
 * nested callback limits external resource loading to a whitelist.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZenbeMex;
using ZenbeMex.Fields;
using ZenbeMex.Fonts;
using ZenbeMex.Loading;
using ZenbeMex.Shaping.HarfBuzz;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.Options.Load;

internal sealed partial class ReaderSource : WordsDocumentWrapper, IDocumentLoader2, IArchiveDocument
{
  /// <summary>
  /// Never null, because the constructor substitutes an empty list, which BuildFontSources treats
  /// as a request for the default sources.
  /// </summary>
  private readonly List<string> fontSources;
  /// <summary>
  /// Null until DetectEncryption first runs; after that it holds the answer.
  /// </summary>
  private bool? encryptedCache;

  internal ReaderSource(ConvertRequestBuilder request, List<string> fontFolders) : this(request, fontFolders, new ConverterRegistry())
  {
  }
  internal ReaderSource(ConvertRequestBuilder request, List<string> fontFolders, LoadSettings settings) : base(request, settings)
  {
    fontSources = fontFolders ?? new List<string>();
  }
  public override void GetPageCount2()
  {
    WordProcessingLoadOptions loadOptions = ToWordProcessingOptions(GetLoadOptions());
    ZenbeMex.Loading.LoadOptions wordsOptions = ToAsposeLoadOptions(loadOptions);
    try
    {
      // A wrong-password error from the loader becomes PasswordRequiredException when no password
      // was supplied, and the conversion's own IncorrectPasswordException otherwise.
      document = DocumentLoader2.LoadCadWithOptions(GetSourceStream(), wordsOptions);
    }
    catch (ZenbeMex.IncorrectPasswordException)
    {
      if (string.IsNullOrEmpty(loadOptions.Password))
      {
        throw new PasswordRequiredException(GetLoadOptions());
      }
      throw new GalnoRas.Conversion.Exceptions.IncorrectPasswordException();
    }
    // Fields are unlinked right after loading, before any of the layout or field updates below.
    UnlinkFields(document);
    ApplyPostLoadOptions(loadOptions);
    if (loadOptions.UseTextShaper)
    {
      GetDocument().LayoutOptions.TextShaperFactory = HarfBuzzTextShaperFactory.Instance;
    }
    document.HyphenationOptions.AutoHyphenation = loadOptions.HyphenationOptions.AutoHyphenation;
    document.HyphenationOptions.HyphenateCaps = loadOptions.HyphenationOptions.HyphenateCaps;
    ApplyBarcodeGenerator(document);
  }
  public bool DetectEncryption()
  {
    if (encryptedCache.HasValue)
    {
      return encryptedCache.Value;
    }
    // Rewinds first so the format check always starts at byte 0, whatever was read earlier.
    GetSourceStream().Seek(0L, SeekOrigin.Begin);
    ZenbeMex.FileFormatInfo formatInfo = FileFormatUtil.DetectFileFormat(GetSourceStream());
    encryptedCache = formatInfo.IsEncrypted;
    return encryptedCache.Value;
  }
  public override IDocumentInfo GetDocumentInfo()
  {
    return new WordProcessingDocumentInfo(GetDocument(), DetectEncryption(), GetLoadOptions(), GetLoadOptions());
  }
  private static WordProcessingLoadOptions ToWordProcessingOptions(GalnoRas.Conversion.Options.Load.LoadOptions options)
  {
    // Null options, or options of another kind, are replaced by fresh defaults, so the caller
    // always gets an instance.
    WordProcessingLoadOptions wordOptions = options as WordProcessingLoadOptions;
    if (wordOptions == null)
    {
      wordOptions = new WordProcessingLoadOptions();
    }
    return wordOptions;
  }
  private ZenbeMex.Loading.LoadOptions ToAsposeLoadOptions(WordProcessingLoadOptions options)
  {
    var wordsOptions = new ZenbeMex.Loading.LoadOptions();
    wordsOptions.FontSettings = new ZenbeMex.Fonts.FontSettings();
    wordsOptions.FontSettings.SetFontsSources(BuildFontSources(fontSources));
    wordsOptions.FontSettings.SubstitutionSettings.FontInfoSubstitution.Enabled = options.FontInfoSubstitutionEnabled;
    wordsOptions.FontSettings.SubstitutionSettings.FontConfigSubstitution.Enabled = options.FontConfigSubstitutionEnabled;
    wordsOptions.FontSettings.SubstitutionSettings.FontNameSubstitution.Enabled = options.FontNameSubstitutionEnabled;
    // The whitelist callback is attached only when external resources are to be skipped.
    if (options.SkipExternalResources)
    {
      wordsOptions.ResourceLoadingCallback = new ResourceWhitelistCallback(options);
    }
    FontSubstitution.ApplyToFontSettings(wordsOptions.FontSettings, options);
    // A password is set only when it is non-empty.
    if (!string.IsNullOrEmpty(options.Password))
    {
      wordsOptions.Password = options.Password;
    }
    return wordsOptions;
  }
  private void ApplyPostLoadOptions(WordProcessingLoadOptions options)
  {
    // Any exception from date locking, layout or field updates is discarded so loading continues.
    // Font embedding below runs either way.
    try
    {
      if (options.KeepDateFieldOriginalValue)
      {
        LockDateField();
      }
      if (options.UpdatePageLayout)
      {
        GetDocument().UpdatePageLayout();
      }
      if (options.UpdateFields)
      {
        GetDocument().UpdateFields();
        RefreshToc();
      }
    }
    catch
    {
    }
    SetFontEmbedding(options.EmbedTrueTypeFonts);
  }
  /// <summary>
  /// Only the first TOC field is considered. If its displayed result differs from a resource string
  /// the loop stops; otherwise its custom styles are cleared and fields are updated once more.
  /// </summary>
  private void RefreshToc()
  {
    foreach (Field field in GetDocument().Range.Fields)
    {
      var toc = field as FieldToc;
      if (toc != null)
      {
        if (!(toc.DisplayResult == ResourceStrings.dgc(1061121774)))
        {
          break;
        }
        toc.CustomStyles = null;
        GetDocument().UpdateFields();
        return;
      }
    }
  }
  /// <summary>
  /// Locks only the first date field found; any later date fields are left as they are.
  /// </summary>
  private void LockDateField()
  {
    foreach (Field field in GetDocument().Range.Fields)
    {
      var dateField = field as FieldDate;
      if (dateField != null)
      {
        dateField.IsLocked = true;
        return;
      }
    }
  }
  /// <summary>
  /// Installs the barcode generator and updates fields again only when at least one barcode display
  /// field exists.
  /// </summary>
  private static void ApplyBarcodeGenerator(ZenbeMex.Document wordsDocument)
  {
    if (wordsDocument.Range.Fields.OfType<FieldDisplayBarcode>().Any())
    {
      wordsDocument.FieldOptions.BarcodeGenerator = new BarcodeImageGenerator();
      wordsDocument.UpdateFields();
    }
  }
  /// <summary>
  /// A single flag drives embedding of system fonts, embedding of TrueType fonts and font
  /// subsetting together.
  /// </summary>
  private void SetFontEmbedding(bool embed)
  {
    GetDocument().FontInfos.EmbedSystemFonts = embed;
    GetDocument().FontInfos.EmbedTrueTypeFonts = embed;
    GetDocument().FontInfos.SaveSubsetFonts = embed;
  }
  private static void UnlinkFields(ZenbeMex.Document wordsDocument)
  {
    // The filter delegate is created on first use and cached in PredicateCache, and each field it
    // accepts is unlinked.
    foreach (Field field in wordsDocument.Range.Fields.Where(PredicateCache.FieldFilter ?? (PredicateCache.FieldFilter = new Func<Field, bool>(PredicateCache.Instance.dyy))))
    {
      field.Unlink();
    }
  }
  public IEnumerable<ArchiveEntry2> GetEnumerator()
  {
    return new ReaderEntryEnumerator(-2) { dzf = this };
  }
  /// <summary>
  /// A null or empty folder list falls back to the library's default sources. Otherwise the system
  /// source comes first, followed by one folder source per entry, so two folders give three
  /// sources.
  /// </summary>
  private static FontSourceBase[] BuildFontSources(IList<string> folders)
  {
    if (folders == null || folders.Count == 0)
    {
      return ZenbeMex.Fonts.FontSettings.DefaultInstance.GetFontsSources();
    }
    var sources = new List<FontSourceBase>
    {
      new SystemFontSource()
    };
    foreach (string folder in folders)
    {
      sources.Add(new FolderFontSource(folder, true));
    }
    return sources.ToArray();
  }

  [System.Serializable]
  private sealed partial class PredicateCache
  {
    /// <summary>
    /// Lazily assigned delegate caches, shared by all instances.
    /// </summary>
    public static Func<Field, bool> FieldFilter;
    public static Func<ZenbeMex.Drawing.Shape, bool> ShapeFilter;
    public static readonly PredicateCache Instance = new PredicateCache();
  }

  private sealed partial class ResourceWhitelistCallback : IResourceLoadingCallback
  {
    private readonly IList<string> whitelistedResources;
    public ResourceWhitelistCallback(IResourceLoadingOptions options)
    {
      // A null whitelist is treated as empty.
      whitelistedResources = options.WhitelistedResources ?? new List<string>();
    }
    /// <summary>
    /// Skips a resource unless the closure's predicate accepts at least one whitelisted entry, so
    /// with an empty whitelist every resource is skipped.
    /// </summary>
    public ResourceLoadingAction ResourceLoading(ResourceLoadingArgs args)
    {
      var closure = new ResourceClosure();
      closure.Args = args;
      if (!whitelistedResources.Any(new Func<string, bool>(closure.dzb)))
      {
        return ResourceLoadingAction.Skip;
      }
      return ResourceLoadingAction.Default;
    }

    internal sealed partial class ResourceClosure
    {
      public ResourceLoadingArgs Args;
    }
  }
}
