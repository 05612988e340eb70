/// <summary>
/// Declares mutable drawing and text state: getter and setter pairs for text matrix, position,
/// offset, character spacing, stroke pen, brush, clip, render mode, alpha, overprint and knockout
/// flags. It also declares path calls (MoveTo, LineTo, CurveTo, ArcTo, ClosePath, StrokePath,
/// FillPath), the BeginText/EndText and SaveState/RestoreState pairs, and image, glyph and bitmap
/// input. Some values have stroking and non-stroking variants. The variant is chosen either by a
/// bool parameter or by separate members such as GetStrokeAlpha and GetFillAlpha.
/// </summary>
internal interface Annotation2
{
    IPdfGraphicsState GetFontState();

    bool IsStroking();

    FontState GetPaint();

    System.Drawing.RectangleF GetClipBounds();

    System.Drawing.RectangleF GetTextBounds();

    void SetTextBounds(System.Drawing.RectangleF bounds);

    float GetLineWidth();

    plu GetStrokePen();

    void SetStrokePen(plu pen);

    ifm GetFillBrush();

    nhg GetTextMatrix();

    void SetTextMatrix(nhg matrix);

    pzo GetCharSpacing();

    void SetCharSpacing(pzo spacing);

    char GetFillChar();

    void SetFillChar(char value);

    System.Drawing.PointF GetTextOffset();

    void SetTextOffset(System.Drawing.PointF offset);

    System.Drawing.PointF GetTextPosition();

    void SetTextPosition(System.Drawing.PointF position);

    void ResetTextState();

    /// <summary>
    /// Overload carrying a stroking flag; the next overload takes the pattern alone.
    /// </summary>
    void SetDashPattern(bool stroking, float[] pattern);

    void SetDashPattern(float[] pattern);

    void ShowText(string text);

    void MoveTo(float x, float y);

    /// <summary>
    /// GetPath and SetPath both pair a ColorSpace2 value with a stroking flag.
    /// </summary>
    ColorSpace2 GetPath(bool stroking);

    void SetPath(ColorSpace2 colorSpace, bool stroking);

    void BeginText();

    void EndText();

    void SaveState();

    void RestoreState();

    void ClosePath();

    void StrokePath();

    void SetFontChar(char value);

    void FillPath();

    void DrawImage(bool inline, gcb image);

    void ArcToPoint(float x, float y, bool largeArc, bool clockwise);

    void ArcTo(float x, float y, float radius, bool clockwise);

    void LineTo(float x, float y);

    /// <summary>
    /// Form with four coordinates; the next overload adds a fifth float, and both take a relative
    /// flag.
    /// </summary>
    void CurveTo(float x1, float y1, float x2, float y2, bool relative);

    void CurveTo(float x1, float y1, float x2, float y2, float x3, bool relative);

    void DrawPolygon(float[] points, bool fill);

    void DrawPolyline(float[] points, bool close);

    /// <summary>
    /// Sets an opacity, an integer mode and a stroking flag in one call, separate from the fill and
    /// stroke alpha accessors below.
    /// </summary>
    void SetOpacity(float opacity, int mode, bool stroking);

    void SetGlyph(int code, float x, float y);

    /// <summary>
    /// Stride is passed apart from width, so under the usual row-stride layout a row's byte span
    /// can exceed what its pixels need.
    /// </summary>
    void SetBitmap(int width, int height, int stride, byte[] data);

    void Translate(float dx, float dy);

    void SetSize(int width, int height);

    tk GetColor();

    Matrix3 GetBrush();

    void SetBrush(Matrix3 matrix);

    void AddClip(iyp clip);

    void SetClip(iyp clip);

    int GetRenderMode();

    void SetRenderMode(int mode);

    void SetMatrix(float[] matrix);

    bool IsVisible();

    void SetVisible(bool visible);

    bool GetAntiAlias();

    void SetAntiAlias(bool value);

    bool GetKnockout();

    void SetKnockout(bool value);

    bool GetOverprint();

    void SetOverprint(bool value);

    bool GetStrokeOverprint();

    void SetStrokeOverprint(bool value);

    bool GetTextKnockout();

    void SetTextKnockout(bool value);

    int GetOverprintMode();

    void SetOverprintMode(int mode);

    bool GetAlphaIsShape();

    void SetAlphaIsShape(bool value);

    float GetStrokeAlpha();

    void SetStrokeAlpha(float value);

    float GetFillAlpha();

    void SetFillAlpha(float value);

    float GetMiterLimit();

    void SetMiterLimit(float value);

    float GetFlatness();

    void SetFlatness(float value);
}
