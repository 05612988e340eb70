/*
 * Enumerable collection of XMP nodes holding XmpField items, with removal and lookup by name.
 */
using System.Collections.Generic;
using DraneZo;

internal interface IXmpFieldCollection : IXmpNode, IXmlNodeHolder, IItemList, IEnumerable<IXmpNode>, System.Collections.IEnumerable
{
    XmpField[] Fields();

    void Remove(string name);

    IXmpNode this[string name]{
        get;
    }
}
