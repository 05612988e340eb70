/*
 * Drawing context contract in System.Drawing float coordinates. It gathers a writer and a device,
 * bounds and clip bounds, a transform and scale, and text state: position, font, spacing,
 * horizontal scale, rise, mode and style flags. It also covers path building, line width and dash
 * settings, image drawing, blend mode, and group push and pop.
 */
using System.Drawing;

internal interface IRenderContext
{
    IDocumentWriter GetWriter();
    bool IsActive();
    aer GetDevice();
    /// <summary>
    /// Bounds have only a getter, while the clip bounds also have a setter.
    /// </summary>
    RectangleF GetBounds();
    RectangleF GetClipBounds();
    void SetClipBounds(RectangleF p0);
    float GetScale();
    evt GetTransform();
    void SetTransform(evt p0);
    jvp GetGraphicsState();
    /// <summary>
    /// Stroke and fill colors use different types, fpl and oxi, so one cannot be passed where the
    /// other is expected.
    /// </summary>
    fpl GetStrokeColor();
    void SetStrokeColor(fpl p0);
    oxi GetFillColor();
    void SetFillColor(oxi p0);
    char GetCurrentChar();
    void SetCurrentChar(char p0);
    PointF GetTextPosition();
    void SetTextPosition(PointF p0);
    PointF GetLinePosition();
    void SetLinePosition(PointF p0);
    /// <summary>
    /// BeginText has a matching EndText, and the text calls ShowText, MoveText and the font methods
    /// are declared between them.
    /// </summary>
    void BeginText();
    /// <summary>
    /// The two SetMatrix overloads differ only in a leading bool before the float array.
    /// </summary>
    void SetMatrix(bool p0, float[] p1);
    void SetMatrix(float[] p0);
    void ShowText(string p0);
    void MoveText(float p0, float p1);
    /// <summary>
    /// GetFont and SetFont each carry a bool alongside the mqc font.
    /// </summary>
    mqc GetFont(bool p0);
    void SetFont(mqc p0, bool p1);
    void EndText();
    void Flush();
    void SaveState();
    void RestoreState();
    void ClosePath();
    void NewLine();
    void ShowChar(char p0);
    void EndPath();
    void SetClip(bool p0, dxn p1);
    /// <summary>
    /// MoveTo takes two extra bools, while LineTo takes only the two coordinates.
    /// </summary>
    void MoveTo(float p0, float p1, bool p2, bool p3);
    void AddArc(float p0, float p1, float p2, bool p3);
    void LineTo(float p0, float p1);
    /// <summary>
    /// The second AddRectangle overload takes one extra float before the trailing bool.
    /// </summary>
    void AddRectangle(float p0, float p1, float p2, float p3, bool p4);
    void AddRectangle(float p0, float p1, float p2, float p3, float p4, bool p5);
    void AddLines(float[] p0, bool p1);
    void AddCurves(float[] p0, bool p1);
    void SetLineWidth(float p0, int p1, bool p2);
    void SetDash(int p0, float p1, float p2);
    /// <summary>
    /// DrawImage takes three ints followed by the raw image bytes.
    /// </summary>
    void DrawImage(int p0, int p1, int p2, byte[] p3);
    void Scale(float p0, float p1);
    void SetLineStyle(int p0, int p1);
    uet GetColorSpace();
    bdi GetBlendMode();
    void SetBlendMode(bdi p0);
    /// <summary>
    /// PushGroup and PopGroup both take an fiv argument.
    /// </summary>
    void PushGroup(fiv p0);
    void PopGroup(fiv p0);
    int GetRenderingMode();
    void SetRenderingMode(int p0);
    void SetDashPattern(float[] p0);
    /// <summary>
    /// From here to SetTextRise, every member is in a getter and setter pair that shares one value
    /// type: bool style flags, an int text mode, and float spacing, scale and rise.
    /// </summary>
    bool IsBold();
    void SetBold(bool p0);
    bool IsItalic();
    void SetItalic(bool p0);
    bool IsUnderline();
    void SetUnderline(bool p0);
    bool IsStrikeout();
    void SetStrikeout(bool p0);
    bool IsVisible();
    void SetVisible(bool p0);
    bool IsAntialiased();
    void SetAntialiased(bool p0);
    int GetTextMode();
    void SetTextMode(int p0);
    bool IsKnockout();
    void SetKnockout(bool p0);
    float GetCharSpacing();
    void SetCharSpacing(float p0);
    float GetWordSpacing();
    void SetWordSpacing(float p0);
    float GetHorizontalScale();
    void SetHorizontalScale(float p0);
    float GetTextRise();
    void SetTextRise(float p0);
}
