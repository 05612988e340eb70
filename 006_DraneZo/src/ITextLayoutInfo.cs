/*
 * Describes a font face for text layout. It gives names, description, aliases, locale and a
 * coverage table. It maps character codes to glyph indexes and reports per-glyph size, advances,
 * bearings, pair kerning, all glyph ids, fixed pitch and a nested integer lookup table.
 */
using System.Collections.Generic;

internal interface ITextLayoutInfo
{
string GetName();
string GetDescription();
System.Collections.Generic.List<string> GetAliases();
string GetLocale();
CoverageTable GetCoverage();
int GetGlyphIndex(int code);
int GetGlyphWidth(int glyph);
int GetGlyphHeight(int glyph);
int GetVerticalAdvance(int glyph);
int GetAdvance(int glyph);
int GetLeftBearing(int glyph);
int GetRightBearing(int glyph);
int GetKerning(int first, int second);
int[] GetGlyphIds();
bool IsFixedPitch();
System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, int>> GetLookupTable();
}
