/*
 * COM-visible document node that exposes its content, parent, children and owner. It finds a node
 * by query, lists all, sibling and last nodes along with node ranges, and appends or inserts
 * nodes.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Flags2(DispatchKind.Internal)]
internal interface IDocumentNode5
{
    CharSequenceBase GetContent();
    ParentNode GetParentNode();
    ChildNodeList GetChildNodes();
    OwnerDocument GetOwner();
    NodeEntry FindNode(NodeQuery query);
    IEnumerable<NodeEntry> GetAllNodes();
    NodeEntry GetLastNode();
    void AppendNode(NodeEntry node);
    void InsertNode(NodeEntry node, InsertPosition position);
    /// <summary>
    /// This overload takes only a position and no node.
    /// </summary>
    void InsertNode(InsertPosition position);
    IEnumerable<SiblingEntry> GetSiblingNodes();
    IEnumerable<RequestFilter> GetNodeRanges();
}
