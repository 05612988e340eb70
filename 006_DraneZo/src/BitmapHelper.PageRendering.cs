/*
 * Renders and measures page bitmaps and reads their pixels. GetBounds reads the page size from the
 * session canvas. ClampSize and GetScaledSize keep bitmaps within fixed pixel limits.
 * RenderBrushToBitmap paints a brush into a 32-bit ARGB bitmap, and ReadPixels copies such a
 * bitmap's pixels out row by row.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Threading;

internal static partial class BitmapHelper
{
	internal static RequestHandler CreateClipPath(Dimensions2 size, float width, float height)
	{
		// The margin frame is built from the catf and cath values of size, converted to Unit.fjbd.
		// The requested width and height are then set as quantities.
		RequestHandler obj = new RequestHandler();
		obj.GetMargins().cfhu().cxyj(new Frame2(UnitConverter4.egfp(UnitConverter4.egfq(size.catf()).ckui(Unit.fjbd)), UnitConverter4.egfp(UnitConverter4.egfq(size.cath()).ckui(Unit.fjbd))));
		obj.set_Width((Quantity)width);
		obj.set_Height((Quantity)height);
		return obj;
	}

	internal static Dimensions2 GetBounds(IRenderingSession session)
	{
		int x = 0;
		int y = 0;
		// The origin is always 0,0. Width and height are read from the canvas margin frame in
		// Unit.fjbe and truncated to int by the cast.
		int width = (int)session.GetCanvas().__neebb3f6ce7e654ffa80cbc02().GetMargins().cfhu().cxyi().gewz().ckui(Unit.fjbe);
		return new Dimensions2(x, y, width, (int)session.GetCanvas().__neebb3f6ce7e654ffa80cbc02().GetMargins().cfhu().cxyi().gewx().ckui(Unit.fjbe));
	}

	internal static ImageSurface RenderPage(Dimensions2 size, IRenderContext3 context, IRenderingSession session, float dpiX, float dpiY, bool flag, Matrix transform, CancellationToken cancellationToken)
	{
		// Delegates to the full overload and throws away its out value.
		return RenderPage(size, context, session, dpiX, dpiY, flag, out var ignored, transform, cancellationToken);
	}

	internal static Dimensions2 ClampSize(Dimensions2 size)
	{
		// Each side is capped at 3000 on its own, so 5000 by 2000 becomes 3000 by 2000.
		if (size.catf() > 3000)
		{
			size.catg(3000);
		}
		if (size.cath() > 3000)
		{
			size.cati(3000);
		}
		return size;
	}

	internal static Tuple<int, int> GetScaledSize(int dpiX, int dpiY, Dimensions2 size)
	{
		// By default each resolution is capped at 96, so 150 by 72 gives 96 by 72.
		int num = Math.Min(dpiX, 96);
		int num2 = Math.Min(dpiY, 96);
		if (dpiX > 96 || dpiY > 96)
		{
			Matrix matrix = new Matrix((float)dpiX / 96f, 0f, 0f, (float)dpiY / 96f, 0f, 0f);
			Dimensions2 scaled = size.catq(matrix);
			// The requested resolutions are kept only if the page, scaled by dpi/96, still has at
			// most 3,000,000 pixels. Otherwise the 96-capped pair is returned.
			if (scaled.catf() * scaled.cath() <= 3000000)
			{
				num = dpiX;
				num2 = dpiY;
			}
		}
		return Tuple.Create(num, num2);
	}

	private static Bitmap CropBitmap(Dimensions2 target, Dimensions2 region, Bitmap source)
	{
		Bitmap bitmap = new Bitmap(target.catf(), target.cath(), PixelFormat.Format32bppArgb);
		using (Graphics graphics = Graphics.FromImage(bitmap))
		{
			// Copies the region's pixels from source and stretches them to fill the target size.
			// The caller owns the returned bitmap.
			graphics.DrawImage(source, new Rectangle(0, 0, target.catf(), target.cath()), new Rectangle(region.casz(), region.catd(), region.catf(), region.cath()), GraphicsUnit.Pixel);
			return bitmap;
		}
	}

	internal static ImageSurface RenderBrushToBitmap(IGraphicsBackend backend, Dimensions2 size, Func<ITypedObject> brushFactory, float dpiX, float dpiY)
	{
		Bitmap bitmap = new Bitmap(size.catf(), size.cath(), PixelFormat.Format32bppArgb);
		try
		{
			bitmap.SetResolution(dpiX, dpiY);
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				// Drawing coordinates are in points, so the bitmap's resolution decides how many
				// pixels each unit covers.
				graphics.PageUnit = GraphicsUnit.Point;
				graphics.PageScale = 1f;
				using (Brush brush = GdiConverters.ConvertToBrush(brushFactory()))
				{
					if (brush is LinearGradientBrush obj)
					{
						float m = 1f;
						float m2 = 0f;
						float m3 = 0f;
						float m4 = 1f;
						RectangleF rectangle = obj.Rectangle;
						float dx = 0f - rectangle.Left;
						rectangle = obj.Rectangle;
						// The brush transform is combined with a translation by minus the gradient
						// rectangle's top-left corner. This moves the gradient's origin to the
						// bitmap's origin.
						Matrix matrix = new Matrix(m, m2, m3, m4, dx, 0f - rectangle.Top);
						if (obj.Transform != null)
						{
							matrix.Multiply(obj.Transform);
						}
						obj.Transform = matrix;
					}
					graphics.FillRectangle(brush, new Rectangle(0, 0, size.catf(), size.cath()));
				}
				return new ImageSurface(size, size, bitmap, false);
			}
		}
		finally
		{
			((IDisposable)bitmap)?.Dispose();
		}
	}

	internal static int[] ReadPixels(Bitmap bitmap)
	{
		// Only 32-bit ARGB is accepted, because the loop below reads exactly four bytes per pixel.
		if (bitmap.PixelFormat != PixelFormat.Format32bppArgb)
		{
			throw new ArgumentException(StringTable5.Lookup(-843619588));
		}
		Rectangle rectangle = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
		int[] array = new int[bitmap.Width * bitmap.Height];
		BitmapData bitmapData = bitmap.LockBits(rectangle, ImageLockMode.ReadOnly, bitmap.PixelFormat);
		try
		{
			for (int i = rectangle.Top; i < rectangle.Bottom; i++)
			{
				int num = (i - rectangle.Top) * rectangle.Width;
				// Rows are found through Stride rather than width times 4, because locked rows can
				// carry padding.
				int num2 = i * bitmapData.Stride;
				int num3 = num;
				for (int j = rectangle.Left; j < rectangle.Right; j++)
				{
					// Each int holds one pixel's four bytes as Marshal.ReadInt32 reads them. The
					// output is row-major: index = row * width + column.
					int val = Marshal.ReadInt32(bitmapData.Scan0, j * 4 + num2);
					array[num3++] = val;
				}
			}
		}
		finally
		{
			bitmap.UnlockBits(bitmapData);
		}
		return array;
	}
}
