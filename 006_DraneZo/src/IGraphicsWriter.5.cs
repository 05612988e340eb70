/*
 * Contract for a graphics content writer. It holds a current font and pen, exposes the transform,
 * text matrix, page box and render context, and reports whether it is dirty. It also emits text
 * and path operations, save and restore calls, and clipping, and returns its content as a string.
 */
using System.Drawing;
using System.Globalization;

internal interface IGraphicsWriter
{
	void SetFont(FontFace font);

	FontFace GetFont();

	void SetPen(ISubscriptionOptions pen);

	ISubscriptionOptions GetPen();

	void ApplyPen(ISubscriptionOptions pen);

	IAttachable GetTransform();

	ICultureFormatter GetTextMatrix();

	IRenderTarget2 GetPageBox();

	bool IsDirty();

	string GetContent();

	void BeginText();

	void EndText();

	void SetCulture(CultureInfo culture);

	void Save();

	void Restore();

	void Translate();

	void Rotate();

	void ShowText(string text);

	void NewLine();

	void DrawString(int index, string text, string fontName, SizeF size);

	void ClosePath();

	void Fill();

	void Stroke();

	IGraphicsDrawer GetRenderContext();

	void Flush();

	void SetTextMode();

	void Clip();

	void Draw(object value);
}
