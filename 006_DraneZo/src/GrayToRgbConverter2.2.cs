/// <summary>
/// Gray to RGB converter: each sample is written as three equal bytes.
/// </summary>
internal sealed class GrayToRgbConverter2 : PixelConverter
{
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
				}
			}
		}
	}
	/// <summary>
	/// Reads only components[0], for columns from aqjz up to but not including aqkd. The source row
	/// advances by blockXoffset and the output row by w for each line.
	/// </summary>
	protected override void ExpandPixels(CmykTile ppmReader, byte[][] components, int offY, int width, int height, int lines, byte[] buff, int buffOff, int w, int blockXoffset)
	{
		int col;
		int y = offY;
		int buffY = buffOff;
		for (int i = 0; i < lines; i++)
		{
			int buffYOffset = buffY;
			for (col = ppmReader.aqjz(); col < ppmReader.aqkd(); col++)
			{
				int x = y + col;
				byte colour = components[0][x];
				buff[buffYOffset++] = colour;
				buff[buffYOffset++] = colour;
				buff[buffYOffset++] = colour;
			}
			y += blockXoffset;
			buffY += w;
		}
	}
}
