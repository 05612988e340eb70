		/// <summary>
		/// Copies separate sample planes into one interleaved buffer. The tile overload walks the
		/// tile's rows from aqkb to aqkf and its columns from aqjz to aqkd. For each pixel it
		/// appends one byte from each of the DecoderTables.bipo() planes, reading data[s] at y *
		/// convertedRasterStride + x. Output is packed from index 0 with no row padding. With three
		/// planes and a two-pixel tile row, the result is plane0, plane1 and plane2 of the first
		/// pixel, then the same for the second.
		/// </summary>
		internal  sealed class PlanarToInterleavedConverter:PixelConverter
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
				
			}
			
				protected override void ConvertPixels(
                                    CmykTile tileRect,
                                    byte[][] data,
                                    int dataOffset,
                                    int tileWidth,
                                    int tileHeight,
                                    int cmykPalWidth,
                                    byte[] convertedRaster,
                                    int rowBytes,
                                    int convertedRasterOffset,
                                    int convertedRasterStride)
                {
                    var top = tileRect.aqkb();
                    var bottom = tileRect.aqkf();
                    var left = tileRect.aqjz();
                    var right = tileRect.aqkd();
                    var samples = DecoderTables.bipo();
                    var index = 0;
                    for (var y = top; y < bottom; y++)
                    {
                        var dataIndex = (y * convertedRasterStride);
                        for (var x = left; x < right; x++)
                        {
                            for (var s = 0; s < samples; s++)
                            {
                                convertedRaster[index++] = data[s][dataIndex + x];
                            }
                        }
                    }
                }
			
			
		}
