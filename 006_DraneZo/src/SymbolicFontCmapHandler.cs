/// <summary>
/// Rewrites the character map of an embedded symbolic font so that a platform 3, encoding 0
/// subtable carries the mappings and the other subtables are removed. ApplyEncoding stops early
/// unless the descriptor has the Symbolic flag and the font file loads as an OpenType font with a
/// cmap; ShouldSkipCmap or the layout's skip setting can also stop it. A drawable font is rewritten
/// in place. Otherwise, and also when its cmap has no entries, the glyphs are converted and the
/// rewrite is applied to a wrapper font. The layout options decide where the mappings come from,
/// and subclasses can change that by overriding ApplyCmapTable.
/// </summary>
internal abstract class SymbolicFontCmapHandler : IFlushable4 {
    protected SignatureSlot Context;
    protected string Label;
    protected OpenTypeFont CmapFont;

    protected abstract bool ShouldSkipCmap();

    protected SymbolicFontCmapHandler(SignatureSlot a, string b) {
        Context = a;
        Label = b;
    }

    public void ApplyEncoding()
    {
        if (Context.Font.GetMetrics().GetDescriptor() == null || (Context.Font.GetMetrics().GetDescriptor().GetFlags() & FontFlags.Symbolic) == 0)
            return;
        var fontFile = Context.Font.GetFontFile();
        if (fontFile == null)
            return;

        CmapFont = UnitMath.LoadFont(fontFile, Context.Font.GetFontType()) as OpenTypeFont;
        if (CmapFont == null || CmapFont.GetTables().GetCmap() == null)
            return;

        if (ShouldSkipCmap())
            return;

        if (Context.Layout.IsEncodingSkipped())
            return;

        // Because of short-circuiting, the in-place rewrite is tried only on a drawable font. A
        // false result from it, meaning the cmap has no entries, still sends control to the
        // wrapper path.
        if (!UnitMath.IsDrawable(CmapFont) || !ApplyCmapFallback(CmapFont)) {
            GlyphHelper.ConvertAndRender(Context.Font.GetMetrics(), Context);
            var wrapper = Context.Font.CreateWrapper();
            ApplyCmapFallback(wrapper.GetMetrics() as OpenTypeFont);
            GlyphHelper.ApplyFont(wrapper.GetWrappedTarget(), wrapper.GetMetrics(), Context);
        }
        else {
            GlyphHelper.ApplyFont(Context.Font.GetMetrics() as BoundElement, CmapFont, Context);
            ResetTextLayoutCache(Context.Font.GetMetrics());
        }
    }

    protected ComponentRecord2 FindCmapTable(OpenTypeFont a, DraneZo.PdfASymbolicFontEncodingStrategy.QueueItem.CMapEncodingTableType b)
    {
        // Any table type not listed below keeps platform 1, encoding 0. UnicodeTable maps to
        // (0,3), WindowsSymbolicTable to (3,0) and WindowsUnicodeTable to (3,1). The first
        // matching subtable is returned, or null when there is none.
        ushort platformId = 1;
        ushort platformSpecificId = 0;
        switch (b) {
            case DraneZo.PdfASymbolicFontEncodingStrategy.QueueItem.CMapEncodingTableType.UnicodeTable:
                platformId = 0;
                platformSpecificId = 3;
                break;
            case DraneZo.PdfASymbolicFontEncodingStrategy.QueueItem.CMapEncodingTableType.WindowsSymbolicTable:
                platformId = 3;
                platformSpecificId = 0;
                break;
            case DraneZo.PdfASymbolicFontEncodingStrategy.QueueItem.CMapEncodingTableType.WindowsUnicodeTable:
                platformId = 3;
                platformSpecificId = 1;
                break;
        }

        var tables = a.GetTables().GetCmap().GetEntries(platformId, platformSpecificId);
        return tables.Length > 0 ? tables[0] : null!;
    }

    protected ComponentRecord2 FindCmapTable(OpenTypeFont a, DraneZo.PdfASymbolicFontEncodingStrategy.QueueItem b)
    {
        // An explicit pair is used only when at least one id is nonzero. A pair of (0,0) falls
        // back to the item's table type, so platform 0, encoding 0 cannot be requested directly.
        if (b.PlatformId != 0 || b.PlatformSpecificId != 0) {
            var tables = a.GetTables().GetCmap().GetEntries(b.PlatformId, b.PlatformSpecificId);
            return tables.Length > 0 ? tables[0] : null!;
        }
        return this.FindCmapTable(a, b.CMapEncodingTable);
    }

