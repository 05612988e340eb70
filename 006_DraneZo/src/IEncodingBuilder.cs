/*
 * Builds an EncodingMap from two inputs plus a string, in the same three input shapes as
 * ContentProvider.CreateMap: pattern-element arrays, uint arrays or uint-keyed dictionaries.
 */
using System.Collections.Generic;

internal interface IEncodingBuilder
{
    //
    // Instance methods
    //
    EncodingMap BuildMap(PatternElement[] p0, PatternElement[] p1, string p2);

    EncodingMap BuildMap(uint[] p0, uint[] p1, string p2);

    EncodingMap BuildMap(IDictionary<uint, PatternElement> p0, IDictionary<uint, PatternElement> p1, string p2);
}
