/*
 * Renders a single sparkline of a sparkline group to an image file, to a caller's stream, or to a
 * Bitmap. Each public method builds a SparklineRenderer for its target and hands it, with the
 * size, stream, image format and options, to one shared factory helper. When that helper returns a
 * context, the file and stream paths call BeginPage and the bitmap path calls RenderBitmap. No
 * state is kept between calls.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;

internal sealed class SparklineImageExporter
{
	public static void SaveToFile(string fileName, SparklineGroup group, Sparkline sparkline, int width, int height)
	{
		RenderContext context = null;
		// A null or empty file name makes the call return without writing anything or throwing.
		if (!(fileName == string.Empty) && fileName != null)
		{
			ImageType imageType = ImageType.Bmp;
			// The file extension picks the format, and Bmp is passed as the fallback for the
			// parser.
			imageType = DrawingUtils.ParseImageTypeName(System.IO.Path.GetExtension(fileName), imageType);
			IStateFlags renderer = new SparklineRenderer(fileName, (ImageOrPrintOptions)null, group, sparkline, width, height);
			// FileMode.Create overwrites any existing file with the same name.
			FileStream fileStream = new FileStream(fileName, FileMode.Create);
			// The finally block disposes the file stream once BeginPage returns, and also when
			// context creation throws.
			try
			{
				context = SparklineImageExporter.CreateRenderContext(width, height, (Stream)fileStream, imageType, null, renderer);
				if (context != null)
				{
					context.BeginPage();
				}
			}
			finally
			{
				((System.IDisposable)fileStream).Dispose();
			}
		}
	}

	public static Bitmap RenderToBitmap(ImageOrPrintOptions options, SparklineGroup group, Sparkline sparkline, int width, int height)
	{
		ImageType imageType = options.ImageType;
		IStateFlags renderer = new SparklineRenderer(options, group, sparkline, width, height);
		RenderContext context = SparklineImageExporter.CreateRenderContext(width, height, (Stream)null, imageType, options, renderer);
		if (context != null)
		{
			return context.RenderBitmap();
		}
		// Returns null when the factory gives no render context.
		return null;
	}

	public static void SaveToFileWithOptions(string fileName, ImageOrPrintOptions options, SparklineGroup group, Sparkline sparkline, int width, int height)
	{
		RenderContext context = null;
		if (!(fileName == string.Empty) && fileName != null)
		{
			ImageType imageType = options.ImageType;
			// The extension takes precedence here, and options.ImageType is only the fallback.
			imageType = DrawingUtils.ParseImageTypeName(System.IO.Path.GetExtension(fileName), imageType);
			IStateFlags renderer = new SparklineRenderer(fileName, options, group, sparkline, width, height);
			FileStream fileStream = new FileStream(fileName, FileMode.Create);
			try
			{
				context = SparklineImageExporter.CreateRenderContext(width, height, (Stream)fileStream, imageType, options, renderer);
				if (context != null)
				{
					context.BeginPage();
				}
			}
			finally
			{
				((System.IDisposable)fileStream).Dispose();
			}
		}
	}

	public static void RenderToStream(Stream stream, ImageOrPrintOptions options, SparklineGroup group, Sparkline sparkline, int width, int height)
	{
		// A null stream returns silently; a non-null stream is never disposed here, so the caller
		// still owns it.
		if (stream == null)
		{
			return;
		}
		ImageType imageType = options.ImageType;
		IStateFlags renderer = new SparklineRenderer(stream, options, group, sparkline, width, height);
		RenderContext context = SparklineImageExporter.CreateRenderContext(width, height, stream, imageType, options, renderer);
		if (context != null)
		{
			context.BeginPage();
		}
	}

	private static RenderContext CreateRenderContext(int width, int height, Stream stream, ImageType imageType, ImageOrPrintOptions options, IStateFlags renderer)
	{
		// The image type is converted to an ImageFormat, and a new DefaultRenderHandler is
		// supplied as the text renderer on every call.
		return ImageFactory.bqtu(ImageFactory.bqts, width, height, ImageLoader.ToImageFormat(imageType), options, stream, renderer, (AbstractTextRenderer)new DefaultRenderHandler());
	}
}
