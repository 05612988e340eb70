/*
 * Drawing commands for a page canvas: building paths and rectangles, stroking and filling, text
 * and fonts, colour and alpha, dashes, images, bitmaps and shadings, and saving and restoring
 * graphics state. Many overloads take an ObjectCache, so callers of those overloads must supply
 * one. The two region setters accept rectangle lists keyed by integer and glyph rectangles keyed
 * by integer and then by font.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface IDrawingContext
{
    void SetLineWidth(int width);
    void BeginPath();
    void MoveTo(float x, float y);
    void MoveTo(float x, float y, ObjectCache cache);
    void ClosePath();
    void AddRectangle(float x, float y, float width, float height);
    void AddRectangle(ObjectCache cache);
    void Stroke();
    void ClipRectangle(RectangleF rectangle);
    void Fill();
    void SetListStyle(ListKind kind, string label);
    void BeginText();
    void SetColor(ObjectCache cache);
    void EndText();
    void SetAlpha(float alpha, ObjectCache cache);
    /// <summary>
    /// Save and Restore are declared as a pair and bracket state changes such as colour, alpha and
    /// font.
    /// </summary>
    void Save();
    void SetFont(IFontRef font);
    void Restore();
    void DrawImage(IImage image);
    void Transform();
    void SetDash(float phase, ObjectCache cache, bool enabled);
    void Flatten();
    void SetWidth(int width, ObjectCache cache);
    void DrawString(string text, ObjectCache cache);
    /// <summary>
    /// The three booleans carry no descriptive names, so pass them in the exact order the
    /// implementation reads them.
    /// </summary>
    void DrawBitmap(PointF location, SizeF size, byte[] data, bool flag1, bool flag2, bool flag3, ObjectCache cache);
    void DrawShading(ContentSource source, Dictionary<IShadingKey, int> shadings);
    void SetStroke(ObjectCache cache);
    void EndPath();
    void SetRegions(IDictionary<int, List<RectangleF>> regions);
    void SetGlyphRegions(IDictionary<int, IDictionary<IFontRef, RectangleF>> regions);
}
