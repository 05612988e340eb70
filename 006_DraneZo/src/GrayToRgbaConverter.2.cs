/// <summary>
/// Gray to RGBA converter: each sample is written as four equal bytes.
/// </summary>
internal sealed class GrayToRgbaConverter : PixelConverter
{
	/// <summary>
	/// Same layout as the RGB converter but with four bytes per sample, so the fourth byte also
	/// carries the gray value. For example, width 4 needs line of at least 16.
	/// </summary>
	protected override void ExpandPixels(byte[] arrayBuffer, int offSet, int height, int width, int lines, byte[] buff, int buffOff, int line)
	{
		int startY = offSet;
		{
			int index;
			for (int curr = 0; curr < lines; curr++)
			{
				int x;
				byte colour;
				int tmp = startY + cqqa * curr;
				index = curr * line + buffOff;
				for (x = 0; x < width; x++)
				{
					int y = x + tmp;
					colour = arrayBuffer[y];
					buff[index++] = colour;
					buff[index++] = colour;
					buff[index++] = colour;
					buff[index++] = colour;
				}
			}
		}
	}
}
