/*
 * Enumerable PDF node list that also exposes a node map and a NodeIterator.
 */
using System.Collections.Generic;

internal interface INodeList2 : INodeList3, IPdfObject, IEnumerable<IPdfObject>, System.Collections.IEnumerable, IKeyedSource
{
    IPdfContentItem GetNodeMap();
    NodeIterator GetNodeIterator();
}
