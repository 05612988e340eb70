/*
 * A drawing-state contract linked back to an IGraphicsState3. It holds text settings (font style,
 * text mode, spacing, position, offset and style flags) and offers path building, shape and glyph
 * drawing, raw image data, clipping, transforms and dash patterns. Pen, brush and matrix accessors
 * mirror those on the graphics state.
 */
using System.Drawing;

internal interface IRenderState
{
    IGraphicsState3 GetGraphicsState();
    bool IsClipped();
    IFontSetter GetPen();
    RectangleF GetClipBounds();
    RectangleF GetViewport();
    void SetViewport(RectangleF viewport);
    float GetFontSize();
    qav GetFontStyle();
    void SetFontStyle(qav style);
    sgt GetTextMode();
    wq GetRenderingHint();
    void SetRenderingHint(wq hint);
    uci GetInterpolation();
    void SetInterpolation(uci interpolation);
    char GetCharSpacing();
    void SetCharSpacing(char spacing);
    PointF GetTextPosition();
    void SetTextPosition(PointF position);
    PointF GetTextOffset();
    void SetTextOffset(PointF offset);
    void ResetTransform();
    /// <summary>
    /// There are two overloads: one takes an enabled flag before the pattern array, and the other
    /// takes only the array.
    /// </summary>
    void SetDashPattern(bool enabled, float[] pattern);
    void SetDashPattern(float[] pattern);
    void ShowText(string text);
    void MoveTo(float x, float y);
    /// <summary>
    /// These take the same stroking flag as the matching GetBrush and SetBrush on IGraphicsState3.
    /// </summary>
    fxz GetBrush(bool stroking);
    void SetBrush(fxz brush, bool stroking);
    void Fill();
    void Stroke();
    void BeginText();
    void EndText();
    void BeginClip();
    void EndClip();
    void ShowChar(char value);
    void NextLine();
    void DrawGlyphs(bool stroking, saq glyphs);
    void DrawArc(float x, float y, bool largeArc, bool sweep);
    void DrawCurve(float x, float y, float radius, bool closed);
    void LineTo(float x, float y);
    /// <summary>
    /// DrawRect, DrawRoundRect, DrawPolyline, DrawPolygon and DrawEllipse each take a trailing bool
    /// fill argument.
    /// </summary>
    void DrawRect(float x, float y, float width, float height, bool fill);
    void DrawRoundRect(float x, float y, float width, float height, float radius, bool fill);
    /// <summary>
    /// Polyline and polygon points arrive as a single float array rather than as point structures.
    /// </summary>
    void DrawPolyline(float[] points, bool fill);
    void DrawPolygon(float[] points, bool fill);
    /// <summary>
    /// DrawEllipse takes a radius and a segment count but no centre coordinates.
    /// </summary>
    void DrawEllipse(float radius, int segments, bool fill);
    void SetPixel(int color, float x, float y);
    /// <summary>
    /// The width, height and bits-per-pixel arguments travel with the raw data bytes in a single
    /// call.
    /// </summary>
    void DrawImageData(int width, int height, int bitsPerPixel, byte[] data);
    void Translate(float x, float y);
    void SetSize(int width, int height);
    dhl GetFontMetrics();
    kpf GetMatrix();
    void SetMatrix(kpf matrix);
    void SetClip(cum clip);
    void AddClip(cum clip);
    int GetLineWidth();
    void SetLineWidth(int width);
    void SetLineDash(float[] dash);
    bool IsAntiAliased();
    void SetAntiAliased(bool antiAliased);
    /// <summary>
    /// Bold, italic, underline, strikeout, kerning and vertical each have a bool getter and setter,
    /// while tracking, leading, kerning amount and word spacing are float pairs.
    /// </summary>
    bool IsBold();
    void SetBold(bool bold);
    bool IsItalic();
    void SetItalic(bool italic);
    bool IsUnderlined();
    void SetUnderlined(bool underlined);
    bool IsStrikeout();
    void SetStrikeout(bool strikeout);
    bool IsKerned();
    void SetKerned(bool kerned);
    int GetRotation();
    void SetRotation(int rotation);
    bool IsVertical();
    void SetVertical(bool vertical);
    float GetTracking();
    void SetTracking(float tracking);
    float GetLeading();
    void SetLeading(float leading);
    float GetKerning();
    void SetKerning(float kerning);
    float GetWordSpacing();
    void SetWordSpacing(float spacing);
}
