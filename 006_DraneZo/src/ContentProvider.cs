/*
 * Abstract provider that returns FontLoader objects for a header, a footer, or a map built from
 * two pattern-element arrays, two uint arrays or two uint-keyed dictionaries plus a string. It
 * also lists FontType2 children and siblings.
 */
using System.Collections.Generic;

internal abstract class ContentProvider
{
    //
    // Instance methods
    //
    public abstract FontLoader GetHeader();

    public abstract FontLoader GetFooter();

    public abstract FontLoader CreateMap(PatternElement[] p0, PatternElement[] p1, string p2);

    public abstract FontLoader CreateMap(uint[] p0, uint[] p1, string p2);

    public abstract FontLoader CreateMap(IDictionary<uint, PatternElement> p0, IDictionary<uint, PatternElement> p1, string p2);

    internal abstract FontType2[] GetChildren();

    internal abstract FontType2[] GetSiblings();
}
