/// <summary>
/// Converts CMYK pixels to 8-bit RGB. Each channel is first inverted so that a stored byte b
/// becomes (255 - b) / 255, then TransformCached fills the RGB triple. One overload walks
/// interleaved four-byte pixels; the other reads four separate component planes over a tile's
/// column range. Both write the colours in red-green-blue or blue-green-red order, as TargetLayout
/// specifies.
/// </summary>
internal sealed class InvertedColorConverter : PixelTransform
{
	protected override void ProcessPixels(byte[] input, int sourceOffset, int sourceStride, int width, int height, byte[] output, int destOffset, int destStride)
	{
		var cmyk = new double[4];
		var rgb = new double[3];
		int inputStep = SourceLayout.BytesPerPixel();
		int outputStep = TargetLayout.BytesPerPixel();

		int ptr, destPtr;
		ptr = sourceOffset;
		destPtr = destOffset;
		var bgr = TargetLayout.GetOrder() == ColorOrder.Bgr;
		for (int y = 0; y < height; ++y)
		{
			int inlinePtr = ptr;
			int outlinePtr = destPtr;
			for (int x = 0; x < width; ++x)
			{
				// Inversion maps byte 0 to 1.0 and byte 255 to 0.0; byte 51 gives 204 / 255 = 0.8.
				cmyk[0] = (255 - input[inlinePtr]) / 255d;
				cmyk[1] = (255 - input[inlinePtr + 1]) / 255d;
				cmyk[2] = (255 - input[inlinePtr + 2]) / 255d;
				cmyk[3] = (255 - input[inlinePtr + 3]) / 255d;
				TransformCached(cmyk, rgb);

				if (bgr == true)
				{
					// Scaling truncates toward zero, so 0.5 gives 127, not 128.
					output[outlinePtr] = (byte)(rgb[2] * 255d);
					output[outlinePtr + 1] = (byte)(rgb[1] * 255d);
					output[outlinePtr + 2] = (byte)(rgb[0] * 255d);
				}
				else
				{
					output[outlinePtr] = (byte)(rgb[0] * 255d);
					output[outlinePtr + 1] = (byte)(rgb[1] * 255d);
					output[outlinePtr + 2] = (byte)(rgb[2] * 255d);
				}

				inlinePtr = inlinePtr + inputStep;
				// Only three bytes are written per pixel; when the target step is wider, the
				// remaining bytes keep their old contents.
				outlinePtr = outlinePtr + outputStep;
			}
			ptr += SourceStride;
			destPtr += destStride;
		}
	}

	protected override void ProcessPixels(CmykTile tile, byte[][] components, int srcOffset, int width, int height, int rows, byte[] output, int destOffset, int destStride, int srcStride)
	{
		var cmyk = new double[4];
		var rgb = new double[3];

		var bgr = TargetLayout.GetOrder() == ColorOrder.Bgr;
		for (var y = 0; y < rows; ++y)
		{
			var destIdx = destOffset;
			// Components are planar, with one byte per pixel in each plane, so the same srcIdx
			// indexes all four arrays.
			for (var x = tile.StartColumn(); x < tile.EndColumn(); ++x)
			{
				var srcIdx = srcOffset + x;
				cmyk[0] = (255 - components[0][srcIdx]) / 255d;
				cmyk[1] = (255 - components[1][srcIdx]) / 255d;
				cmyk[2] = (255 - components[2][srcIdx]) / 255d;
				cmyk[3] = (255 - components[3][srcIdx]) / 255d;
				TransformCached(cmyk, rgb);

				if (bgr == true)
				{
					// Output here is packed at three bytes per pixel from destOffset, whatever the
					// target layout's step.
					output[destIdx++] = (byte)(rgb[2] * 255d);
					output[destIdx++] = (byte)(rgb[1] * 255d);
					output[destIdx++] = (byte)(rgb[0] * 255d);
				}
				else
				{
					output[destIdx++] = (byte)(rgb[0] * 255d);
					output[destIdx++] = (byte)(rgb[1] * 255d);
					output[destIdx++] = (byte)(rgb[2] * 255d);
				}
			}
			srcOffset = srcOffset + srcStride;
			destOffset = destOffset + destStride;
		}
	}

	private static double Saturate(double x, double min, double max)
	{
		return x < min ? min : x > max ? max : x;
	}
}
