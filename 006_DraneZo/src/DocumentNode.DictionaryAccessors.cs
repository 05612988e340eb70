/*
 * Typed get and set accessors over the node's dictionary bqtj, each bound to one key. Most readers
 * first test whether the key is present and return null or default when it is absent. Setters that
 * test presence use __neb61… for a key that exists and __nc1d6… for a key that is missing.
 * Handles, proxy, metadata, payload and scope are built lazily and cached in fields. Payload data
 * is written back through SaveStream or SaveBytes into a tag set stored under one key, and two
 * name entries are then stamped on it.
 */
using System;
using System.IO;

internal sealed partial class DocumentNode : ModelBase, IPropertyOwner, Host, IPdfValue, FormContext
{
    /// <summary>
    /// This returns the live dictionary, not a copy made here, so edits through it change what
    /// every accessor below reads.
    /// </summary>
    public PdfDictionary PropertyMap()
    {
        return bqtj;
    }

    public IPageRef Items()
    {
        if (!bqtj.__n7a209ea4a09b862a89c98d92(StringTable.xlq(-320268160)))
            return null;
        return bqtj.__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-320268160)).GetFont();
    }

    /// <summary>
    /// When the key already exists, the stored entry is kept and the resolved value is written into
    /// the object it refers to, so everything that holds that reference sees the change.
    /// </summary>
    public void Items(IPageRef value)
    {
        if (!bqtj.__n7a209ea4a09b862a89c98d92(StringTable.xlq(-320268160)))
        {
            bqtj.__nc1d6208d51180600bbebe22f(StringTable.xlq(-320268160), (IPdfValue)value);
            return;
        }
        IPageRef current = bqtj[StringTable.xlq(-320268160)].GetFont();
        current.SetValue(value.ResolvedValue());
    }

    public ElementHandle LazyHandle()
    {
        // The handle is built once and cached, so later changes to the entry are not reflected
        // until bqtk is cleared.
        if (bqtk == null)
        {
            bqtk = CurveFactory.dvxy(bqtj.__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-319913576)).AsSelf());
        }
        return bqtk;
    }

    public ItemLink Link()
    {
        if (!bqtj.__n7a209ea4a09b862a89c98d92(StringTable.xlq(-319932436)))
            return default(ItemLink);
        return CacheRegistry.dagk(bqtj.__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-319932436)).GetFont().__nb38f7ed8af0cc22009c6f7bb());
    }

    public void Link(ItemLink value)
    {
        // The new link is built first. It is written into the referenced object only when the
        // entry exists and passes the __n9329… test; otherwise the entry itself is replaced.
        IPageRef link = CurveFactory.dvxi(CacheRegistry.dagy(value));
        if (bqtj.__n7a209ea4a09b862a89c98d92(StringTable.xlq(-319932436)))
        {
            if (bqtj.__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-319932436)).__n93292ebbfe9a4378fbd20121())
            {
                bqtj.__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-319932436)).AsSelf().SetValue(link);
                return;
            }
        }
        bqtj.__neb61de4dcd04124125b0d052(StringTable.xlq(-319932436), (IPdfValue)link);
    }

    /// <summary>
    /// The null check is repeated inside the lock, so only one ScopeState is built and shared.
    /// </summary>
    public ScopeState Scope()
    {
        // The unlocked check skips taking the lock once bqto is set; bqtp must be non-null, or the
        // lock throws.
        if (bqto == null)
        {
            lock (bqtp)
            {
                if (bqto == null)
                    bqto = new ScopeState(GetDictionary());
            }
        }
        return bqto;
    }

    public PdfDictionary ChildMap()
    {
        if (!bqtj.__n7a209ea4a09b862a89c98d92(StringTable.xlq(-320410877)))
            return null;
        return bqtj.__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-320410877)).GetDictionary();
    }

    public PdfDictionary ParentMap()
    {
        if (!bqtj.__n7a209ea4a09b862a89c98d92(StringTable.xlq(-319932475)))
            return null;
        return bqtj.__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-319932475)).GetDictionary();
    }

    public EntryList Entries()
    {
        if (!bqtj.__n7a209ea4a09b862a89c98d92(StringTable.xlq(-319932530)))
            return null;
        return bqtj.__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-319932530)).GetArray();
    }

    public NamespaceRef ResolveNamespace()
    {
        // Head may return null, which yields null here; the namespace is
        // built only from its array form.
        if (Head() == null || !Head().__nfdce04d3dd31e2d63219e2f8())
            return null;
        return CurveFactory.dvzj(Head().GetArray());
    }

    public void AssignNamespace(NamespaceRef value)
    {
        Head(value);
    }

    public IPdfValue Head()
    {
        if (!bqtj.__n7a209ea4a09b862a89c98d92(StringTable.xlq(-319932528)))
            return null;
        return bqtj.__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-319932528));
    }

    public void Head(IPdfValue value)
    {
        // Passing null removes the key instead of storing a null value.
        if (value == null)
        {
            bqtj.__n83a34801bd6c51ca9ead3c62(StringTable.xlq(-319932528));
            return;
        }
        // A value with neither an array nor a dictionary form, such as a plain name, is rejected.
        if (value.GetArray() == null)
        {
            if (value.GetDictionary() == null)
                throw new ArgumentException();
        }
        if (bqtj.__n7a209ea4a09b862a89c98d92(StringTable.xlq(-319932528)))
        {
            bqtj.__neb61de4dcd04124125b0d052(StringTable.xlq(-319932528), value);
            return;
        }
        bqtj.__nc1d6208d51180600bbebe22f(StringTable.xlq(-319932528), value);
    }

    public PdfDictionary SafeMap()
    {
        // Unlike ChildMap and ParentMap, any exception raised during the lookup or the conversion
        // is swallowed, and null is returned.
        try
        {
            if (bqtj.__n7a209ea4a09b862a89c98d92(StringTable.xlq(-319932491)))
                return bqtj.__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-319932491)).GetDictionary();
            return null;
        }
        catch (Exception)
        {
            return null;
        }
    }

    public IProxy GetOrCreateProxy(bool create)
    {
        // An existing dictionary entry is preferred. Otherwise, when create is true, a new proxy
        // is wrapped in a Host with generation 0 and stored under the key. When create is false
        // nothing is cached, so a later call can still create it.
        if (bqtl == null)
        {
            if (bqtj.__n7a209ea4a09b862a89c98d92(StringTable.xlq(-319932883)) && bqtj[StringTable.xlq(-319932883)].GetDictionary() != null)
            {
                bqtl = CurveFactory.dvzd(bqtj.__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-319932883)).GetDictionary());
            }
            else if (create)
            {
                bqtl = CurveFactory.dvzd((FormContext)this);
                Host host = CurveFactory.dvxl((FormContext)this, ((gga)this).ResolveObject().__n451389ff74d41d1e8772bd3b(), 0, (IPdfValue)bqtl);
                bqtj.__nc1d6208d51180600bbebe22f(StringTable.xlq(-319932883), (IPdfValue)host);
            }
            else
            {
                return null;
            }
        }
        return bqtl;
    }

    public IProxy Proxy()
    {
        if (bqtl == null)
        {
            // Same load path as GetOrCreateProxy, but a missing entry falls through to creation.
            if (bqtj.__n7a209ea4a09b862a89c98d92(StringTable.xlq(-319932883)) && bqtj[StringTable.xlq(-319932883)].GetDictionary() != null)
            {
                bqtl = CurveFactory.dvzd(bqtj.__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-319932883)).GetDictionary());
            }
            else
            {
                return GetOrCreateProxy(true);
            }
        }
        return bqtl;
    }

    public MetadataMap Metadata()
    {
        // While the key is absent bqtm stays null, so each call checks the dictionary again.
        // ClearMetadata resets the cache so the next call reads the entry afresh.
        if (bqtm == null && bqtj.__n7a209ea4a09b862a89c98d92(StringTable.xlq(-319932419)))
        {
            bqtm = CurveFactory.dwbn(bqtj.__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-319932419)).AsSelf());
        }
        return bqtm;
    }

    public PdfDictionary AuxiliaryMap()
    {
        if (!bqtj.__n7a209ea4a09b862a89c98d92(StringTable.xlq(-319932879)))
            return null;
        return bqtj.__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-319932879)).GetDictionary();
    }

    public Host Resource()
    {
        if (!bqtj.__n7a209ea4a09b862a89c98d92(StringTable.xlq(-319932602)))
            return null;
        return bqtj.__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-319932602)).AsSelf();
    }

    public ITagSet Source()
    {
        return bqtj.Source();
    }

    /// <summary>
    /// The tag set is not stored. Only a new payload is built from its stream, replacing bqtn, and
    /// null is ignored.
    /// </summary>
    public void Source(ITagSet value)
    {
        if (value == null)
            return;
        bqtn = new PayloadStream(value.__n5f19ae46124a9b5f3cf623d1().__n3fb8c7cd58429eaf4ee300cf());
    }

    public PayloadStream Payload()
    {
        // If the source stream is null, bqtn stays null and the next call tries again. Without a
        // source, an empty payload is created and saved, so the dictionary gains a stream entry.
        if (bqtn == null)
        {
            if (Source() != null)
            {
                // The object from __n5f19… is disposed when the block ends. The stream is rewound
                // first so the payload reads from its start.
                using (Source().__n5f19ae46124a9b5f3cf623d1())
                {
                    Stream stream = Source().__n5f19ae46124a9b5f3cf623d1().__n3fb8c7cd58429eaf4ee300cf();
                    if (stream != null)
                    {
                        stream.Seek(0L, SeekOrigin.Begin);
                        bqtn = new PayloadStream(stream);
                    }
                }
            }
            else
            {
                bqtn = new PayloadStream();
                SaveStream(bqtn, false);
            }
        }
        return bqtn;
    }

    public void Payload(PayloadStream value)
    {
        // The new payload is saved at once, so the dictionary always reflects the value just
        // assigned.
        bqtn = value;
        SaveStream(bqtn, false);
    }

    public object Binding()
    {
        if (!bqtj.__n7a209ea4a09b862a89c98d92(StringTable.xlq(-320260341)))
            return null;
        IPdfValue value = bqtj.__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-320260341));
        return value;
    }

    public void SaveStream(PayloadStream stream, bool detach)
    {
        ITagSet tagSet = null;
        Host host;
        // An existing host's tag set is reused. When the host has none and detach is true, the
        // host is first passed to the object from ResolveObject.
        if (bqtj.__n7a209ea4a09b862a89c98d92(StringTable.xlq(-320270955)))
        {
            host = bqtj.__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-320270955)).AsSelf();
            if (host != null)
            {
                tagSet = host.__nbab1fd968c62684f2eb1351d();
                if (tagSet == null && detach)
                {
                    ((gga)this).ResolveObject().__n9f0ef6eaef19fe1c835b3380(host);
                }
            }
        }
        // The payload is copied fully into memory from offset 0 before it is written into either a
        // new tag set or the existing one.
        MemoryStream buffer = new MemoryStream();
        stream.brpb(buffer, 0);
        if (tagSet == null)
        {
            tagSet = CurveFactory.dvxq((FormContext)this, default(aod), buffer.ToArray(), true);
        }
        else
        {
            // An existing tag set gets its stream rewritten with this filter and a fresh, empty
            // parameter dictionary.
            uxh filter = dgv.auft(default(aod));
            oqi.druo(default(aod));
            PdfDictionary parameters = new DictionaryValue((FormContext)tagSet);
            tagSet.__n5f19ae46124a9b5f3cf623d1().__n04ebc3ea4e197c9b4ab86c5c(filter, parameters, buffer);
        }
        // Present keys are replaced and absent ones are added. The two names stamped afterwards
        // are the same pair that SaveBytes writes.
        if (bqtj.__n7a209ea4a09b862a89c98d92(StringTable.xlq(-320270955)))
            bqtj.__neb61de4dcd04124125b0d052(StringTable.xlq(-320270955), (IPdfValue)((IPdfValue)tagSet).AsInterface());
        else
            bqtj.__nc1d6208d51180600bbebe22f(StringTable.xlq(-320270955), (IPdfValue)((IPdfValue)tagSet).AsInterface());
        ((PdfDictionary)tagSet).__neb61de4dcd04124125b0d052(StringTable.xlq(-319905397), (IPdfValue)new NameObject(StringTable.xlq(-320270955)));
        ((PdfDictionary)tagSet).__neb61de4dcd04124125b0d052(StringTable.xlq(-319944695), (IPdfValue)new NameObject(StringTable.xlq(-320410857)));
    }

    /// <summary>
    /// The constructed ModelBase is not stored, so its only effect comes from being built for the
    /// host's object number and generation.
    /// </summary>
    private void DetachStream(bool detach)
    {
        if (detach && bqtj.__n7a209ea4a09b862a89c98d92(StringTable.xlq(-320270955)))
        {
            Host host = bqtj.__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-320270955)).AsSelf();
            if (host != null)
            {
                new ModelBase((FormContext)host, host.ObjectNumber(), host.Generation(), (IPdfValue)new hhw());
            }
        }
    }

    public void SaveBytes(byte[] data, bool detach)
    {
        // Unlike SaveStream, this always creates a new tag set and detaches the old host before
        // replacing the entry.
        ITagSet tagSet = CurveFactory.dvxq((FormContext)this, default(aod), data, true);
        DetachStream(detach);
        bqtj.__neb61de4dcd04124125b0d052(StringTable.xlq(-320270955), (IPdfValue)((IPdfValue)tagSet).AsInterface());
        ((PdfDictionary)tagSet).__neb61de4dcd04124125b0d052(StringTable.xlq(-319905397), (IPdfValue)new NameObject(StringTable.xlq(-320270955)));
        ((PdfDictionary)tagSet).__neb61de4dcd04124125b0d052(StringTable.xlq(-319944695), (IPdfValue)new NameObject(StringTable.xlq(-320410857)));
    }

    public void ClearMetadata()
    {
        GetDictionary().__n83a34801bd6c51ca9ead3c62(StringTable.xlq(-319932419));
        bqtm = null;
    }

    /// <summary>
    /// A null or empty key is ignored. A missing child map is created holding this first entry and
    /// then stored, so the map never appears empty.
    /// </summary>
    public void SetValue(string key, IPdfValue value)
    {
        if (string.IsNullOrEmpty(key))
            return;
        PdfDictionary map = ChildMap();
        if (map == null)
        {
            map = CurveFactory.dvxo((FormContext)this);
            map.__nc1d6208d51180600bbebe22f(key, value);
            bqtj.__nc1d6208d51180600bbebe22f(StringTable.xlq(-320410877), (IPdfValue)map);
            return;
        }
        if (map.__n7a209ea4a09b862a89c98d92(key))
        {
            map.__neb61de4dcd04124125b0d052(key, value);
            return;
        }
        map.__nc1d6208d51180600bbebe22f(key, value);
    }
}
