/// <summary>
/// Expands each two-byte source step into a three-byte output group: the first byte of the pair is
/// copied, and both following output bytes are set to 128.
/// </summary>
internal sealed class ChromaNeutralConverter : PixelConverter
{
	protected override void ConvertBlock(byte[] source, int x, int y, int width, int height, byte[] destination, int offset, int stride)
	{
		int destinationIndex = 0;
		for (int sourceIndex = 0; sourceIndex < source.Length; sourceIndex += 2)
		{
			destination[destinationIndex] = source[sourceIndex];
			destination[destinationIndex + 1] = 128;
			destination[destinationIndex + 2] = 128;
			destinationIndex += 3;
		}
	}
}
