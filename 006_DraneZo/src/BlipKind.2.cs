/// <summary>
/// Image kinds with explicit gaps: Error 0, Unknown 1, Emf 2 through Dib 7, then Tiff 17 and
/// Cmykjpeg 18.
/// </summary>
internal enum BlipKind
{
	MsoblipError = 0,
	MsoblipUnknown,
	MsoblipEmf = 2,
	MsoblipWmf,
	MsoblipPict,
	MsoblipJpeg,
	MsoblipPng,
	MsoblipDib,
	MsoblipTiff = 17,
	MsoblipCmykjpeg
}
