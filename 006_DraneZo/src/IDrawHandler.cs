/// <summary>
/// Per-node callbacks to measure, draw, paint, fill and release a ChildNode, plus Begin, which
/// returns an IDisposable for an IGraphEditor.
/// </summary>
internal interface IDrawHandler {
    void Draw(ChildNode node, ChildNode parent);
    void Measure(ChildNode node);
    void Paint(ChildNode node, ChildNode parent, Document3 document, bool force);
    void Fill(ChildNode node, Document3 document);
    void Release(ChildNode node);
    System.IDisposable Begin(IGraphEditor editor);
}
