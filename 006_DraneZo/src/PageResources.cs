/// <summary>
/// Resource dictionary accessors. Some entries are cached on first read, some return null when
/// their key is absent, and Matrix and Default insert an entry when it is missing.
/// </summary>
internal sealed class PageResources : NamedCollectionBase, IFontNode, IAttributeMap, INamedNodeCollection, PdfObject, INodeContainer, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, PdfObject>>, System.Collections.IEnumerable {
    private IAttributeMap fonts;
    private IFontNode xObjects;
    private IFontNode alternateNodes;
    public ITextRange TextRange {
        get {
            return Get(StringTable5.Lookup(-844739652)).ToTextRange();
        }
    }
    public IAttributeMap Fonts {
        get {
            // Built on first read and kept, so later changes to the underlying entry are not seen
            // through this property.
            if (fonts == null) {
                fonts = PdfObjectFactory.CreateAttributeMap(Get(StringTable5.Lookup(-845035902)).Unwrap());
            }
            return fonts;
        }
    }
    public IFontNode XObjects {
        get {
            // Stays null while the key is absent, so the Contains check repeats on every read
            // until the entry exists.
            if (xObjects == null && Contains(StringTable5.Lookup(-845035883))) {
                xObjects = PdfObjectFactory.CreateFontNode(Get(StringTable5.Lookup(-845035883)).Unwrap());
            }
            return xObjects;
        }
    }
    public IFontNode AlternateNodes {
        get {
            if (alternateNodes == null && Contains(StringTable5.Lookup(-845035878))) {
                alternateNodes = PdfObjectFactory.CreateFontNode(Get(StringTable5.Lookup(-845035878)).Unwrap());
            }
            return alternateNodes;
        }
    }
    public PdfObject ColorSpace {
        get {
            if (!Contains(StringTable5.Lookup(-845035848))) {
                return null;
            }
            return Get(StringTable5.Lookup(-845035848));
        }
    }
    public INamedNodeCollection NamedEntries {
        get {
            if (!Contains(StringTable5.Lookup(-844735328))) {
                return null;
            }
            return Get(StringTable5.Lookup(-844735328)).AsNamedCollection();
        }
    }
    public INamedNodeCollection Shading {
        get {
            if (!Contains(StringTable5.Lookup(-845035699))) {
                return null;
            }
            return Get(StringTable5.Lookup(-845035699)).AsNamedCollection();
        }
    }
    public IItemList3 Matrix {
        get {
            if (Contains(StringTable5.Lookup(-844881923))) {
                return Get(StringTable5.Lookup(-844881923)).AsItemList();
            }
            // A getter that mutates: when the key is missing, reading Matrix adds a three-element
            // zero array to this dictionary.
            Add(StringTable5.Lookup(-844881923), (PdfObject)PdfObjectFactory.CreateArray((INodeContainer)this, new double[3]));
            return Get(StringTable5.Lookup(-844881923)).AsItemList();
        }
    }
    public INumericValue Default {
        get {
            if (Contains(StringTable5.Lookup(-844882035))) {
                return Get(StringTable5.Lookup(-844882035)).AsNumber();
            }
            // Reading Default inserts the number 0 when the key is missing, so the entry exists
            // afterwards.
            Add(StringTable5.Lookup(-844882035), (PdfObject)PdfObjectFactory.CreateNumber(0));
            return Get(StringTable5.Lookup(-844882035)).AsNumber();
        }
    }
}
