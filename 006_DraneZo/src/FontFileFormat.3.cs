/// <summary>
/// Tags the file format of a font as TTF, Type1, CFF or OTF.
/// </summary>
internal enum FontFileFormat
{
  TTF,
  Type1,
  CFF,
  OTF,
}
