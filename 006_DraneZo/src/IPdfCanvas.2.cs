/*
 * Canvas contract for drawing text, styled text spans, images from byte data into bounds and HTML
 * forms, with clipping, layering, clearing and a current font.
 */
using System.Drawing;

internal interface IPdfCanvas
{
	void DrawText(string text, FontObject font, PointF location, float size);

	void DrawTextSpan(string text, IFill fill, IFill stroke);

	void DrawImage(byte[] data, ImageData image, RectangleF bounds, ImageOptions options);

	void SetClip(ClipShape clip);

	void BeginLayer();

	void DrawForm(HtmlDocument document);

	void Clear();

	void SetFont(FontObject font);
}
