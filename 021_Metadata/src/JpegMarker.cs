/// <summary>
/// JPEG marker codes as byte values: SOI 216 (0xD8), EOI 217, SOS 218, APP0 to APP15 at 224 to 239,
/// and COM 254.
/// </summary>
internal enum JpegMarker : byte
{
	StartOfImage = 216,
	EndOfImage = 217,
	StartOfScan = 218,
	App0 = 224,
	App1 = 225,
	App2 = 226,
	App3 = 227,
	App4 = 228,
	App5 = 229,
	App6 = 230,
	App7 = 231,
	App8 = 232,
	App9 = 233,
	App10 = 234,
	App11 = 235,
	App12 = 236,
	App13 = 237,
	App14 = 238,
	App15 = 239,
	Comment = 254
}
