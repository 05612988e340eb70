/*
 * Declares an enumerable collection of XMP nodes with a name indexer, a field array and removal by
 * name.
 */
using System.Collections;
using System.Collections.Generic;
using DraneZo;

internal interface IXmpMetadata : IXmpNode, IXmlNodeWalker, IOcaList, IEnumerable<IXmpNode>, IEnumerable
{
    IXmpNode this[string name] { get; }

    XmpField[] GetFields2();
    void RemoveField(string name);
}
