/*
 * Holds an image format and a quality byte; the one-argument constructor leaves quality at 0.
 */
using DraneZo.Drawing;

internal sealed class ImageOptions : OptionsBase
{
	private readonly ImageFormat format;

	private readonly byte quality;

	public ImageOptions(ImageFormat format)
	{
		this.format = format;
	}

	public ImageOptions(ImageFormat format, byte quality)
		: this(format)
	{
		this.quality = quality;
	}

	public ImageFormat GetFormat()
	{
		return format;
	}

	public byte GetQuality()
	{
		return quality;
	}
}
