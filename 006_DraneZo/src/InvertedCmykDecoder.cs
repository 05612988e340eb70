using System;

internal sealed class InvertedCmykDecoder : PixelConverter
{
	protected override void aciu(byte[] bytes, int srcOffset, int r65536Length, int width, int height, byte[] result, int dstOffset, int r524288Length)
	{
		// This call is made before any pixel is read, once per conversion.
		DecoderTables.bipo();
		double black;
		for (int i = 0; i < height; i++)
		{
			int rowStart = cqqa * i + srcOffset;
			int outIndex = i * r524288Length + dstOffset;
			int srcIndex = rowStart;
			for (int j = 0; j < width; j++)
			{
				// Source bytes are three per pixel and are read as inverted ink levels: 255
				// becomes 0 ink and 0 becomes full ink.
				double cyan = 1.0 - bytes[srcIndex++] / 255.0;
				double magenta = 1.0 - bytes[srcIndex++] / 255.0;
				double yellow = 1.0 - bytes[srcIndex++] / 255.0;
				black = Math.Min(Math.Min(Math.Min(1.0, cyan), magenta), yellow);
				if (Math.Abs(black - 1.0) < 0.001)
				{
					double zero = 0.0;
					yellow = zero;
					magenta = zero;
					cyan = zero;
				}
				else
				{
					cyan = (cyan - black) / (1.0 - black);
					magenta = (magenta - black) / (1.0 - black);
					yellow = (yellow - black) / (1.0 - black);
				}
				// Unlike the YCbCr path, the raw ink amounts and black are written, each scaled to
				// 0..255 and clamped.
				result[outIndex++] = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * cyan));
				result[outIndex++] = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * magenta));
				result[outIndex++] = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * yellow));
				result[outIndex++] = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * black));
			}
		}
	}
}
