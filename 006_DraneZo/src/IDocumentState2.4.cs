/// <summary>
/// Graphics state with brush, font, visibility and transform accessors, a pen that can only be
/// read, and Clone returning another state of the same interface.
/// </summary>
internal interface IDocumentState2 : IAnnotationHolder
{
    IBrush GetBrush();
    void SetBrush(IBrush brush);
    IPen GetPen();
    IFont GetFont();
    void SetFont(IFont font);
    bool IsVisible();
    void SetVisible(bool visible);
    ITransform GetTransform();
    void SetTransform(ITransform transform);
    IDocumentState2 Clone();
}
