/// <summary>
/// Names ten blip kinds with explicit values; the numbers jump from 7 straight to 17.
/// </summary>
internal enum BlipKind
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
    MsoblipCmykjpeg = 18
}
