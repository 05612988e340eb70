/// <summary>
/// Holds one replaceable NodeDispatcher payload and, on Accept, hands itself to visitor.Visit.
/// </summary>
[System.Serializable]
internal sealed class PayloadWrapper : ModelChild {
    private NodeDispatcher payload;
    public PayloadWrapper(NodeDispatcher payload) {
        SetPayload(payload);
    }
    public NodeDispatcher GetPayload() {
        return payload;
    }
    public void SetPayload(NodeDispatcher value) {
        payload = value;
    }
    [System.Diagnostics.DebuggerStepThrough]
    public override void Accept(IVisitor5 visitor) {
        visitor.Visit(this);
    }
}
