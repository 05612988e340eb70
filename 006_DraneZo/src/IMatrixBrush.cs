/// <summary>
/// Disposable paint with a settable IPathBuilder4 transform matrix and an accessor for its
/// System.Drawing.Brush.
/// </summary>
internal interface IMatrixBrush : IShaderSupport, IPaint, System.IDisposable {
    IPathBuilder4 TransformMatrix {
        get;
        set;
    }
    System.Drawing.Brush GetBrush();
}
