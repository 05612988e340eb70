/// <summary>
/// Copies the first byte of each three-byte source group, followed by 255, into consecutive
/// destination byte pairs across the whole source array.
/// </summary>
internal sealed class RgbToRgbaConverter2 : PixelConverterBase
{
	protected override void ConvertPixels(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
        int target = 0; int index = 0; while (index < source.Length) { destination[target] = source[index]; destination[target + 1] = 255; target += 2; index += 3; }
    }
}
