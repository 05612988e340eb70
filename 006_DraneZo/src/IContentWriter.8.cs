/*
 * Sink for page drawing commands: graphics state save and restore, path building and painting,
 * text objects and fonts, transforms, clipping, colors, dashes, images, bitmaps and glyph runs.
 * Many calls take a TransformMatrix next to their values, so the writer gets the current matrix
 * along with each coordinate, width or dash. BeginText/EndText, SaveState/RestoreState and
 * BeginPath/EndPath appear as pairs.
 */
using System.Collections.Generic;
using System.Drawing;


internal interface IContentWriter
{
  void SetLineCap(int p0);

  void BeginText();

  void MoveTo(float p0, float p1);

  void MoveTo(float p0, float p1, TransformMatrix p2);

  void EndText();

  void Rectangle(float p0, float p1, float p2, float p3);

  void Rectangle(TransformMatrix p0);

  void SaveState();

  void ClipRect(RectangleF p0);

  void ClosePath();

  void DrawImage(ListKind p0, string p1);

  void Stroke();

  void Transform(TransformMatrix p0);

  void RestoreState();

  void SetLineWidth(float p0, TransformMatrix p1);

  void Fill();

  void SetFont(FontHandle p0);

  void EndPath();

  void SetColor(ItemSource2 p0);

  void BeginPath();

  void SetDash(float p0, TransformMatrix p1, bool p2);

  void FillAndStroke();

  void SetRenderMode(int p0, TransformMatrix p1);

  void ShowText(string p0, TransformMatrix p1);

  void DrawBitmap(
    PointF p0,
    SizeF p1,
    byte[] p2,
    bool p3,
    bool p4,
    bool p5,
    TransformMatrix p6);

  void DrawGlyphs(GlyphRun p0, Dictionary<PathResult, int> p1);

  void Concat(TransformMatrix p0);

  void Reset();

  /// <summary>
  /// Clip rectangles and glyph bounds arrive grouped under int keys, as rectangle lists or as
  /// per-font rectangles.
  /// </summary>
  void SetClipRegions(
    IDictionary<int, List<RectangleF>> p0);

  void SetGlyphBounds(
    IDictionary<int, IDictionary<FontHandle, RectangleF>> p0);
}
