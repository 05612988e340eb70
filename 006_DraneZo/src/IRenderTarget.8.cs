/*
 * Declares a dispatch-based render target that holds a ShapeData font and can attach to a parent
 * target with an IPathContext. It draws paths, rectangles, lines, curves and arcs, and has
 * BeginFrame and EndFrame calls.
 */
using System.Resources;
using DraneZo;

[ComInterfaceType(ComponentPriority.InterfaceIsIDispatch)]
internal interface IRenderTarget
{
    ShapeData GetFont();
    void SetFont(ShapeData font);
    bool IsDisposed();
    object GetContext();
    void Attach(IRenderTarget parent, IPathContext path);
    void BeginFrame();
    void EndFrame();
    void Draw(IPathContext path);
    void DrawRect(float x, float y, float width, float height);
    void DrawCurve(float control1X, float control1Y, float control2X, float control2Y, float x, float y);
    void DrawArc(float x1, float y1, float x2, float y2, float radius);
    void DrawLine(float x1, float y1, float x2, float y2);
    void DrawCircleArc(float x, float y, float radius, float startAngle, float endAngle);
    /// <summary>
    /// This overload and the last elliptical one add a counterClockwise flag that the shorter forms
    /// omit.
    /// </summary>
    void DrawCircleArc(float x, float y, float radius, float startAngle, float endAngle, bool counterClockwise);
    void DrawEllipseArc(float x, float y, float radiusX, float radiusY, float rotation, float startAngle, float endAngle);
    void DrawEllipseArc(float x, float y, float radiusX, float radiusY, float rotation, float startAngle, float endAngle, bool counterClockwise);
}
