/*
 * Converts any Image to an 8-bit indexed Bitmap. ConvertImage first redraws the source into a
 * 32-bit ARGB buffer. It can then let a subclass see every pixel through VisitColor, asks the
 * subclass for the palette through MapPalette, and finally ProcessRows fills the index bitmap
 * using MapColor. Subclasses supply both the palette and the color-to-index rule.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Security;

[SecurityCritical]
internal abstract class BitmapConverter
{
	/// <summary>
	/// When true, the VisitPixels pass is skipped, so VisitColor never runs.
	/// </summary>
	private bool skipPixelVisit;
	private int bytesPerPixel;
	
	internal BitmapConverter(bool a)
	{
		skipPixelVisit = a;
		// Four bytes per pixel matches the Format32bppArgb buffer that both passes walk.
		bytesPerPixel = 4;
	}
	
	internal Bitmap ConvertImage(Image a)
	{
		int height = a.Height;
		int num = a.Width;
		Rectangle rectangle = new Rectangle(0, 0, num, height);
		Bitmap bitmap = new Bitmap(num, height, PixelFormat.Format32bppArgb);
		Bitmap indexed = new Bitmap(num, height, PixelFormat.Format8bppIndexed);
		Graphics graphics = Graphics.FromImage(bitmap);
		try
		{
			graphics.PageUnit = GraphicsUnit.Pixel;
			graphics.DrawImage(a, rectangle);
		}
		finally
		{
			if (graphics != null)
			{
				((IDisposable)graphics).Dispose();
			}
		}
		BitmapData bitmapData = null;
		try
		{
			bitmapData = bitmap.LockBits(rectangle, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			if (!skipPixelVisit)
			{
				VisitPixels(bitmapData, num, height);
			}
			// The palette is fetched, passed to the subclass and assigned back, because changes to
			// the returned palette only take effect once it is assigned.
			indexed.Palette = MapPalette(indexed.Palette);
			ProcessRows(bitmapData, indexed, num, height, rectangle);
		}
		finally
		{
			bitmap.UnlockBits(bitmapData);
			bitmap.Dispose();
		}
		return indexed;
	}
	
	protected abstract byte MapColor(Color p0);
	
	protected abstract ColorPalette MapPalette(ColorPalette p0);
	
	protected virtual void VisitPixels(BitmapData a, int b, int c)
	{
		IntPtr intPtr = a.Scan0;
		for (int i = 0; i < c; i++)
		{
			IntPtr intPtr2 = intPtr;
			for (int j = 0; j < b; j++)
			{
				VisitColor(Color.FromArgb(Marshal.ReadInt32(intPtr2)));
				intPtr2 += bytesPerPixel;
			}
			// Rows advance by Stride rather than width times four, because locked rows may be
			// padded.
			intPtr += a.Stride;
		}
	}
	
	protected virtual void ProcessRows(BitmapData a, Bitmap b, int c, int d, Rectangle e)
	{
		BitmapData bitmapData = null;
		try
		{
			bitmapData = b.LockBits(e, ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
			IntPtr sourceRow = a.Scan0;
			IntPtr lastPixel = sourceRow;
			IntPtr targetRow = bitmapData.Scan0;
			byte b2 = MapColor(Color.FromArgb(Marshal.ReadInt32(sourceRow)));
			Marshal.WriteByte(targetRow, b2);
			for (int l = 0; l < d; l++)
			{
				IntPtr intPtr = sourceRow;
				IntPtr intPtr2 = targetRow;
				for (int m = 0; m < c; m++)
				{
					// MapColor runs only when this pixel's 32-bit value differs from the last
					// mapped one; a row of 100 identical pixels calls it once and reuses the
					// index.
					if (Marshal.ReadInt32(lastPixel) != Marshal.ReadInt32(intPtr))
					{
						b2 = MapColor(Color.FromArgb(Marshal.ReadInt32(intPtr)));
						lastPixel = intPtr;
					}
					Marshal.WriteByte(intPtr2, b2);
					intPtr += bytesPerPixel;
					intPtr2 += 1;
				}
				sourceRow += a.Stride;
				targetRow += bitmapData.Stride;
			}
		}
		finally
		{
			b.UnlockBits(bitmapData);
		}
	}
	
	protected virtual void VisitColor(Color a)
	{
	}
}
