/// <summary>
/// Packs every second input byte, starting at index 0, into output from index 0. For example, five
/// input bytes give input[0], input[2] and input[4].
/// </summary>
internal sealed class ByteDecimator : PixelConverter
{
	protected override void DecimateBytes(byte[] input, int sourceOffset, int destOffset, int width, int height, byte[] output, int srcStride, int destStride)
	{
		int srcOffset = 0;
		int destOffset1 = 0;
		while(srcOffset < input.Length)
		{
			output[destOffset1++] = input[srcOffset];
			srcOffset+=2;
		}
	}
}
