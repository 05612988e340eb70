/*
 * Turns the inherited cache of font entries into font objects in a PDF document writer. SaveAll
 * writes one section that pairs each entry name with the writer's entry for that name. Render
 * builds one layout object for each entry not yet marked. The kind of object depends on the embed
 * switch, the font's metadata and glyph count, and the format string. Callbacks queued during
 * Render run once at the end. Entry ids come from one counter shared by both GenerateId overloads,
 * and ClearCache resets it.
 */
using System;
using System.Collections.Generic;

internal sealed class ContentRenderer : FontCacheBase
{
    /// <summary>
    /// The target document, replaced together with the callback context by Reattach.
    /// </summary>
    private PdfDocumentWriter writer;
    private CallbackRegistry callbacks;
    /// <summary>
    /// Next number for GenerateId; it starts at 1 and goes back to 1 in ClearCache.
    /// </summary>
    private int nextId = 1;
    public ContentRenderer(PdfDocumentWriter documentWriter) { writer = documentWriter; callbacks = new CallbackRegistry(documentWriter); }
    /// <summary>
    /// Fills the alias table once per process. Several source families map to the same alias value.
    /// </summary>
    static ContentRenderer()
    {
        fontAliases = new Dictionary<string, string>();
        fontAliases[StringDecoder2.GetString(1580219056)] = StringDecoder2.GetString(1580463081);
        fontAliases[StringDecoder2.GetString(1580204893)] = StringDecoder2.GetString(1580463081);
        fontAliases[StringDecoder2.GetString(1580204157)] = StringDecoder2.GetString(1580666418);
        fontAliases[StringDecoder2.GetString(1580204436)] = StringDecoder2.GetString(1580463081);
        fontAliases[StringDecoder2.GetString(1580204090)] = StringDecoder2.GetString(1580498014);
    }
    /// <summary>
    /// Read only by NormalizeFont.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, string> fontAliases;

