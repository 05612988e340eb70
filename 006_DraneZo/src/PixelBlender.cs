/*
 * Blends layer pixels into a destination using the blend mode and opacity in blendOptions, for
 * subclasses that walk a rectangle in ProcessPixels. FindSourceLayers picks the layer for a pixel,
 * and BlendWithMask or BlendInverted mixes into resultPixel, which WritePixel then passes on.
 * LoadPixel and StorePixel convert between BGRA bytes and a five-byte working layout, and
 * BlendPixels dispatches to BlendMath. The converter buffers are shared instance state, so one
 * instance must not blend on two threads at once.
 */
using System.Drawing.Imaging;

internal abstract class PixelBlender
{
	/// <summary>
	/// LoadPixel writes index 4 and BlendInverted blends with size 5, so bufferSize must be at
	/// least 5. scratchBuffer holds one row at pixData's stride.
	/// </summary>
	protected PixelBlender(BlendMath.rhm format, BlendMath.rhn target, BlendMath.rhn[] backPlanes, bool autoManage, int srcBytesPerPixel, BitmapData pixData)
	{
		this.blendOptions = format;
		this.destination = target;
		this.layers = backPlanes;
		this.clippingEnabled = autoManage;
		this.bufferSize = srcBytesPerPixel;
		this.blendBuffer = new byte[this.bufferSize];
		this.bitmapData = pixData;
		this.scratchBuffer = new byte[pixData.Stride];
		this.rgbToHsl = new RgbToHslConverter(null, null);
		this.hslToRgb = new HslToRgbConverter(null, null);
	}

	/// <summary>
	/// eubj gets the plane before eubn stores resultPixel, the same order FindSourceLayers keeps
	/// before reading eubk().
	/// </summary>
	protected void WritePixel(int bufOffset, int srcPlane)
	{
		this.destination.eubj(srcPlane);
		this.destination.eubn(bufOffset, this.resultPixel);
	}

	protected void ClearPixel(bool unmultiply, int plane)
	{
		if (unmultiply)
		{
			this.destination.eubm(plane);
		}
	}

	protected void BlendWithMask(int targetOffset, BlendMath.rhn backTop, BlendMath.rhn backBottom, int bufOffset, byte[] targetBuf)
	{
		// backTop's buffer is passed as bottom and backBottom's as mask, so a null backBottom
		// takes the no-mask path; the alpha byte of targetBuf is changed in place.
		this.BlendPixels(4, targetBuf, targetOffset, backTop.eubk(), (backBottom == null) ? null : backBottom.eubk(), bufOffset, this.resultPixel);
	}

	protected void BlendInverted(int targetOffset, BlendMath.rhn backTop, BlendMath.rhn backBottom, int bufOffset, byte[] targetBuf)
	{
		byte[] targetPixel = new byte[this.bufferSize];
		byte[] topPixel = new byte[this.bufferSize];
		int pixelOffset = 0;
		byte[] bottomPixel = null;
		int maskOffset = 0;
		this.LoadPixel(targetBuf, targetOffset, targetPixel);
		this.LoadPixel(backTop.eubk(), bufOffset, topPixel);
		if (backBottom != null)
		{
			bottomPixel = new byte[this.bufferSize];
			this.LoadPixel(backBottom.eubk(), bufOffset, bottomPixel);
		}
		// The first four channels are flipped as 255 - v (30 becomes 225), blended, then flipped
		// back, so the mode works on complements; alpha at index 4 is left as is, and a null
		// bottomPixel becomes the no-mask case.
		for (int i = 0; i < 4; i++)
		{
			targetPixel[i] = (byte)(255 - targetPixel[i]);
			topPixel[i] = (byte)(255 - topPixel[i]);
			if (bottomPixel != null)
			{
				bottomPixel[i] = (byte)(255 - bottomPixel[i]);
			}
		}
		this.BlendPixels(5, targetPixel, pixelOffset, topPixel, bottomPixel, maskOffset, this.blendBuffer);
		for (int j = 0; j < 4; j++)
		{
			this.blendBuffer[j] = (byte)(255 - this.blendBuffer[j]);
		}
		this.StorePixel(this.blendBuffer, 0, this.resultPixel);
	}

