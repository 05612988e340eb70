/*
 * Drawing and text-layout engine state: location, origin, bounds, scale, matrix, string format,
 * tab stops and fill style. Text is fed through AppendChar, AppendSpace and Newline inside Begin
 * and End brackets. Shapes are added with MoveTo, DrawSegment, DrawArc, DrawRect, DrawPolyline and
 * DrawPolygon, and images with DrawImage. Getters and setters cover bold, italic, underline,
 * strikethrough and spacing values.
 */
using System.Drawing;
internal interface ITextLayoutEngine {
    IRenderSurface GetFont();
    bool IsEnabled();
    xqa GetContext();
    RectangleF GetBounds();
    RectangleF GetClipBounds();
    void SetBounds(RectangleF bounds);
    float GetScale();
    tfp GetMatrix();
    void SetMatrix(tfp matrix);
    nme GetPen();
    ixn GetStringFormat();
    void SetStringFormat(ixn format);
    gnj GetTabStops();
    void SetTabStops(gnj tabStops);
    char GetChar();
    void SetChar(char value);
    PointF GetLocation();
    void SetLocation(PointF location);
    PointF GetOrigin();
    void SetOrigin(PointF origin);
    void Reset();
    void SetPattern(bool relative, float[] pattern);
    void SetPattern(float[] pattern);
    void SetText(string text);
    void SetScale(float scaleX, float scaleY);
    TextStyle3 GetAlignment(bool inherited);
    void SetAlignment(TextStyle3 alignment, bool inherited);
    /// <summary>
    /// Lines, blocks and runs are each opened and closed by a Begin and End pair, so every Begin
    /// needs its matching End.
    /// </summary>
    void BeginLine();
    void EndLine();
    void BeginBlock();
    void EndBlock();
    void BeginRun();
    void EndRun();
    void AppendChar(char value);
    void Newline();
    void AppendSpace(bool breakable, uie kind);
    void DrawSegment(float x, float y, bool relative, bool close);
    void DrawArc(float x, float y, float radius, bool clockwise);
    void MoveTo(float x, float y);
    /// <summary>
    /// The two DrawRect overloads differ only by a corner radius argument.
    /// </summary>
    void DrawRect(float x, float y, float width, float height, bool fill);
    void DrawRect(float x, float y, float width, float height, float radius, bool fill);
    void DrawPolyline(float[] points, bool relative);
    void DrawPolygon(float[] points, bool fill);
    void DrawLevel(float value, int level, bool fill);
    void SetTab(int index, float position, float width);
    void DrawImage(int width, int height, int bitsPerComponent, byte[] data);
    void SetOffset(float x, float y);
    void SetRange(int start, int end);
    zay GetPath();
    kvy GetFillStyle();
    void SetFillStyle(kvy style);
    void AddGlyph(aagz glyph);
    void RemoveGlyph(aagz glyph);
    int GetMode();
    void SetMode(int mode);
    void SetWidths(float[] widths);
    /// <summary>
    /// Each style flag has its own getter and setter, so flags such as bold and italic can be set
    /// together.
    /// </summary>
    bool IsUnderlined();
    void SetUnderlined(bool value);
    bool IsStrikethrough();
    void SetStrikethrough(bool value);
    bool IsItalic();
    void SetItalic(bool value);
    bool IsBold();
    void SetBold(bool value);
    bool IsSubscript();
    void SetSubscript(bool value);
    bool IsSuperscript();
    void SetSuperscript(bool value);
    int GetSpacing();
    void SetSpacing(int spacing);
    bool IsHidden();
    void SetHidden(bool value);
    /// <summary>
    /// Leading, kerning, tracking and word spacing are floats, while GetSpacing and SetSpacing use
    /// an int.
    /// </summary>
    float GetLeading();
    void SetLeading(float leading);
    float GetKerning();
    void SetKerning(float kerning);
    float GetTracking();
    void SetTracking(float tracking);
    float GetWordSpacing();
    void SetWordSpacing(float spacing);
}
