/// <summary>
/// Copies the first three bytes of every four-byte source pixel into a three-byte destination
/// pixel, dropping the fourth. Source rows step by cqqa, and destination rows step by scaleLength
/// from targetPos.
/// </summary>
internal sealed class RgbaToRgbConverter2 : PixelConverter
{
	protected override void CopyRgbChannels(byte[] src, int off, int bytesPerLine, int width, int height, byte[] dest, int targetPos, int scaleLength)
	{
		for (int i = 0; i < height; i++)
		{
			int rowStart = off + cqqa * i;
			int targetIndex = i * scaleLength + targetPos;
			int sourceIndex = rowStart;
			for (int j = 0; j < width; j++)
			{
				byte red = src[sourceIndex++];
				byte green = src[sourceIndex++];
				byte blue = src[sourceIndex++];
				sourceIndex++;
				dest[targetIndex++] = red;
				dest[targetIndex++] = green;
				dest[targetIndex++] = blue;
			}
		}
	}
}
