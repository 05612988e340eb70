/// <summary>
/// Expands 16-bit pixels, read little-endian from each source row, into 4-byte pixels. The first
/// three bytes are the low, middle and high colour fields scaled to 0–255, and the fourth is always
/// 0xFF. The two methods differ only in field widths.
/// </summary>
internal sealed class Rgb16Converter : ImageConverter
{
	protected override void ConvertRgb555(byte[] exbitmap, int start_i, int stride, int width, int height, byte[] newbitmap, int j_new, int stride_new)
	{
		for (int j = 0; j < height; j++)
		{
			// Source rows step by RowStride and destination rows by stride_new, each offset by its
			// own start.
			int i = start_i + RowStride * j;
			int num = j * stride_new + j_new;
			for (int k = 0; k < width; k++)
			{
				int num2 = k * 2;
				// The low byte comes first, so bytes 0x1F, 0x7C give 0x7C1F.
				int num3 = (int)((exbitmap[i + num2] & 0xFF) | ((exbitmap[i + num2 + 1] & 0xFF) << 8));
				// The factor 8.2258… is 255/31, so a 5-bit 31 maps to 255 and 16 maps to 132 after
				// adding 0.5 and truncating. The 565 green field uses 255/63 instead.
				byte b = (byte)((8.225806451612904 * ((num3 & 0x7C00) >> 10)) + 0.5);
				byte b2 = (byte)((8.225806451612904 * ((num3 & 0x3E0) >> 5)) + 0.5);
				byte b3 = (byte)((8.225806451612904 * (num3 & 0x1F)) + 0.5);
				newbitmap[num++] = (byte)(b3 & 0xFF);
				newbitmap[num++] = (byte)(b2 & 0xFF);
				newbitmap[num++] = (byte)(b & 0xFF);
				newbitmap[num++] = (byte)(0xFF & 0xFF);
			}
		}
	}

	protected override void ConvertRgb565(byte[] exbitmap, int start_i, int stride, int width, int height, byte[] newbitmap, int j_new, int stride_new)
	{
		for (int j = 0; j < height; j++)
		{
			int i = start_i + RowStride * j;
			int num = j * stride_new + j_new;
			for (int k = 0; k < width; k++)
			{
				int num2 = k * 2;
				int num3 = (int)((exbitmap[i + num2] & 0xFF) | ((exbitmap[i + num2 + 1] & 0xFF) << 8));
				byte b = (byte)((8.225806451612904 * ((num3 & 0xF800) >> 11)) + 0.5);
				byte b2 = (byte)((4.0476190476190474 * ((num3 & 0x7E0) >> 5)) + 0.5);
				byte b3 = (byte)((8.225806451612904 * (num3 & 0x1F)) + 0.5);
				newbitmap[num++] = (byte)(b3 & 0xFF);
				newbitmap[num++] = (byte)(b2 & 0xFF);
				newbitmap[num++] = (byte)(b & 0xFF);
				newbitmap[num++] = (byte)(0xFF & 0xFF);
			}
		}
	}
}
