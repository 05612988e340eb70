		/// <summary>
		/// Widens three-byte pixels to four bytes per pixel: the three source bytes are written
		/// back in the order they were read, followed by an opaque 255. Source rows start at
		/// dataOffset plus cqqa times the row, and output rows at convertedRasterOffset plus row
		/// times convertedRasterStride.
		/// </summary>
		internal  sealed class RgbToBgraConverter:PixelConverter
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

					convertedRaster[convertedRasterPixelIndex++] = red;
					convertedRaster[convertedRasterPixelIndex++] = green;
					convertedRaster[convertedRasterPixelIndex++] = blue;
					convertedRaster[convertedRasterPixelIndex++] = (byte)255;
				}
				}
			}
			
			
	}