	internal void BlendPixels(int size, byte[] top, int topOffs, byte[] bottom, byte[] mask, int mOffs, byte[] output)
	{
		BlendMath.rhf colorModel = this.blendOptions.euax;
		float opacity = this.blendOptions.euaz;
		// size counts channels with alpha last. Without a mask, output alpha is top alpha times
		// opacity (200 at 0.5 gives 100), and top alpha is forced to 255 before etyw.
		int alphaIndex = size - 1;
		if (mask == null)
		{
			output[alphaIndex] = (byte)((float)top[topOffs + alphaIndex] * opacity);
			top[topOffs + alphaIndex] = byte.MaxValue;
			BlendMath.etyw(size, top, topOffs, output);
			return;
		}
		top[topOffs + alphaIndex] = (byte)((float)top[topOffs + alphaIndex] * opacity);
		output[alphaIndex] = byte.MaxValue;
		// A fully transparent bottom skips both the mode and the mask mixing below, acting as
		// Normal.
		if (bottom[mOffs + alphaIndex] == 0)
		{
			BlendMath.etyv(size, top, topOffs, mask, mOffs, output);
			return;
		}
		// mOffs indexes both bottom and mask; the four colour modes take the colour model instead
		// of size.
		switch (this.blendOptions.euay)
		{
		case BlendMath.rhg.Multiply:
			BlendMath.etyx(size, top, topOffs, bottom, mask, mOffs, mOffs, output);
			break;
		case BlendMath.rhg.Screen:
			BlendMath.etyy(size, top, topOffs, bottom, mask, mOffs, mOffs, output);
			break;
		case BlendMath.rhg.Difference:
			BlendMath.etyz(size, top, topOffs, bottom, mask, mOffs, mOffs, output);
			break;
		case BlendMath.rhg.Overlay:
			BlendMath.etza(size, top, topOffs, bottom, mask, mOffs, mOffs, output);
			break;
		case BlendMath.rhg.ColorBurn:
			BlendMath.etzb(size, top, topOffs, bottom, mask, mOffs, mOffs, output);
			break;
		case BlendMath.rhg.ColorDodge:
			BlendMath.etzc(size, top, topOffs, bottom, mask, mOffs, mOffs, output);
			break;
		case BlendMath.rhg.Darken:
			BlendMath.etzd(size, top, topOffs, bottom, mask, mOffs, mOffs, output);
			break;
		case BlendMath.rhg.Exclusion:
			BlendMath.etzf(size, top, topOffs, bottom, mask, mOffs, mOffs, output);
			break;
		case BlendMath.rhg.HardLight:
			BlendMath.etzh(size, top, topOffs, bottom, mask, mOffs, mOffs, output);
			break;
		case BlendMath.rhg.Lighten:
			BlendMath.etze(size, top, topOffs, bottom, mask, mOffs, mOffs, output);
			break;
		case BlendMath.rhg.Normal:
			BlendMath.etyv(size, top, topOffs, mask, mOffs, output);
			break;
		case BlendMath.rhg.SoftLight:
			BlendMath.etzg(size, top, topOffs, bottom, mask, mOffs, mOffs, output);
			break;
		case BlendMath.rhg.Hue:
			BlendMath.etzi(colorModel, top, topOffs, bottom, mask, mOffs, mOffs, output);
			break;
		case BlendMath.rhg.Saturation:
			BlendMath.etzj(colorModel, top, topOffs, bottom, mask, mOffs, mOffs, output);
			break;
		case BlendMath.rhg.Color:
			BlendMath.etzk(colorModel, top, topOffs, bottom, mask, mOffs, mOffs, output);
			break;
		case BlendMath.rhg.Luminosity:
			BlendMath.etzl(colorModel, top, topOffs, bottom, mask, mOffs, mOffs, output);
			break;
		default:
			BlendMath.etyv(size, top, topOffs, mask, mOffs, output);
			break;
		}
		// A partial mask alpha moves each colour channel from the etyw result toward the blend by
		// mask/255: base 100, blend 200 and mask 128 give 100 + (int)(100 * 0.502) = 150.
		if (mask[mOffs + alphaIndex] != byte.MaxValue)
		{
			byte[] basePixel = new byte[size];
			BlendMath.etyw(size, top, topOffs, basePixel);
			for (int i = 0; i < alphaIndex; i++)
			{
				int difference = (int)output[i] - (int)basePixel[i];
				int blended = (int)basePixel[i] + (int)((double)difference * ((double)mask[mOffs + alphaIndex] / 255.0));
				output[i] = PixelBlender.ClampToByte(blended);
			}
		}
	}

	private static byte ClampToByte(int iv)
	{
		byte result;
		if (iv > 255)
		{
			result = byte.MaxValue;
		}
		else if (iv < 0)
		{
			result = 0;
		}
		else
		{
			result = (byte)iv;
		}
		return result;
	}

