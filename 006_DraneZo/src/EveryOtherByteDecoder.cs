using System;

/// <remarks>
/// 
/// Convert the LA(Luminosity Alpha) double to L(Luminosity) byte format.
/// 
/// </remarks>
internal sealed class EveryOtherByteDecoder : PixelConverterBase
{
	/// <summary>
	/// Keeps every even-indexed byte of the whole source, so the target must hold at least half of
	/// the source length.
	/// </summary>
	protected override void DecodeEveryOtherByte(byte[] source, int sourceOffset, int sourceStride, int width, int height, byte[] target, int targetOffset, int targetStride)
	{
		int targetIndex = 0;
		for (int i = 0; i < source.Length; i = i + 2)
		{
			target[targetIndex++] = source[i];
		}
	}
}
