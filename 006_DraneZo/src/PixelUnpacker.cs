/// <summary>
/// Interleaves per-channel planes into one buffer, writing each pixel's channels side by side.
/// </summary>
internal sealed class PixelUnpacker : PixelConverterBase
{
	public PixelUnpacker()
	{
	}

	protected override void CopyBlock(byte[] source, int sourceOffset, int width, int height, int sourceStride, byte[] destination, int destinationOffset, int destinationStride)
	{
	}

	protected override void Deinterleave(ImageRegion region, byte[][] planes, int x, int y, int width, int height, byte[] destination, int destinationOffset, int destinationStride, int planeStride)
	{
		int row;
		int column;
		int channel;
		int outIndex = 0;
		int channelCount = ColorSpaceInfo.eywn();
		// Rows and columns run from the region's start up to, but not including, its end. Output
		// starts at index 0 with no gaps, so 2×3 pixels with 4 channels fill bytes 0 to 23.
		for (row = region.ehnn(); row < region.ehnr(); row++)
		{
			int rowOffset = row * planeStride;
			for (column = region.ehnl(); column < region.ehnp(); column++)
			{
				for (channel = 0; channel < channelCount; channel++)
				{
					destination[outIndex++] = planes[channel][rowOffset + column];
				}
			}
		}
	}
}
