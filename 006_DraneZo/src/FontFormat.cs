/// <summary>
/// Names four font formats; TrueType is zero, the enum default.
/// </summary>
internal enum FontFormat
{
  TrueType,
  Type1,
  CompactFontFormat,
  OTF,
}
