/*
 * Text style setter contract: bold, italic, font family and style, decoration, flags, outline,
 * shadow, scale, spacing, width, level and hit mode. Most setters take a trailing apply flag.
 */
using System.Drawing;

internal interface IStyleSetter

{

	public abstract void SetBold(bool bold);

	/// <summary>
	/// Sets the whole font in one call, without the apply flag that most setters here take.
	/// </summary>
	public abstract void SetFontStyle(string fontName, bool bold, bool italic, float size, bool underline, bool strikeout);

	public abstract void SetFontFamily(string family, bool apply);

	public abstract void SetDecoration(bool underline, bool strikeout, float thickness, bool apply);

	public abstract void SetFlags(bool first, bool second, bool apply);

	public abstract void SetPairFlags(bool value, bool apply);

	public abstract void SetItalic(bool italic, bool apply);

	public abstract void SetScaleEnabled(float scale, bool apply);

	public abstract void SetHitMode(TextRun2 run, bool apply);

	public abstract void SetOutline(bool outline, bool apply);

	public abstract void SetShadow(bool shadow, bool apply);

	public abstract void SetSpacingEnabled(float spacing, bool apply);

	public abstract void SetLevel(int level, bool apply);

	public abstract void SetWidthEnabled(float width, bool apply);

	/// <summary>
	/// FontStyle is the System.Drawing flags enum, so styles combine, for example Bold | Italic.
	/// </summary>
	public abstract TextFont CreateFont(string familyName, float size, FontStyle style);
}
