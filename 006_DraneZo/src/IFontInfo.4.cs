/// <summary>
/// COM-visible font description giving family, style and full names, a data stream, a size, and
/// width and height scaling.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComponentFlags(SpecLevel.Level3)]
internal interface IFontInfo {
  string GetFamilyName();
  string GetStyleName();
  string GetFullName();
  System.IO.Stream GetStream();
  float GetSize();
  float ScaleWidth(float value);
  float ScaleHeight(float value);
}
