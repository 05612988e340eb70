/*
 * Wraps a Type1Font, forwarding its names, style and encoding to the wrapped font while keeping
 * its own list of glyph ids. The wrapper registers itself as the add, removal and change handler
 * of that list. Adding or removing a glyph id then registers or removes that glyph's name in
 * pendingChanges, between a BeginChange and EndChange pair. GetGlyphById checks the list first and
 * returns null for ids it does not hold.
 */
using Aspose.Font;
using Aspose.Font.Glyphs;
using Aspose.Font.Type1;

internal sealed partial class Type1FontWrapper : Type1Font, IFontInfo, IFont, IGlyphAddHandler, IGlyphChangeHandler, IGlyphRemovalHandler
{
    private Type1Font font;

    private GlyphIdList glyphIds;

    private PendingChanges pendingChanges;

    private string displayName;

    private bool isFontLoaded;

    private readonly object syncRoot = new object();

    /// <summary>
    /// The base class is built from the source's font definition, while SetFont keeps the source
    /// itself for the forwarding properties. pendingChanges gets an EndChange right after it is
    /// created, before any handler runs.
    /// </summary>
    internal Type1FontWrapper(Type1Font source) : base(source.FontDefinition)
    {
        SetFont(source);
        glyphIds = new GlyphIdList();
        glyphIds.AddHandlers.Add(this);
        glyphIds.RemoveHandlers.Add(this);
        glyphIds.ChangeHandlers.Add(this);
        pendingChanges = new PendingChanges();
        pendingChanges.EndChange();
    }

    public override string FontFamily
    {
        get
        {
            return font.FontFamily;
        }
    }

    public override string Style
    {
        get
        {
            return font.Style;
        }
    }

    public override FontStyle FontStyle
    {
        get
        {
            return font.FontStyle;
        }
    }

    public override string FontName
    {
        get
        {
            return font.FontName;
        }
    }

    public override MultiLanguageString FontNames
    {
        get
        {
            return font.FontNames;
        }
    }

    public override IFontEncoding Encoding
    {
        get
        {
            return font.Encoding;
        }
    }

    public GlyphIdList GlyphIds
    {
        get
        {
            return glyphIds;
        }
    }

    /// <summary>
    /// Returns the same value as FontName, which forwards to the wrapped font.
    /// </summary>
    public string DisplayName
    {
        get
        {
            return FontName;
        }
    }

    internal PendingChanges GetLookups()
    {
        return pendingChanges;
    }

    public Aspose.Font.Font ResolvedFont
    {
        get
        {
            return LoadFont();
        }
    }

    public override Aspose.Font.Glyphs.Glyph GetGlyphById(GlyphId glyphId)
    {
        if (!GlyphIds.Contains(glyphId))
        {
            return null;
        }
        return base.GetGlyphById(glyphId);
    }

    internal void SetFont(Type1Font source)
    {
        font = source;
        isFontLoaded = true;
    }

    /// <summary>
    /// Calling EndChange in finally keeps each BeginChange matched even if Remove throws.
    /// </summary>
    void IGlyphRemovalHandler.OnGlyphRemoved(object sender, GlyphEventArgs args)
    {
        try
        {
            pendingChanges.BeginChange();
            pendingChanges.Remove(GetGlyphName(args.Glyph));
        }
        finally
        {
            pendingChanges.EndChange();
        }
    }

    void IGlyphAddHandler.OnGlyphAdded(object sender, GlyphEventArgs args)
    {
        try
        {
            pendingChanges.BeginChange();
            pendingChanges.Register(GetGlyphName(args.Glyph));
        }
        finally
        {
            pendingChanges.EndChange();
        }
    }

    /// <summary>
    /// Resolves a glyph id to a name. A numeric id is decoded through the encoding and yields null
    /// unless that decoding gives a string id. A string id returns its own value, and any other id
    /// type falls back to the value of GlyphStringId.NotDefId.
    /// </summary>
    internal string GetGlyphName(GlyphId glyphId)
    {
        GlyphUInt32Id numericId = glyphId as GlyphUInt32Id;
        if ((object) numericId != null)
        {
            GlyphStringId nameId = Encoding.DecodeToGid((ushort) numericId.Value) as GlyphStringId;
            if ((object) nameId != null)
            {
                return nameId.Value;
            }
            return null;
        }
        GlyphStringId stringId = glyphId as GlyphStringId;
        if ((object) stringId != null)
        {
            return stringId.Value;
        }
        return GlyphStringId.NotDefId.Value;
    }
}
