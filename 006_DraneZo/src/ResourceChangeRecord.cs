/*
 * PDF dictionary for a resource scope that hands out names for fonts and content objects, and
 * gives back the same name when the same object is asked for again. ResolveType and ResolveCore
 * first search their sub-dictionary for an entry pointing at the same target, and only then add
 * the object under a new unique name. ResolveCached puts a per-instance cache keyed by font file
 * in front of ResolveType. The other properties read optional sub-dictionaries and return null
 * when the key is missing, and LoadSnapshot builds a map of reference entries once, under a lock.
 */
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
internal sealed class ResourceChangeRecord : PdfDictionary, IDictionaryMap, INamedNodeCollection, PdfObject, INodeContainer, IEnumerable<KeyValuePair<string, PdfObject>>
{
    private volatile bool _loaded;
    private object _syncRoot = new object();
    private ResourceMap<string, ResourceReference2> _snapshot;
    private readonly ResourceMap<string, string> _keyCache = new ResourceMap<string, string>();

    /// <summary>
    /// When the descriptor entry is absent, creates an array holding one name, wraps it in an
    /// indirect object with a newly allocated object number and generation 0, and stores that under
    /// the key; a dictionary that already has the entry is left as is.
    /// </summary>
    public ResourceChangeRecord(INodeContainer me) : base(me)
    {
        if (!Contains(StringTable5.Lookup(-845047353)))
        {
            var attrs = PdfObjectFactory.CreateArray(this);
            attrs.Append(PdfObjectFactory.CreateName(StringTable5.Lookup(-845108097)));
            var rootTemplate = PdfObjectFactory.CreateIndirect(this, GetStyle().AllocateObjectNumber(), 0, attrs);
            Add(StringTable5.Lookup(-845047353), rootTemplate);
        }
    }

    public ResourceChangeRecord(INamedNodeCollection attrs) : base(attrs)
    {
    }

    public INamedNodeCollection Scope
    {
        get
        {
            if (Contains(StringTable5.Lookup(-845082634)))
                return Get(StringTable5.Lookup(-845082634)).AsDictionary();
            return null;
        }
    }

    public INamedNodeCollection OuterScope
    {
        get
        {
            if (Contains(StringTable5.Lookup(-845037446)))
                return Get(StringTable5.Lookup(-845037446)).AsDictionary();
            return null;
        }
    }

    public INamedNodeCollection InnerScope
    {
        get
        {
            if (Contains(StringTable5.Lookup(-845087208)))
                return Get(StringTable5.Lookup(-845087208)).AsDictionary();
            return null;
        }
    }

    public INamedNodeCollection PrevScope
    {
        get
        {
            if (Contains(StringTable5.Lookup(-845037478)))
                return Get(StringTable5.Lookup(-845037478)).AsDictionary();
            return null;
        }
    }

    /// <summary>
    /// Unlike the neighbouring properties, creates an empty dictionary under its key on first
    /// access, so the entry always exists after a read.
    /// </summary>
    public INamedNodeCollection ScopeCache
    {
        get
        {
            if (!Contains(StringTable5.Lookup(-845082739)))
                Add(StringTable5.Lookup(-845082739), PdfObjectFactory.CreateDictionary(this));
            return Get(StringTable5.Lookup(-845082739)).AsDictionary();
        }
    }

    public INamedNodeCollection FontScope
    {
        get
        {
            if (Contains(StringTable5.Lookup(-844735422)))
                return Get(StringTable5.Lookup(-844735422)).AsDictionary();
            return null;
        }
    }

    public IItemList3 Descriptor
    {
        get
        {
            if (Contains(StringTable5.Lookup(-845047353)))
                return Get(StringTable5.Lookup(-845047353)).AsArray();
            return null;
        }
    }

    /// <summary>
    /// Built on first access under a lock.
    /// </summary>
    public ResourceMap<string, ResourceReference2> LoadSnapshot
    {
        get
        {
            // _loaded is volatile and set only after the map is built, so a reader that sees it
            // true also sees _snapshot; if the key is missing or not a dictionary, the map stays
            // null and null is returned from then on.
            if (!_loaded)
            {
                INamedNodeCollection returns;
                var sync = _syncRoot;
                lock (sync)
                {
                    if (_loaded)
                        return _snapshot;
                    if (Contains(StringTable5.Lookup(-844731622)))
                    {
                        returns = Get(StringTable5.Lookup(-844731622)).AsDictionary();
                        if (returns != null)
                        {
                            _snapshot = new ResourceMap<string, ResourceReference2>(returns.Keys().Count);
                            foreach (var key in returns.Keys())
                            {
                                var nstuff = returns[key].AsDictionary();
                                if (nstuff != null)
                                    _snapshot[key] = ResourceBase6.FromDictionary(nstuff) as ResourceReference2;
                            }
                        }
                    }

                    _loaded = true;
                }
            }

            return _snapshot;
        }
    }

