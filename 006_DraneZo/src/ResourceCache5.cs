/*
 * Keeps one font cache per document option holder, created on first use by GetInstance. Resolve
 * and LoadFont look a font up by a string key and create it on a miss, recording it in both font
 * maps. ReleaseUnused commits or flushes the fonts whose HasUnderline is true and drops their
 * keys. Binder2 mappings are kept apart from the fonts and keyed by a parent font whenever
 * HasKerning is true.
 */
using System.Collections.Generic;

#nullable disable

internal sealed partial class ResourceCache5 : IResolver2
{
  /// <summary>
  /// Maps a lookup key to its font; ReleaseUnused removes entries from here.
  /// </summary>
  private DefaultValueDictionary<string, IFontHost> fontsByKey = new DefaultValueDictionary<string, IFontHost>();
  /// <summary>
  /// Holds every font this cache created, even after ReleaseUnused drops its key, so IsCached still
  /// finds it.
  /// </summary>
  private DefaultValueDictionary<IFontHost, IFontHost> knownFonts = new DefaultValueDictionary<IFontHost, IFontHost>();
  /// <summary>
  /// Keyed by the normalized font, so a FontFile and its parent share one entry.
  /// </summary>
  private Dictionary<IFontHost, Binder2> binders = new Dictionary<IFontHost, Binder2>();

  internal ResourceCache5()
  {
  }

  public static ResourceCache5 GetInstance(DocumentContext context)
  {
    // The cache lives on the option holder, so every later call with the same context returns the
    // same instance.
    IOptionHolder userData = context.Context();
    ResourceCache5 cache = userData.GetLayout();
    if (cache == null)
    {
      cache = new ResourceCache5();
      userData.SetLayout(cache);
    }
    return cache;
  }

  public void ReleaseUnused()
  {
    string key;
    IFontHost font;
    // Keys are removed after the loop, so the key collection does not change while it is being
    // enumerated; fonts whose HasUnderline is false stay cached.
    List<string> releasedKeys = new List<string>();
    foreach (string candidate in this.fontsByKey.Keys)
    {
      key = candidate;
      font = this.fontsByKey[key];
      if (!font.HasUnderline())
        continue;
      // Flush runs only for a wrapper whose container name equals the StringDecoder2 string and
      // whose font file header version is at most 1.2; every other font is committed.
      if (!(font is PdfFontWrapper && ((PdfFontWrapper) font).GetWrappedTarget().GetContainer().GetName() == StringDecoder2.GetString(1580229009)) || font.GetDescriptor().GetFontFile().Header.GetVersion() > 1.2)
        font.Commit();
      else
        font.Flush();
      releasedKeys.Add(key);
    }
    foreach (string releasedKey in releasedKeys)
    {
      this.fontsByKey.Remove(releasedKey);
    }
  }

  public PdfFontWrapper Resolve(IDocumentNodeMap A_1, IDocumentNode3 A_2, bool A_3, bool A_4, out string A_5)
  {
    // The key always passes true, true and A_4, so A_3 does not change it; two calls differing
    // only in A_3 share one font, set up by the first call.
    string key = this.BuildKey(A_2, true, true, A_4);
    PdfFontWrapper font;
    if (!this.fontsByKey.ContainsKey(key))
    {
      font = (PdfFontWrapper) PdfObjectFactory.Wrap(PdfObjectFactory.CreateFromNode((DocumentContext) A_1, A_2));
      this.fontsByKey[key] = font;
      this.knownFonts[font] = font;
      // With both flags true the font is prepared; otherwise A_3 alone decides subsetting.
      if (A_3 && A_4)
        font.Prepare();
      else
        font.SetSubset(A_3);
    }
    else
      font = (PdfFontWrapper) this.fontsByKey[key];
    // The output name is looked up from the map on every call, hit or miss.
    A_5 = A_1.FindByNode(font).GetName();
    return font;
  }

  internal IFontHost LoadFont(IDocumentNodeMap A_1, FontDescriptor4 A_2, out string A_3)
  {
    string key = KeywordTable2.UnitName(A_2);
    IFontHost font;
    if (!this.fontsByKey.ContainsKey(key))
    {
      // Fonts built from a descriptor get neither Prepare nor SetSubset.
      font = PdfObjectFactory.CreateFromDescriptor((DocumentContext) A_1, A_2);
      this.fontsByKey[key] = font;
      this.knownFonts[font] = font;
    }
    else
      font = this.fontsByKey[key];
    A_3 = A_1.FindByNode(font).GetName();
    return font;
  }

  public void Register(IFontHost A_1, Binder2 A_2)
  {
    IFontHost key = A_1;
    if (key.HasKerning())
      key = ((FontFile) key).ParentFont();
    // The first binder registered for a font wins; later registrations are ignored.
    if (this.binders.ContainsKey(key))
      return;
    this.binders.Add(key, A_2);
  }

  public void Unregister(IFontHost A_1) => this.RemoveEntry(A_1);

  public void RemoveEntry(IFontHost A_1)
  {
    IFontHost key = A_1;
    if (key.HasKerning())
      key = ((FontFile) key).ParentFont();
    if (!this.binders.ContainsKey(key))
      return;
    this.binders.Remove(key);
  }

  public Binder2 FindMapping(IFontHost A_1)
  {
    Binder2 binder = (Binder2) null;
    IFontHost key = A_1;
    if (key.HasKerning())
      key = ((FontFile) key).ParentFont();
    return this.binders.TryGetValue(key, out binder) ? binder : (Binder2) null;
  }

  public bool IsCached(IFontHost A_1)
  {
    // A FontFile is resolved to its parent, and that parent is cast to PdfFontWrapper.
    PdfFontWrapper wrapper = A_1 as PdfFontWrapper;
    if (wrapper == null)
    {
      FontFile fontFile = A_1 as FontFile;
      if (fontFile != null)
        wrapper = (PdfFontWrapper) fontFile.ParentFont();
    }
    return wrapper != null && this.knownFonts.ContainsKey(wrapper);
  }
}
