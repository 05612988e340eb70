/// <summary>
/// Declares a disposable drawing surface that also serves as an IHandlerRegistry2. It builds paths
/// with MoveTo, LineTo, CurveTo and AddRectangle between BeginPath and ClosePath, then paints them
/// with FillPath, StrokePath or FillAndStrokePath. Graphics state is handled through Save and
/// Restore, with the IMatrix2D stack readable and replaceable through GetStateStack and
/// SetStateStack and its size reported by GetDepth. ConcatMatrix takes six float coefficients, a
/// through f. Layers, groups and shading each come as paired begin and end calls, and
/// implementations can rely on callers keeping those pairs balanced.
/// </summary>
internal interface IContentRenderer : IHandlerRegistry2, System.IDisposable {
    bool IsClipped();
    void SetClipped(bool clipped);
    IReadableStream GetFillPaint();
    void SetFillPaint(IReadableStream paint);
    IImageFrame GetStrokePaint();
    bool HasStrokePaint();
    int GetLineWidthIndex();
    int GetDashIndex();
    void Save();
    void SetDashIndex(int index);
    void Restore();
    System.Collections.Generic.Stack<IMatrix2D> GetStateStack();
    void SetStateStack(System.Collections.Generic.Stack<IMatrix2D> stack);
    int GetDepth();
    ITextState GetCurrentFont();
    IGraphicsSettings GetGraphicsSettings();
    IGraphicsPath GetCurrentPath();
    aalx GetClipPath();
    IColorMapper GetLayerState();
    void BeginPath();
    void ClosePath();
    void FillPath();
    void StrokePath();
    void FillAndStrokePath();
    void EndText();
    void MoveToOrigin();
    void ResetTransform();
    void ApplyStyle();
    void ClearRect();
    void PushLayer();
    void SetLayerVisible(bool visible);
    void PopLayer();
    void ResetState();
    void FlushOutput();
    void DrawGlyphRun();
    void ConcatMatrix(float a, float b, float c, float d, float e, float f);
    void BeginGroup();
    void EndGroup();
    void DrawObject(IRangeState target);
    void FillObject(IRangeState target);
    void DrawObjectWithStyle(IRangeState target, tuh style);
    void StrokeObject(IRangeState target);
    void BeginShading();
    void EndShading();
    void MoveTo(float x, float y);
    void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3);
    void LineTo(float x, float y);
    void AddRectangle(float x, float y, float width, float height);
    void DrawOutlineItem(IOutlineNode2 item, ResourceScope scope);
    void Translate(float x, float y);
    void SetStrokePaint(IImageFrame paint);
    void StrokeWithStyle(IImageFrame paint, tuh style);
    void DrawImageSource(IResettable2 source);
    void DrawText(string text);
    void EndText2();
}