    /// <summary>
    /// Opens a section only when the cache has entries, so an empty cache writes nothing and
    /// returns 0. Otherwise each entry name is written with the writer's entry for it, fetched or
    /// added, and the section is closed. The return value is the number of entries.
    /// </summary>
    public int SaveAll()
    {
        System.Collections.Generic.ICollection<CacheEntry> entries = GetEntries();
        if (entries.Count > 0)
        {
            SectionWriter5 section = writer.BeginSection(StringDecoder2.GetString(1580205632));
            foreach (CacheEntry entry in entries) { section.Write(entry.GetName(), writer.GetOrAddEntry(entry.GetName())); }
            writer.Close3(section);
        }
        int count = entries.Count;
        return count;
    }
    public void Render(bool embed, string format)
    {
        CacheEntry entry;
        TextLayoutBase layout;
        FontWrapper font;
        PageFlags flags;
        ConfigTable table;
        byte[] payload;
        System.Collections.Generic.IEnumerator<CacheEntry> enumerator;
        string fontName;
        ConfigTable descriptorTable;
        ArrayNode node;
        // IsDirty marks an entry as already rendered. Marked entries are skipped, and an unmarked
        // one is marked before its layout is built, so a later call emits it again only if
        // something clears the mark.
        System.Collections.Generic.ICollection<CacheEntry> entries = GetEntries();
        enumerator = entries.GetEnumerator();
        while (enumerator.MoveNext())
        {
            entry = enumerator.Current;
            if (!entry.IsDirty())
            {
                entry.SetDirty(true);
                layout = null;
                font = entry.GetSourceFont();
                fontName = font.FamilyName();
                // A variant name replaces the family name, with spaces turned into hyphens, so
                // "Sans Bold" becomes "Sans-Bold".
                if (font.GetVariant() != null) { fontName = font.GetVariant().Replace(' ', '-'); }
                flags = font.GetMetadata();
                // The embedding branch needs embed to be true, plus one of three conditions: the
                // font is not a mobile-platform font, it has metadata, or it has a subfamily name.
                // Every other case gets a plain ProcessorDescriptor.
                if ((!ProcessorDescriptor.IsMobilePlatform(entry.GetFont()) || flags != null || font.GetSubfamilyName() != null) && embed)
                {
                    // The font is derived at size 1000 and stored on the entry, and that scaled
                    // font is what the resource writers below receive.
                    entry.ScaledFont = (FontWrapper)entry.GetFont().Derive(1000f);
                    table = font.GetSource().GetChildTable(StringDecoder2.GetString(1580228849));
                    int glyphCount = font.GlyphCount();
                    // Only a glyph count of exactly 42 leads to FontResourceWriter or ExportJob.
                    // Any other count leaves layout null for the format check below.
                    if (glyphCount == 42)
                    {
                        // A hidden font without a header gets a resource writer with no payload.
                        if (flags != null && flags.GetIsHidden() && !flags.GetShowHeader())
                        {
                            layout = new FontResourceWriter(writer, entry.GetName(), null, callbacks, table, entry.ScaledFont);
                        }
                        else
                        {
                            descriptorTable = font.GetSource().GetChildTable(StringDecoder2.GetString(1580571656));
                            // The payload stays null when the descriptor table or its node is
                            // missing.
                            payload = null;
                            if (descriptorTable != null)
                            {
                                node = descriptorTable.GetNode(StringDecoder2.GetString(1580211788));
                                if (node != null) { payload = ((PayloadNode2)node).GetPayload2(); }
                            }
                            // With ShowHeader, an ExportJob is always flagged. A
                            // FontResourceWriter is flagged only when the font has the optional
                            // flag or the metadata asks for a footer.
                            if (flags != null && flags.GetShowHeader())
                            {
                                layout = new ExportJob(writer, entry.GetName(), payload, callbacks, table, entry.ScaledFont);
                                ((DocumentObject)layout).SetFlagged(true);
                            }
                            else
                            {
                                layout = new FontResourceWriter(writer, entry.GetName(), payload, callbacks, table, entry.ScaledFont);
                                if (font.HasOptionalFlag() || (flags != null && flags.GetShowFooter())) { ((DocumentObject)layout).SetFlagged(true); }
                            }
                        }
                    }
                    // If the format matches neither name, a plain descriptor is used instead.
                    if (layout == null)
                    {
                        // Layout can still be null here only when the glyph count was not 42,
                        // because every path in that case assigns it.
                        if (format.Equals(StringDecoder2.GetString(1580665675))) { layout = new PathPainter(writer, entry.GetName(), callbacks, table); }
                        else if (format.Equals(StringDecoder2.GetString(1580665695))) { layout = PdfPageWriter2.Create(writer, entry.GetName(), callbacks); }
                        else { layout = new ProcessorDescriptor(writer, entry.GetName(), callbacks); }
                    }
                }
                else { layout = new ProcessorDescriptor(writer, entry.GetName(), callbacks); }
                // Every entry not skipped is initialized with its font, its provider and the name
                // worked out above.
                layout.Initialize(entry.GetFont(), entry.GetFontProvider(), fontName);
            }
        }
        // Pending callbacks run once, after all entries have been handled, not after each entry.
        callbacks.InvokePending();
    }
    public override IStringFormatter2 GetDefaultFont()
    {
        // The default font is looked up by a fixed name in the shared registry.
        IStringFormatter2 formatter = FontRegistry.GetInstance().FindFormatter(StringDecoder2.GetString(1580205527));
        return formatter;
    }
    /// <summary>
    /// The writer and the callback context are switched together so they keep pointing at the same
    /// document.
    /// </summary>
    public void Reattach(PdfDocumentWriter documentWriter) { writer = documentWriter; callbacks.SetContext(documentWriter); }
    protected internal override void InitializeEntry(CacheEntry entry, bool dirty, string name) { }
    /// <summary>
    /// Resetting the counter makes the ids after a clear start again at 1.
    /// </summary>
    public override void ClearCache() { base.ClearCache(); nextId = 1; callbacks.Reset(); }
    protected internal override FontWrapper NormalizeFont(FontWrapper font)
    {
        // The alias only decides whether Derive is called, with the same size and style. The
        // method returns the font object it received.
        string alias = fontAliases.ContainsKey(font.GetGlyphMetrics().GetFamily()) ? fontAliases[font.GetGlyphMetrics().GetFamily()] : null;
        if (alias != null) { font.Derive(font.GetGlyphMetrics().GetSize(), font.GetGlyphMetrics().GetStyle()); }
        FontWrapper result = font;
        return result;
    }
    protected internal override string GenerateId(FontReference font)
    {
        // The id is a fixed prefix followed by the counter; with the counter at 3 the id ends in
        // "3" and the counter moves to 4. Both overloads share the counter, so their ids do not
        // repeat until ClearCache.
        string id = StringDecoder2.GetString(1580565794) + nextId;
        string result = id;
        nextId += 1;
        return result;
    }
    protected internal override string GenerateId(FontBase3 font)
    {
        string id = StringDecoder2.GetString(1580565794) + nextId;
        string result = id;
        nextId += 1;
        return result;
    }
}