	/// <summary>
	/// Alpha at offset+3 goes to rgba[4]; B, G and R are reversed into rgb as 0..1 values, cykn
	/// fills hsl, and rgba[0..3] get hsl[3] down to hsl[0] times 255, truncated.
	/// </summary>
	internal void LoadPixel(byte[] bgra, int offset, byte[] rgba)
	{
		rgba[4] = bgra[offset + 3];
		for (int i = 0; i < 3; i++)
		{
			this.rgb[i] = (float)bgra[offset + 2 - i] / 255f;
		}
		this.rgbToHsl.cykn(this.rgb, this.hsl);
		this.hslToRgb.dgaq(this.hsl, this.convertedRgb);
		for (int j = 0; j < 4; j++)
		{
			rgba[j] = (byte)(this.hsl[3 - j] * 255.0);
		}
	}

	/// <summary>
	/// Reverses LoadPixel's layout: rgba[offset+4] becomes alpha, the four values refill hsl, and
	/// the rgb from dgaq is written back as B, G, R.
	/// </summary>
	protected void StorePixel(byte[] rgba, int offset, byte[] bgra)
	{
		bgra[3] = rgba[offset + 4];
		for (int i = 0; i < 4; i++)
		{
			this.hsl[i] = (float)rgba[offset + 3 - i] / 255f;
		}
		this.hslToRgb.dgaq(this.hsl, this.rgb);
		for (int j = 0; j < 3; j++)
		{
			bgra[j] = (byte)(this.rgb[2 - j] * 255.0);
		}
	}

	/// <summary>
	/// highestAlphaPlane ends up either null or equal to lowestAlphaPlane, and is set only when
	/// that layer's alpha byte at bufOffset * 4 + 3 is non-zero. layers must not be empty.
	/// </summary>
	protected void FindSourceLayers(int bufOffset, int plane, out BlendMath.rhn lowestAlphaPlane, out BlendMath.rhn highestAlphaPlane)
	{
		lowestAlphaPlane = null;
		highestAlphaPlane = null;
		BlendMath.rhn lastLayer = this.layers[this.layers.Length - 1];
		if (this.clippingEnabled)
		{
			// The scan goes from the last layer down and stops at the first candidate. A null euat
			// always qualifies, and a passing first euat check qualifies at opacity exactly 1.
			// Otherwise non-zero alpha is needed, and the last layer cannot qualify this way when
			// its second check is true. A candidate with alpha 0 leaves highest null.
			for (int index = this.layers.Length - 1; index >= 0; index--)
			{
				BlendMath.rhn layer = this.layers[index];
				if (layer.eubg.euat != null)
				{
					if (layer.eubg.euat.__ne15910be3ff939f46f0cb3f8() && this.blendOptions.euaz == 1f)
					{
						layer.eubj(plane);
						lowestAlphaPlane = layer;
					}
					else if ((layer == lastLayer && !lastLayer.eubg.euat.__n4aa10260111621c45cc338ff()) || layer != lastLayer)
					{
						layer.eubj(plane);
						if (layer.eubk()[bufOffset * 4 + 3] != 0)
						{
							lowestAlphaPlane = layer;
						}
					}
				}
				else
				{
					layer.eubj(plane);
					lowestAlphaPlane = layer;
				}
				if (lowestAlphaPlane != null)
				{
					if (layer.eubk()[bufOffset * 4 + 3] == 0)
					{
						break;
					}
					highestAlphaPlane = lowestAlphaPlane;
					break;
				}
			}
		}
		else
		{
			// Without clipping the last layer is taken, and only its alpha is tested below.
			lowestAlphaPlane = lastLayer;
		}
		if (lowestAlphaPlane != null && highestAlphaPlane == null)
		{
			lowestAlphaPlane.eubj(plane);
			if (lowestAlphaPlane.eubk()[bufOffset * 4 + 3] != 0)
			{
				highestAlphaPlane = lowestAlphaPlane;
			}
		}
	}

	public abstract void ProcessPixels(int x, int y, int width, int height);

	protected BlendMath.rhm blendOptions;

	protected BlendMath.rhn destination;

	protected BlendMath.rhn[] layers;

	protected byte[] resultPixel = new byte[4];

	protected bool clippingEnabled;

	protected int bufferSize;

	protected BitmapData bitmapData;

	private byte[] blendBuffer;

	private double[] rgb = new double[3];

	private double[] hsl = new double[4];

	private double[] convertedRgb = new double[3];

	private readonly RgbToHslConverter rgbToHsl;

	private readonly HslToRgbConverter hslToRgb;

	protected byte[] scratchBuffer;
}
