/*
 * Stores conversion options in private fields behind get/set pairs that check nothing, and maps
 * the pixel format to a bit count. A format that is not supported is only caught when
 * GetBitsPerPixel is called.
 */
using DraneZo;

internal sealed class ConversionSettings
{
	private BitDepth format;

	private bool keepAspectRatio;

	private EncoderOptions2 encoderSettings;

	/// <summary>
	/// Defaults when never set: RGB color, an all-zero region, scale 0.33 and the crop box as
	/// coordinate type. The format takes the enum's zero value and the encoder options start null.
	/// </summary>
	private ColorModeKind colorMode = ColorModeKind.Rgb;

	private Spacing region = new Spacing(0, 0, 0, 0);

	private float scale = 0.33f;

	private DraneZo.PageCoordinateType coordinateType = DraneZo.PageCoordinateType.CropBox;

	public ConversionSettings()
	{
	}

	/// <summary>
	/// Sets five of the options through their setters. Scale and coordinate type keep their
	/// defaults, so call SetScale or SetCoordinateType afterwards to change them.
	/// </summary>
	public ConversionSettings(ColorModeKind colorMode, BitDepth format, Spacing region, bool keepAspectRatio, EncoderOptions2 encoderSettings)
	{
		SetColorMode(colorMode);
		SetFormat(format);
		SetRegion(region);
		SetKeepAspectRatio(keepAspectRatio);
		SetEncoderSettings(encoderSettings);
	}

	public ColorModeKind GetColorMode()
	{
		return colorMode;
	}

	public void SetColorMode(ColorModeKind value)
	{
		colorMode = value;
	}

	public BitDepth GetFormat()
	{
		return format;
	}

	public void SetFormat(BitDepth value)
	{
		format = value;
	}

	public Spacing GetRegion()
	{
		return region;
	}

	public void SetRegion(Spacing value)
	{
		region = value;
	}

	public bool GetKeepAspectRatio()
	{
		return keepAspectRatio;
	}

	public void SetKeepAspectRatio(bool value)
	{
		keepAspectRatio = value;
	}

	public EncoderOptions2 GetEncoderSettings()
	{
		return encoderSettings;
	}

	public void SetEncoderSettings(EncoderOptions2 value)
	{
		encoderSettings = value;
	}

	public float GetScale()
	{
		return scale;
	}

	public void SetScale(float value)
	{
		scale = value;
	}

	public DraneZo.PageCoordinateType GetCoordinateType()
	{
		return coordinateType;
	}

	public void SetCoordinateType(DraneZo.PageCoordinateType value)
	{
		coordinateType = value;
	}

	/// <summary>
	/// Maps each listed format to its bit count; for example, Format4bppIndexed gives 4 and
	/// Format32bppArgb gives 32. Any other value throws a PdfException.
	/// </summary>
	internal long GetBitsPerPixel()
	{
		return GetFormat() switch
		{
			BitDepth.Format32bppArgb => 32L, 
			BitDepth.Format24bppRgb => 24L, 
			BitDepth.Format1bppIndexed => 1L, 
			BitDepth.Format4bppIndexed => 4L, 
			BitDepth.Format8bppIndexed => 8L, 
			_ => throw new PdfException(StringTable5.Lookup(-844354446)), 
		};
	}
}
