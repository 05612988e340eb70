/// <summary>
/// Writes every source byte followed by an opaque 255, filling destination from index 0 with twice
/// as many bytes as source.
/// </summary>
internal sealed class AlphaChannelExpander : PixelConverterBase
{
	protected override void ExpandAlpha(byte[] source, int sourceOffset, int sourceComponents, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		int target = 0;
		for (int i = 0; i < source.Length; i++)
		{
			destination[target] = source[i];
			destination[target + 1] = byte.MaxValue;
			target += 2;
		}
	}
}
