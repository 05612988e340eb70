/*
 * Abstract base that steps through the items of a LayoutItem5 and applies child readers at each
 * position. Both TryAccept and Accept return false until record.isLoaded is set, build children
 * through EnsureChildren on first use, then call TryRead at each index. TryRead checks the
 * position through gywr with the style's fjyy value and tableKind, skips excluded glyphs, and
 * tries each child in order until one succeeds. When TryRead succeeds the loops do not advance i
 * themselves, so a successful child read has to move i forward for the loop to end.
 */
using System;

internal abstract class NodeMatcher : IFilterWriter, ITokenReader {

    protected RecordBase3 record;
    protected FontTableKind tableKind;
    /// <summary>
    /// Stays null until EnsureChildren runs; TryRead indexes it for every entry in
    /// record.GetItems(), so it must hold at least that many readers.
    /// </summary>
    protected ITokenReader[] children = null;
    /// <summary>
    /// Used only to identify this matcher in the wrapped exception raised by Accept.
    /// </summary>
    private int start;

    protected abstract void EnsureChildren();
    internal NodeMatcher(RecordBase3 conf, FontTableKind name, int start) {
        this.record = conf;
        this.tableKind = name;
        this.start = start;
    }

    public virtual bool TryAccept(LayoutItem5 root, ref int i, int max) {
        if (!this.record.isLoaded) {
            return false;
        }

        if (children == null) {
            this.EnsureChildren();
        }
        bool found = false;

        // Clamps the caller's upper bound to the current item count, so a larger max cannot read
        // past the end.
        if (max > root.GetCurrentItem().__n93c9bf27731fdaf226517407()) {
            max = root.GetCurrentItem().__n93c9bf27731fdaf226517407();
        }

        while (i < max) {
            if (this.TryRead(root, ref i)) {
                found = true;
            }
            else {
                i++;
            }
        }
        return found;
    }

    public virtual bool Accept(LayoutItem5 element) {
        if (!this.record.isLoaded) {
            return false;
        }

        bool search = false;
        // In Lenient mode any exception is swallowed and the matches found before it are still
        // reported; in any other mode it is rethrown wrapped with start and fjyy.
        try {
            if (children == null) {
                this.EnsureChildren();
            }

            for (int i = 0; i < element.GetCurrentItem().__n93c9bf27731fdaf226517407(); ) {
                if (this.TryRead(element, ref i)) {
                    search = true;
                }
                else {
                    i++;
                }
            }
        }
        catch (Exception e) {
            if (RuntimeConfig.GetInstance().GetMode() != RuntimeConfig.LookupMode.Lenient) {
                throw ExceptionHelper2.ajoh(typeof(Table2), ErrorInfo5.CreateFrom(ErrorCodes2.cutv, new object[] { start, element.GetStyle().fjyy() }), e);
            }
        }
        return search;
    }

    public virtual bool TryRead(LayoutItem5 element, ref int i) {
        if (!element.GetCurrentItem().gywr().__n397fa3da2138a69d28919991(i, element.GetStyle().fjyy(), this.tableKind)) {
            return false;
        }

        // A glyph that IsExcluded rejects is skipped at this position without trying any child.
        if (IsExcluded(element.GetCurrentItem().gywl(i).egql(), element)) {
            return false;
        }

        // The first child that reads successfully wins; later children are not tried.
        for (int j = 0; j < record.GetItems().Count; j++) {
            if (children[j].TryRead(element, ref i)) {
                return true;
            }
        }
        return false;
    }

    protected bool IsExcluded(GlyphInfo glyph, LayoutItem5 element) {
        // The position kind comes from the start cap's gbbx for this glyph: Before and After use
        // the two header flags, Lookup defers to GlyphShaping, and any other kind excludes
        // nothing.
        switch (StrokeStyle3.FromCode(element.GetSource().__ndb064bcc0e5abdf50b6df8d6().edco().GetStartCap().gbbx(glyph))) {
            case StrokeStyle3.PositionKind.Before:
                return record.GetHeader().bwqs();
            case StrokeStyle3.PositionKind.After:
                return record.GetHeader().bwqt();
            case StrokeStyle3.PositionKind.Lookup:
                return GlyphShaping.ShouldApplyLookup(glyph, element.GetSource().__ndb064bcc0e5abdf50b6df8d6().edco(), record);
            default:
                return false;
        }
    }
}
