/*
 * Converts cached pixel bytes into four-byte CMYK output for the base decoder. The constructor
 * takes the component count from the reference color's model, or 4 when there is none. It also
 * converts the source's background color to CMYK once. TransformBytes passes plain CMYK through
 * unchanged, and for CMYK with alpha it flattens each five-byte pixel over that background color.
 */
using System;

internal sealed partial class CmykImageDecoder : ImageDecoderBase
{
	public CmykImageDecoder(ImageSource buffer, int pixelStart, int pixelEnd, int pixelWidth, ColorSpaceInfo referenceColor)
		: base(buffer, pixelStart, pixelEnd, pixelWidth, (referenceColor != null) ? referenceColor.GetColorModel().ComponentCount() : 4)
	{
		colorSpace = referenceColor;
		baseColor = ComputeBaseColor(buffer.BackgroundColor());
	}

	protected override void TransformBytes(byte[] cacheBuffer, int cachePixelStart, int cachePixelEnd)
	{
		if (colorSpace == null || colorSpace.GetColorModel() == ColorModel.Cmyk())
		{
			outputBuffer = cacheBuffer;
		}
		else if (colorSpace.GetColorModel() == ColorModel.CmykAlpha())
		{
			// Five input bytes become four output bytes, so 10 bytes (two pixels) give 8; a
			// trailing partial pixel is dropped by the integer division.
			outputBuffer = new byte[cacheBuffer.Length / 5 * 4];
			BlendWithBaseColor(cacheBuffer, outputBuffer, baseColor);
		}
		outputLength = outputBuffer.Length;
	}

	private static void BlendWithBaseColor(byte[] cmyk, byte[] rgb, byte[] k)
	{
		int index = 0;
		for (int i = 0; i + 4 < cmyk.Length; i += 5)
		{
			byte alpha = cmyk[i + 4];
			if (alpha <= 0)
			{
				rgb[index++] = k[0];
				rgb[index++] = k[1];
				rgb[index++] = k[2];
				rgb[index++] = k[3];
				continue;
			}
			if (alpha >= byte.MaxValue)
			{
				rgb[index++] = cmyk[i];
				rgb[index++] = cmyk[i + 1];
				rgb[index++] = cmyk[i + 2];
				rgb[index++] = cmyk[i + 3];
				continue;
			}
			double weight = alpha / 255.0;
			// For a byte, alpha ^ 0xFF equals 255 - alpha. With alpha 128, a cyan of 200 over a
			// base of 0 gives 200*128/255, which truncates to 100.
			double inverseWeight = (alpha ^ 0xFF) / 255.0;
			rgb[index++] = (byte)(cmyk[i] * weight + k[0] * inverseWeight);
			rgb[index++] = (byte)(cmyk[i + 1] * weight + k[1] * inverseWeight);
			rgb[index++] = (byte)(cmyk[i + 2] * weight + k[2] * inverseWeight);
			rgb[index++] = (byte)(cmyk[i + 3] * weight + k[3] * inverseWeight);
		}
	}

	private byte[] ComputeBaseColor(CmykColor input)
	{
		double cyan = 1.0 - input.Red() / 255.0;
		double magenta = 1.0 - input.Green() / 255.0;
		double yellow = 1.0 - input.Blue() / 255.0;
		double black = Math.Min(Math.Min(cyan, magenta), yellow);
		// When black is about 1, the other channels would divide by zero, so they are set to zero
		// instead; RGB (0,0,0) gives bytes 0,0,0,255.
		if (Math.Abs(black - 1.0) < 0.001)
		{
			cyan = 0.0;
			magenta = 0.0;
			yellow = 0.0;
		}
		else
		{
			cyan = (cyan - black) / (1.0 - black);
			magenta = (magenta - black) / (1.0 - black);
			yellow = (yellow - black) / (1.0 - black);
		}
		return new byte[4]
		{
			(byte)Math.Max(0.0, Math.Min(255.0, 255.0 * cyan)),
			(byte)Math.Max(0.0, Math.Min(255.0, 255.0 * magenta)),
			(byte)Math.Max(0.0, Math.Min(255.0, 255.0 * yellow)),
			(byte)Math.Max(0.0, Math.Min(255.0, 255.0 * black))
		};
	}
}
