/// <summary>
/// Draws from a source glyph table to a target one in a style, at a given location and size.
/// </summary>
interface IShapeRenderer {
  void Draw(GlyphTable source, GlyphTable target, RenderStyle style, System.Drawing.PointF location, System.Drawing.SizeF size);
}
