/// <summary>
/// Turns rows of two-byte little-endian pixels into packed palette indices. Bits 10–14, 5–9 and 0–4
/// give red, green and blue, each scaled by 255/31 with rounding (31 gives 255). The colour becomes
/// an opaque ARGB value, its index is looked up and clamped, and it is shifted into the shared
/// field dwtl. That byte is flushed when the shift drops below zero or a row ends.
/// </summary>
internal sealed class Rgb555Decoder : BitPackFilterBase
{
	protected override void DecodeBlock(byte[] source, int sourceOffset, int sourceStride, int width, int height, byte[] destination, int destinationOffset, int destinationStride, int startShift)
	{
		for (int j = 0; j < height; j++)
		{
			int num = sourceOffset + cqqa * j;
			int num2 = j * destinationStride + destinationOffset;
			int num3 = startShift;
			for (int k = 0; k < width; k++)
			{
				int offset = k * cqrl;
				int num4 = source[num + offset] | (source[num + offset + 1] << 8);
				int red = (int)(8.225806451612904 * ((num4 & 0x7C00) >> 10) + 0.5);
				int green = (int)(8.225806451612904 * ((num4 & 0x3E0) >> 5) + 0.5);
				int blue = (int)(8.225806451612904 * (num4 & 0x1F) + 0.5);
				int argb = -16777216 | (red << 16) | (green << 8) | blue;
				int index = PaletteLookup.bxqw(argb);
				if (index > cqrh)
				{
					index = cqqk;
				}
				byte b2 = (byte)(index << num3);
				dwtl |= b2;
				num3 -= cqpw;
				if (num3 < 0 || k + 1 == width)
				{
					num3 = cqrj;
					destination[num2++] = dwtl;
					dwtl = 0;
				}
			}
		}
	}
}
