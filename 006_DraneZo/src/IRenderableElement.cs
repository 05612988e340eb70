/// <summary>
/// Page element exposing its shape, blend metrics, bounds, margin and padding lists, a transform,
/// and a matrix and coordinates that can be set.
/// </summary>
internal interface IRenderableElement : IPageElement, IMutableNode, IPdfNode, IDocumentNode
{
    opq GetShape();
    IVectorMetrics GetBlend();
    INodeList GetBounds();
    INodeList GetMargin();
    INodeList GetPadding();
    mzj GetMatrix();
    void SetMatrix(mzj matrix);
    enn GetCoords();
    void SetCoords(enn coords);
    yho GetTransform();
}
