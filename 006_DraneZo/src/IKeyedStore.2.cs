/*
 * Store of IElementStyle2 entries keyed by string, with FontKind-aware Contains and GetOrDefault
 * and several string lookups. It can also resolve an entry from a FontSourceRecord, locate an
 * IFontFace2 by name, and expose raw attribute entries as key-value lists.
 */
using System.Collections.Generic;

internal interface IKeyedStore
{
    AttributeMap<string, List<KeyValuePair<string, string>>> GetEntries();
    void Set(string p0, IElementStyle2 p1);
    bool ContainsKind(string p0, FontKind p1);
    bool Contains(string p0);
    IElementStyle2 GetOrDefault(string p0, FontKind p1);
    IElementStyle2 Get(string p0);
    IElementStyle2 Lookup(string p0);
    IElementStyle2 Find(string p0);
    IElementStyle2 Resolve(FontSourceRecord p0);
    IFontFace2 Locate(string p0);
}
