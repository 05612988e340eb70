/// <summary>
/// Converts four-channel 8-bit pixels, either interleaved or split into planes, into three-channel
/// 8-bit output. Each source byte is inverted to (255 - b) / 255 and passed with the others through
/// the converter delegate. The three results are then written in RGB or BGR order, as the target
/// format requires.
/// </summary>
internal sealed class NegativeColorConverter : ColorTransform
{
	protected override void ConvertBytes(byte[] source, int sourceOffset, int sourceCount, int width, int height, byte[] target, int targetOffset, int targetStride)
	{
		// These buffers are reused for every pixel; the delegate reads four inputs and fills three
		// outputs.
		double[] input = new double[4];
		double[] output = new double[3];
		int targetIndex;
		int sourceIndex;
		int sourceRow, targetRow, y, x;
		int sourceStep = SourceFormat.GetBytesPerPixel();
		int targetStep = TargetFormat.GetBytesPerPixel();
		sourceRow = sourceOffset;
		targetRow = targetOffset;
		bool bgr = TargetFormat.GetChannelOrder() == ChannelOrder.Bgr;
		for (y = 0; y < height; y++)
		{
			sourceIndex = sourceRow;
			targetIndex = targetRow;
			for (x = 0; x < width; x++)
			{
				// Inversion example: byte 0 becomes 1.0 and byte 255 becomes 0.0.
				input[0] = (255 - source[sourceIndex]) / 255d;
				input[1] = (255 - source[sourceIndex + 1]) / 255d;
				input[2] = (255 - source[sourceIndex + 2]) / 255d;
				input[3] = (255 - source[sourceIndex + 3]) / 255d;
				GetConverter().Invoke(input, output);
				// BGR targets receive the third output first. Only three bytes per pixel are
				// written, so any extra target byte keeps its old value.
				if (bgr)
				{
					// The cast truncates: an output of 0.5 gives byte 127.
					target[targetIndex] = (byte)(output[2] * 255d);
					target[targetIndex + 1] = (byte)(output[1] * 255d);
					target[targetIndex + 2] = (byte)(output[0] * 255d);
				}
				else
				{
					target[targetIndex] = (byte)(output[0] * 255d);
					target[targetIndex + 1] = (byte)(output[1] * 255d);
					target[targetIndex + 2] = (byte)(output[2] * 255d);
				}
				// Pixels advance by each format's own byte size and rows by the strides, so
				// padding at row ends is skipped.
				sourceIndex += sourceStep;
				targetIndex += targetStep;
			}
			sourceRow += SourceStride;
			targetRow += targetStride;
		}
	}

	protected override void ConvertPlanes(PlaneSource plane, byte[][] planes, int planeOffset, int unusedX, int unusedY, int rows, byte[] target, int targetOffset, int targetStride, int planeStride)
	{
		double[] input = new double[4];
		double[] output = new double[3];
		int targetIndex;
		int column, index;
		// All four planes share one layout. Reading starts at the plane's top row, and each row
		// covers columns from left up to right minus one, offset from the row start.
		int rowStart = planeOffset + plane.GetTop() * planeStride;
		int targetRow = targetOffset;
		int row;
		bool bgr = TargetFormat.GetChannelOrder() == ChannelOrder.Bgr;
		for (row = 0; row < rows; row++)
		{
			targetIndex = targetRow;
			for (column = plane.GetLeft(); column < plane.GetRight(); column++)
			{
				index = rowStart + column;
				input[0] = (255 - planes[0][index]) / 255d;
				input[1] = (255 - planes[1][index]) / 255d;
				input[2] = (255 - planes[2][index]) / 255d;
				input[3] = (255 - planes[3][index]) / 255d;
				GetConverter().Invoke(input, output);
				if (bgr)
				{
					// Output is packed at three bytes per pixel, with no per-pixel step taken from
					// the target format.
					target[targetIndex++] = (byte)(output[2] * 255d);
					target[targetIndex++] = (byte)(output[1] * 255d);
					target[targetIndex++] = (byte)(output[0] * 255d);
				}
				else
				{
					target[targetIndex++] = (byte)(output[0] * 255d);
					target[targetIndex++] = (byte)(output[1] * 255d);
					target[targetIndex++] = (byte)(output[2] * 255d);
				}
			}
			rowStart += planeStride;
			targetRow += targetStride;
		}
	}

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