    protected void ApplyEncodingRecords(OpenTypeFont a, ComponentRecord2 b, LookupTable4.EntryKey[] c)
    {
        foreach (var entryKey in c) {
            // The target's own record is skipped so that it is not copied into itself. Each other
            // record copies from the first subtable found for its ids.
            if (entryKey.GetPlatformId() == b.GetKind() && entryKey.GetEncodingId() == b.GetIndex())
                continue;

            var tables = a.GetTables().GetCmap().GetEntries(entryKey.GetPlatformId(), entryKey.GetEncodingId());
            CopyMappings(b, tables[0]);
        }
    }

    protected void ApplyPriorityQueueEncodings(OpenTypeFont a, ComponentRecord2 b)
    {
        ComponentRecord2 targetCmapEncodingTable = null!;
        DraneZo.PdfASymbolicFontEncodingStrategy.QueueItem item;
        // Every queue item that resolves to a table is copied in queue order, not only the first
        // one found.
        foreach (var item_ in Context.Layout.GetOptions().SymbolicFontEncodingStrategy.CmapEncodingTablesPriorityQueue) {
            item = item_;
            var candidate = FindCmapTable(a, item);
            if (candidate == null)
                continue;

            targetCmapEncodingTable = candidate;
            CopyMappings(b, targetCmapEncodingTable);
        }
    }

    protected void RemoveUnmatchedRecords(OpenTypeFont a, LookupTable4.EntryKey[] b, ComponentRecord2 c)
    {
        foreach (var entryKey in b) {
            if (entryKey.GetPlatformId() != c.GetKind() || entryKey.GetEncodingId() != c.GetIndex())
                a.GetTables().GetCmap().RemoveEntry(entryKey.GetPlatformId(), entryKey.GetEncodingId());
        }
    }

    private void ResetTextLayoutCache(IFontHost a)
    {
        var source = a.GetTextLayout() as StreamSource5;
        if (source != null)
            source.ResetCachedProvider();
    }

    protected bool ApplyCmapFallback(OpenTypeFont a)
    {
        var entryKeys = a.GetTables().GetCmap().GetAllEntries();
        if (entryKeys.Length == 0)
            return false;

        var symbolicTable = FindCmapTable(a, DraneZo.PdfASymbolicFontEncodingStrategy.QueueItem.CMapEncodingTableType.WindowsSymbolicTable);
        if (symbolicTable == null) {
            // When the font has no (3,0) subtable, one is added and looked up again, so the copy
            // below has a target.
            a.GetTables().GetCmap().AddEntry(3, 0, 4);
            symbolicTable = FindCmapTable(a, DraneZo.PdfASymbolicFontEncodingStrategy.QueueItem.CMapEncodingTableType.WindowsSymbolicTable);
        }

        // Copying must run before removal, because the sources are the font's other subtables and
        // the removal deletes them.
        ApplyCmapTable(a, entryKeys, symbolicTable);
        RemoveUnmatchedRecords(a, entryKeys, symbolicTable);

        return true;
    }

    protected virtual void ApplyCmapTable(OpenTypeFont a, LookupTable4.EntryKey[] b, ComponentRecord2 c)
    {
        if (c is not CmapSubtable subtable)
            return;

        subtable.Reset();
        // Without a priority queue, the preferred table is the only source when it is found; when
        // it is missing, every other record is copied in.
        if (Context.Layout.GetOptions().SymbolicFontEncodingStrategy.CmapEncodingTablesPriorityQueue == null) {
            var preferredTable = FindCmapTable(a, Context.Layout.GetOptions().SymbolicFontEncodingStrategy.PreferredCmapEncodingTable);
            if (preferredTable != null) {
                CopyMappings(subtable, preferredTable);
                return;
            }

            ApplyEncodingRecords(a, subtable, b);
        }
        else {
            ApplyPriorityQueueEncodings(a, subtable);
        }
    }

    protected static void CopyMappings(ComponentRecord2 a, ComponentRecord2 b)
    {
        // A (1,0) source has each code moved into the 0xF000 area, so 0x41 becomes 0xF041.
        if (b.GetKind() == 1 && b.GetIndex() == 0) {
            foreach (var charCode in b.GetOffsets())
                a.OnRange(0xF000u + charCode, b.Translate(charCode));
        }
        else {
            b.Reset();
            foreach (var charCode in b.GetOffsets()) {
                // For other sources, codes up to 0xFF are moved into the 0xF000 area and codes
                // above 0xF0 are also kept as they are. So 0x41 lands at 0xF041, 0xF5 at both
                // 0xF0F5 and 0xF5, and 0x2022 only at 0x2022.
                if (charCode <= 0xFF)
                    a.OnRange(0xF000u + charCode, b.Translate(charCode));
                if (charCode > 0xF0)
                    a.OnRange(charCode, b.Translate(charCode));
            }
        }
    }
}
