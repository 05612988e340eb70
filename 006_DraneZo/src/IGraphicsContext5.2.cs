/// <summary>
/// Drawing context that combines mutable graphics state with path and paint commands. Most state
/// has a Get or Is method paired with a Set method: clip bounds, line cap, dash pattern, fill rule,
/// symbol, position, offset, transform, alpha, opacity, scale, rotation, miter limit, weight and
/// several bool flags. Bounds, line width and line join have getters only. The path methods are
/// BeginPath, MoveTo, LineTo, arcs, curves, rectangles with and without a corner radius, line runs,
/// polygons, ClosePath and EndPath. Painting uses Fill, Stroke and ApplyPattern. Save and Restore
/// come as a pair, and CreateClip and ApplyClip each take an even-odd flag.
/// </summary>
internal interface IGraphicsContext5
{
    ITextRenderer GetCanvas();
    bool IsClipped();
    IStyleSetter2 GetClipPath();
    System.Drawing.RectangleF GetBounds();
    System.Drawing.RectangleF GetClipBounds();
    void SetClipBounds(System.Drawing.RectangleF bounds);
    float GetLineWidth();
    LineCap GetLineCap();
    void SetLineCap(LineCap cap);
    LineJoin GetLineJoin();
    DashPattern GetDashPattern();
    void SetDashPattern(DashPattern pattern);
    FillRule GetFillRule();
    void SetFillRule(FillRule rule);
    char GetSymbol();
    void SetSymbol(char symbol);
    System.Drawing.PointF GetPosition();
    void SetPosition(System.Drawing.PointF position);
    System.Drawing.PointF GetOffset();
    void SetOffset(System.Drawing.PointF offset);
    void BeginPath();
    void SetDashValues(bool scaled, float[] values);
    void SetDashValues(float[] values);
    void DrawString(string text);
    void Translate(float dx, float dy);
    ClipShape CreateClip(bool evenOdd);
    void ApplyClip(ClipShape clip, bool evenOdd);
    void Save();
    void Restore();
    void ResetClip();
    void EndPath();
    void ClosePath();
    void Fill();
    void DrawSymbol(char symbol);
    void Stroke();
    void ApplyPattern(bool fill, ClipMode mode);
    void DrawArc(float x, float y, bool largeArc, bool sweep);
    void DrawCurve(float x, float y, float radius, bool clockwise);
    void MoveTo(float x, float y);
    void DrawRectangle(float x, float y, float width, float height, bool fill);
    void DrawRectangle(float x, float y, float width, float height, float radius, bool fill);
    void DrawLines(float[] points, bool close);
    void DrawPolygon(float[] points, bool fill);
    void SetLineDash(float width, int style, bool dashed);
    void SetColor(int color, float alpha, float tint);
    void SetImage(int width, int height, int bitsPerComponent, byte[] data);
    void LineTo(float x, float y);
    void SetSize(int width, int height);
    GraphicsResources GetResources();
    TransformMatrix GetTransform();
    void SetTransform(TransformMatrix matrix);
    void SetFont(TextStyle style);
    void SetTextStyle(TextStyle style);
    int GetAlpha();
    void SetAlpha(int alpha);
    void SetDashArray(float[] dashes);
    bool IsAntialiased();
    void SetAntialiased(bool antialiased);
    bool IsStroking();
    void SetStroking(bool stroking);
    bool IsFilled();
    void SetFilled(bool filled);
    bool IsClosed();
    void SetClosed(bool closed);
    bool IsEvenOdd();
    void SetEvenOdd(bool evenOdd);
    bool IsDashed();
    void SetDashed(bool dashed);
    int GetWeight();
    void SetWeight(int weight);
    bool IsItalic();
    void SetItalic(bool italic);
    float GetMiterLimit();
    void SetMiterLimit(float limit);
    float GetOpacity();
    void SetOpacity(float opacity);
    float GetScale();
    void SetScale(float scale);
    float GetRotation();
    void SetRotation(float angle);
}
