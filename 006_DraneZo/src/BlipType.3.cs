/// <summary>
/// Picture format codes: Error through Dib take 0 to 7, then Tiff is 17 and Cmykjpeg is 18.
/// </summary>
internal enum BlipType
{
    MsoblipError, MsoblipUnknown, MsoblipEmf, MsoblipWmf, MsoblipPict, MsoblipJpeg, MsoblipPng, MsoblipDib, MsoblipTiff = 17, MsoblipCmykjpeg = 18
}
