/// <summary>
/// Picture kinds with explicit codes 0 to 7, then 17 and 18, so the values 8 through 16 name no
/// member.
/// </summary>
internal enum BlipType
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
