/// <summary>
/// Disposable frame that combines the geometry, view and typed-resource contracts with a path
/// builder and a PointF offset.
/// </summary>
internal interface IFrameSource : IGeometryBuffer, IFrameView, ITypedResource, System.IDisposable
{
    IPathBuilder Path();
    void Path(IPathBuilder value);
    System.Drawing.PointF Offset();
    void Offset(System.Drawing.PointF value);
}
