/// <summary>
/// Image formats a blip can hold; the values jump from 7 (Dib) to 17 (Tiff).
/// </summary>
internal enum BlipType : int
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
