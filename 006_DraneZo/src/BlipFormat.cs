/// <summary>
/// Blip image kinds by numeric code; values 8 through 16 are unassigned.
/// </summary>
internal enum BlipFormat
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
