/*
 * Wraps a lazily resolved dictionary object and exposes its entries as typed accessors, each keyed
 * by a string from StringDecoder2. One constructor reattaches to an existing object using the
 * channel state's object and generation numbers. The other takes the next object number from the
 * font host's registry, with generation 0, and writes seven entries up front. Most getters test
 * HasEntry and return null when the key is absent, then convert the entry with a typed accessor
 * such as GetSm or GetYuv. Style flags, the text run, the glyph collection and the parsed name are
 * computed once and cached in fields, so later dictionary edits do not show up in them.
 */
using System;

internal sealed class AnnotationWrapper2 : LazyPdfObject, IDocumentElement, IChannelState, IStreamObject, DocumentContext
{
    /// <summary>
    /// Supplies the registry in the creating constructor and the root value that switches the
    /// ascent, margin-left and padding-left lookups. When it is a TextMeasurer7 or FontFile, it
    /// also becomes the owner of the cached text run or glyph collection.
    /// </summary>
    private readonly IFontHost fontHost;
    private ResourceNameSet textRun;
    private GlyphIdCollection format;
    /// <summary>
    /// Filled together with namePrefix by ParseName on the first GetBaseName call; namePart stays
    /// null until then.
    /// </summary>
    private string namePart;
    private string namePrefix;
    /// <summary>
    /// Null until GetStyle first reads the flags entry; holds the cached result afterwards.
    /// </summary>
    private FontFlags? flags;

