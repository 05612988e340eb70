/// <summary>
/// Reads and edits entries of a PDF-style dictionary through fixed keys taken from StringTable2.
/// Most getters test for a key with __n2df2806579443dbb33beeca3, fetch it with
/// __n85d06b0286da354e233fcb2b and convert it through GetSource, GetLayout, GetAttributes or
/// GetRect. When the key is absent they return null. The GetFont-named getters and two others
/// return the raw entry instead. Four content accessors wrap an entry's stream with
/// PdfObjectFactory.gcww and cache the result in a field. __n54ba7c298c6a7cd4b1eade5e uses the
/// getters to set two numbers to 1.0 and to replace two entries, but only when those entries exist.
/// </summary>
internal sealed class ContentContext : PdfDictionary, IDictionaryNode, INamedObjectCollection, IDocumentObject, INodeBase, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDocumentObject>>, System.Collections.IEnumerable
{
  private IMatrixSource primaryContent;
  private IMatrixSource secondaryContent;
  private IMatrixSource tertiaryContent;
  private IMatrixSource quaternaryContent;

  public ContentContext(INodeBase owner)
    : base(owner)
  {
    // Every new context starts with this one entry: a StringTable2 key paired with an object that
    // PdfObjectFactory.gcst builds from another table string.
    this.__n015ae0946d4d309b01699e0f(StringTable2.ezih(936656685), (IDocumentObject) PdfObjectFactory.gcst(StringTable2.ezih(936606555)));
  }

