using System;

/// <summary>
/// Precomputes 256 rows of gray bytes, one per byte value: the value is cut into ahfj palette
/// indices, and each palette color becomes one luma byte written three times.
/// </summary>
internal sealed class GrayscaleLookupBuilder: ColorTableBase
{
	protected override byte[][] BuildLookupTables(System.Int32[] palette)
	{
		var tables = new byte[256][];
		var byteCount = (ahfh * ahfj);
		for (var value = 0; value < 256; ++value)
		{
			tables[value] = new byte[byteCount];

			int position = 0;
			for (int pixel = 0; pixel < ahfj; pixel++)
			{
				// Pixel 0 reads the top bits: subtraction binds before >>, so with cqqd of 2 the
				// shift is 6, and ahfk then masks the result.
				int index = (value >> 8 - ((pixel + 1) * cqqd) & ahfk);
				int color = palette[index];
				byte red = ((byte)(color >> 16 & 255));
				byte green = ((byte)(color >> 8 & 255));
				byte blue = ((byte)(color & 255));
				byte gray = ((byte)(0.2126 * red + 0.7152 * green + 0.0722 * blue));
				tables[value][position++] = gray;
				tables[value][position++] = gray;
				tables[value][position++] = gray;
			}

		}

		return tables;
	}
}
