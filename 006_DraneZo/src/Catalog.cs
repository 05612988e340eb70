/*
 * Declares an abstract factory for FontBuilder objects: a default one, an empty one, and lookups
 * built from paired first and last character-code sets given as arrays or dictionaries, plus rule
 * and filter type lists.
 */
using System.Collections.Generic;

internal abstract class Catalog
{
    public abstract FontBuilder CreateDefault();
    public abstract FontBuilder CreateEmpty();
    public abstract FontBuilder CreateLookup(CharCode[] first, CharCode[] last, string name);
    public abstract FontBuilder CreateLookup(uint[] first, uint[] last, string name);
    public abstract FontBuilder CreateLookup(IDictionary<uint, CharCode> first, IDictionary<uint, CharCode> last, string name);
    internal abstract FontProgramType[] GetRules();
    internal abstract FontProgramType[] GetFilters();
}
