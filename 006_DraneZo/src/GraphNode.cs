/*
 * A serializable node holding a name, a kind and three links to other NodeDispatcher instances,
 * each reached through a plain get/set pair. Accept hands the node to a visitor. The two helpers
 * copy another node's source link into this node's parent or target slot.
 */
using System;
using System.Diagnostics;

[Serializable]
internal sealed class GraphNode : NodeDispatcher
{
    private string name;
    private NodeDispatcher source;
    private PropertyAccessorKind kind;
    private NodeDispatcher target;
    private NodeDispatcher parent;

    public string GetName() => this.name;

    public void SetName(string value) => this.name = value;

    public NodeDispatcher GetSource() => this.source;

    public void SetSource(NodeDispatcher value) => this.source = value;

    public PropertyAccessorKind GetKind() => this.kind;

    public void SetKind(PropertyAccessorKind value) => this.kind = value;

    public NodeDispatcher GetTarget() => this.target;

    public void SetTarget(NodeDispatcher value) => this.target = value;

    public NodeDispatcher GetParent() => this.parent;

    public void SetParent(NodeDispatcher value) => this.parent = value;

    [DebuggerStepThrough]
    public override void Accept(IVisitor5 visitor)
    {
        visitor.Visit(this);
    }

    /// <summary>
    /// Only the other node's source is read. Its own parent and target are left as they are, and
    /// this node's source is not touched.
    /// </summary>
    internal void CopySourceToParent(GraphNode other) => this.SetParent(other.GetSource());

    internal void CopySourceToTarget(GraphNode other) => this.SetTarget(other.GetSource());
}
