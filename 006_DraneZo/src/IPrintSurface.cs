/*
 * Print surface that draws strings, glyph runs and coded images, begins pages, and keeps a context
 * stack through Push and Pop.
 */
using System.Drawing;

internal interface IPrintSurface
{
	/// <summary>
	/// Takes the text together with a PageInfo2, a location and a font size.
	/// </summary>
	void DrawString(string text, PageInfo2 page, PointF location, float size);
	void DrawGlyphs(string text, ITypedObject font, ITypedObject brush);
	void DrawImage(byte[] data, CodecKind codec, RectangleF bounds, ImageOptions options);
	/// <summary>
	/// Starts a new page at the given PagePlacement.
	/// </summary>
	void BeginPage(PagePlacement placement);
	void Save();
	void Push(DocumentContext context);
	void Pop();
	void Flush();
	void SetFont(PageInfo2 font);
}
