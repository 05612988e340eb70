/// <summary>
/// Maps color space names to fixed 32-bit unsigned tag values, so a tag read as a uint can be cast
/// straight to a member. Every value here is distinct, and a value outside this set still casts,
/// but to an unnamed member.
/// </summary>
internal enum ColorSpaceTag: uint {
  XyzData = 0x58595A20,
  LabData = 0x4C616220,
  LuvData = 0x4C757620,
  YCbCrData = 0x59436272,
  YxyData = 0x59787920,
  RgbData = 0x52474220,
  GrayData = 0x47524159,
  HsvData = 0x48535620,
  HlsData = 0x484C5320,
  CmykData = 0x434D594B,
  CmyData = 0x434D5920,
  N2ColorData = 0x32434C52,
  N3ColorData = 0x33434C52,
  N4ColorData = 0x34434C52,
  N5ColorData = 0x35434C52,
  N6ColorData = 0x36434C52,
  N7ColorData = 0x37434C52,
  N8ColorData = 0x38434C52,
  N9ColorData = 0x39434C52,
  N10CcolorData = 0x41434C52,
  N11ColorData = 0x42434C52,
  N12ColorData = 0x43434C52,
  N13ColorData = 0x44434C52,
  N14ColorData = 0x45434C52,
  N15ColorData = 0x46434C52,
  NamedData = 0x6E6D636C,
  UnknownData = 0x3F3F3F3F,
}
