/// <summary>
/// Kinds of embedded images; values 8 to 16 are unused, Tiff is 17 and Cmykjpeg is 18.
/// </summary>
internal enum BlipType
{
	MsoblipError = 0,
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
