/// <summary>
/// Graphics context that also holds a replaceable root IDocumentNode and property-map canvas, plus
/// a list of IStreamSource3 segments.
/// </summary>
internal interface IDocumentHost2 : IGraphicsContext4
{
    IPropertyMap GetCanvas();
    IDocumentNode GetRoot();
    System.Collections.Generic.List<IStreamSource3> GetSegments();
    void SetRoot(IDocumentNode p0);
    void SetCanvas(IPropertyMap p0);
}
