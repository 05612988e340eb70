/// <summary>
/// Конвертер изображения из трехкомпонентной табличной модели в четырехкомпонентную
/// BGRA-модель специальная цветовая компонента.
/// </summary>
sealed class PaletteRgbaConverter : ColorLookupBase
{
    /// <summary>
    /// Walks the whole source array from index 0 in steps of three. Each triple is written as four
    /// destination bytes starting at index 0, so offsets, width, height and strides do not affect
    /// the result.
    /// </summary>
    override protected void ConvertPixels( byte[] source, int sourceOffset, int startIndex, int width, int height, byte[] destination, int destinationOffset, int destinationStride )
    {
        // Каждые три байта исходного массива преобразуются через таблицу
        // цветов в четыре байта результирующего массива.
		int destinationIndex = 0;
		int i, first, k;
		byte second, third;

		int tableOffset = csrf.blxl();
		for (i = 0; i < source.Length; i += 3)
		{
			first = source[i];

			second = source[i + 1];
			third = source[i + 2];

			// k is the table position for the first byte. Lookups through csrj, csrg and the sum
			// of csrh and csri shifted right by 16 add per-channel offsets from the other two
			// bytes.
			k = tableOffset + first;
    
			byte red = csrf.blxn()[k + ColorLookupBase.csrj[third]];
			byte green = csrf.blxn()[k + (ColorLookupBase.csrh[second] + ColorLookupBase.csri[third] >> 16)];
			byte blue = csrf.blxn()[k + ColorLookupBase.csrg[second]];

			// Output order is blue, green, red, then a constant alpha of 255.
			destination[destinationIndex++] = (byte)blue;
			destination[destinationIndex++] = (byte)green;
			destination[destinationIndex++] = (byte)red;
			destination[destinationIndex++] = (byte)255;
		}
    }

    // Конвертация планарных данных заданной области в четырехкомпонентную модель.
    override protected void ConvertPixels( Bounds2 bounds, byte[][] planes, int planeOffset, int startIndex, int
                                  width, int height, byte[] destination, int destinationOffset, int destinationStride,
                                  int planeStride )
    {
        // The destination is filled from index 0 with no row stride, so the output rows are packed
        // back to back.
        int destinationIndex = 0;
        int column;
        int row, position, k;
        byte second, third;
        // position moves up by one per column and then by rowSkip. Per row, it advances (chyj -
        // chyf) + planeStride - chyb in total.
        int rowSkip = planeStride - bounds.chyb();
        // The first pixel is at column chyf of row chyh, counted from planeOffset.
        position = planeOffset + bounds.chyf() + bounds.chyh()*planeStride;
        int tableOffset = csrf.blxl();
        byte[] table = csrf.blxn();
        byte[] firstPlane = planes[0];
        byte[] secondPlane = planes[1];
        byte[] thirdPlane = planes[2];
        for (row = 0; row < height; row++)
        {
            for (column = bounds.chyf(); column < bounds.chyj(); column++)
            {
				byte first = firstPlane[position];
				second = secondPlane[position];
				byte thirdValue = thirdPlane[position];
				third = thirdValue;

				k = tableOffset + first;

				byte red = table[k + ColorLookupBase.csrj[third]];
				byte green = table[k + (ColorLookupBase.csrh[second] + ColorLookupBase.csri[third] >> 16)];
				byte blue = table[k + ColorLookupBase.csrg[second]];

				// Writes the same BGRA layout as the interleaved version, with alpha fixed at 255.
				destination[destinationIndex++] = (byte)blue;
				destination[destinationIndex++] = (byte)green;
				destination[destinationIndex++] = (byte)red;
				destination[destinationIndex++] = (byte)255;
				position++;
            }
            position += rowSkip;
        }
    }
}
