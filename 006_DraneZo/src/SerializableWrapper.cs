/// <summary>
/// Wraps one Node so it can be serialized and visited as a node. ToString puts the inner node's
/// text between two looked-up strings. Accept sends the wrapper itself to the visitor, not the
/// inner node.
/// </summary>
[System.SerializableAttribute]
internal sealed class SerializableWrapper : Node, IVisitable {
    private Node inner;

    public SerializableWrapper(Node a) {
        SetInner(a);
    }

    public Node GetInner() {
        return inner;
    }

    public void SetInner(Node a) {
        inner = a;
    }

    public override string ToString() {
        string a = StringTable5.Lookup(-844752421);
        return a + GetInner().ToString() + StringTable5.Lookup(-844753667);
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public override void Accept(IVisitor8 a) {
        a.Visit(this);
    }
}
