/*
 * Abstract font description for drawing with System.Drawing. Subclasses report a kind, a weight,
 * family and style names, aliases, a string-keyed table of IGlyphMetrics, and the GDI+ Font,
 * Matrix, size and FontStyle. They also give a width and an outline path for each character. The
 * With methods and Clone each return another BaseFontStyle.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

internal abstract class BaseFontStyle : aaif
{
	[SpecialName]
	public abstract int GetKind();

	[SpecialName]
	public abstract int GetWeight();

	[SpecialName]
	public abstract string GetFamilyName();

	[SpecialName]
	public abstract string GetStyleName();

	[SpecialName]
	public abstract string[] GetAliases();

	[SpecialName]
	public abstract System.Collections.Generic.Dictionary<string, IGlyphMetrics> GetTables();

	/// <summary>
	/// GetCache and SetCache read and store a gds value on the font.
	/// </summary>
	internal abstract gds GetCache();

	internal abstract void SetCache(gds cache);

	[SpecialName]
	public abstract Font GetFont();

	[SpecialName]
	public abstract Matrix GetTransform();

	[SpecialName]
	public abstract float GetSize();

	[SpecialName]
	public abstract FontStyle GetStyle();

	public abstract BaseFontStyle WithSize(float size);

	public abstract BaseFontStyle WithStyle(FontStyle style);

	public abstract BaseFontStyle WithSizeAndStyle(float size, FontStyle style);

	public abstract BaseFontStyle WithTransform(Matrix transform);

	public abstract float GetCharWidth(char character);

	/// <summary>
	/// x and y set the position of the outline path built for the character.
	/// </summary>
	public abstract GraphicsPath GetCharPath(char character, float x, float y);

	public abstract BaseFontStyle Clone();
}
