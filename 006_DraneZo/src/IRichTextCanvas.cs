/*
 * Rich text drawing surface with save and restore, translation, rotation about a point, line
 * width, flushing, and string and image drawing.
 */
#pragma warning disable 1591
internal interface IRichTextCanvas
{
	void Translate(float x, float y);
	void Save();
	void Rotate(float angle, float x, float y);
	void Restore();
	void Flush();
	void SetLineWidth(float width);
	/// <summary>
	/// DrawString takes a float spacing where DrawStringFormatted takes a format string; their
	/// other parameters match.
	/// </summary>
	void DrawString(FontDescriptor2 font, string text, float size, System.Drawing.FontStyle style, ArgbColor color, float spacing, string name);
	void DrawStringFormatted(FontDescriptor2 font, string text, float size, System.Drawing.FontStyle style, ArgbColor color, string format, string name);
	void DrawImage(float x, float y, ImageElement image, string name);
}
