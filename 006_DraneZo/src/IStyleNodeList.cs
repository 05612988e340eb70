/*
 * Describes a node list that enumerates IStyleContext2 items and exposes its parent and root.
 */
using System.Collections.Generic;

internal interface IStyleNodeList : INodeList, IStyleContext2, IEnumerable<IStyleContext2>, System.Collections.IEnumerable, IDocumentNode
{
    IDocumentCore GetParent4();
    IRootNode GetRoot();
}
