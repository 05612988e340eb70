/// <summary>
/// Rewrites a grid of four-byte pixels as three-byte pixels, one row at a time, with the first and
/// third bytes swapped and the fourth dropped.
/// </summary>
internal sealed class ChannelOrderSwapper : ByteTransformBase
{
	protected override void SwapRedBlueChannels(byte[] source, int sourceOffset, int sourceStride, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		for (int i = 0; i < height; i++)
		{
			// Source rows advance by the inherited RowStride, while destination rows advance by
			// destinationStride.
			int rowStart = sourceOffset + RowStride * i;
			int target = i * destinationStride + destinationOffset;
			int index = rowStart;
			for (int j = 0; j < width; j++)
			{
				byte first = source[index++];
				byte second = source[index++];
				byte third = source[index++];
				// The fourth byte is skipped, so input 10,20,30,255 becomes 30,20,10.
				index++;
				destination[target++] = third;
				destination[target++] = second;
				destination[target++] = first;
			}
		}
	}
}
