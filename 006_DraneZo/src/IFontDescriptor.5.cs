/*
 * Font description giving glyph map, family names, size, PostScript name, style flags, ascent and
 * transform; Scale overloads derive a new FontBase by size, style or matrix, with per-character
 * widths and outline paths.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IFontDescriptor
{
	Dictionary<string, IFloatChar> GetGlyphMap();

	string[] GetFamilyNames();

	string GetFamilyName();

	int GetSize();

	string GetPostScriptName();

	int GetStyleFlags();

	Font GetFont();

	float GetAscent();

	FontStyle GetStyle();

	Matrix GetTransform();

	FontBase Clone();

	FontBase Scale(float size);

	FontBase Scale(float size, FontStyle style);

	FontBase Scale(FontStyle style);

	FontBase Scale(Matrix transform);

	float GetCharWidth(char character);

	GraphicsPath GetGlyphPath(char character, float x, float y);
}
