/// <summary>
/// Turns each 3-byte source pixel into 4 output bytes. Each input byte is inverted to a value from
/// 0 to 1, the fourth value is the smallest of the three, and the other three are rescaled against
/// it.
/// </summary>
internal sealed class CmykToRgbConverter2 : PixelConverterBase
{
	protected override void ConvertPixels(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
        int target;

        exzf.dfyc();

		for (int row = 0; row < height; row++)
        {
            // The source row start uses exzd as its stride, while the destination row start uses
            // destinationStride and destinationOffset.
            int rowStart = sourceOffset + exzd * row;
            target = row * destinationStride + destinationOffset;
            int index = rowStart;

			// For input 255,0,0 the inverted values are 0,1,1, the minimum is 0, and the output is
			// 0,255,255,0. For all-zero input the minimum is 1, so the 0.001 test skips the
			// division by zero and the output is 0,0,0,255.
			for (int column = 0; column < width; column++) { double black; double cyan = 1 - source[index++] / 255.0; double magenta = 1 - source[index++] / 255.0; double yellow = 1 - source[index++] / 255.0; black = System.Math.Min(System.Math.Min(System.Math.Min(1.0, cyan), magenta), yellow); if (System.Math.Abs(black - 1.0) < 0.001) { yellow = 0.0; magenta = 0.0; cyan = 0.0; } else { cyan = (cyan - black) / (1.0 - black); magenta = (magenta - black) / (1.0 - black); yellow = (yellow - black) / (1.0 - black); } destination[target++] = (byte)System.Math.Max(0.0, System.Math.Min(255, 255.0 * cyan)); destination[target++] = (byte)System.Math.Max(0.0, System.Math.Min(255, 255.0 * magenta)); destination[target++] = (byte)System.Math.Max(0.0, System.Math.Min(255, 255.0 * yellow)); destination[target++] = (byte)System.Math.Max(0.0, System.Math.Min(255, 255.0 * black)); }
		}
	}
}
