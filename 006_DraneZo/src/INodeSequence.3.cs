/*
 * Combines a node list with PDF object access and enumeration, plus its root and parent.
 */
using System.Collections;
using System.Collections.Generic;

internal interface INodeSequence : INodeList3, IPdfObject, IEnumerable<IPdfObject>, IEnumerable, IDocumentNode
{
    ICompositeNode GetRoot();
    INodeParent GetParent();
}
