/*
 * Text drawing surface with translation, save, reset, font name, string drawing, colored text
 * boxes, named images and a finishing call.
 */
#pragma warning disable 1591
internal interface ITextCanvas
{
	void Translate(float x, float y);
	void Save();
	void DrawString(FontDescriptor2 font, float size, System.Drawing.FontStyle style, string text);
	void Reset();
	void SetFontName(string name);
	void Finish();
	void DrawTextBox(System.Drawing.RectangleF rect, ArgbColor color, string text);
	void DrawImage(ImageElement image, string name);
}
