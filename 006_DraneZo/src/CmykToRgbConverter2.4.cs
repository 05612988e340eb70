/// <summary>
/// Converts YCCK pixel data to RGB.
/// </summary>
internal sealed class CmykToRgbConverter2 : PixelTransform
{
	/// <summary>
	/// YCCK to RGB
	/// </summary>
	/// <param name="tile">
	/// The tile whose columns are converted.
	/// </param>
	/// <param name="data">
	/// The data.
	/// </param>
	/// <param name="dataIndex">
	/// The start index of the data.
	/// </param>
	/// <param name="left">
	/// The roi left.
	/// </param>
	/// <param name="top">
	/// The roi top.
	/// </param>
	/// <param name="rows">
	/// The number of rows.
	/// </param>
	/// <param name="target">
	/// The target.
	/// </param>
	/// <param name="targetIndex">
	/// The start index of the target.
	/// </param>
	/// <param name="width">
	/// The width of the image.
	/// </param>
	/// <param name="stride">
	/// The length of one row of the data.
	/// </param>
	protected override void ProcessPixels(CmykTile tile, byte[][] data, int dataIndex, int left, int top, int rows, byte[] target, int targetIndex, int width, int stride)
	{
		// The colour order is read once per call, so every pixel written by this call uses the
		// same byte order.
		var isBgr = PixelLayout.bipm() == ColorOrder.Bgr;
		var offset = 0;
		double[] cmyk = new double[4];
		double[] rgb = new double[3];
		// Only columns between the tile's two bounds are converted, but the target is written
		// densely, three bytes per converted pixel, with no per-row padding.
		for (var row = 0; row < rows; ++row)
		{
			for (var column = tile.aqjz(); column < tile.aqkd(); ++column)
			{
				var index = dataIndex + column;
				// The four channels are stored inverted, so each is flipped back before use; a
				// stored 0 becomes 255.
				var luma = (byte)(255 - data[0][index]);
				var cb = (byte)(255 - data[1][index]);
				var cr = (byte)(255 - data[2][index]);
				var black = (byte)(255 - data[3][index]);
				// These are the JPEG YCbCr to RGB constants with the 128 chroma offset folded in:
				// 1.402 times 128 is 179.456.
				var red = luma + (1.402 * cr) - 179.456;
				var green = luma - (0.34414 * cb) - (0.71414 * cr) + 135.45984;
				var blue = luma + (1.772 * cb) - 226.816;
				// The RGB result is turned back into CMY so it can go through the CMYK transform
				// together with the black channel.
				var cyan = 255.0 - red;
				var magenta = 255.0 - green;
				var yellow = 255.0 - blue;
				// Clamping is needed because the YCbCr formulas can leave 0 to 255, for example a
				// red of -20 would give a cyan above 1.
				cmyk[0] = Clamp(cyan, 0.0, 255.0) / 255.0;
				cmyk[1] = Clamp(magenta, 0.0, 255.0) / 255.0;
				cmyk[2] = Clamp(yellow, 0.0, 255.0) / 255.0;
				// Black needs no clamp because it comes straight from a byte.
				cmyk[3] = black / 255.0;
				this.TransformCached(cmyk, rgb);
				if (isBgr)
				{
					target[targetIndex + (offset++)] = (byte)(rgb[2] * 255.0);
					target[targetIndex + (offset++)] = (byte)(rgb[1] * 255.0);
					target[targetIndex + (offset++)] = (byte)(rgb[0] * 255.0);
				}
				else
				{
					target[targetIndex + (offset++)] = (byte)(rgb[0] * 255.0);
					target[targetIndex + (offset++)] = (byte)(rgb[1] * 255.0);
					target[targetIndex + (offset++)] = (byte)(rgb[2] * 255.0);
				}
			}
			// The source advances by the full stride per row while the target offset keeps
			// running, so the two buffers have different row layouts.
			dataIndex += stride;
		}
	}

	/// <summary>
	/// Limits the value to the given range.
	/// </summary>
	/// <param name="value">
	/// The value.
	/// </param>
	/// <param name="min">
	/// The min.
	/// </param>
	/// <param name="max">
	/// The max.
	/// </param>
	/// <returns>
	/// The fixed value.
	/// </returns>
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
