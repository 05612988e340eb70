/// <summary>
/// Root node over INodeBase exposing paint, current and next graphics nodes, selection, path,
/// layer, source and scale, plus ready, open, closed and muted flags. Of these, only the current
/// node and the ready and muted flags can be set.
/// </summary>
internal interface IContentRoot : INodeBase {
    IDocumentNode7 GetPaint();
    IGraphicsNode GetCurrent();
    void SetCurrent(IGraphicsNode node);
    IPdfArray GetSelection();
    INamedNodeCollection GetParent8();
    double GetScale();
    ISegmentList GetPath();
    IDataFlowHolder GetLayer();
    IMeasuredItem2 GetSource();
    IGraphicsNode GetNext();
    bool IsReady();
    void SetReady(bool ready);
    bool IsOpen();
    bool IsClosed();
    bool IsMuted();
    void SetMuted(bool muted);
}
