/// <summary>
/// BeginRender returns an IDisposable scope that every Render overload takes first, together with
/// an IGraphicsSession and a CancellationToken. Prepare turns a CodeEntry and a state into an hfc
/// value, which one overload takes along with a clip flag and optional bounds. The other overloads
/// render CodeEntry or GraphicsStateValue arrays directly.
/// </summary>
internal interface IRenderer7 {
    System.IDisposable BeginRender();
    hfc Prepare(CodeEntry entry, GraphicsStateRef state);
    void Render(System.IDisposable scope, IGraphicsSession session, bool clip, hfc prepared, System.Nullable<System.Drawing.RectangleF> bounds, System.Threading.CancellationToken cancellationToken, CodeEntry[] entries);
    void Render(System.IDisposable scope, IGraphicsSession session, System.Threading.CancellationToken cancellationToken, CodeEntry[] entries);
    void Render(System.IDisposable scope, IGraphicsSession session, bool clip, System.Threading.CancellationToken cancellationToken, CodeEntry[] entries);
    void Render(System.IDisposable scope, IGraphicsSession session, System.Threading.CancellationToken cancellationToken, GraphicsStateValue[] states);
}
