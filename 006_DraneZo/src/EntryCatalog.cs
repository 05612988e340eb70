/*
 * Builds a fixed catalog of named entries, each pairing a display name with a selector that the
 * current store creates from a key name. GetAllEntries calls GetAttribute once per key, and
 * GetAttribute asks GetStore for the resolver each time, so a store swapped in with SetStore
 * affects only entries built after the swap. The store starts as a SelectorFactory and is the only
 * state the class holds.
 */
using System;
using System.Collections.Generic;

internal sealed class EntryCatalog : IAttributeSource
{
    /// <summary>
    /// Default resolver; GetAttribute reads it through GetStore rather than directly, so replacing
    /// it via SetStore is the single point of change.
    /// </summary>
    private IStringResolver store = new SelectorFactory();

    public IList<NamedReference5> GetAllEntries()
    {
        // Entries are returned in the order added, and a fresh list is built on every call, so
        // callers may modify the result without affecting later calls.
        System.Collections.Generic.List<NamedReference5> fonts = new System.Collections.Generic.List<NamedReference5>(34);
        // The first argument is the key the store resolves; the second is only the display name
        // carried on the entry.
        fonts.Add(GetAttribute("Courier", "Standard Courier"));
        fonts.Add(GetAttribute("Courier-Bold", "Standard Courier Bold"));
        fonts.Add(GetAttribute("Helvetica", "Standard Helvetica"));
        fonts.Add(GetAttribute("Helvetica-Bold", "Standard Helvetica Bold"));
        fonts.Add(GetAttribute("Courier-Oblique", "Courier Oblique"));
        fonts.Add(GetAttribute("Courier-BoldOblique", "Courier Bold Oblique"));
        fonts.Add(GetAttribute("Helvetica-Oblique", "Helvetica Oblique"));
        fonts.Add(GetAttribute("Helvetica-BoldOblique", "Helvetica Bold Oblique"));
        fonts.Add(GetAttribute("Times-Roman", "Standard Times-Roman"));
        fonts.Add(GetAttribute("Times-Italic", "Standard Times-Italic"));
        fonts.Add(GetAttribute("Times-Bold", "Standard Times-Bold"));
        fonts.Add(GetAttribute("Times-BoldItalic", "Standard Times-BoldItalic"));
        fonts.Add(GetAttribute("Symbol", "Standard Symbol"));
        fonts.Add(GetAttribute("ZapfDingbats", "Standard ZapfDingbats"));
        fonts.Add(GetAttribute("Arial", "Standard Arial"));
        fonts.Add(GetAttribute("Arial,Italic", "Standard Arial,Italic"));
        fonts.Add(GetAttribute("Arial,Bold", "Standard Arial,Bold"));
        fonts.Add(GetAttribute("Arial,BoldItalic", "Standard Arial,BoldItalic"));
        fonts.Add(GetAttribute("CourierNew", "Standard CourierNew"));
        fonts.Add(GetAttribute("CourierNew,Italic", "Standard CourierNew,Italic"));
        fonts.Add(GetAttribute("CourierNew,Bold", "Standard CourierNew,Bold"));
        fonts.Add(GetAttribute("CourierNew,BoldItalic", "Standard CourierNew,BoldItalic"));
        fonts.Add(GetAttribute("Verdana", "Standard Verdana"));
        fonts.Add(GetAttribute("Verdana,Italic", "Standard Verdana,Italic"));
        fonts.Add(GetAttribute("Verdana,Bold", "Standard Verdana,Bold"));
        fonts.Add(GetAttribute("Verdana,BoldItalic", "Standard Verdana,BoldItalic"));
        fonts.Add(GetAttribute("Georgia", "Standard Georgia"));
        fonts.Add(GetAttribute("Georgia,Italic", "Standard Georgia,Italic"));
        fonts.Add(GetAttribute("Georgia,Bold", "Standard Georgia,Bold"));
        fonts.Add(GetAttribute("Georgia,BoldItalic", "Standard Georgia,BoldItalic"));
        fonts.Add(GetAttribute("Tahoma", "Standard Tahoma"));
        fonts.Add(GetAttribute("Tahoma,Bold", "Standard Tahoma,Bold"));
        fonts.Add(GetAttribute("Trebuchet", "Standard Trebuchet"));
        fonts.Add(GetAttribute("Trebuchet,Italic", "Standard Trebuchet,Italic"));
        fonts.Add(GetAttribute("Trebuchet,Bold", "Standard Trebuchet,Bold"));
        return fonts;
    }

    /// <summary>
    /// Rejects a null key or name before touching the store, then wraps the store's selector for
    /// the key together with the display name.
    /// </summary>
    public NamedReference5 GetAttribute(string fontKeyName, string fontName)
    {
        if (fontKeyName == null)
            throw new ArgumentNullException("fontKeyName");
        if (fontName == null)
            throw new ArgumentNullException("fontName");

        // The key is passed unchanged, so a name such as "Arial,Bold" reaches the store with its
        // comma suffix intact.
        var font = GetStore().CreateSelector(fontKeyName);
        return new NamedReference5(fontName, font);
    }

    public IStringResolver GetStore()
    {
        return store;
    }

    /// <summary>
    /// No null check is made here.
    /// </summary>
    public void SetStore(IStringResolver value)
    {
        store = value;
    }
}
