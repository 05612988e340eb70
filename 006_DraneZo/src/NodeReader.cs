/// <summary>
/// Reads a ".STYLES" element into a ServiceLocator7, turning four known child names into typed
/// holders and skipping any other child. Each holder takes a ".value" attribute from its element,
/// then ReadSegments resolves that element's children through an IAssetResolver. The reader passed
/// to ReadChildren is kept in a field and shared by every private method, so those methods rely on
/// it being positioned on the element they handle.
/// </summary>
internal sealed class NodeReader : ChildReaderBase
{
    private IAssetResolver factory;
    private AttributeReader reader;

    /// <summary>
    /// Returns null when the current element is not ".STYLES", so callers must check the result. An
    /// empty ".STYLES" yields a locator on which no setter was called.
    /// </summary>
    public ServiceLocator7 ReadChildren(AttributeReader tokenizer)
    {
        reader = tokenizer;
        if (reader.GetName() != ".STYLES")
        {
            return null;
        }
        ServiceLocator7 r = new ServiceLocator7();
        while (reader.ReadToChild(".STYLES"))
        {
            string key = reader.GetName();
            switch (key)
            {
                case ".font":
                    {
                        r.SetOptions(this.ReadOptions());
                        break;
                    }

                case ".color":
                    {
                        r.SetCache(this.ReadCache());
                        break;
                    }

                case ".fmtText":
                    {
                        r.SetRegistry(this.ReadRegistry());
                        break;
                    }

                case ".autofit":
                    {
                        r.SetStore(this.ReadStore());
                        break;
                    }

                default:
                    {
                        // Unknown children are skipped rather than rejected.
                        reader.Skip();
                        break;
                    }
            }
        }

        return r;
    }

    private ElementCounter ReadStore()
    {
        ElementCounter r = new ElementCounter();
        r.SetCount(reader.GetInt(".value", 0));
        ReadSegments(r);
        return r;
    }

    private ContextHolder5 ReadRegistry()
    {
        ContextHolder5 r = new ContextHolder5();
        string fmt = reader.GetString(".value", string.Empty);
        // Only "left", "center" and "right" set a context object. Any other text, including the
        // empty string passed as the second argument, leaves it unset, and the segments are still
        // read.
        switch (fmt)
        {
            case "left":
                {
                    r.SetContextObject(ContextObject.Left);
                    break;
                }

            case "center":
                {
                    r.SetContextObject(ContextObject.Center);
                    break;
                }

            case "right":
                {
                    r.SetContextObject(ContextObject.Right);
                    break;
                }
        }

        ReadSegments(r);
        return r;
    }

    private IndexedResolver ReadCache()
    {
        IndexedResolver r = new IndexedResolver();
        r.SetIndex(reader.GetInt(".value", 0));
        ReadSegments(r);
        return r;
    }

    private IndexHolder ReadOptions()
    {
        IndexHolder r = new IndexHolder();
        r.SetIndex(reader.GetInt(".value", 0));
        ReadSegments(r);
        return r;
    }

    private void ReadSegments(HostedBase pg)
    {
        // The name is taken before the loop, so ReadToChild keeps testing against this holder's
        // element while the reader moves through its children. Null resolver results are dropped.
        string nm = reader.GetName();
        while (reader.ReadToChild(nm))
        {
            IPathSegments p = Factory().Resolve(reader);
            if (p != null)
            {
                pg.SetHost(p);
            }
        }
    }

    public IAssetResolver Factory()
    {
        // Created lazily on first use. Calling SetFactory beforehand replaces the default
        // ItemParser, and setting null makes the next call create a new one.
        if (factory == null)
        {
            factory = new ItemParser();
        }
        return factory;
    }

    public void SetFactory(IAssetResolver lang)
    {
        factory = lang;
    }
}
