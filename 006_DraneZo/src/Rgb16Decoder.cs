/// <summary>
/// Decodes 16-bit pixels in 5-5-5 or 5-6-5 layout into 4-byte blue, green, red, alpha pixels with
/// alpha 255, one row at a time through each side's stride.
/// </summary>
internal sealed class Rgb16Decoder : Rgb16ConverterBase
{
	protected override void DecodeRgb555(byte[] source, int sourceOffset, int startX, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		int position;
		int row = 0;
		while (row < height)
		{
			int rowStart = sourceOffset + SourceStride * row;
			position = row * destinationStride + destinationOffset;
			for (int column = 0; column < width; column++)
			{
				int offset = column * 2;
				// Low byte first: bytes 0x1F then 0x7C give 0x7C1F.
				int value = source[rowStart + offset] | (source[rowStart + offset + 1] << 8);
				// 31 × 8.2258 = 255, so a 5-bit field spans 0 to 255; adding 0.5 rounds, so 16
				// gives 131.6 + 0.5, which truncates to 132.
				byte red = (byte)((double)((value & 0x7C00) >> 10) * 8.225806451612904 + 0.5);
				byte green = (byte)((double)((value & 0x3E0) >> 5) * 8.225806451612904 + 0.5);
				byte blue = (byte)((double)(value & 0x1F) * 8.225806451612904 + 0.5);
				destination[position++] = blue;
				destination[position++] = green;
				destination[position++] = red;
				destination[position++] = byte.MaxValue;
			}
			row++;
		}
	}

	protected override void DecodeRgb565(byte[] source, int sourceOffset, int startX, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		int position;
		int row = 0;
		while (row < height)
		{
			int rowStart = sourceOffset + SourceStride * row;
			position = row * destinationStride + destinationOffset;
			for (int column = 0; column < width; column++)
			{
				int offset = column * 2;
				int value = source[rowStart + offset] | (source[rowStart + offset + 1] << 8);
				byte red = (byte)((double)((value & 0xF800) >> 11) * 8.225806451612904 + 0.5);
				// Green has 6 bits in this layout, so it scales by 255 / 63, about 4.048, and 63
				// gives 255.
				byte green = (byte)((double)((value & 0x7E0) >> 5) * 4.0476190476190474 + 0.5);
				byte blue = (byte)((double)(value & 0x1F) * 8.225806451612904 + 0.5);
				destination[position++] = blue;
				destination[position++] = green;
				destination[position++] = red;
				destination[position++] = byte.MaxValue;
			}
			row++;
		}
	}
}
