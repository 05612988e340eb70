/// <summary>
/// Picture format codes with explicit values. The numbering jumps from 7 to 17, so the values are
/// not contiguous.
/// </summary>
internal enum ImageBlipType
{
  MsoblipError = 0,
  MsoblipUnknown = 1,
  MsoblipEmf = 2,
  MsoblipWmf = 3,
  MsoblipPict = 4,
  MsoblipJpeg = 5,
  MsoblipPng = 6,
  MsoblipDib = 7,
  MsoblipTiff = 17,
  MsoblipCmykjpeg = 18,
}
