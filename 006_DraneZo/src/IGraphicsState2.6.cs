/*
 * Mutable graphics state with getter and setter pairs for line width, miter limit, flatness,
 * spacing, cap, join, rendering mode, fill rule, text rise, several points and the text matrix,
 * plus Save, Restore, BeginText, EndText and Reset.
 */
using System.Drawing;

internal interface IGraphicsState2
{
    void Apply(ITextStyle style);
    void Save();
    void Restore();
    void BeginText();
    void EndText();
    void Reset();
    float GetLineWidth();
    void SetLineWidth(float value);
    float GetMiterLimit();
    void SetMiterLimit(float value);
    float GetFlatness();
    void SetFlatness(float value);
    int GetColorComponentCount();
    /// <summary>
    /// The component count is passed separately from four fixed float slots, and
    /// GetColorComponentCount returns an int count.
    /// </summary>
    void SetColorComponents(int count, float c1, float c2, float c3, float c4);
    PointF GetCurrentPoint();
    void SetCurrentPoint(PointF point);
    RectangleF GetClipBounds();
    void SetClipBounds(RectangleF bounds);
    float GetCharacterSpacing();
    void SetCharacterSpacing(float value);
    float GetWordSpacing();
    void SetWordSpacing(float value);
    int GetLineCap();
    void SetLineCap(int value);
    int GetLineJoin();
    void SetLineJoin(int value);
    int GetRenderingMode();
    void SetRenderingMode(int value);
    int GetFillRule();
    void SetFillRule(int value);
    float GetTextRise();
    void SetTextRise(float value);
    /// <summary>
    /// Blend mode has a setter but no matching getter in this interface.
    /// </summary>
    void SetBlendMode(int mode);
    PointF GetTextPosition();
    void SetTextPosition(PointF point);
    PointF GetLinePosition();
    void SetLinePosition(PointF point);
    PointF GetStartPoint();
    void SetStartPoint(PointF point);
    ITextStyle GetTextStyle();
    void SetTextStyle(ITextStyle style);
    bool Intersects(Frame frame, bool strict);
    TextMatrixState GetTextMatrix();
    void SetTextMatrix(TextMatrixState matrix);
}
