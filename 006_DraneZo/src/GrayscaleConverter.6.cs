		/// <summary>
		/// Reduces four-byte pixels, read as blue, green, red and an ignored fourth byte, to one
		/// byte per pixel computed as 0.2126 R + 0.7152 G + 0.0722 B and then truncated, so pure
		/// red 255 gives 54. Source rows advance by cqqa bytes and output rows by
		/// convertedRasterStride.
		/// </summary>
		internal  sealed class GrayscaleConverter:PixelConverter
		{
			
					protected override void ConvertPixels(
					byte[] data,
					int dataOffset,
					int dataStride,
					int width,
					int height,
					byte[] convertedRaster,
					int convertedRasterOffset,
					int convertedRasterStride)
				{
				int convertedRasterPixelIndex;
				for (int row = 0; row < height; ++row)
				{
				int dataIndex = ((dataOffset + (cqqa * row)));
				convertedRasterPixelIndex =((row*convertedRasterStride)+convertedRasterOffset);
				for (int column = 0; column < width; ++column)
				{
					byte blue = data[dataIndex++];
					byte green = data[dataIndex++];
					byte red = data[dataIndex++];
					dataIndex++;

					convertedRaster[convertedRasterPixelIndex++] = (byte)((0.2126 * red)+(0.7152 * green)+(0.0722 * blue));
				}
				}
			}
			
			
	}
