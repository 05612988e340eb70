/*
 * A value-type holder that groups an Image, an ImageLayer and its EncoderParameters, exposed
 * through get/set methods. Because it is a struct, setters called on a copy do not change the
 * caller's instance.
 */
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;

internal struct ImageEncoderContext
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Image image;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ImageLayer layer;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private EncoderParameters encoderParameters;

	public Image GetImage()
	{
		return image;
	}

	public void SetImage(Image value)
	{
		image = value;
	}

	public ImageLayer GetLayer()
	{
		return layer;
	}

	public void SetLayer(ImageLayer value)
	{
		layer = value;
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
