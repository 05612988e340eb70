/// <summary>
/// Samples a tiled image with wraparound. Coordinates outside the region from (w, h) up to, but not
/// including, (aspx, asph) are folded back into it. The packed int at that position is split into
/// four 8-bit channels from the high byte to the low byte. One overload scales them to 0..1 and the
/// other returns 0..255 integers. X wraps with period size, while Y wraps with the region height
/// asph - h. For example, with w=0, aspx=4 and size=4, x=-1 becomes 3 and x=5 becomes 1. The data
/// is row-major with row length aspx - w. GetFlags returns the constant 2.
/// </summary>
internal sealed class WrapTileSampler : IGlyphMetrics2
{
	public int GetFlags()
	{
		return 2;
	}

	public void ComputeBounds(int x, int y, int w, int h, int aspx, int asph, int size, int[] data, out float red, out float green, out float blue, out float alpha)
	{
		int num;
		if (x < w)
		{
			int num2 = w - x;
			if (num2 <= size)
			{
				x = aspx - num2;
			}
			else
			{
				x = aspx - num2 % size;
			}
		}
		if (y < h)
		{
			int num3 = asph - h;
			int num4 = h - y;
			if (num4 <= num3)
			{
				y = asph - num4;
			}
			else
			{
				y = asph - num4 % num3;
			}
		}
		if (x >= aspx)
		{
			int num5 = x - aspx;
			if (num5 < size)
			{
				x = w + num5;
			}
			else
			{
				x = w + num5 % size;
			}
		}
		if (y >= asph)
		{
			int num6 = asph - h;
			int num7 = y - asph;
			if (num7 < num6)
			{
				y = h + num7;
			}
			else
			{
				y = h + num7 % num6;
			}
		}
		num = data[x - w + (y - h) * (aspx - w)];
		red = (float)((num >> 24) & 0xFF) / 255f;
		green = (float)((num >> 16) & 0xFF) / 255f;
		blue = (float)((num >> 8) & 0xFF) / 255f;
		alpha = (float)(num & 0xFF) / 255f;
	}

	public void ComputeBounds(int x, int y, int w, int h, int aspx, int asph, int size, int[] data, out int red, out int green, out int blue, out int alpha)
	{
		int num;
		if (x < w)
		{
			int num2 = w - x;
			if (num2 <= size)
			{
				x = aspx - num2;
			}
			else
			{
				x = aspx - num2 % size;
			}
		}
		if (y < h)
		{
			int num3 = asph - h;
			int num4 = h - y;
			if (num4 <= num3)
			{
				y = asph - num4;
			}
			else
			{
				y = asph - num4 % num3;
			}
		}
		if (x >= aspx)
		{
			int num5 = x - aspx;
			if (num5 < size)
			{
				x = w + num5;
			}
			else
			{
				x = w + num5 % size;
			}
		}
		if (y >= asph)
		{
			int num6 = asph - h;
			int num7 = y - asph;
			if (num7 < num6)
			{
				y = h + num7;
			}
			else
			{
				y = h + num7 % num6;
			}
		}
		num = data[x - w + (y - h) * (aspx - w)];
		red = (num >> 24) & 0xFF;
		green = (num >> 16) & 0xFF;
		blue = (num >> 8) & 0xFF;
		alpha = num & 0xFF;
	}
}
