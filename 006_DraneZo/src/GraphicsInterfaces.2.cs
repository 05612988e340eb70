/*
 * Declares four graphics contracts without implementations: building vector paths, reading and
 * changing drawing state, exposing a System.Drawing Bitmap with its pixel format and locked
 * BitmapData, and collecting placed text with rectangles grouped by index. Much of the state
 * contract is get and set pairs, such as GetLineJoin and SetLineJoin, beside drawing calls that
 * take float coordinates.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

internal interface IPathBuilder
{
    void SetLineWidth(int width);
    void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3);
    void AddLine(float x1, float y1, float x2, float y2);
    void AddRect(float x, float y, float width, float height);
    void AddEllipse(float x, float y, float width, float height);
    /// <summary>
    /// Append takes another IPathBuilder and Clone returns one, so builders can be combined or
    /// copied through the interface alone.
    /// </summary>
    void Append(IPathBuilder path);
    void MoveTo(float x, float y);
    void LineTo(float x, float y);
    void DrawPath(IMatrixTransform transform);
    void ClosePath();
    IPathBuilder Clone();
    float GetX();
    float GetY();
    Matrix2D GetTransform();
    void SetTransform(Matrix2D transform);
    IColorComponents GetBounds();
    bool Contains(float x, float y);
    bool IsEmpty();
    bool IsClosed();
}

internal interface IGraphicsState
{
    IGraphicsStateWriter GetFont();
    bool IsStroking();
    IFontSettings GetFontSettings();
    RectangleF GetClipBounds();
    RectangleF GetBounds();
    void SetBounds(RectangleF bounds);
    float GetLineWidth();
    PatternSpec GetPattern();
    void SetPattern(PatternSpec pattern);
    ShadingSpec GetShading();
    DashStyle GetDash();
    void SetDash(DashStyle dash);
    LineJoinStyle GetLineJoin();
    void SetLineJoin(LineJoinStyle lineJoin);
    char GetChar();
    void SetChar(char value);
    PointF GetOrigin();
    void SetOrigin(PointF origin);
    PointF GetOffset();
    void SetOffset(PointF offset);
    /// <summary>
    /// Save and Restore take and return nothing, as do the Begin and End calls for text, path and
    /// clip, so any state that links each pair is held inside the implementing object.
    /// </summary>
    void Save();
    void SetDashPattern(bool enabled, float[] pattern);
    void SetDashPattern(float[] pattern);
    void SetText(string text);
    void Translate(float x, float y);
    Entry GetTextState(bool create);
    void SetTextState(Entry entry, bool apply);
    void BeginText();
    void EndText();
    void BeginPath();
    void EndPath();
    void BeginClip();
    void EndClip();
    void ShowChar(char value);
    void Restore();
    void Fill(bool evenOdd, FillState state);
    void Stroke(float x, float y, bool close, bool fill);
    void DrawArc(float x, float y, float radius, bool fill);
    void MoveTo(float x, float y);
    void DrawRect(float x, float y, float width, float height, bool fill);
    /// <summary>
    /// This overload adds a radius before the fill flag; the one above takes only the rectangle and
    /// the flag.
    /// </summary>
    void DrawRect(float x, float y, float width, float height, float radius, bool fill);
    void DrawLines(float[] points, bool close);
    void DrawPolygon(float[] points, bool fill);
    void DrawCircle(float radius, int segments, bool fill);
    /// <summary>
    /// SetCharSpacing takes an int and two floats; the single-float setter that matches
    /// GetCharSpacing's return type is SetCharSpacingValue.
    /// </summary>
    void SetCharSpacing(int index, float x, float y);
    void DrawImage(int width, int height, int bitsPerComponent, byte[] data);
    void SetScale(float x, float y);
    void SetSize(int width, int height);
    TransformMatrix GetTransform();
    ResourceSet GetResources();
    void SetResources(ResourceSet resources);
    void AddOperator(Operator op);
    void RemoveOperator(Operator op);
    int GetLeading();
    void SetLeading(int leading);
    void SetDashArray(float[] dashArray);
    bool IsKnockout();
    void SetKnockout(bool knockout);
    bool IsBold();
    void SetBold(bool bold);
    bool IsItalic();
    void SetItalic(bool italic);
    bool IsUnderline();
    void SetUnderline(bool underline);
    bool IsStrikeout();
    void SetStrikeout(bool strikeout);
    bool IsVisible();
    void SetVisible(bool visible);
    int GetRenderMode();
    void SetRenderMode(int mode);
    bool IsFilled();
    void SetFilled(bool filled);
    float GetHorizontalScale();
    void SetHorizontalScale(float scale);
    float GetRise();
    void SetRise(float rise);
    float GetWordSpacing();
    void SetWordSpacing(float spacing);
    float GetCharSpacing();
    void SetCharSpacingValue(float spacing);
}

internal interface IBitmapSource
{
    int GetWidth();
    int GetHeight();
    Bitmap GetBitmap();
    void SetBitmap(Bitmap bitmap);
    PixelFormat GetPixelFormat();
    BitmapData LockBits();
    long GetStride();
    void SetStride(long stride);
    void UnlockBits();
    void Convert(int count, ushort[] source, byte[] first, byte[] second);
    /// <summary>
    /// Split hands back both arrays through out parameters, so C# requires an implementation to
    /// assign both before it returns.
    /// </summary>
    void Split(int count, out byte[] first, out byte[] second);
    void Fill(byte[] data);
    /// <summary>
    /// Dispose is declared directly, and the interface does not extend IDisposable, so a using
    /// statement does not accept an IBitmapSource.
    /// </summary>
    void Dispose();
}

internal interface ITextLayout
{
    void AddText(string text, PointF position);
    void AddRegion(int index, RectangleF region);
    /// <summary>
    /// Regions come back as lists keyed by int, so one key can hold several rectangles.
    /// </summary>
    IDictionary<int, List<RectangleF>> GetRegions();
}
