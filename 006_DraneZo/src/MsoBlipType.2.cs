/// <summary>
/// Values 0 to 7 run implicitly, then MsoblipTiff jumps to 17 and MsoblipCmykjpeg follows at 18.
/// </summary>
internal enum MsoBlipType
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
	MsoblipCmykjpeg,
}
