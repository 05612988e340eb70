/// <summary>
/// Mutable render state with get and set pairs for clip path, fill and stroke styles, antialias and
/// dash switches, a transform, and a blend mode named by a string.
/// </summary>
internal interface IRenderState
{
    RenderOptions2 GetClipPath();
    void SetClipPath(RenderOptions2 p0);
    usa GetFillStyle();
    void SetFillStyle(usa p0);
    bool GetAntialias();
    void SetAntialias(bool p0);
    IRenderer2 GetStrokeStyle();
    void SetStrokeStyle(IRenderer2 p0);
    bool GetDashEnabled();
    void SetDashEnabled(bool p0);
    ResolveContext GetTransform();
    void SetTransform(ResolveContext p0);
    string GetBlendMode();
    void SetBlendMode(string p0);
}
