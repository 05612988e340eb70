/*
 * Applies a lookup subtable's child subtables to glyph positions in the context's current item.
 * ApplyRange covers a bounded span and TryApply covers the whole item. Both first need a loaded
 * fontDocument, and both build children lazily through EnsureChildren. For each position,
 * ApplyToGlyph checks coverage and the glyph class filter, then asks the children in order until
 * one reports success. Children move the shared index themselves, so callers advance only when
 * nothing applied.
 */
using System;

internal abstract class GlyphLookupSubtable : ChainedLookup, SubstitutionBase {
    protected TableBase fontDocument;

    protected CMapTable coverage;

    protected SubstitutionBase[] children;

    /// <summary>
    /// Kept only so a parse failure in TryApply can report which lookup failed.
    /// </summary>
    private Int32 lookupIndex;

    /// <summary>
    /// Must fill children with at least GetEntries().Count items, because ApplyToGlyph indexes
    /// children by that count.
    /// </summary>
    protected abstract void EnsureChildren();

    internal GlyphLookupSubtable(TableBase table, CMapTable coverageTable, System.Int32 index) {
        fontDocument = table;
        coverage = coverageTable;
        lookupIndex = index;
    }

    /// <summary>
    /// There is no exception handling here, unlike TryApply, so failures reach the caller. Example:
    /// with index 2, end 10 and dly() returning 6, positions 2 through 5 are tried.
    /// </summary>
    public virtual bool ApplyRange(FontContext2 context, ref System.Int32 index, System.Int32 end) {
        if (!fontDocument.IsLoaded) {
            return false;
        }

        if (children == null) {
            EnsureChildren();
        }

        bool applied = false;
        // Clamps end to the item's dly() so that a caller's end past the item does not read beyond
        // it.
        if (end > context.GetCurrentItem().dly()) {
            end = context.GetCurrentItem().dly();
        }

        while (index < end) {
            if (ApplyToGlyph(context, ref index)) {
                applied = true;
                // A successful child has already moved index through the ref parameter, so the
                // loop skips the one-step advance. The loop depends on that move to make progress.
                continue;
            }

            index = index + 1;
        }

        return applied;
    }

    /// <summary>
    /// Walks the whole current item from position 0 and returns true if any position was changed.
    /// </summary>
    public virtual bool TryApply(FontContext2 context) {
        if (!fontDocument.IsLoaded) {
            return false;
        }

        bool applied = false;
        try {
            if (children == null) {
                EnsureChildren();
            }

            int index = 0;
            while (index < context.GetCurrentItem().dly()) {
                if (ApplyToGlyph(context, ref index)) {
                    applied = true;
                    continue;
                }

                index++;
            }
        } catch (System.Exception ex) {
            if (Aspose.Font.FontEnvironment.Current.Strictness !=
                Aspose.Font.FontEnvironment.ParsingStrictness.Tolerant) {
                throw ExceptionFactory.CreateException(typeof(FontParseException), MessageFormatter.erw(ErrorCatalog.iut,
                    new System.Object[] {
                        lookupIndex,
                        context.GetState().gxk()
                    }), ex);
            }
        }

        return applied;
    }

    public virtual bool ApplyToGlyph(FontContext2 context, ref System.Int32 index) {
        // The coverage test runs before the class filter, so a glyph outside coverage is rejected
        // without looking up its class.
        if (!context.GetCurrentItem().dmf().ftg(index, context.GetState().gxk(), coverage)) {
            return false;
        }

        if (ShouldSkipGlyph(context.GetCurrentItem().dlx(index).mhx(), context)) {
            return false;
        }

        // The children are tried in entry order, and the first that applies wins. Later children
        // are not tried at that position.
        for (int i = 0; i < fontDocument.GetEntries().Count; i++) {
            if (children[i].ApplyToGlyph(context, ref index)) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns true when the glyph should be ignored. The class byte comes from the primary table's
    /// dcd(glyphId). Base consults emd(), Ligature consults eme(), and Mark is decided by
    /// GlyphLoader.IsGlyphMatch.
    /// </summary>
    protected bool ShouldSkipGlyph(Aspose.Font.Glyphs.GlyphId glyphId, FontContext2 context) {
        switch (GlyphClassHelper.FromByte(context.GetFont().TtfTables.nkv().GetPrimaryTable().dcd(glyphId))) {
            case GlyphClassHelper.GlyphClass.Base: {
                return fontDocument.GetFormat().emd();
            }

            case GlyphClassHelper.GlyphClass.Ligature: {
                return fontDocument.GetFormat().eme();
            }

            case GlyphClassHelper.GlyphClass.Mark: {
                return GlyphLoader.IsGlyphMatch(glyphId, context.GetFont().TtfTables.nkv(), fontDocument);
            }
        }

        // A class that matches none of the three cases is never skipped.
        return false;
    }
}
