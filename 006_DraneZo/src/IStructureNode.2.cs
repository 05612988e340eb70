/*
 * Tree node contract over graphics and document nodes: a child array, an owner, lpd text runs,
 * root, leaf and empty tests, and previous and next nodes. It can insert between two IDocumentNode
 * values, append a node, and list related lpd entries for a node.
 */
using System.Collections.Generic;

internal interface IStructureNode : IGraphicsNode, IDocumentNode, INodeBase {
    IStructureNode[] GetSubNodes();
    IPdfArray GetOwner4();
    lpd[] GetTextRuns();
    bool IsRoot();
    bool IsLeaf();
    bool IsEmpty2();
    IStructureNode GetPreviousNode();
    IStructureNode GetNextNode();
    void InsertBetween(IDocumentNode previous, IDocumentNode next);
    System.Collections.Generic.List<lpd> GetRelatedNodes(IDocumentNode node);
    void AppendNode(IDocumentNode node);
}
