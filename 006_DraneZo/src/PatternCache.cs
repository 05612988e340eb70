/*
 * Builds and caches 8×8 PNG tiles for hatch brushes, keyed by style plus background and foreground
 * ARGB, so brushes with the same look share one byte array.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class PatternCache
{
	private static readonly byte[] patterns;

	private static readonly Dictionary<string, byte[]> cache;

	private static readonly object syncRoot;

	public static byte[] GetPattern(HatchBrush3 brush)
	{
		string key = GetKey(brush);
		byte[] value = null;
		lock (syncRoot)
		{
			cache.TryGetValue(key, out value);
		}
		// A miss is checked again under the lock before creating, so concurrent callers store and
		// return one tile per key.
		if (value == null)
		{
			lock (syncRoot)
			{
				if (!cache.TryGetValue(key, out value))
				{
					value = CreatePattern(brush);
					cache[key] = value;
				}
			}
		}
		return value;
	}

	private static byte[] CreatePattern(HatchBrush3 brush)
	{
		byte[] rows = new byte[8];
		Array.Copy(patterns, (int)brush.GetStyle() * 8, rows, 0, 8);
		using (RasterCanvas canvas = new RasterCanvas(8, 8))
		{
			for (int i = 0; i < 8; i++)
			{
				for (int j = 0; j < 8; j++)
				{
					// Bit 7 of a row byte is column 0. For a row of 0x80, only the leftmost pixel
					// takes the foreground colour. Rows are drawn bottom-up at y = 7 - i.
					ColorValue6 color = (((rows[i] & (128 >> j)) <= 0) ? brush.GetBackgroundColor() : brush.GetForegroundColor());
					canvas.SetPixel(j, 7 - i, color);
				}
			}
			MemoryStream memoryStream = new MemoryStream();
			canvas.Save(memoryStream, ImageKind.Png);
			return StreamCopier.ToArray(memoryStream);
		}
	}

	private static string GetKey(HatchBrush3 brush)
	{
		return string.Format("C:{0},M:{1},K:{2}", brush.GetStyle(), brush.GetBackgroundColor().ToArgb(), brush.GetForegroundColor().ToArgb());
	}
}
