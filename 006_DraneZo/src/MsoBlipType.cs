/// <summary>
/// Blip image kinds: MsoblipError through MsoblipDib take 0 to 7, MsoblipTiff jumps to 17, and
/// MsoblipCmykjpeg follows as 18.
/// </summary>
internal enum MsoBlipType
{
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
