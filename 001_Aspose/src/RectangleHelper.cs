/*
 * Static drawing helpers that turn image bytes into a size at a target resolution, rasterise
 * images and metafiles, copy geometry structs, and measure text and characters using font metrics
 * from the shared FontCatalog instance.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using Aspose.Cells;

internal sealed class RectangleHelper
{
	internal static int[] GetImageSize(bool A_0, byte[] A_1, int A_2)
	{
		using MemoryStream memoryStream = new MemoryStream(A_1);
		Image image = Image.FromStream(memoryStream);
		int[] array = new int[2];
		// Flag 0x1000 is ImageFlags.HasRealDpi. The DPI falls back to 96 unless the image carries
		// a real DPI that CellsHelper.IsDpiUnreliable does not reject.
		bool hasRealDpi = (image.Flags & 0x1000) == 4096;
		double horizontalDpi = 96.0;
		double verticalDpi = 96.0;
		if (hasRealDpi && !CellsHelper.IsDpiUnreliable(image))
		{
			horizontalDpi = image.HorizontalResolution;
			verticalDpi = image.VerticalResolution;
		}
		// When A_0 is set and there is no real DPI, the pixel size is returned unscaled. Otherwise
		// pixels are scaled by A_2 over the DPI and rounded half up, so 200 pixels at 96 DPI with
		// A_2 of 72 gives 150.
		if (A_0)
		{
			if (hasRealDpi)
			{
				array[0] = (int)(image.Width * A_2 / horizontalDpi + 0.5);
				array[1] = (int)(image.Height * A_2 / verticalDpi + 0.5);
			}
			else
			{
				array[0] = image.Width;
				array[1] = image.Height;
			}
		}
		else
		{
			array[0] = (int)(image.Width * A_2 / horizontalDpi + 0.5);
			array[1] = (int)(image.Height * A_2 / verticalDpi + 0.5);
		}
		image.Dispose();
		return array;
	}

	internal static Bitmap ToBitmap(Image A_0, int A_1, int A_2)
	{
		if (A_0 is Metafile)
		{
			float num = 4f;
			Metafile metafile = (Metafile)A_0;
			MetafileHeader metafileHeader = metafile.GetMetafileHeader();
			// Metafiles ignore the requested size. Each side is 4 times the metafile size divided
			// by its DPI, times 100, rounded to even, so a width of 960 at 96 DPI gives 4000.
			int width = (int)Math.Round((double)(num * (float)metafile.Width / metafileHeader.DpiX * 100f), 0, MidpointRounding.ToEven);
			int height = (int)Math.Round((double)(num * (float)metafile.Height / metafileHeader.DpiY * 100f), 0, MidpointRounding.ToEven);
			return new Bitmap(A_0, width, height);
		}
		return new Bitmap(A_0, A_1, A_2);
	}

	internal static RectangleF GetPathBounds(GraphicsPath A_0)
	{
		return A_0.GetBounds();
	}

	internal static float[] GetMatrixElements(Matrix A_0)
	{
		return A_0.Elements;
	}

	internal static System.Drawing.Size CloneSize(System.Drawing.Size A_0)
	{
		return new System.Drawing.Size(A_0.Width, A_0.Height);
	}

	internal static SizeF CloneSizeF(SizeF A_0)
	{
		return new SizeF(A_0.Width, A_0.Height);
	}

	internal static RectangleF CloneRectangleF(RectangleF A_0)
	{
		return new RectangleF(A_0.X, A_0.Y, A_0.Width, A_0.Height);
	}

	internal static System.Drawing.Rectangle CloneRectangle(System.Drawing.Rectangle A_0)
	{
		return new System.Drawing.Rectangle(A_0.X, A_0.Y, A_0.Width, A_0.Height);
	}

	internal static RectangleF ToRectangleF(System.Drawing.Rectangle A_0)
	{
		// Relies on the implicit Rectangle-to-RectangleF conversion.
		return A_0;
	}

	internal static SizeF ToSizeF(System.Drawing.Size A_0)
	{
		return A_0;
	}

	internal static FontMetrics GetFont(string A_0, System.Drawing.FontStyle A_1)
	{
		return FontCatalog.GetInstance().GetFontMetrics(A_0, A_1, false);
	}

	internal static int MeasureStringWidth(string A_0, FontMetrics A_1, float A_2)
	{
		return A_1.MeasureWidth(A_0, A_2);
	}

	internal static double MeasureStringLength(string A_0, FontMetrics A_1, float A_2, bool A_3)
	{
		if (A_3)
		{
			// The exact width is scaled by the current DPI over 72, so at 96 DPI a width of 72
			// becomes 96. The other path returns the integer width without scaling.
			return A_1.MeasureWidthExact(A_0, A_2) * (double)DpiHelper.GetDpi() / 72.0;
		}
		return A_1.MeasureWidth(A_0, A_2);
	}

	internal static int MeasureStringWidthByName(string A_0, string A_1, float A_2, System.Drawing.FontStyle A_3)
	{
		return FontCatalog.GetInstance().GetFontMetrics(A_1, A_3, false).MeasureWidth(A_0, A_2);
	}

	internal static int MeasureStringHeight(string A_0, float A_1, System.Drawing.FontStyle A_2)
	{
		return FontMetrics.MeasureTextBounds(A_0, A_1, StringTable.GetString(-301367945), A_2).Height;
	}

	internal static float MeasureCharWidth(char A_0, FontMetrics A_1, int A_2)
	{
		return A_1.MeasureWidth((int)A_0, A_2);
	}

	internal static double MeasureCharLength(char A_0, FontMetrics A_1, float A_2, bool A_3)
	{
		if (A_3)
		{
			return A_1.MeasureWidthExact((int)A_0, A_2);
		}
		return A_1.MeasureWidth((int)A_0, A_2);
	}

	internal static float MeasureCharWidthByName(char A_0, string A_1, int A_2, System.Drawing.FontStyle A_3)
	{
		return FontCatalog.GetInstance().GetFontMetrics(A_1, A_3, false).MeasureWidth((int)A_0, A_2);
	}

	internal static int[] MeasureTextSize(string A_0, double A_1, System.Drawing.FontStyle A_2)
	{
		// Element 0 becomes the text height measured with a font name from the string table, and
		// element 1 the widest digit rounded half up, so the initial 17 is always overwritten.
		int[] array = new int[2] { 17, 0 };
		array[0] = FontMetrics.MeasureTextBounds(A_0, (float)A_1, StringTable.GetString(-301367945), A_2).Height;
		array[1] = (int)(MeasureMaxDigitWidth(A_0, A_1, A_2) + 0.5);
		return array;
	}

	internal static float MeasureMaxDigitWidth(string A_0, double A_1, System.Drawing.FontStyle A_2)
	{
		float num = -1f;
		FontMetrics metrics = FontCatalog.GetInstance().GetFontMetrics(A_0, A_2, false);
		// Codes 48 to 57 are the characters 0 to 9, and the widest of them is returned.
		for (int i = 0; i < 10; i++)
		{
			float num2 = metrics.MeasureWidth(48 + i, (float)A_1);
			if (num2 > num)
			{
				num = num2;
			}
		}
		return num;
	}

	internal static BufferBase CreateEmptyMeasure(string A_0)
	{
		return new BufferHolder();
	}

	internal static void ReleaseGraphics(Graphics A_0)
	{
	}
}
