/*
 * Reads one color sample per channel from a stream. It creates one ByteBufferSizer for each
 * channel counted by the context's color-space classification and recreates them on Flush.
 * GetColor scales RGB channels into 0..255 and passes CMYK channel values straight to the
 * converter. Any other color space gives black.
 */
using System.Drawing;
using System.IO;

internal sealed class ColorImage : StreamReaderBase
{
	private ByteBufferSizer[] channels;

	private int bitCount;

	public ColorImage(Stream a, RenderSettings3 b) : base(a, b)
	{
		bitCount = b.GetHeight();
		CreateChannels();
	}

	public ColorImage(Stream a, RenderSettings3 b, int c) : base(a, b)
	{
		bitCount = c;
		CreateChannels();
	}

	public override void Flush()
	{
		CreateChannels();
	}

	private void CreateChannels()
	{
		channels = new ByteBufferSizer[GetContext().ClassifyColorSpace()];
		for (int a = 0; a < GetContext().ClassifyColorSpace(); a++)
		{
			channels[a] = new ByteBufferSizer(GetStream(), GetContext());
		}
	}

	public override int ReadCount()
	{
		// Gives bytes per sample from the bit count, so 24 bits gives 3.
		return bitCount / 8;
	}

	public ByteBufferSizer[] GetChannels()
	{
		return channels;
	}

	public Color GetColor()
	{
		if (ColorSpaceKind.Rgb == GetContext().GetColorSpace())
		{
			int red = ScaleChannel(0);
			int green = ScaleChannel(1);
			int blue = ScaleChannel(2);
			return Color.FromArgb(red, green, blue);
		}

		if (ColorSpaceKind.Cmyk == GetContext().GetColorSpace())
		{
			int cyan = GetChannels()[0].ByteCount();
			int magenta = GetChannels()[1].ByteCount();
			int yellow = GetChannels()[2].ByteCount();
			int black = GetChannels()[3].ByteCount();
			return ColorConverter2.CmykToColor(cyan, magenta, yellow, black);
		}

		return Color.Black;
	}

	private int ScaleChannel(int a)
	{
		// The range is max minus level. With level 0 and max 1023, a value of 512 scales to 512 *
		// 255 / 1023 = 127. A zero range uses the raw value, and every result is clamped to
		// 0..255.
		int b = GetContext().GetMaxValues()[a] - GetContext().GetLevels()[a];
		int c;
		if (b > 0)
		{
			c = (GetChannels()[a].ByteCount() - GetContext().GetLevels()[a]) * 255 / b;
		}
		else
		{
			c = GetChannels()[a].ByteCount() - b;
			if (b != 0)
			{
				c = (GetChannels()[a].ByteCount() - GetContext().GetLevels()[a]) * 255 / b;
			}
		}

		if (c > 255)
		{
			c = 255;
		}

		if (c < 0)
		{
			c = 0;
		}

		return c;
	}
}
