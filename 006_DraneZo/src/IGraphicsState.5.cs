/// <summary>
/// Graphics style node that exposes a pen range, a measure, three anchor arrays, a settable filter,
/// a settable clip page node and a blend state.
/// </summary>
internal interface IGraphicsState : IElementStyle2, IGraphicsNode, IDocumentNode, INodeBase
{
    IRange GetPen();
    IMeasurable2 GetMeasure();
    IPdfArray GetFirstAnchor();
    IPdfArray GetSecondAnchor();
    IPdfArray GetThirdAnchor();
    hqi GetFilter();
    void SetFilter(hqi p0 );
    IPageNode GetClip();
    void SetClip(IPageNode p0 );
    amk GetBlendState();
}
