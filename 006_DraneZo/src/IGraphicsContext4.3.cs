/*
 * Declares a drawing context that holds graphics state and builds paths and text. The state
 * members come as getter and setter pairs for the pen, style, cap, clip bounds, position, offset,
 * font info, render mode, blend and alpha settings. The path members include BeginPath, MoveTo,
 * LineTo, arcs, curves, rectangles and polygons, along with ClosePath, Fill, Stroke and Clip.
 */
using System.Drawing;

internal interface IGraphicsContext4
{
    IGraphicsState GetFont();
    bool IsVisible();
    IFormatSettings GetFormatSettings();
    RectangleF GetBounds();
    RectangleF GetClipBounds();
    /// <summary>
    /// Clip bounds use System.Drawing RectangleF, the same type GetBounds returns.
    /// </summary>
    void SetClipBounds(RectangleF bounds);
    float GetLineWidth();
    pqg GetPen();
    void SetPen(pqg pen);
    jwc GetPaint();
    icg GetStyle();
    void SetStyle(icg style);
    ijv GetCap();
    void SetCap(ijv cap);
    char GetSeparator();
    void SetSeparator(char separator);
    PointF GetPosition();
    void SetPosition(PointF position);
    PointF GetOffset();
    void SetOffset(PointF offset);
    void Reset();
    /// <summary>
    /// One overload also takes an enabled flag, and the other takes only the dash lengths as a
    /// float array.
    /// </summary>
    void SetDashPattern(bool enabled, float[] pattern);
    void SetDashPattern(float[] pattern);
    void SetFontName(string fontName);
    void Scale(float scaleX, float scaleY);
    txq GetShape(bool create);
    void SetShape(txq shape, bool apply);
    void BeginPath();
    void ClosePath();
    void Fill();
    void Stroke();
    void Clip();
    void Flush();
    void ShowChar(char value);
    void EndText();
    void DrawImage(bool inline, ynv image);
    /// <summary>
    /// ArcTo takes large-arc and sweep booleans, while CurveTo takes a radius and a clockwise flag,
    /// each with an x and y pair.
    /// </summary>
    void ArcTo(float x, float y, bool largeArc, bool sweep);
    void CurveTo(float x, float y, float radius, bool clockwise);
    void LineTo(float x, float y);
    /// <summary>
    /// The two rectangle overloads differ only by a corner radius, and both take a fill flag, as
    /// the polygon and polyline members do.
    /// </summary>
    void AddRect(float x, float y, float width, float height, bool fill);
    void AddRect(float x, float y, float width, float height, float radius, bool fill);
    /// <summary>
    /// Points arrive as a flat float array, not as PointF values.
    /// </summary>
    void AddPolygon(float[] points, bool fill);
    void AddPolyline(float[] points, bool fill);
    void SetCharSpacing(float spacing, int index, bool apply);
    void SetGlyphOffset(int index, float x, float y);
    /// <summary>
    /// Image data comes as width, height, bits per component and a raw byte array.
    /// </summary>
    void SetImageData(int width, int height, int bitsPerComponent, byte[] data);
    void MoveTo(float x, float y);
    void SetSize(int width, int height);
    vey GetFontMetrics();
    pwa GetFontInfo();
    void SetFontInfo(pwa fontInfo);
    void AddListener(gpy listener);
    void RemoveListener(gpy listener);
    int GetRenderMode();
    void SetRenderMode(int mode);
    void SetMatrix(float[] matrix);
    bool IsSmoothing();
    void SetSmoothing(bool smoothing);
    bool IsOverprint();
    void SetOverprint(bool overprint);
    bool IsOverprintStroke();
    void SetOverprintStroke(bool overprint);
    /// <summary>
    /// Transparency is split into separate settings: blend, alpha, knockout and soft mask as
    /// booleans, the blend mode as an int, and the overall, stroke and fill alpha as floats.
    /// </summary>
    bool IsBlendEnabled();
    void SetBlendEnabled(bool enabled);
    bool IsAlphaEnabled();
    void SetAlphaEnabled(bool enabled);
    bool IsKnockout();
    void SetKnockout(bool knockout);
    int GetBlendMode();
    void SetBlendMode(int mode);
    bool IsSoftMask();
    void SetSoftMask(bool softMask);
    float GetAlpha();
    void SetAlpha(float alpha);
    float GetStrokeAlpha();
    void SetStrokeAlpha(float alpha);
    float GetFillAlpha();
    void SetFillAlpha(float alpha);
    float GetMiterLimit();
    void SetMiterLimit(float limit);
}
