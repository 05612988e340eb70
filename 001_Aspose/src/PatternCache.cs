/*
 * Turns a hatch brush into the PNG bytes of an 8×8 tile and keeps the result in a process-wide
 * table keyed by hatch style and both colors. GetCachedImage builds the key and checks the table
 * under a lock. On a miss it calls CreateImage, which reads that style's eight row bytes from the
 * pattern table loaded once in the static constructor.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;

internal sealed class PatternCache
{
	private static readonly byte[] patterns;

	private static readonly Hashtable cache;

	private static readonly object syncRoot;

	static PatternCache()
	{
		PatternCache.cache = new Hashtable();
		PatternCache.syncRoot = new object();
		PatternCache.patterns = ResourceLoader3.LoadPatterns();
	}

	private PatternCache()
	{
	}

	internal static byte[] GetCachedImage(HatchBrushWrapper brush)
	{
		string key = PatternCache.GetKey(brush);
		byte[] array;
		lock (PatternCache.syncRoot)
		{
			array = (byte[])PatternCache.cache[key];
		}
		if (array == null)
		{
			lock (PatternCache.syncRoot)
			{
				// Checked again inside the second lock so that two threads missing at the same
				// moment build the image only once; every later caller with that key gets the same
				// array instance.
				array = (byte[])PatternCache.cache[key];
				if (array == null)
				{
					array = PatternCache.CreateImage(brush);
					PatternCache.cache[key] = array;
				}
			}
		}
		return array;
	}

	private static byte[] CreateImage(HatchBrushWrapper brush)
	{
		byte[] array = new byte[8];
		Array.Copy(PatternCache.patterns, (int)brush.GetHatchStyle() * 8, array, 0, 8);
		using (PixelImage image = new PixelImage(8, 8))
		{
			for (int i = 0; i < 8; i++)
			{
				for (int j = 0; j < 8; j++)
				{
					// Bit j of row i, read from the high bit down, picks the foreground color when
					// set; row 0 is drawn at y=7, so a row byte of 0x80 colors only pixel x=0 of
					// the bottom row.
					Color col = ((array[i] & 128 >> j) > 0) ? brush.GetForegroundColor() : brush.GetBackgroundColor();
					image.SetPixel(j, 7 - i, col);
				}
			}
			MemoryStream memoryStream = new MemoryStream();
			image.Save(memoryStream, Aspose.Cells.Drawing.ImageType.Png);
			return StreamUtilities.ReadStreamBytes(memoryStream, false);
		}
	}

	private static string GetKey(HatchBrushWrapper brush)
	{
		return brush.GetHatchStyle().ToString() + NumberFormatter.ToHexString(brush.GetBackgroundColor().ToArgb()) + NumberFormatter.ToHexString(brush.GetForegroundColor().ToArgb());
	}
}
