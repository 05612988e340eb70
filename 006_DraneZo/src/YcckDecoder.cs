using System;

internal sealed class YcckDecoder : ColorConverterBase
{
	protected override void aciu(byte[] From, int maxJc, int r65536Length, int r65536Length2, int c, byte[] To, int c2, int jc)
	{
		short cb = 0;
		short cr = 0;
		float red = 0f;
		float green = 0f;
		int outIndex = 0;
		// Input is packed as Y, Cb, Cr triples; each triple produces four output bytes, so To must
		// hold at least four thirds of From.Length.
		for (int i = 0; i < From.Length; i += 3)
		{
			byte luma = From[i];
			cb = From[i + 1];
			cr = From[i + 2];
			// Standard full-range YCbCr to RGB; chroma is centred on 128, so cb = cr = 128 gives
			// grey equal to luma.
			red = (float)(luma + 1.402 * (cr - 128));
			green = (float)(luma - 0.34414 * (cb - 128) - 0.71414 * (cr - 128));
			float blue = (float)(luma + 1.772 * (cb - 128));
			float cyan = 1f - red / 255f;
			float magenta = 1f - green / 255f;
			float yellow = 1f - blue / 255f;
			// Black is the smallest of the three inks, capped at 1; results below 0 or above 1 can
			// occur because red, green and blue are not clamped here.
			float black = Math.Min(Math.Min(Math.Min(1f, cyan), magenta), yellow);
			// When black is about 1 the divisor 1 - black is near zero, so the inks are set to 0
			// instead of dividing.
			if (Math.Abs(black - 1f) < 0.001)
			{
				float zero = 0f;
				yellow = zero;
				magenta = zero;
				cyan = zero;
			}
			else
			{
				// Removes the shared black part, e.g. cyan 0.6 with black 0.4 becomes 0.2 / 0.6 =
				// 0.333.
				cyan = (cyan - black) / (1f - black);
				magenta = (magenta - black) / (1f - black);
				yellow = (yellow - black) / (1f - black);
			}
			// Writes the colour back with black applied and clamps each channel to 0..255 before
			// the byte cast.
			To[outIndex++] = (byte)Math.Max(0f, Math.Min(255f, 255f * (1f - cyan) * (1f - black)));
			To[outIndex++] = (byte)Math.Max(0f, Math.Min(255f, 255f * (1f - magenta) * (1f - black)));
			To[outIndex++] = (byte)Math.Max(0f, Math.Min(255f, 255f * (1f - yellow) * (1f - black)));
			To[outIndex++] = (byte)Math.Max(0f, Math.Min(255f, 255f * (1f - black)));
		}
	}

	protected override void aciu(CmykTile Data, byte[][] Yuv, int c, int xMagicNumber, int zxyMagicNumber, int yMagicNumber, byte[] Argb, int Yssub, int Xssub, int Width)
	{
		float black;
		int outIndex = 0;
		// rowSkip moves srcIndex from the end of one tile row to the start of the next in a plane
		// that is Width samples wide.
		int rowSkip = Width - Data.aqjv();
		int srcIndex = c + Data.aqjz();
		int tableOffset = LookupTables.egyh();
		byte[] clampTable = LookupTables.egyj();
		byte[] yPlane = Yuv[0];
		byte[] cbPlane = Yuv[1];
		byte[] crPlane = Yuv[2];
		int j = 0;
		while (j < Data.aqjx())
		{
			int k = Data.aqjz();
			while (k < Data.aqkd())
			{
				byte luma = yPlane[srcIndex];
				byte cb = cbPlane[srcIndex];
				byte cr = crPlane[srcIndex];
				// The clamp table is indexed with an offset so that negative sums from the chroma
				// terms stay inside the array.
				int index = (int)luma + tableOffset;
				byte red = clampTable[index + ColorConverterBase.cqti[(int)cr]];
				// The green chroma terms are added first and then shifted right by 16, so the
				// tables hold fixed-point values with 16 fractional bits.
				byte green = clampTable[index + (ColorConverterBase.cqtg[(int)cb] + ColorConverterBase.cqth[(int)cr] >> 16)];
				byte blue = clampTable[index + ColorConverterBase.cqtf[(int)cb]];
				float cyan = 1f - red / 255f;
				float magenta = 1f - green / 255f;
				float yellow = 1f - blue / 255f;
				black = Math.Min(Math.Min(Math.Min(1f, cyan), magenta), yellow);
				if (Math.Abs(black - 1f) < 0.001)
				{
					float zero = 0f;
					yellow = zero;
					magenta = zero;
					cyan = zero;
				}
				else
				{
					cyan = (cyan - black) / (1f - black);
					magenta = (magenta - black) / (1f - black);
					yellow = (yellow - black) / (1f - black);
				}
				Argb[outIndex++] = (byte)Math.Max(0f, Math.Min(255f, 255f * (1f - cyan) * (1f - black)));
				Argb[outIndex++] = (byte)Math.Max(0f, Math.Min(255f, 255f * (1f - magenta) * (1f - black)));
				Argb[outIndex++] = (byte)Math.Max(0f, Math.Min(255f, 255f * (1f - yellow) * (1f - black)));
				Argb[outIndex++] = (byte)Math.Max(0f, Math.Min(255f, 255f * (1f - black)));
				srcIndex++;
				k++;
			}
			srcIndex += rowSkip;
			j++;
		}
	}
}
