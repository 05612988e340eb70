/// <summary>
/// WebP container chunk kinds, each mapped to a fixed 32-bit integer value.
/// </summary>
internal enum WebpChunkKind
{
	Lossy = 1448097824,
	Lossless = 1448097868,
	Extended = 1448097880,
	Anim = 1095649613,
	Anmf = 1095650630,
	Alph = 1095520328,
	Xmp = 1481461792,
	Exif = 1163413830,
	Iccp = 1229144912,
}
