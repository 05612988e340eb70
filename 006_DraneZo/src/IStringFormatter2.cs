/*
 * Maps between character codes and names in both directions, with nullable overloads, plus a glyph
 * prefix and an encoding name.
 */
#nullable disable
internal interface IStringFormatter2
{
  string NameForCode(char p0);

  string NameForCode(char? p0);

  string NameForCode(int p0);

  string NameForCode(int? p0);

  int LookupCode(string p0);

  int LookupCode(char p0);

  char LookupChar(string p0);

  string GetGlyphPrefix();

  string GetEncodingName();
}
