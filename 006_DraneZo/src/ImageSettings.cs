using System.Drawing;
using System.Drawing.Imaging;

/// <summary>
/// Because this is a struct, each copy holds its own fields, so setting a value on a copy leaves
/// the original unchanged.
/// </summary>
internal struct ImageSettings
{
	private Image image;

	private Codec codec;

	private EncoderParameters encoderParameters;

	public Image GetImage()
	{
		return image;
	}

	public void SetImage(Image value)
	{
		image = value;
	}

	public Codec GetCodec()
	{
		return codec;
	}

	public void SetCodec(Codec value)
	{
		codec = value;
	}

	public EncoderParameters GetEncoderParameters()
	{
		return encoderParameters;
	}

	public void SetEncoderParameters(EncoderParameters value)
	{
		encoderParameters = value;
	}
}
