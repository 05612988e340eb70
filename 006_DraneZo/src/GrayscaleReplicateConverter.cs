/// <summary>
/// Expands one-byte gray pixels into four identical bytes each, so alpha equals the gray level too;
/// source rows start exzd bytes apart and destination rows destinationStride apart.
/// </summary>
internal sealed class GrayscaleReplicateConverter : PixelConverterBase
{
	protected override void ConvertPixels(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		int target;
		for (int i = 0; i < height; i++)
		{
			int rowStart = sourceOffset + this.exzd * i;
			target = i * destinationStride + destinationOffset;
			for (int j = 0; j < width; j++)
			{
				int index = j + rowStart;
				byte gray = source[index];
				destination[target++] = gray;
				destination[target++] = gray;
				destination[target++] = gray;
				destination[target++] = gray;
			}
		}
	}
}
