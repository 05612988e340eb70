		/// <summary>
		/// Turns three-byte pixels into four-byte pixels with alpha 255. Each source index is
		/// recomputed as column * 3 plus the row start, so with a row start of 100, column 2 reads
		/// bytes 106 to 108. Output rows begin at row * convertedRasterStride +
		/// convertedRasterOffset.
		/// </summary>
		internal  sealed class RgbToRgbaConverter2:PixelConverter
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
					int curDataIndex,curRasterIndex,row=0;
				 			for (; row < height; row++)
				{
				int dataRowOffset = dataOffset + cqqa * row;
				curRasterIndex = row * convertedRasterStride + convertedRasterOffset;
				{int column=0; for (; column < width; column++)
				{
					curDataIndex = column * 3 + dataRowOffset;
					byte red = data[curDataIndex++];
					byte green = data[curDataIndex++];
					byte blue = data[curDataIndex];

					convertedRaster[curRasterIndex++] = red;
					convertedRaster[curRasterIndex++] = green;
					convertedRaster[curRasterIndex++] = blue;
					convertedRaster[curRasterIndex++] = (byte)255;
				}
				}
				}
			}
			
			
	}
