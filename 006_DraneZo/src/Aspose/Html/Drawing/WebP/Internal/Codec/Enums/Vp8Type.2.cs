/*
 * Names the WebP data kinds the codec tells apart. Each member has its own explicit integer value,
 * not a value taken from its position.
 */
namespace Aspose.Html.Drawing.WebP.Internal.Codec.Enums
{
	/// <summary>
	/// VP8 type.
	/// </summary>
	internal enum Vp8Type
	{
		Lossy = 1448097824,
		Lossless = 1448097868,
		Extended = 1448097880,
		Anim = 1095649613,
		Anmf = 1095650630,
		Alph = 1095520328,
		Xmp = 1481461792,
		Exif = 1163413830,
		Iccp = 1229144912
	}
}
