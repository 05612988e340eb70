/// <summary>
/// Blip image kinds numbered 0 through 7, then jumping to 17 for Tiff and 18 for Cmykjpeg.
/// </summary>
internal enum BlipType {
MsoblipError,
MsoblipUnknown,
MsoblipEmf,
MsoblipWmf,
MsoblipPict,
MsoblipJpeg,
MsoblipPng,
MsoblipDib,
MsoblipTiff = 17,
MsoblipCmykjpeg
}
