/*
 * Declares a drawing context. It holds graphics and path state, clip and bounds, stroke, fill and
 * text state, and the current and start points. It also offers path building, painting, save and
 * restore, text objects, images, colors, fonts, color spaces and text spacing parameters. Paired
 * Get and Set methods read and replace one value each, and the numbered flag accessors are plain
 * booleans.
 */
using System;
using System.Reflection.Emit;
using DraneZo;
using DraneZo.Facades;
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IGraphicsContext
{
    IGraphicsState3 GetGraphicsState();
    bool IsClipped();
    IGraphicsState2 GetPath();
    RectangleF GetClipBounds();
    RectangleF GetBounds();
    void SetBounds(RectangleF bounds);
    float GetMiterLimit();
    wty GetStrokeStyle();
    void SetStrokeStyle(wty style);
    ceh GetFillStyle();
    wmn GetTextState();
    void SetTextState(wmn state);
    aakj GetTextMode();
    void SetTextMode(aakj mode);
    char GetTextChar();
    void SetTextChar(char value);
    PointF GetCurrentPoint();
    void SetCurrentPoint(System.Drawing.PointF point);
    System.Drawing.PointF GetStartPoint();
    void SetStartPoint(System.Drawing.PointF point);
    void ClosePath();
    /// <summary>
    /// SetDash has one form with an enabled flag and one that takes only the pattern array.
    /// </summary>
    void SetDash(bool enabled, float[] pattern);
    void SetDash(float[] pattern);
    void Execute(string command);
    void MoveTo(float x, float y);
    /// <summary>
    /// BeginGroup returns a qsn and EndGroup accepts one along with the same isolated flag, so a
    /// caller can pass the group it began back when ending it.
    /// </summary>
    qsn BeginGroup(bool isolated);
    void EndGroup(qsn group, bool isolated);
    void Stroke();
    void Fill();
    void Clip();
    /// <summary>
    /// Save and Restore take no arguments, so any saved state has to live inside the
    /// implementation.
    /// </summary>
    void Save();
    void Restore();
    /// <summary>
    /// BeginText, ShowChar and EndText pass no text object between them, so the open text state is
    /// held by the implementation across the calls.
    /// </summary>
    void BeginText();
    void ShowChar(char value);
    void EndText();
    void DrawImage(bool inline, jvr image);
    void DrawArc(float x, float y, bool largeArc, bool sweep);
    void DrawCurve(float x, float y, float radius, bool clockwise);
    void LineTo(float x, float y);
    /// <summary>
    /// The second DrawRectangle overload adds a radius, and both overloads take a fill flag.
    /// </summary>
    void DrawRectangle(float x, float y, float width, float height, bool fill);
    void DrawRectangle(float x, float y, float width, float height, float radius, bool fill);
    /// <summary>
    /// SetStrokeColors and SetColors have the same parameters, because System.Single is float:
    /// components plus a stroke flag.
    /// </summary>
    void SetStrokeColors(float[] components, bool stroke);
    void SetColors(System.Single[] components, bool stroke);
    void SetLineStyle(float width, int cap, bool dashed);
    void DrawGlyph(int code, float x, float y);
    void DrawImageData(int width, int height, int bitsPerComponent, byte[] data);
    void Translate(float dx, float dy);
    void SetSize(int width, int height);
    jyo GetFont();
    caw GetColorSpace();
    void SetColorSpace(caw colorSpace);
    void SetFont(tdy font);
    void SetFallbackFont(tdy font);
    int GetRenderMode();
    void SetRenderMode(int mode);
    /// <summary>
    /// The matrix is passed as a float array whose length the signature does not fix.
    /// </summary>
    void SetTransform(float[] matrix);
    bool GetFlag();
    void SetFlag(bool value);
    bool GetFlag2();
    void SetFlag2(bool value);
    bool GetFlag3();
    void SetFlag3(bool value);
    bool GetFlag4();
    void SetFlag4(bool value);
    bool GetFlag5();
    void SetFlag5(bool value);
    bool GetFlag6();
    void SetFlag6(bool value);
    int GetCount();
    void SetCount(int count);
    bool GetFlag7();
    void SetFlag7(bool value);
    float GetCharSpacing();
    void SetCharSpacing(float value);
    float GetWordSpacing();
    void SetWordSpacing(float value);
    float GetHorizontalScale();
    void SetHorizontalScale(float value);
    float GetLeading();
    void SetLeading(float value);
}
