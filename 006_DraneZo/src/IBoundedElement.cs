/// <summary>
/// COM-visible element that combines path, state and paint contracts with disposal, and adds
/// get/set pairs for RectangleF bounds and float opacity.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ScopeAttribute((ElementKind)3)]
internal interface IBoundedElement : IPathCollection, IDocumentState, IPaint, System.IDisposable {
    System.Drawing.RectangleF GetBounds();
    void SetBounds(System.Drawing.RectangleF bounds);
    float GetOpacity();
    void SetOpacity(float opacity);
}
