/*
 * Font table that returns its dkv info, all jqq fonts, the fonts matching a name, and the exf
 * entry for a given font.
 */
#nullable disable
internal interface IFontTable
{
  dkv GetFontInfo();

  jqq[] GetAllFonts();

  jqq[] GetFontsByName(string name);

  exf GetFontEntry(jqq font);
}
