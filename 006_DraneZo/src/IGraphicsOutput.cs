/*
 * Receives vector drawing commands. These cover path building (BeginPath, MoveTo, LineTo,
 * ClosePath, AddRectangle), Fill, Stroke and clipping, Save and Restore, groups, text and glyph
 * runs, images and borders. Most style setters, and LineTo, also take a PaintContext. DrawImage
 * takes raw image bytes placed by a float location and size, with flip and interpolation flags.
 * SetRegions and SetGlyphRegions accept rectangles keyed by integer, the second per graphics
 * element.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface IGraphicsOutput
{
    void SetLineWidth(int width);
    void BeginPath();
    void MoveTo(float x, float y);
    void LineTo(float x, float y, PaintContext paint);
    void ClosePath();
    void AddRectangle(float x, float y, float width, float height);
    void SetStrokePaint(PaintContext paint);
    void Fill();
    void ClipRect(RectangleF rectangle);
    void Clip();
    void DrawText(TextRun run, string text);
    void Save();
    void SetBrush(PaintContext paint);
    void Restore();
    void SetStrokeWidth(float width, PaintContext paint);
    void Stroke();
    void SetTransform(GraphicsElement element);
    void BeginGroup();
    void DrawPath(PathData path);
    void EndGroup();
    void DrawBorder(float width, PaintContext paint, bool inset);
    void Flush();
    void SetFontWeight(int weight, PaintContext paint);
    void SetFontName(string name, PaintContext paint);
    void DrawImage(PointF location, SizeF size, byte[] data, bool flipX, bool flipY, bool interpolate, PaintContext paint);
    void DrawGlyphs(GlyphRun run, Dictionary<GlyphKey, int> glyphs);
    void SetFillPaint(PaintContext paint);
    void ResetState();
    void SetRegions(IDictionary<int, List<RectangleF>> regions);
    void SetGlyphRegions(IDictionary<int, IDictionary<GraphicsElement, RectangleF>> regions);
}
