/*
 * Caches font entries under a key made of a family or alternate name plus bold and italic markers,
 * and hands out each entry's display name. Subclasses supply the normalization, key naming,
 * registration and default formatter. ResolveName normalizes the font and builds its key. It then
 * either returns the stored entry's display name or creates, registers and stores a new entry.
 * CacheEntry fixes its display name once, at construction, through GetKeyName.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Stores the font entries used in a document, keyed by family and style.
/// </summary>
internal abstract class FontEntryCache
{
    /// <summary>
    /// Keyed by BuildKey, so fonts that differ only in ways the key ignores share one entry.
    /// </summary>
    protected Dictionary<string, CacheEntry> entries;

    public abstract IValueFormatter GetDefaultFormatter();
    protected internal abstract void RegisterEntry(CacheEntry entry, bool isSubset, string name);
    protected internal abstract string GetKeyName(TransformedFont font);
    protected internal abstract string GetKeyName(ClipRegion2 font);
    protected internal abstract FontInstance Normalize(FontInstance font);

    public FontEntryCache()
    {
        entries = new Dictionary<string, FontEntryCache.CacheEntry>();
    }

    /// <summary>
    /// Gets the display name of the stored entry for the font, creating the entry when missing.
    /// </summary>
    public virtual string ResolveName(FontInstance font,
                                      IValueFormatter formatter,
                                      bool isSubset,
                                      string name)
    {
        // Normalizing comes first, so the key and any new entry use the normalized font.
        font = Normalize(font);
        string key = BuildKey(font);
        FontEntryCache.CacheEntry currentFont = entries.ContainsKey(key) ? entries[key] : null;
        if (currentFont != null)
        {
            string fontName = font.GetOriginalName();
            // An existing entry takes the new formatter and font only when the original name is
            // non-null and equals GetName; otherwise the first-stored values stay.
            if (null != fontName && fontName.Equals(font.GetName()))
            {
                currentFont.fallback = formatter;
                currentFont.descriptor = font;
            }
            return currentFont.displayName;
        }

        currentFont = new FontEntryCache.CacheEntry(this, font, formatter);
        // An IOException from RegisterEntry is caught and ignored, so the entry is still cached
        // and its display name returned.
        try
        {
            RegisterEntry(currentFont, isSubset, name);
        }
        catch (System.IO.IOException)
        {
        }
        // Once stored, later calls with the same key return this entry without registering again.
        entries[key] = currentFont;

        return currentFont.displayName;
    }

    /// <summary>
    /// The key to the font is the font family + font style
    /// </summary>
    protected virtual string BuildKey(FontInstance font)
    {
        // A non-null alternate name takes the place of the base family name. For example,
        // alternate name "X" on a bold, non-italic font gives "X" followed only by the bold marker
        // string.
        if (font.GetAlternateName() != null)
        {
            return font.GetAlternateName()
                + (font.__nfdba9b1932336ea9e0d8addd().IsBold() ? StringTable5.Lookup(-845041568) : String.Empty)
                + (font.__nfdba9b1932336ea9e0d8addd().IsItalic() ? StringTable5.Lookup(-845041549) : String.Empty);
        }
        return font.BaseFont().FontFamily.Name
            + (font.__nfdba9b1932336ea9e0d8addd().IsBold() ? StringTable5.Lookup(-845041568) : String.Empty)
            + (font.__nfdba9b1932336ea9e0d8addd().IsItalic() ? StringTable5.Lookup(-845041549) : String.Empty);
    }

    /// <summary>
    /// Clears all the fonts stored.
    /// </summary>
    public virtual void ClearEntries()
    {
        // Checked for null so that clearing does not throw when the dictionary is absent.
        if (entries != null) entries.Clear();
    }

    /// <summary>
    /// Gets the fonts captured in this document
    /// </summary>
    public virtual ICollection<FontEntryCache.CacheEntry> GetEntries()
    {
        // Dictionary.Values is a live view, so later additions or a clear show through it.
        return entries.Values;
    }

    /// <summary>
    /// A stored font with its display name and fallback formatter.
    /// </summary>
    protected internal sealed class CacheEntry
    {
        private readonly FontEntryCache owner;
        internal FontInstance descriptor;
        internal string displayName;
        internal IValueFormatter fallback;
        internal bool isResolved;

        internal CacheEntry(FontEntryCache creator,
                            FontInstance font,
                            IValueFormatter parent)
        {
            owner = creator;
            descriptor = font;
            // The cast selects the ClipRegion2 overload of GetKeyName. The name is not recomputed
            // if descriptor is replaced later.
            displayName = creator.GetKeyName((ClipRegion2)font);
            fallback = parent;
            isResolved = false;
        }

        public FontInstance GetFont() { return descriptor; }
        public string GetDisplayName() { return displayName; }
        public void SetDisplayName(string value) { displayName = value; }
        public IValueFormatter GetFallback() { return fallback; }
        public void SetResolved(bool value) { isResolved = value; }
        public bool IsResolved() { return isResolved; }

        public override string ToString()
        {
            // Joins the display name, a looked-up separator and the descriptor's string form.
            return displayName + StringTable5.Lookup(-844677469) + descriptor;
        }

        public FontInstance GetDescriptor() { return descriptor; }
    }
}
