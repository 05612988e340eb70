		/// <summary>
		/// Expands each source byte into a gray byte followed by an opaque 255, walking all of
		/// data; convertedRaster must hold at least twice data.Length bytes.
		/// </summary>
		internal  sealed class GrayToGrayAlphaConverter:PixelConverter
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
				int dataIndex=0;
				{int i=0; for (; i< data.Length; i++)
				{
					convertedRaster[dataIndex]= data[i];
					convertedRaster[dataIndex+1] = (byte)255;
					dataIndex +=2;
				}
				}
			}
			
			
	}
