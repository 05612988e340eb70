/*
 * Drawing surface contract covering state save and restore, path building, stroking, filling,
 * clipping, and text, image and glyph output. Style is set through separate calls for style,
 * color, font, brush, line width, line cap and opacity. Many drawing calls also take a RenderState
 * alongside their geometry.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface IGraphicsContext
{
	void SetLineCap(int lineCap);

	void Save();

	void MoveTo(float x, float y);

	void MoveTo(float x, float y, RenderState state);

	void Stroke();

	void DrawRectangle(float x, float y, float width, float height);

	void DrawRectangle(RenderState state);

	void Restore();

	/// <summary>
	/// Takes a System.Drawing RectangleF, so clip coordinates are floats.
	/// </summary>
	void ClipRectangle(RectangleF rectangle);

	void Fill();

	void DrawText(ListStyle style, string text);

	void BeginPath();

	void SetStyle(RenderState state);

	void ClosePath();

	void SetLineWidth(float width, RenderState state);

	void Flush();

	void SetBrush(RenderContext context);

	void EndPath();

	void SetFont(ley font);

	void Begin();

	void DrawLine(float length, RenderState state, bool horizontal);

	void End();

	void SetOpacity(int opacity, RenderState state);

	void DrawString(string text, RenderState state);

	/// <summary>
	/// flipX and flipY are independent mirror flags, and data holds the image bytes to draw at the
	/// given location and size.
	/// </summary>
	void DrawImage(PointF location, SizeF size, byte[] data, bool interpolate, bool flipX, bool flipY, RenderState state);

	void DrawGlyphs(iwn glyphs, Dictionary<kny, int> indices);

	void SetColor(RenderState state);

	void Reset();

	/// <summary>
	/// Groups regions under integer keys, each key holding a list of rectangles.
	/// </summary>
	void DrawRegions(IDictionary<int, List<RectangleF>> regions);

	/// <summary>
	/// Nested form: within each integer group, every rectangle is keyed by a RenderContext.
	/// </summary>
	void DrawNestedRegions(IDictionary<int, IDictionary<RenderContext, RectangleF>> regions);
}
