/// <summary>
/// Drawing state and command surface. It reads the font, brush, clip and bounds. It holds the pen,
/// stroke, fill, dash settings, current and start points, palette, transforms, line join, matrix
/// and opacity. It issues path, text, image, arc, circle, rectangle, polyline, polygon, marker and
/// pixel commands, along with Save, Restore, BeginText and EndText. Flags for stroking, filling,
/// visibility, antialiasing, smoothing, dirtiness and bold each have a getter and a setter, as do
/// width, height, miter limit and rotation.
/// </summary>
internal interface IRenderingContext
{
    IGraphicsState GetFont();
    bool GetHasPath();
    ITextStyler2 GetBrush();
    System.Drawing.RectangleF GetClipBounds();
    System.Drawing.RectangleF GetBounds();
    void SetBounds(System.Drawing.RectangleF bounds);
    float GetLineWidth();
    PenStyle GetPen();
    void SetPen(PenStyle pen);
    TransformMatrix GetTransform();
    StrokeStyle GetStrokeStyle();
    void SetStrokeStyle(StrokeStyle style);
    FillStyle GetFillStyle();
    void SetFillStyle(FillStyle style);
    char GetDashChar();
    void SetDashChar(char dashChar);
    System.Drawing.PointF GetCurrentPoint();
    void SetCurrentPoint(System.Drawing.PointF point);
    System.Drawing.PointF GetStartPoint();
    void SetStartPoint(System.Drawing.PointF point);
    void BeginPath();
    void SetDashPattern(bool isRelative, float[] pattern);
    void SetDashPattern(float[] pattern);
    void DrawText(string text);
    void MoveTo(float x, float y);
    AlignmentMode GetGradient(bool create);
    void SetGradient(AlignmentMode mode, bool apply);
    void ClosePath();
    void Stroke();
    void Fill();
    void Save();
    void Restore();
    void BeginText();
    void DrawChar(char character);
    void EndText();
    void DrawImage(bool isInline, ImageData image);
    void DrawArc(float x, float y, bool isLarge, bool isClockwise);
    void DrawCircle(float x, float y, float radius, bool fill);
    void LineTo(float x, float y);
    void DrawRectangle(float x, float y, float width, float height, bool fill);
    void DrawRoundedRectangle(float x, float y, float width, float height, float radius, bool fill);
    void DrawPolyline(float[] points, bool close);
    void DrawPolygon(float[] points, bool fill);
    void DrawMarker(float size, int kind, bool fill);
    void SetColorStop(int index, float offset, float value);
    void DrawPixels(int width, int height, int stride, byte[] pixels);
    void CurveTo(float x, float y);
    void SetOffset(int x, int y);
    ColorValue GetColor();
    ColorPalette GetPalette();
    void SetPalette(ColorPalette palette);
    void AddTransform(TransformEntry transform);
    void RemoveTransform(TransformEntry transform);
    int GetLineJoin();
    void SetLineJoin(int lineJoin);
    void SetMatrix(float[] matrix);
    bool GetIsStroked();
    void SetIsStroked(bool value);
    bool GetIsFilled();
    void SetIsFilled(bool value);
    bool GetIsVisible();
    void SetIsVisible(bool value);
    bool GetIsAntialiased();
    void SetIsAntialiased(bool value);
    bool GetIsSmooth();
    void SetIsSmooth(bool value);
    bool GetIsDirty();
    void SetIsDirty(bool value);
    int GetOpacity();
    void SetOpacity(int opacity);
    bool GetIsBold();
    void SetIsBold(bool value);
    float GetWidth();
    void SetWidth(float width);
    float GetHeight();
    void SetHeight(float height);
    float GetMiterLimit();
    void SetMiterLimit(float miterLimit);
    float GetRotation();
    void SetRotation(float rotation);
}
