/*
 * Wraps a resource dictionary, giving typed access to its entries and registering objects in it.
 * Fonts live under "Font" with names prefixed "F". Other objects live under "XObject" with "I",
 * "Fm" or "X". Each Find method first looks for an entry that already resolves to the same object,
 * and only adds a new one under a unique name when none matches. FindByKey keeps a per-instance
 * cache from a font key to the name it handed out, and GetAttributes builds a lazily loaded,
 * lock-guarded view of the XObject entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class ResourceCache3 : DictionaryNode, IDocumentNodeMap, INamedValueMap, IStreamObject, DocumentContext, IEnumerable<KeyValuePair<string, IStreamObject>>, IEnumerable
{
    public ResourceCache3(DocumentContext a) : base(a)
    {
        // A new resources dictionary gets a "ProcSet" array holding one name, stored through
        // CreateDictionaryWithParent with the document's next object number.
        if (!base.ContainsKey("ProcSet"))
        {
            IMutableNodeList list = PdfObjectFactory.CreateArray(this);
            list.Add(PdfObjectFactory.CreateName(StringDecoder2.GetString(1580271632)));
            IChannelState value = PdfObjectFactory.CreateDictionaryWithParent(this, this.GetDocument().GetNextObjectNumber(), 0, list);
            base.SetChild("ProcSet", value);
        }
    }

    public ResourceCache3(INamedValueMap a) : base(a)
    {
    }

    /// <summary>
    /// Returns the dictionary under "E", or null when the key is absent; the next three getters
    /// follow the same pattern for "AA", "EX" and "D".
    /// </summary>
    public INamedValueMap GetLinkTarget()
    {
        if (base.ContainsKey("E"))
        {
            return base.GetChild("E").GetDictionary();
        }
        return null;
    }

    public INamedValueMap GetBaseTarget()
    {
        if (base.ContainsKey("AA"))
        {
            return base.GetChild("AA").GetDictionary();
        }
        return null;
    }

    public INamedValueMap GetPrevious()
    {
        if (base.ContainsKey("EX"))
        {
            return base.GetChild("EX").GetDictionary();
        }
        return null;
    }

    public INamedValueMap GetNext()
    {
        if (base.ContainsKey("D"))
        {
            return base.GetChild("D").GetDictionary();
        }
        return null;
    }

    /// <summary>
    /// Unlike the other getters, this creates an empty "Font" dictionary when the key is missing,
    /// so the key is present after this call.
    /// </summary>
    public INamedValueMap GetFirst()
    {
        if (!base.ContainsKey("Font"))
        {
            base.SetChild("Font", PdfObjectFactory.CreateStreamDictionary(this, null));
        }
        return base.GetChild("Font").GetDictionary();
    }

    /// <summary>
    /// XObject is not created here; FindByNode creates it when needed.
    /// </summary>
    public INamedValueMap GetLast()
    {
        if (base.ContainsKey("XObject"))
        {
            return base.GetChild("XObject").GetDictionary();
        }
        return null;
    }

    public IMutableNodeList GetStyle()
    {
        if (base.ContainsKey("ProcSet"))
        {
            return base.GetChild("ProcSet").GetSdl();
        }
        return null;
    }

    public DefaultValueDictionary<string, NamedTarget> GetAttributes()
    {
        // Double-checked: the volatile flag lets calls after loading skip the lock, and the second
        // check stops two threads from both building the map.
        if (!this.attributesLoaded)
        {
            object obj = this.syncRoot;
            lock (obj)
            {
                if (!this.attributesLoaded)
                {
                    INamedValueMap map = this.GetLast();
                    if (map == null)
                    {
                        // With no XObject dictionary the flag is still set, so attributes is
                        // returned unchanged on every later call, or null if it was never built.
                        this.attributesLoaded = true;
                        return this.attributes;
                    }
                    // Built once, so entries added to XObject later are not reflected.
                    this.attributes = new DefaultValueDictionary<string, NamedTarget>(map.Keys().Count);
                    foreach (string text in map.Keys())
                    {
                        INamedValueMap entry = map[text].GetDictionary();
                        if (entry != null)
                        {
                            // Entries that are dictionaries but not NamedTarget are stored as null
                            // by the as cast.
                            this.attributes[text] = (entry as NamedTarget);
                        }
                    }
                    this.attributesLoaded = true;
                }
            }
        }
        return this.attributes;
    }

    public bool TryFindByNode(IFontHost a, out INamedValue b)
    {
        b = null;
        if (this.GetLast() == null)
        {
            return false;
        }
        foreach (string text in this.GetLast().Keys())
        {
            // Entries are matched by comparing resolved objects, so when two names point at the
            // same object, the first key enumerated wins.
            IChannelState channel = this.GetLast().GetChild(text).GetWav();
            if (channel != null && channel.Resolve() == a.Resolve())
            {
                b = PdfObjectFactory.CreateName(text);
                return true;
            }
        }
        return false;
    }

    public bool TryFindByName(IPdfPageRenderer a, out INamedValue b)
    {
        return this.TryFindFont(a, out b);
    }

    private bool TryFindFont(IStreamObject a, out INamedValue b)
    {
        b = null;
        if (this.GetFirst() == null)
        {
            return false;
        }
        foreach (string text in this.GetFirst().Keys())
        {
            IChannelState channel = this.GetFirst().GetChild(text).GetWav();
            // Same linear scan as TryFindByNode, but over the Font dictionary and against the
            // resolved PDF value of a.
            if (channel != null && channel.Resolve() == a.GetPdfValue().Resolve())
            {
                b = PdfObjectFactory.CreateName(text);
                return true;
            }
        }
        return false;
    }

    public INamedValue FindByNode(IFontHost a)
    {
        INamedValue result;
        if (this.TryFindByNode(a, out result))
        {
            return result;
        }
        if (this.GetLast() == null)
        {
            base.SetChild("XObject", PdfObjectFactory.CreateStreamDictionary(this, null));
        }
        result = this.CreateXObjectName(a);
        if (this.GetLast() != null)
        {
            // An object from this document is stored directly; one from another document is first
            // cloned through the document's importer.
            if (a.GetDocument() == this.GetDocument())
            {
                this.GetLast().SetChild(result, a);
            }
            else
            {
                this.GetLast().SetChild(result, (this.GetDocument().GetImporter().GetCloner().Clone(a, true)));
            }
        }
        return result;
    }

    public INamedValue FindByName(IPdfPageRenderer a)
    {
        return this.ResolveNode(a);
    }

    internal INamedValue ResolveNode(IStreamObject a)
    {
        INamedValue result;
        if (this.TryFindFont(a, out result))
        {
            return result;
        }
        if (this.GetFirst() == null)
        {
            base.SetChild("Font", PdfObjectFactory.CreateStreamDictionary(this, null));
        }
        result = this.CreateFontName();
        if (this.GetFirst() != null)
        {
            // Unlike FindByNode, the value is stored without cloning, whatever document it came
            // from.
            this.GetFirst().SetChild(result, a.GetPdfValue());
        }
        return result;
    }

    public INamedValue FindByKey(FontDescriptor4 a)
    {
        string text = KeywordTable2.UnitName(a);
        INamedValue name;
        // On a cache miss, the font from the registry is registered through FindByNode, so it goes
        // into XObject, and the name text is remembered under its key.
        if (!this.fontNames.ContainsKey(text))
        {
            IFontHost font = this.GetDocument().GetFontRegistry().FindFont(a);
            name = this.FindByNode(font);
            this.fontNames.Add(text, name.ToString());
        }
        else
        {
            // On a cache hit, a fresh name object is built from the stored text.
            name = PdfObjectFactory.CreateName(this.fontNames[text].ToString());
        }
        return name;
    }

    private INamedValue CreateXObjectName(IFontHost a)
    {
        string text;
        // Prefix choice: PdfFontWrapper and FontFile give "I", SpectrumChannel gives "Fm", and
        // anything else gives "X".
        if (a is PdfFontWrapper || a is FontFile)
        {
            text = "I";
        }
        else if (a is SpectrumChannel)
        {
            text = "Fm";
        }
        else
        {
            text = "X";
        }
        return PdfObjectFactory.CreateUniqueName(this.GetLast(), text);
    }

    private INamedValue CreateFontName()
    {
        return PdfObjectFactory.CreateUniqueName(this.GetFirst(), "F");
    }

    private volatile bool attributesLoaded;

    private DefaultValueDictionary<string, NamedTarget> attributes;

    private object syncRoot = new object();

    private readonly DefaultValueDictionary<string, string> fontNames = new DefaultValueDictionary<string, string>();
}
