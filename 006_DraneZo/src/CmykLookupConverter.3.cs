/// <summary>
/// Converts rows of four-byte source pixels into three output bytes each and skips every fourth
/// byte. Each output is the sum of three ejqo lookups, one per input byte, shifted right 16.
/// </summary>
internal sealed class CmykLookupConverter : LookupConverterBase
{
	protected override void PackCmykRowsLookup(byte[] source, int sourceOffset, int bitOffset, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		for (int row = 0; row < height; row++)
		{
			int rowTarget = row * destinationStride + destinationOffset;
			int rowStart = sourceOffset + cqqa * row;
			int target = rowTarget;
			int index = rowStart;
			for (int x = 0; x < width; x++)
			{
				byte first = source[index++];
				byte second = source[index++];
				byte third = source[index++];
				index++;
				// Offsets such as 256 and 512 select separate 256-entry sections of ejqo for each
				// input byte.
				destination[target++] = (byte)((ejqo[first] + ejqo[second + 256] + ejqo[third + 512]) >> 16);
				destination[target++] = (byte)((ejqo[first + 768] + ejqo[second + 1024] + ejqo[third + 1280]) >> 16);
				destination[target++] = (byte)((ejqo[first + 1280] + ejqo[second + 1536] + ejqo[third + 1792]) >> 16);
			}
		}
	}
}
