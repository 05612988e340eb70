/// <summary>
/// Walks the entire source array and ignores the offset, size and stride arguments. Each source
/// byte becomes a Y sample followed by two 0x80 chroma bytes, the neutral midpoint, so the
/// destination must hold three times source.Length bytes.
/// </summary>
internal sealed class GrayToYuv444Converter : ahj
{
	protected override void __nb31b549b332c7d9dcf626767(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
		for (int destinationIndex = 0, sourceIndex = 0;sourceIndex < source.Length; ++sourceIndex)
		{
		    destination[destinationIndex++] = source[sourceIndex];
		    destination[destinationIndex++] = (byte)0x80;
		    destination[destinationIndex++] = (byte)0x80;
		}
	}
}
