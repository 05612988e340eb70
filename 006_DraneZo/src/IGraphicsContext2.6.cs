/// <summary>
/// Drawing-state contract for a graphics context. Getter and setter pairs cover bounds, stroke
/// colour, dash pattern, line cap, text render mode, text and current points, graphics state, stack
/// depth and index, miter limit, opacity, character spacing, horizontal scale and flags such as
/// stroking, filling, closed, anti-aliased, even-odd, underlined and hidden. Paths are built with
/// MoveTo, LineTo, both CurveTo overloads, AddSegment, AddArc and ClosePath, next to StrokePath and
/// FillPath. SaveState with RestoreState and BeginTextObject with EndTextObject come in pairs, and
/// the FilterResult returned by GetCompositeMode is the value RestoreCompositeMode takes back.
/// </summary>
internal interface IGraphicsContext2
{
    DrawContext GetFillColor();

    bool IsVisible();

    aqy GetTransform();

    System.Drawing.RectangleF GetClipBounds();

    System.Drawing.RectangleF GetBounds();

    void SetBounds(System.Drawing.RectangleF p0);

    float GetLineWidth();

    aazg GetStrokeColor();

    void SetStrokeColor(aazg p0);

    dns GetFontResource();

    btt GetDashPattern();

    void SetDashPattern(btt p0);

    ypf GetLineCap();

    void SetLineCap(ypf p0);

    char GetTextRenderMode();

    void SetTextRenderMode(char p0);

    System.Drawing.PointF GetTextPosition();

    void SetTextPosition(System.Drawing.PointF p0);

    System.Drawing.PointF GetCurrentPoint();

    void SetCurrentPoint(System.Drawing.PointF p0);

    void Finish();

    void SetDash(bool p0, float[] p1);

    void SetDash(float[] p0);

    void ShowText(string p0);

    void MoveTo(float p0, float p1);

    FilterResult GetCompositeMode(bool p0);

    void RestoreCompositeMode(FilterResult p0, bool p1);

    void SaveState();

    void RestoreState();

    void BeginTextObject();

    void EndTextObject();

    void StrokePath();

    void FillPath();
    void AppendCharacter(char p0);

    void ClosePath();

    void ApplyClipping(bool p0, byz p1);

    void AddSegment(float p0, float p1, bool p2, bool p3);

    void AddArc(float p0, float p1, float p2, bool p3);

    void LineTo(float p0, float p1);

    void CurveTo(float p0, float p1, float p2, float p3, bool p4);

    void CurveTo(float p0, float p1, float p2, float p3, float p4, bool p5);

    void SetStrokeColorValues(float[] p0, bool p1);

    void SetFillColorValues(float[] p0, bool p1);

    void SetLineStyle(float p0, int p1, bool p2);

    void SetTextMatrixOffset(int p0, float p1, float p2);

    void SetImageData(int p0, int p1, int p2, byte[] p3);

    void Translate(float p0, float p1);

    void SetImageSize(int p0, int p1);

    xbt GetResourceDictionary();

    nwe GetGraphicsState();

    void SetGraphicsState(nwe p0);

    void AddOperator(ocd p0);

    void RemoveOperator(ocd p0);

    int GetStackDepth();

    void SetStackDepth(int p0);

    void SetMatrixArray(float[] p0);

    bool IsStroking();

    void SetStroking(bool p0);

    bool IsFilling();

    void SetFilling(bool p0);

    bool IsClosed();

    void SetClosed(bool p0);

    bool IsAntiAliased();

    void SetAntiAliased(bool p0);

    bool IsEvenOdd();

    void SetEvenOdd(bool p0);

    bool IsUnderlined();

    void SetUnderlined(bool p0);

    int GetStackIndex();

    void SetStackIndex(int p0);

    bool IsHidden();

    void SetHidden(bool p0);

    float GetMiterLimit();

    void SetMiterLimit(float p0);

    float GetOpacity();

    void SetOpacity(float p0);

    float GetCharSpacing();

    void SetCharSpacing(float p0);

    float GetHorizontalScale();

    void SetHorizontalScale(float p0);
}