    public bool TryResolve(ITextRenderingState nd, out INamedValue ptKey)
    {
        ptKey = null;
        if (FontScope == null)
            return false;
        foreach (var key in FontScope.Keys())
        {
            var node = FontScope.Get(key).AsNode();
            // Matches by comparing the GetNext results of the stored entry and the requested
            // state, and returns the first matching key; with no font dictionary nothing matches.
            if (node != null && node.GetNext() == nd.GetNext())
            {
                ptKey = PdfObjectFactory.CreateName(key);
                return true;
            }
        }

        return false;
    }

    public bool TryResolveExpr(PdfImage contentRef, out INamedValue ptKey)
    {
        return TryResolveCore(contentRef, out ptKey);
    }

    private bool TryResolveCore(PdfObject contentRef, out INamedValue ptKey)
    {
        ptKey = null;
        if (ScopeCache == null)
            return false;
        foreach (var key in ScopeCache.Keys())
        {
            var wrap = ScopeCache.Get(key).AsNode();
            // Compares through GetTarget().GetNext(), and ResolveCore stores that same target, so
            // a second request for an object finds the name added by the first.
            if (wrap != null && wrap.GetNext() == contentRef.GetTarget().GetNext())
            {
                ptKey = PdfObjectFactory.CreateName(key);
                return true;
            }
        }

        return false;
    }

    public INamedValue ResolveType(ITextRenderingState nd)
    {
        INamedValue rslt;
        if (TryResolve(nd, out rslt))
            return rslt;
        if (FontScope == null)
            Add(StringTable5.Lookup(-844735422), PdfObjectFactory.CreateDictionary(this));
        rslt = CreateFontKey(nd);
        if (FontScope != null)
        {
            // A state from the same style is stored as is; one from another style is stored as the
            // result of the document importer's Import.
            if (nd.GetStyle() == GetStyle())
                FontScope.Add(rslt, nd);
            else
                FontScope.Add(rslt,
                    GetStyle().GetDocument().GetImporter().Import(nd, true));
        }

        return rslt;
    }

    public INamedValue ResolveExpr(PdfImage contentRef)
    {
        return ResolveCore(contentRef);
    }

    internal INamedValue ResolveCore(PdfObject contentRef)
    {
        INamedValue rslt;
        if (TryResolveCore(contentRef, out rslt))
            return rslt;
        if (ScopeCache == null)
            Add(StringTable5.Lookup(-845082739), PdfObjectFactory.CreateDictionary(this));
        rslt = CreateScopeKey();
        if (ScopeCache != null)
            ScopeCache.Add(rslt, contentRef.GetTarget());
        return rslt;
    }

    public INamedValue ResolveCached(FontObjectRef val)
    {
        var key = FontFileHelper.GetKey(val);
        if (!_keyCache.ContainsKey(key))
        {
            var typedVal = GetStyle().GetFonts().Load(val);
            var rslt = ResolveType(typedVal);
            // Only the name's string is cached, and later hits build a fresh name object from it,
            // skipping both the font load and the search of the font dictionary.
            _keyCache.Add(key, rslt.ToString());
            return rslt;
        }

        return PdfObjectFactory.CreateName(_keyCache[key].ToString());
    }

    private INamedValue CreateFontKey(ITextRenderingState nd)
    {
        string comm;
        // The prefix for the unique name depends on the kind of state: FontObject and CidFont
        // share one, FontDescriptorObject has another, and everything else a third.
        if (nd is FontObject || nd is CidFont)
            comm = StringTable5.Lookup(-844159260);
        else if (nd is FontDescriptorObject)
            comm = StringTable5.Lookup(-844159241);
        else
            comm = StringTable5.Lookup(-844159237);

        return PdfObjectFactory.CreateUniqueName(FontScope, comm);
    }

    private INamedValue CreateScopeKey()
    {
        var key = PdfObjectFactory.CreateUniqueName(ScopeCache, StringTable5.Lookup(-844159360));
        return key;
    }
}
