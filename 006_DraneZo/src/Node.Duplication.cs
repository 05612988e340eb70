internal sealed partial class Node : NodeBase {
    internal override void Accept(NodeVisitor visitor) {
        visitor.VisitNode(this);
    }

    internal override int Arity {
        get { return 3; }
    }

    /// <summary>
    /// Clones with true and the current Owner, then casts the result back to Node.
    /// </summary>
    public Node Duplicate() {
        Node copy = (Node)CloneInternal(true, Owner);
        return copy;
    }

    /// <summary>
    /// Validates first, then copies state into a new Node under the given owner; the deep flag is
    /// not read here.
    /// </summary>
    internal override NodeItem Duplicate(bool deep, NodeOwner owner) {
        Validate();
        Node copy = new Node(owner);
        copy.CopyFrom(this);
        NodeItem result = copy;
        return result;
    }
}