    /// <summary>
    /// The base call runs before the null check, so b's object and generation numbers are read even
    /// when a is null. b must also be a DocumentContext or the cast throws.
    /// </summary>
    public AnnotationWrapper2(IFontHost a, IChannelState b) : base((DocumentContext)b, b.ObjectNumber(), b.Generation())
    {
        if (a == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581149632));
        }
        fontHost = a;
    }

    /// <summary>
    /// Builds a new object: a is cast to DocumentContext, the registry's next object number is
    /// taken with generation 0, and a fresh stream dictionary is installed before any entry is set.
    /// </summary>
    public AnnotationWrapper2(IFontHost a, INamedValue b, FontFlags c, IMutableNodeList d, INumericValue e, INumericValue f, INumericValue g)
        : base((DocumentContext)a, a.GetRegistry().NextObjectNumber(), 0)
    {
        // Installs the stream dictionary that the following GetDictionary calls resolve to, so it
        // has to come before them.
        Value(PdfObjectFactory.CreateStreamDictionary((DocumentContext)a, default(bool?)));
        // The keys written here line up with the readers: this one with GetParent, b with GetRoot
        // and SetParent, d with GetAttributes, e with GetMarginTop, f with GetAscent and g with
        // GetMarginLeft.
        GetDictionary().SetChild(StringDecoder2.GetString(1580725613), (IStreamObject)PdfObjectFactory.CreateName(StringDecoder2.GetString(1580228935)));
        GetDictionary().SetChild(StringDecoder2.GetString(1580571882), (IStreamObject)b);
        GetDictionary().SetChild(StringDecoder2.GetString(1580571861), (IStreamObject)d);
        GetDictionary().SetChild(StringDecoder2.GetString(1580572431), (IStreamObject)e);
        GetDictionary().SetChild(StringDecoder2.GetString(1580228962), (IStreamObject)f);
        GetDictionary().SetChild(StringDecoder2.GetString(1580228977), (IStreamObject)g);
        // Flags are stored as their integer value and GetStyle casts IntValue back; flags whose
        // integer value is 32 are written as 32 and read back as (FontFlags)32.
        GetDictionary().SetChild(StringDecoder2.GetString(1580228871), (IStreamObject)PdfObjectFactory.CreateNumber((int)c));
        fontHost = a;
    }

    /// <summary>
    /// Returns null when Resolve yields something that is not an INamedValueMap; HasEntry allows
    /// for that, while GetEntry and SetEntry assume a non-null map.
    /// </summary>
    internal INamedValueMap GetDictionary()
    {
        return (object)Resolve() as INamedValueMap;
    }

    /// <summary>
    /// Looks up the raw child and passes it through NodeTraversal2.GetOwnerOrSelf before callers
    /// convert it with a typed accessor.
    /// </summary>
    private IStreamObject GetEntry(string key)
    {
        return NodeTraversal2.GetOwnerOrSelf(GetDictionary().GetChild(key));
    }

    /// <summary>
    /// False both for a missing key and for a resolved object that is not a map, which lets the
    /// optional getters return null in either case.
    /// </summary>
    private bool HasEntry(string key)
    {
        if (GetDictionary() == null)
        {
            return false;
        }
        return GetDictionary().ContainsKey(key);
    }

    private void SetEntry(string key, IStreamObject value)
    {
        GetDictionary().SetChild(key, value);
    }

    /// <summary>
    /// Unlike most getters this reads without a HasEntry check, relying on the entry being present
    /// as the creating constructor writes it.
    /// </summary>
    public INamedValue GetParent()
    {
        return GetEntry(StringDecoder2.GetString(1580725613)).GetYuv();
    }

    public INamedValue GetRoot()
    {
        if (!HasEntry(StringDecoder2.GetString(1580571882)))
        {
            return null;
        }
        return GetEntry(StringDecoder2.GetString(1580571882)).GetYuv();
    }

    /// <summary>
    /// Writes the key GetRoot reads. namePart is not cleared, so a name already parsed by
    /// GetBaseName keeps its old value.
    /// </summary>
    public void SetParent(INamedValue a)
    {
        SetEntry(StringDecoder2.GetString(1580571882), a);
    }

    /// <summary>
    /// Parses on the first call only; an absent root passes an empty string to SplitPath.
    /// </summary>
    public string GetBaseName()
    {
        if (namePart == null)
        {
            ParseName();
        }
        return namePart;
    }

    public ITextCursor GetDocument()
    {
        if (!HasEntry(StringDecoder2.GetString(1581149653)))
        {
            return null;
        }
        return GetEntry(StringDecoder2.GetString(1581149653)).GetEpg();
    }

    public INamedValue GetContainer()
    {
        if (!HasEntry(StringDecoder2.GetString(1581149668)))
        {
            return null;
        }
        return GetEntry(StringDecoder2.GetString(1581149668)).GetYuv();
    }

    public INumericValue GetFontWeight()
    {
        if (!HasEntry(StringDecoder2.GetString(1581149686)))
        {
            return null;
        }
        return GetEntry(StringDecoder2.GetString(1581149686)).GetSm();
    }

    /// <summary>
    /// The first call reads and caches the flags entry without a HasEntry guard, so the entry must
    /// exist at that point.
    /// </summary>
    public FontFlags GetStyle()
    {
        if (!flags.HasValue)
        {
            flags = new FontFlags?((FontFlags)GetEntry(StringDecoder2.GetString(1580228871)).GetSm().IntValue());
        }
        return flags.Value;
    }

    public IAxisRange GetAttributes()
    {
        if (!HasEntry(StringDecoder2.GetString(1580571861)))
        {
            return null;
        }
        // Converts the array entry through PdfObjectFactory.CreateRectangle on every call; the
        // result is not cached.
        return PdfObjectFactory.CreateRectangle(GetEntry(StringDecoder2.GetString(1580571861)).GetSdl());
    }

    public INumericValue GetMarginTop()
    {
        return GetEntry(StringDecoder2.GetString(1580572431)).GetSm();
    }

    public INumericValue GetAscent()
    {
        // When the font host's root value matches this string, absence is detected with HasEntry;
        // otherwise the entry is fetched directly and a null from GetEntry yields null.
        if (fontHost.GetRoot().GetValue() == StringDecoder2.GetString(1580665675))
        {
            if (HasEntry(StringDecoder2.GetString(1580228962)))
            {
                return GetEntry(StringDecoder2.GetString(1580228962)).GetSm();
            }
            return null;
        }
        IStreamObject entry = GetEntry(StringDecoder2.GetString(1580228962));
        if (entry == null)
        {
            return null;
        }
        return entry.GetSm();
    }

    public INumericValue GetMarginLeft()
    {
        // Same two-path lookup as GetAscent, for the key the creating constructor fills from g.
        if (fontHost.GetRoot().GetValue() == StringDecoder2.GetString(1580665675))
        {
            if (HasEntry(StringDecoder2.GetString(1580228977)))
            {
                return GetEntry(StringDecoder2.GetString(1580228977)).GetSm();
            }
            return null;
        }
        IStreamObject entry = GetEntry(StringDecoder2.GetString(1580228977));
        if (entry == null)
        {
            return null;
        }
        return entry.GetSm();
    }

    public INumericValue GetMarginRight()
    {
        if (!HasEntry(StringDecoder2.GetString(1581149569)))
        {
            return null;
        }
        return GetEntry(StringDecoder2.GetString(1581149569)).GetSm();
    }

    public INumericValue GetPaddingTop()
    {
        if (!HasEntry(StringDecoder2.GetString(1580474303)))
        {
            return null;
        }
        return GetEntry(StringDecoder2.GetString(1580474303)).GetSm();
    }

    public INumericValue GetPaddingBottom()
    {
        if (!HasEntry(StringDecoder2.GetString(1580473951)))
        {
            return null;
        }
        return GetEntry(StringDecoder2.GetString(1580473951)).GetSm();
    }

    public INumericValue GetPaddingLeft()
    {
        // Only the matching-root path checks for absence; on the other path the entry is read
        // unconditionally.
        if (fontHost.GetRoot().GetValue() == StringDecoder2.GetString(1580665675))
        {
            if (!HasEntry(StringDecoder2.GetString(1580228891)))
            {
                return null;
            }
            return GetEntry(StringDecoder2.GetString(1580228891)).GetSm();
        }
        return GetEntry(StringDecoder2.GetString(1580228891)).GetSm();
    }

    public INumericValue GetPaddingRight()
    {
        if (!HasEntry(StringDecoder2.GetString(1581149591)))
        {
            return null;
        }
        return GetEntry(StringDecoder2.GetString(1581149591)).GetSm();
    }

    public INumericValue GetAverageWidth()
    {
        if (!HasEntry(StringDecoder2.GetString(1581149611)))
        {
            return null;
        }
        return GetEntry(StringDecoder2.GetString(1581149611)).GetSm();
    }

    public INumericValue GetBorderBottom()
    {
        if (!HasEntry(StringDecoder2.GetString(1581149624)))
        {
            return null;
        }
        return GetEntry(StringDecoder2.GetString(1581149624)).GetSm();
    }

    public INumericValue GetBorderLeft()
    {
        if (!HasEntry(StringDecoder2.GetString(1581149257)))
        {
            return null;
        }
        return GetEntry(StringDecoder2.GetString(1581149257)).GetSm();
    }

    /// <summary>
    /// The three GetChildren methods share one pattern: a stream is returned only when the key
    /// exists and GetEntry yields non-null, otherwise null.
    /// </summary>
    public PdfStream GetChildrenA()
    {
        if (HasEntry(StringDecoder2.GetString(1580228628)))
        {
            IStreamObject entry = GetEntry(StringDecoder2.GetString(1580228628));
            if (entry != null)
            {
                return entry.GetAbma();
            }
        }
        return null;
    }

    public PdfStream GetChildrenB()
    {
        if (HasEntry(StringDecoder2.GetString(1580228911)))
        {
            IStreamObject entry = GetEntry(StringDecoder2.GetString(1580228911));
            if (entry != null)
            {
                return entry.GetAbma();
            }
        }
        return null;
    }

    public PdfStream GetChildrenC()
    {
        if (HasEntry(StringDecoder2.GetString(1581146265)))
        {
            IStreamObject entry = GetEntry(StringDecoder2.GetString(1581146265));
            if (entry != null)
            {
                return entry.GetAbma();
            }
        }
        return null;
    }

    public ResourceNameSet GetTextRun()
    {
        // Built once, and only when the host is a TextMeasurer7 and the entry exists. With any
        // other host this stays null until SetTextRun assigns one.
        if (textRun == null && (object)fontHost is TextMeasurer7 && HasEntry(StringDecoder2.GetString(1581149274)))
        {
            textRun = new ResourceNameSet((TextMeasurer7)(object)fontHost, GetEntry(StringDecoder2.GetString(1581149274)).GetEpg());
        }
        return textRun;
    }

    /// <summary>
    /// Updates the cache first; a null argument clears it and leaves the dictionary untouched. With
    /// an existing entry the spec goes through AddChild, otherwise SetChild creates the key.
    /// </summary>
    public void SetTextRun(ResourceNameSet a)
    {
        textRun = a;
        if (textRun != null)
        {
            if (HasEntry(StringDecoder2.GetString(1581149274)))
            {
                GetDictionary().AddChild(StringDecoder2.GetString(1581149274), (IStreamObject)textRun.ToSpec());
                return;
            }
            GetDictionary().SetChild(StringDecoder2.GetString(1581149274), (IStreamObject)textRun.ToSpec());
        }
    }

    public INamedValueMap GetFontInfo()
    {
        if (!HasEntry(StringDecoder2.GetString(1580722849)))
        {
            return null;
        }
        return GetEntry(StringDecoder2.GetString(1580722849)).GetOsu();
    }

    public INamedValue GetDefaultParent()
    {
        if (!HasEntry(StringDecoder2.GetString(1581149288)))
        {
            return null;
        }
        return GetEntry(StringDecoder2.GetString(1581149288)).GetYuv();
    }

    public INamedValueMap GetFontFamily()
    {
        if (!HasEntry(StringDecoder2.GetString(1581206071)))
        {
            return null;
        }
        return GetEntry(StringDecoder2.GetString(1581206071)).GetOsu();
    }

    public GlyphIdCollection GetFormat()
    {
        // Same lazy pattern as GetTextRun, but the host must be a FontFile and the entry is read
        // as a stream.
        if (format == null && (object)fontHost is FontFile && HasEntry(StringDecoder2.GetString(1581146954)) && GetEntry(StringDecoder2.GetString(1581146954)) != null)
        {
            format = new GlyphIdCollection((FontFile)(object)fontHost, GetEntry(StringDecoder2.GetString(1581146954)).GetAbma());
        }
        return format;
    }

    /// <summary>
    /// Replaces only the cached collection; unlike SetTextRun, nothing is written back to the
    /// dictionary.
    /// </summary>
    public void SetFormat(GlyphIdCollection a)
    {
        format = a;
    }

    /// <summary>
    /// True as soon as any of the three stream entries is present, checked A, B, C in order with
    /// short-circuit.
    /// </summary>
    public bool IsVisibleElement()
    {
        if (GetChildrenA() != null)
        {
            return true;
        }
        if (GetChildrenB() != null)
        {
            return true;
        }
        return GetChildrenC() != null;
    }

    private void ParseName()
    {
        // namePart first holds the full root value or an empty string. It is then overwritten,
        // together with namePrefix, by SplitPath's two out parameters.
        namePart = GetRoot() != null ? GetRoot().GetValue() : string.Empty;
        PdfElement.SplitPath(namePart, out namePart, out namePrefix);
    }
}
