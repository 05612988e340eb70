/// <summary>
/// Turns rows of four-byte CMYK pixels into three-byte RGB pixels, reading input rows rowStride
/// bytes apart.
/// </summary>
internal sealed class CmykPixelConverter : PixelConverter
{
	protected override void ConvertPixels(byte[] in_, int inPixelStart, int inPixelCount, int inPixelWidth, int inPixelHeight, byte[] out_, int outPixelStart, int outPixelWidth)
	{
		DecoderTables.EnsureLoaded();
		for (int i = 0; i < inPixelHeight; i++)
		{
			int rowStart = inPixelStart + rowStride * i;
			int outIndex = i * outPixelWidth + outPixelStart;
			int inIndex = rowStart;
			for (int j = 0; j < inPixelWidth; j++)
			{
				// The two inversions cancel, so each channel is the stored byte times the fourth
				// byte over 255: input (255,0,0,255) gives RGB (255,0,0), and any pixel whose
				// fourth byte is 0 gives (0,0,0).
				double cyan = 1.0 - in_[inIndex++] / 255.0;
				double magenta = 1.0 - in_[inIndex++] / 255.0;
				double yellow = 1.0 - in_[inIndex++] / 255.0;
				double black = 1.0 - in_[inIndex++] / 255.0;
				out_[outIndex++] = (byte)Clamp(255.0 * (1.0 - cyan) * (1.0 - black), 0.0, 255.0);
				out_[outIndex++] = (byte)Clamp(255.0 * (1.0 - magenta) * (1.0 - black), 0.0, 255.0);
				out_[outIndex++] = (byte)Clamp(255.0 * (1.0 - yellow) * (1.0 - black), 0.0, 255.0);
			}
		}
	}

	/// <summary>
	/// Returns min or max when value falls outside that range, otherwise returns value unchanged.
	/// </summary>
	private static double Clamp(double value, double min, double max)
	{
		if (value < min)
		{
			return min;
		}
		if (value > max)
		{
			return max;
		}
		return value;
	}
}
