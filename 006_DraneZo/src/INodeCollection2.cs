/*
 * Node collection that enumerates IDocumentNode2 items and exposes its first element and an
 * iterator.
 */
using System.Collections;
using System.Collections.Generic;

internal interface INodeCollection2 : PdfArray, IDocumentNode2, IEnumerable<IDocumentNode2>, IEnumerable, IDocumentNode
{
    IStyledElement GetFirst();
    NodeIterator GetIterator();
}
