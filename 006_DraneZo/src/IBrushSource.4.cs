/// <summary>
/// Disposable brush source that builds a System.Drawing.Brush and carries a settable transform
/// context.
/// </summary>
internal interface IBrushSource : IShaderCapabilities, IResourceHandle, System.IDisposable
{
    IGraphicsContext TransformMatrix { get; set; }
    System.Drawing.Brush CreateBrush();
}
