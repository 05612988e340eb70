/// <summary>
/// Copies a four-byte-per-pixel image row by row, swapping the first and third byte of each pixel
/// and keeping the second and fourth in place, so source bytes 10,20,30,40 become 30,20,10,40;
/// source rows step by SourceStride from sourceOffset, destination rows by destinationStride from
/// destinationOffset.
/// </summary>
internal sealed class ChannelSwapConverter : PixelConverter
{
	protected override void SwapChannels(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		for (int i = 0; i < height; i++)
		{
			int num = sourceOffset + this.SourceStride * i;
			int num2 = i * destinationStride + destinationOffset;
			int j = num2;
			int num3 = num;
			for (int k = 0; k < width; k++)
			{
				byte b = source[num3++];
				byte b2 = source[num3++];
				byte b3 = source[num3++];
				byte b4 = source[num3++];
				destination[j++] = b3;
				destination[j++] = b2;
				destination[j++] = b;
				destination[j++] = b4;
			}
		}
	}
}
