/*
 * Font description: a family, a name, size, weight, style and transform, a System.Drawing Font and
 * code mappings keyed by string.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

internal interface IFontSpec
{
	Dictionary<string, CodeMapping> Mappings();
	string[] Families();
	string Name();
	int Height();
	string FontFamily();
	int Weight();
	System.Drawing.Font Font();
	float Size();
	System.Drawing.FontStyle Style();
	Matrix Transform();
	ClipRegion2 Source();
	/// <summary>
	/// These four Derive overloads each produce a ClipRegion2 variant, changing size, style, both,
	/// or the transform.
	/// </summary>
	ClipRegion2 Derive(float size);
	ClipRegion2 Derive(float size, System.Drawing.FontStyle style);
	ClipRegion2 Derive(System.Drawing.FontStyle style);
	ClipRegion2 Derive(Matrix transform);
	float GetCharWidth(char character);
	/// <summary>
	/// Returns the character's outline as a GraphicsPath placed at x and y.
	/// </summary>
	System.Drawing.Drawing2D.GraphicsPath GetGlyphPath(char character, float x, float y);
}
