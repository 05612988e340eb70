/*
 * XMP node collection that adds a settable slot, an XmpValue array and Add by string.
 */
using System.Collections;
using System.Collections.Generic;
using DraneZo;

internal interface IOcaCollection : IXmpNode, IXmlNodeWalker, IOcaList, IEnumerable<IXmpNode>
{
    XmpSlot GetSlot();
    void SetSlot(XmpSlot slot);
    XmpValue[] GetXmpValues();
    void Add(string value);
}
