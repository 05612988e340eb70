/// <summary>
/// Glyph metrics giving name, ascent, descent, index, width and height, plus a range test on a
/// value.
/// </summary>
internal interface IGlyphInfo {
string GetName();
float GetAscent();
float GetDescent();
int GetIndex();
int GetWidth();
int GetHeight();
bool IsInRange(double value);
}
