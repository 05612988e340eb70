/*
 * Wraps a CffFont and exposes only a chosen set of its glyphs. Name, style and encoding properties
 * pass straight through to the wrapped font. Membership is held in a GlyphIdList that calls back
 * into this object on add and removal. Each callback turns the glyph id into a glyph name and
 * records it in a PendingChanges cache between BeginEdit and EndEdit. GetGlyphById returns null
 * for any id that is not in the list.
 */
using System;
using System.Collections.Generic;
using Aspose.Font;
using Aspose.Font.Cff;
using Aspose.Font.Glyphs;

internal sealed partial class EmbeddedFont : CffFont, IFontInfo, IFont, IGlyphAddHandler, IGlyphChangeHandler, IGlyphRemovalHandler
{
    private CffFont font;

    private readonly GlyphIdList glyphIds;

    private readonly PendingChanges pendingChanges;

    private string overrideName;

    private readonly object syncRoot = new object();

    private bool initialized;

    internal EmbeddedFont(CffFont a)
        : base(a.FontDefinition)
    {
        // Sets the wrapped font before anything else, since every delegating property reads it.
        this.Initialize(a);
        this.glyphIds = new GlyphIdList();
        // Registering this object as a handler routes list mutations into the OnGlyphAdded and
        // OnGlyphRemoved callbacks below.
        this.glyphIds.AddHandlers.Add(this);
        this.glyphIds.RemovalHandlers.Add(this);
        this.glyphIds.ChangeHandlers.Add(this);
        this.pendingChanges = new PendingChanges();
        this.pendingChanges.EndEdit();
    }

    public override string FontFamily
    {
        get
        {
            return this.font.FontFamily;
        }
    }

    public override string Style
    {
        get
        {
            return this.font.Style;
        }
    }

    public override FontStyle FontStyle
    {
        get
        {
            return this.font.FontStyle;
        }
    }

    public override string FontName
    {
        get
        {
            return this.font.FontName;
        }
    }

    public override MultiLanguageString FontNames
    {
        get
        {
            return this.font.FontNames;
        }
    }

    public override IFontEncoding Encoding
    {
        get
        {
            return this.font.Encoding;
        }
    }

    public GlyphIdList GlyphIds
    {
        get
        {
            return this.glyphIds;
        }
    }

    public string OverrideName
    {
        get
        {
            // Only null falls back, so an empty-string override is returned as is. With the
            // override null, FontName is returned instead.
            if (null != this.overrideName)
            {
                return this.overrideName;
            }

            return this.FontName;
        }

        set
        {
            this.overrideName = value;
        }
    }

    public Font FontHandle
    {
        get
        {
            return this.GetFont();
        }
    }

    public override Glyph GetGlyphById(GlyphId a)
    {
        // A glyph the base font holds but the list lacks still yields null.
        if (true == this.glyphIds.Contains(a))
        {
            return base.GetGlyphById(a);
        }

        return null;
    }

    void IGlyphRemovalHandler.OnGlyphRemoved(object a, GlyphEventArgs b)
    {
        try
        {
            this.pendingChanges.BeginEdit();
            this.pendingChanges.Remove(this.ResolveGlyphName(b.Glyph));
        }
        finally
        {
            // EndEdit runs in finally so the cache leaves edit mode even if name resolution or
            // Remove throws.
            this.pendingChanges.EndEdit();
        }
    }

    void IGlyphAddHandler.OnGlyphAdded(object a, GlyphEventArgs b)
    {
        try
        {
            this.pendingChanges.BeginEdit();
            this.pendingChanges.Add(this.ResolveGlyphName(b.Glyph));
        }
        finally
        {
            this.pendingChanges.EndEdit();
        }
    }

    internal PendingChanges GetGlyphCache()
    {
        return this.pendingChanges;
    }

    internal void Initialize(CffFont a)
    {
        this.font = a;
        this.initialized = true;
    }

    internal string ResolveGlyphName(GlyphId a)
    {
        var c = a as GlyphUInt32Id;
        if (null != c)
        {
            // The numeric id is cast to ushort, so values above 65535 wrap; for example 65536
            // becomes 0. If the encoding gives back anything other than a string id, the result is
            // null.
            GlyphStringId f = this.Encoding.DecodeToGid((ushort)c.Value) as GlyphStringId;
            if (null == f)
            {
                return null;
            }

            return f.Value;
        }
        else
        {
            var e = a as GlyphStringId;
            if (null != e)
            {
                return e.Value;
            }
        }

        // Any id type other than a numeric or string id maps to the not-defined glyph name.
        return GlyphStringId.NotDefId.Value;
    }
}
