/*
 * XMP array property enumerable as IXmpProperty items, with an nfw kind, XmpValue array access and
 * string appending.
 */
using System.Collections.Generic;
using DraneZo;

internal interface IXmpArray : IXmpProperty, Countable, ElementSet, System.Collections.Generic.IEnumerable<IXmpProperty>, System.Collections.IEnumerable
{
    nfw GetKind();
    void SetKind(nfw kind);
    DraneZo.XmpValue[] GetValues();
    void Add(string value);
}
