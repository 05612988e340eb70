internal sealed partial class PixelConverter : PixelProcessorBase {
	/// <summary>
	/// The component count passed to the base is four when no colour space is given, otherwise the
	/// mode's own count. The source's background colour is converted once here and reused for every
	/// blend.
	/// </summary>
	public PixelConverter(ImageSource source, int width, int height, int bitsPerComponent, ColorSpace2 colorSpace) : base(source, width, height, bitsPerComponent, colorSpace == null ? 4 : colorSpace.GetMode().GetComponentCount()) {
		this.colorSpace = colorSpace;
		this.background = this.ToCmyk(source.GetBackgroundColor());
	}

	protected override void ConvertPixels(byte[] data, int offset, int length) {
		// Four-channel input is handed on as the same array without copying; offset and length are
		// ignored and the whole buffer is processed.
		if (this.colorSpace == null || this.colorSpace.GetMode() == ColorModes.GetCmyk())
			this.OutputData = data;
		else if (this.colorSpace.GetMode() == ColorModes.GetCmykAlpha()) {
			// Five bytes per input pixel become four: a 10-byte buffer holding two pixels yields
			// an 8-byte output.
			this.OutputData = new byte[data.Length / 5 * 4];
			PixelConverter.BlendWithBackground(data, this.OutputData, this.background);
		}
		this.OutputLength = this.OutputData.Length;
	}

	private static void BlendWithBackground(byte[] source, byte[] target, byte[] background) {
		int targetIndex = 0;
		for (int sourceIndex = 0; sourceIndex + 4 < source.Length; sourceIndex += 5) {
			byte alpha = source[sourceIndex + 4];
			double weight;
			double inverseWeight;
			byte cyan = source[sourceIndex];
			byte magenta = source[sourceIndex + 1];
			byte yellow = source[sourceIndex + 2];
			byte black = source[sourceIndex + 3];
			// Alpha 0 copies the background, 255 copies the pixel, and anything between mixes
			// them: alpha 128 weighs about 0.502, so channel 200 over background 0 gives 100.4,
			// truncated to 100.
			if (alpha != (byte) 0) {
				if (alpha != byte.MaxValue) {
					weight = (double) alpha / (double) byte.MaxValue;
					inverseWeight = (double) (byte.MaxValue - alpha) / (double) byte.MaxValue;
					target[targetIndex++] = (byte) ((double) cyan * weight + (double) background[0] * inverseWeight);
					target[targetIndex++] = (byte) ((double) magenta * weight + (double) background[1] * inverseWeight);
					target[targetIndex++] = (byte) ((double) yellow * weight + (double) background[2] * inverseWeight);
					target[targetIndex++] = (byte) ((double) black * weight + (double) background[3] * inverseWeight);
				} else {
					target[targetIndex++] = cyan;
					target[targetIndex++] = magenta;
					target[targetIndex++] = yellow;
					target[targetIndex++] = black;
				}
			} else {
				target[targetIndex++] = background[0];
				target[targetIndex++] = background[1];
				target[targetIndex++] = background[2];
				target[targetIndex++] = background[3];
			}
		}
	}

	private byte[] ToCmyk(RgbColor color) {
		double cyan = 1.0 - (double) color.GetRed() / (double) byte.MaxValue;
		double magenta = 1.0 - (double) color.GetGreen() / (double) byte.MaxValue;
		double yellow = 1.0 - (double) color.GetBlue() / (double) byte.MaxValue;
		double black = System.Math.Min(System.Math.Min(cyan, magenta), yellow);
		// For black or near-black the divisor 1 − black would be zero, so the three other channels
		// are cleared instead; input 0, 0, 0 yields 0, 0, 0, 255.
		if (System.Math.Abs(black - 1.0) < 0.001) {
			double zero = 0.0;
			yellow = zero;
			magenta = zero;
			cyan = zero;
		} else {
			// Pure red (255, 0, 0) gives black 0, cyan 0, magenta 1 and yellow 1, stored as 0,
			// 255, 255, 0.
			cyan = (cyan - black) / (1.0 - black);
			magenta = (magenta - black) / (1.0 - black);
			yellow = (yellow - black) / (1.0 - black);
		}
		return new byte[] {
				(byte) System.Math.Max(0d, System.Math.Min((double) byte.MaxValue, (double) byte.MaxValue * cyan)),
				(byte) System.Math.Max(0d, System.Math.Min((double) byte.MaxValue, (double) byte.MaxValue * magenta)),
				(byte) System.Math.Max(0d, System.Math.Min((double) byte.MaxValue, (double) byte.MaxValue * yellow)),
				(byte) System.Math.Max(0d, System.Math.Min((double) byte.MaxValue, (double) byte.MaxValue * black))
			};
	}
}
