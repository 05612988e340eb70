/*
 * Copies a width-by-height block of four-byte pixels row by row, swapping each pixel's first and
 * third bytes while the second and fourth stay in place.
 */
#pragma warning disable CS0169
#pragma warning disable CS0414
#pragma warning disable CS8632
internal sealed class ChannelSwapConverter : jlk
{
	protected override void SwapChannelOrder(byte[] source, int sourceOffset, int unused, int width, int height, byte[] target, int targetOffset, int targetStride)
	{
		for (int i = 0; i < height; i++)
		{
			// Source rows step by the inherited cofg, while target rows step by targetStride.
			int num = sourceOffset + cofg * i;
			int num2 = targetOffset + i * targetStride;
			int num3 = num;
			for (int j = 0; j < width; j++)
			{
				byte b = source[num3++];
				byte b2 = source[num3++];
				byte b3 = source[num3++];
				byte b4 = source[num3++];
				// Example: source bytes 10, 20, 30, 40 are written as 30, 20, 10, 40.
				target[num2++] = b3;
				target[num2++] = b2;
				target[num2++] = b;
				target[num2++] = b4;
			}
		}
	}
}
