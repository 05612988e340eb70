/*
 * Generic builder producing a FontBuilder subtype from two code collections and a name, given as
 * arrays or dictionaries, or as empty or default instances.
 */
using System.Collections.Generic;

internal interface IGlyphMapBuilder<T> where T : FontBuilder
{
    T Build(CharCode[] first, CharCode[] second, string name);
    T Build(uint[] first, uint[] second, string name);
    T Build(IDictionary<uint, CharCode> first, IDictionary<uint, CharCode> second, string name);
    T CreateEmpty();
    T CreateDefault();
}
