/// <summary>
/// Declares a disposable path builder that also holds a graphics state and a current point.
/// </summary>
internal interface IPathBuilder : IPathCollection, IDocumentState, IPaint, System.IDisposable {
    IGraphicsState3 GetGraphicsState();
    void SetGraphicsState(IGraphicsState3 value);
    System.Drawing.PointF GetCurrentPoint();
    void SetCurrentPoint(System.Drawing.PointF value);
}