  [System.Runtime.CompilerServices.SpecialName]
  public INumericValue GetAnnotationOne()
  {
    // Looks the key up twice, once to test for it and once to fetch it, and caches nothing. A
    // later change to the entry therefore shows on the next call. A missing key yields null rather
    // than an exception.
    return this.__n2df2806579443dbb33beeca3(StringTable2.ezih(937254932)) ? this.__n85d06b0286da354e233fcb2b(StringTable2.ezih(937254932)).GetSource() : (INumericValue) null;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public INumericValue GetAnnotationTwo()
  {
    return this.__n2df2806579443dbb33beeca3(StringTable2.ezih(937254947)) ? this.__n85d06b0286da354e233fcb2b(StringTable2.ezih(937254947)).GetSource() : (INumericValue) null;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public INumericValue GetAnnotationThree()
  {
    return this.__n2df2806579443dbb33beeca3(StringTable2.ezih(936837582)) ? this.__n85d06b0286da354e233fcb2b(StringTable2.ezih(936837582)).GetSource() : (INumericValue) null;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public INumericValue GetAnnotationFour()
  {
    return this.__n2df2806579443dbb33beeca3(StringTable2.ezih(937254970)) ? this.__n85d06b0286da354e233fcb2b(StringTable2.ezih(937254970)).GetSource() : (INumericValue) null;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public IItemList3 GetResourceOne()
  {
    // Same test-then-fetch pattern, but the entry is converted through GetLayout, so the result is
    // an IItemList3 or null.
    return this.__n2df2806579443dbb33beeca3(StringTable2.ezih(936640881)) ? this.__n85d06b0286da354e233fcb2b(StringTable2.ezih(936640881)).GetLayout() : (IItemList3) null;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public ITextBlock __n6d5c667cecf7eba8d51f35e5()
  {
    // Same pattern with GetAttributes, yielding an ITextBlock or null.
    return this.__n2df2806579443dbb33beeca3(StringTable2.ezih(937254961)) ? this.__n85d06b0286da354e233fcb2b(StringTable2.ezih(937254961)).GetAttributes() : (ITextBlock) null;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public IFlagHolder GetActionOne()
  {
    // Same pattern with GetRect, yielding an IFlagHolder or null.
    return this.__n2df2806579443dbb33beeca3(StringTable2.ezih(937207784)) ? this.__n85d06b0286da354e233fcb2b(StringTable2.ezih(937207784)).GetRect() : (IFlagHolder) null;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public INumericValue GetAnnotationFive()
  {
    return this.__n2df2806579443dbb33beeca3(StringTable2.ezih(937255368)) ? this.__n85d06b0286da354e233fcb2b(StringTable2.ezih(937255368)).GetSource() : (INumericValue) null;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public IItemList3 GetResourceThree()
  {
    return this.__n2df2806579443dbb33beeca3(StringTable2.ezih(936650543)) ? this.__n85d06b0286da354e233fcb2b(StringTable2.ezih(936650543)).GetLayout() : (IItemList3) null;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public IMatrixSource PrimaryContent()
  {
    // The wrapper is built once from the entry's stream and then reused. Later edits to the entry
    // are not seen once the field is set. While the key is missing the field stays null, and every
    // call checks the dictionary again.
    if (this.primaryContent == null && this.__n2df2806579443dbb33beeca3(StringTable2.ezih(937216011)))
    {
      IContentStream2 stream = this.__n85d06b0286da354e233fcb2b(StringTable2.ezih(937216011)).GetDocument();
      this.primaryContent = PdfObjectFactory.gcww(stream);
    }
    return this.primaryContent;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public IDocumentObject SecondaryContent()
  {
    // Unlike PrimaryContent, this accessor returns IDocumentObject, so callers get either the
    // cached wrapper or the raw entry and must check which.
    if (this.secondaryContent == null && this.__n2df2806579443dbb33beeca3(StringTable2.ezih(937255366)))
    {
      IDocumentObject entry = this.__n85d06b0286da354e233fcb2b(StringTable2.ezih(937255366));
      // Only an entry that reports IsString is wrapped and cached. Any other entry is returned as
      // is without caching, so it is looked up again on every call.
      if (entry.IsString())
      {
        IContentStream2 stream = entry.GetDocument();
        this.secondaryContent = PdfObjectFactory.gcww(stream);
      }
      else
        return entry;
    }
    return this.secondaryContent;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public IMatrixSource TertiaryContent()
  {
    // Same lazy, cache-once behaviour as PrimaryContent, keyed by a different table string.
    if (this.tertiaryContent == null && this.__n2df2806579443dbb33beeca3(StringTable2.ezih(937255388)))
    {
      IContentStream2 stream = this.__n85d06b0286da354e233fcb2b(StringTable2.ezih(937255388)).GetDocument();
      this.tertiaryContent = PdfObjectFactory.gcww(stream);
    }
    return this.tertiaryContent;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public IDocumentObject QuaternaryContent()
  {
    // Mirrors SecondaryContent: an entry with IsString is wrapped and cached, and any other entry
    // comes back raw and uncached.
    if (this.quaternaryContent == null && this.__n2df2806579443dbb33beeca3(StringTable2.ezih(937255402)))
    {
      IDocumentObject entry = this.__n85d06b0286da354e233fcb2b(StringTable2.ezih(937255402));
      if (entry.IsString())
      {
        IContentStream2 stream = entry.GetDocument();
        this.quaternaryContent = PdfObjectFactory.gcww(stream);
      }
      else
        return entry;
    }
    return this.quaternaryContent;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public IDocumentObject GetFontOne()
  {
    // Returns the stored object itself with no conversion, or null when the key is absent.
    return this.__n2df2806579443dbb33beeca3(StringTable2.ezih(936404228)) ? this.__n85d06b0286da354e233fcb2b(StringTable2.ezih(936404228)) : (IDocumentObject) null;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public IDocumentObject __n49b00fee055a0c8505defca9()
  {
    return this.__n2df2806579443dbb33beeca3(StringTable2.ezih(937255399)) ? this.__n85d06b0286da354e233fcb2b(StringTable2.ezih(937255399)) : (IDocumentObject) null;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public IDocumentObject GetFontThree()
  {
    return this.__n2df2806579443dbb33beeca3(StringTable2.ezih(937255421)) ? this.__n85d06b0286da354e233fcb2b(StringTable2.ezih(937255421)) : (IDocumentObject) null;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public INumericValue __n6f300ae395aead13edf29c38()
  {
    return this.__n2df2806579443dbb33beeca3(StringTable2.ezih(937255412)) ? this.__n85d06b0286da354e233fcb2b(StringTable2.ezih(937255412)).GetSource() : (INumericValue) null;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public INumericValue GetAnnotationSeven()
  {
    return this.__n2df2806579443dbb33beeca3(StringTable2.ezih(937168315)) ? this.__n85d06b0286da354e233fcb2b(StringTable2.ezih(937168315)).GetSource() : (INumericValue) null;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public IFlagHolder __n383eedce909a665dde5eda28()
  {
    return this.__n2df2806579443dbb33beeca3(StringTable2.ezih(937168379)) ? this.__n85d06b0286da354e233fcb2b(StringTable2.ezih(937168379)).GetRect() : (IFlagHolder) null;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public IDocumentObject __ne6edfd034392301e3fe0fdae()
  {
    return this.__n2df2806579443dbb33beeca3(StringTable2.ezih(936635783)) ? this.__n85d06b0286da354e233fcb2b(StringTable2.ezih(936635783)) : (IDocumentObject) null;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public IDocumentObject GetFontFive()
  {
    return this.__n2df2806579443dbb33beeca3(StringTable2.ezih(936620272)) ? this.__n85d06b0286da354e233fcb2b(StringTable2.ezih(936620272)) : (IDocumentObject) null;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public INumericValue GetAnnotationEight()
  {
    return this.__n2df2806579443dbb33beeca3(StringTable2.ezih(936635784)) ? this.__n85d06b0286da354e233fcb2b(StringTable2.ezih(936635784)).GetSource() : (INumericValue) null;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public INumericValue GetAnnotationNine()
  {
    return this.__n2df2806579443dbb33beeca3(StringTable2.ezih(936732532)) ? this.__n85d06b0286da354e233fcb2b(StringTable2.ezih(936732532)).GetSource() : (INumericValue) null;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public IFlagHolder __nb4f8707f98f63dec097f86a0()
  {
    return this.__n2df2806579443dbb33beeca3(StringTable2.ezih(936635806)) ? this.__n85d06b0286da354e233fcb2b(StringTable2.ezih(936635806)).GetRect() : (IFlagHolder) null;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public IFlagHolder GetActionFour()
  {
    return this.__n2df2806579443dbb33beeca3(StringTable2.ezih(937262068)) ? this.__n85d06b0286da354e233fcb2b(StringTable2.ezih(937262068)).GetRect() : (IFlagHolder) null;
  }

  public void __n54ba7c298c6a7cd4b1eade5e()
  {
    // Each getter call repeats the dictionary lookup, so the value is fetched once for the test
    // and again for SetValue. Both numeric entries end up at 1.0 only if they already exist;
    // nothing is added.
    if (this.GetAnnotationNine() != null)
      this.GetAnnotationNine().SetValue(1.0);
    if (this.GetAnnotationEight() != null)
      this.GetAnnotationEight().SetValue(1.0);
    // The entry is replaced through __n0b2088b2941d5cfd5cadc479 with a freshly built object only
    // when the key is already present.
    if (this.__ne6edfd034392301e3fe0fdae() != null)
      this.__n0b2088b2941d5cfd5cadc479(StringTable2.ezih(936635783), (IDocumentObject) PdfObjectFactory.gcst(StringTable2.ezih(936648551)));
    // Returns early when the key is missing, so this method never creates that entry; it only
    // overwrites an existing one.
    if (this.GetFontFive() == null)
      return;
    this.__n0b2088b2941d5cfd5cadc479(StringTable2.ezih(936620272), (IDocumentObject) PdfObjectFactory.gcst(StringTable2.ezih(936880843)));
  }
}
