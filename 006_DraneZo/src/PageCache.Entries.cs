internal sealed partial class PageCache : ModelBase, IStoreEntries, Host, IPdfValue, FormContext {
    /// <summary>
    /// Wraps an object that already exists: the object and generation numbers come from parent, and
    /// a null doc throws before context is assigned.
    /// </summary>
    public PageCache(FontInfo doc, Host parent)
        : base((FormContext)parent, parent.ObjectNumber(), parent.Generation()) {
        if (doc == null) {
            throw new System.ArgumentNullException(StringTable.Get(@"379179|zq<wp*rp62frw1h-rwqCwlirp62fXwrH1h-rwqEFlirp62frw1h-rwqLwlirp62frk1h-rwqCwlirp62"));
        }
        context = doc;
    }

    public PageCache(
      FontInfo doc, IPageRef fontIndex, PageMode kind, EntryList penColor,
      IContentValue size, IContentValue top, IContentValue bottom
    )
        : base((FormContext)doc, ((FormContext)doc).ResolveObject().NextObjectNumber(), 0) {
        // The dictionary must be set as the value first, because GetStore reads it back from
        // ResolvedValue() and every following Add goes through it.
        SetValue(CurveFactory.CreateStore((FormContext)doc));
        GetStore().Add(@"Tf", (IPdfValue)CurveFactory.CreateName(StringTable.Get(@"379225|zq<wp*rwv4j1h-rwqKj4e1hX3wp1h-g1h-jwrJrwhCrwxCi0Fxp0e0hYwwu4s-iwu4s60zwrF4j50zwv1")));
        GetStore().Add(@"Rg", (IPdfValue)fontIndex);

        GetStore().Add(@"Df", (IPdfValue)penColor);
        GetStore().Add(@"Tz", (IPdfValue)size);
        GetStore().Add(@"TL", (IPdfValue)top);
        GetStore().Add(@"Ts", (IPdfValue)bottom);
        // The enum is stored as its integer value, and Mode() casts it back. For example, a kind
        // with underlying value 2 is written as the number 2 and read back as (PageMode)2.
        GetStore().Add(@"Ta", (IPdfValue)CurveFactory.CreateNumber((int)kind));
        context = doc;
    }

    internal PdfDictionary GetStore() {
        // The 'as' cast yields null when the resolved value is not a PdfDictionary, so every
        // accessor below depends on the value set by the constructor being a dictionary.
        return ResolvedValue() as PdfDictionary;
    }

    private IPdfValue GetEntry(string test) {
        // Looks the key up in the store and passes the raw value through EntryFactory.Resolve.
        // HasEntry, not this method, is what the optional accessors use to test whether a key is
        // present.
        return EntryFactory.Resolve(GetStore().Get(test));
    }

    private bool HasEntry(string test) {
        return GetStore().ContainsKey(test);
    }

    private void SetEntry(string attr, IPdfValue val) {
        GetStore().Add(attr, val);
    }

    public IPageRef Parent() {
        // Has no presence check, so it depends on "Tf" having been added, as the second
        // constructor does.
        return GetEntry(@"Tf").GetFont();
    }

    public IPageRef AsSelf() {
        if (HasEntry(@"Rg")) {
            return GetEntry(@"Rg").GetFont();
        }
        return null;
    }

    public void Target(IPageRef value) {
        SetEntry(@"Rg", value);
    }

    public string Label() {
        // The label is computed once by LoadLabel and then served from the field.
        if (label == null) {
            LoadLabel();
        }
        return label;
    }

    public FontProgram Program() {
        if (HasEntry(@"Tm")) {
            return GetEntry(@"Tm").GetCatalog();
        }
        return null;
    }

    public IPageRef Source() {
        if (HasEntry(@"Tr")) {
            return GetEntry(@"Tr").GetFont();
        }
        return null;
    }

    public IContentValue Content() {
        if (HasEntry(@"Tts")) {
            return GetEntry(@"Tts").GetBaseValue();
        }
        return null;
    }

    public PageMode Mode() {
        // "Ta" is read without a presence check, so it depends on the entry written by the second
        // constructor.
        return (PageMode)GetEntry(@"Ta").GetBaseValue().ToInt();
    }

    public IExpiry Expiry() {
        if (HasEntry(@"Df")) {
            // Each call builds a new expiry object from the "Df" array and caches nothing.
            return CurveFactory.CreateExpiry(GetEntry(@"Df").GetArray());
        }
        return null;
    }

    public IContentValue Title() {
        return GetEntry(@"Tz").GetBaseValue();
    }

    public IContentValue Header() {
        // For Type3 parents the key is tested explicitly. For other parents a missing entry is
        // expected to resolve to null, which is then returned.
        if (context.Parent().GetResolvedName() == @"Type3") {
            if (HasEntry(@"TL")) {
                return GetEntry(@"TL").GetBaseValue();
            } else {
                return null;
            }
        } else {
            IPdfValue res = GetEntry(@"TL");

            if (res == null) {
                return null;
            }
            return res.GetBaseValue();
        }
    }

    public IContentValue Footer() {
        // Follows the same Type3 split as Header, applied to the "Ts" entry.
        if (context.Parent().GetResolvedName() == @"Type3") {
            if (HasEntry(@"Ts")) {
                return GetEntry(@"Ts").GetBaseValue();
            } else {
                return null;
            }
        } else {
            IPdfValue res = GetEntry(@"Ts");

            if (res == null) {
                return null;
            }
            return res.GetBaseValue();
        }
    }

    public IContentValue Summary() {
        if (HasEntry(@"Tx")) {
            return GetEntry(@"Tx").GetBaseValue();
        }
        return null;
    }

    public IContentValue Description() {
        if (HasEntry(@"Td")) {
            return GetEntry(@"Td").GetBaseValue();
        }
        return null;
    }

    public IContentValue Offset() {
        if (HasEntry(@"TD")) {
            return GetEntry(@"TD").GetBaseValue();
        }
        return null;
    }

    /// <summary>
    /// Outside Type3 a missing entry also yields null, through the resolved value.
    /// </summary>
    public IContentValue Spacing() {
        if (context.Parent().GetResolvedName() == @"Type3") {
            if (HasEntry(@"T*Ts")) {
                return GetEntry(@"T*Ts").GetBaseValue();
            } else {
                return null;
            }
        }
        IPdfValue res = GetEntry(@"T*Ts");

        if (res == null) {
            return null;
        }
        return res.GetBaseValue();
    }

    public IContentValue Preview() {
        if (HasEntry(@"TdEscapeX")) {
            return GetEntry(@"TdEscapeX").GetBaseValue();
        }
        return null;
    }

    public IContentValue Keywords() {
        if (HasEntry(@"TdEscapeY")) {
            return GetEntry(@"TdEscapeY").GetBaseValue();
        }
        return null;
    }

    public IContentValue Author() {
        if (HasEntry(@"TdCharSpaceX")) {
            return GetEntry(@"TdCharSpaceX").GetBaseValue();
        }
        return null;
    }

    public IContentValue Category() {
        if (HasEntry(@"TdCharSpaceY")) {
            return GetEntry(@"TdCharSpaceY").GetBaseValue();
        }
        return null;
    }

    public ITagSet Metadata() {
        if (HasEntry(@"Tc")) {
            IPdfValue test = GetEntry(@"Tc");

            if (test != null) {
                return test.GetTagSet();
            }
        }
        return null;
    }

    public ITagSet Attributes() {
        if (HasEntry(@"Tw")) {
            IPdfValue test = GetEntry(@"Tw");

            if (test != null) {
                return test.GetTagSet();
            }
        }
        return null;
    }

    public ITagSet Tags() {
        // "Tr" is the same key that Source() reads, but here it is read as a tag set rather than
        // as a font reference.
        if (HasEntry(@"Tr")) {
            IPdfValue test = GetEntry(@"Tr");
            if (test != null) {
                return test.GetTagSet();
            }
        }
        return null;
    }

    public LinkCollection Links() {
        // The collection is built and cached only when context is a CachedCurve and "d1" exists.
        // Otherwise null is returned, and the next call tries again.
        if (linkCache == null
          && context is CachedCurve
          && HasEntry(@"d1")
        ) {
            linkCache = new LinkCollection((CachedCurve)(object)context, GetEntry(@"d1").GetCatalog());
        }
        return linkCache;
    }

    public void Links(LinkCollection value) {
        linkCache = value;
        // Replace is used for an existing key and Add for a new one, so the store is kept in step
        // with the cached collection.
        if (HasEntry(@"d1")) {
            GetStore().Replace(@"d1", (IPdfValue)linkCache.ToValue());
        } else {
            GetStore().Add(@"d1", (IPdfValue)linkCache.ToValue());
        }
    }

    public PdfDictionary Store() {
        if (HasEntry(@"Do")) {
            return GetEntry(@"Do").GetDictionary();
        }
        return null;
    }

    public IPageRef Root() {
        if (HasEntry(@"BMC")) {
            return GetEntry(@"BMC").GetFont();
        }
        return null;
    }

    public PdfDictionary Index() {
        if (HasEntry(@"BDC")) {
            return GetEntry(@"BDC").GetDictionary();
        } else {
            return null;
        }
    }

    public LayoutInfo Layout() {
        // Caching works as in Links(): the layout is built only for a FontLoader context with a
        // non-null "cs" entry, and the check repeats on each call until it succeeds.
        if (layoutCache == null
          && context is FontLoader
          && HasEntry(@"cs")
          && GetEntry(@"cs") != null
        ) {
            layoutCache = new LayoutInfo((FontLoader)(object)context, GetEntry(@"cs").GetTagSet());
        }
        return layoutCache;
    }

    public void Layout(LayoutInfo value) {
        // Unlike the Links setter, this only replaces the cached object and leaves the "cs" entry
        // in the store unchanged.
        layoutCache = value;
    }

    public bool HasContent() {
        // True when any of the "Tc", "Tw" or "Tr" entries yields a tag set; evaluation stops at
        // the first non-null result.
        return Metadata() != null
          || Attributes() != null
          || Tags() != null
        ;
    }

    private void LoadLabel() {
        // When there is no "Rg" entry an empty string is used. ValueResolver.Split then fills both
        // label and labelKind from that name.
        label = (AsSelf() != null) ? AsSelf().GetResolvedName() : string.Empty;
        ValueResolver.Split(label, out label, out labelKind);
    }
}
