/*
 * Renders pages of a document into a TIFF stream, one frame per page, through a TiffFrameWriter
 * built from TiffSettings and the device resolution. Each Process call builds fresh encoder
 * options, so setting changes take effect on the next call. Each page gets its own PageRenderer,
 * and its bitmap is passed to the writer's fgbl. The writer's fgbm is called before the writer is
 * disposed. The multi-page path can drop pages through the SkipBlankPages check. BinarizeBradley
 * uses none of the device's fields and only filters one raster image from stream to stream.
 */
using DraneZo.Text;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
namespace DraneZo.Devices
{
	public sealed class TiffDevice : DocumentDevice
	{
		private Resolution deviceResolution;

		private TiffSettings tiffSettings;

		/// <summary>
		/// May stay null when no converter is given, and it is passed to the writer unchanged.
		/// </summary>
		private IIndexBitmapConverter bitmapConverter;

		/// <summary>
		/// Width and height stay 0 unless a size or PageSize constructor sets them.
		/// </summary>
		private int deviceWidth;

		private int deviceHeight;

		private FormPresentationMode formPresentationMode;

		private RenderingOptions renderingOptions = new RenderingOptions();

		public TiffDevice(Resolution resolution)
		{
			deviceResolution = resolution;
			tiffSettings = new TiffSettings();
		}

		public TiffDevice(Resolution resolution, TiffSettings settings)
		{
			deviceResolution = resolution;
			tiffSettings = settings;
		}

		public TiffDevice(Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
		{
			deviceResolution = resolution;
			tiffSettings = settings;
			bitmapConverter = converter;
		}

		public TiffDevice(TiffSettings settings)
		{
			deviceResolution = new Resolution(150);
			tiffSettings = settings;
		}

		public TiffDevice(TiffSettings settings, IIndexBitmapConverter converter)
		{
			deviceResolution = new Resolution(150);
			tiffSettings = settings;
			bitmapConverter = converter;
		}

		public TiffDevice()
		{
			deviceResolution = new Resolution(150);
			tiffSettings = new TiffSettings();
		}

		public TiffDevice(int width, int height, Resolution resolution, TiffSettings settings)
		{
			deviceWidth = width;
			deviceHeight = height;
			deviceResolution = resolution;
			tiffSettings = settings;
		}

		public TiffDevice(int width, int height, Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
		{
			deviceWidth = width;
			deviceHeight = height;
			deviceResolution = resolution;
			tiffSettings = settings;
			bitmapConverter = converter;
		}

		public TiffDevice(PageSize pageSize, Resolution resolution, TiffSettings settings)
		{
			float width = pageSize.Width;
			float height = pageSize.Height;
			// Same points-to-pixels rule as ImageDevice: a 595 x 842 page at 100 dpi gives
			// Math.Round(826.39) = 826 by Math.Round(1169.44) = 1169.
			deviceWidth = (int)Math.Round((double)(resolution.X * width / 72f));
			deviceHeight = (int)Math.Round((double)(resolution.Y * height / 72f));
			deviceResolution = resolution;
			tiffSettings = settings;
		}

		public TiffDevice(PageSize pageSize, Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
		{
			float width = pageSize.Width;
			float height = pageSize.Height;
			deviceWidth = (int)Math.Round((double)(resolution.X * width / 72f));
			deviceHeight = (int)Math.Round((double)(resolution.Y * height / 72f));
			deviceResolution = resolution;
			tiffSettings = settings;
			bitmapConverter = converter;
		}

		public RenderingOptions RenderingOptions
		{
			get
			{
				return renderingOptions;
			}
			set
			{
				renderingOptions = value;
			}
		}

		public FormPresentationMode FormPresentationMode
		{
			get
			{
				return formPresentationMode;
			}
			set
			{
				formPresentationMode = value;
			}
		}

		public TiffSettings Settings => tiffSettings;

		public Resolution Resolution => deviceResolution;

		public void BinarizeBradley(Stream inputImageStream, Stream outputImageStream, double threshold)
		{
			SelneNo.RasterImage rasterImage = null;
			if (inputImageStream == null)
			{
				throw new ArgumentNullException("inputImageStream");
			}
			if (outputImageStream == null)
			{
				throw new ArgumentNullException("outputImageStream");
			}
			// Both ends of the range are allowed: 0.0 and 1.0 pass, while 1.2 or -0.1 throw.
			if (threshold < 0.0 || threshold > 1.0)
			{
				throw new PdfException("Threshold is out of range. It should be between 0 and 1.");
			}
			try
			{
				SelneNo.Image loadedImage = SelneNo.Image.Load(inputImageStream);
				rasterImage = loadedImage as SelneNo.RasterImage;
				// rasterImage is still null at this throw, so the loaded image is disposed here
				// and the finally block does not dispose it a second time.
				if (rasterImage == null)
				{
					((IDisposable)loadedImage).Dispose();
					throw new PdfException("The input stream does not contain a raster image.");
				}
				rasterImage.BinarizeBradley(threshold);
				rasterImage.Save(outputImageStream);
			}
			finally
			{
				if (rasterImage != null)
				{
					((IDisposable)rasterImage).Dispose();
				}
			}
		}

		public override void Process(Document document, int fromPage, int toPage, Stream output)
		{
			if (document == null)
			{
				throw new NullReferenceException("document");
			}
			Document = document;
			// The page range is inclusive. When fromPage exceeds toPage, no frames are written,
			// but fgbm is still called on the writer.
			WritePages(document, GetPageNumbers(fromPage, toPage), output);
		}

		internal void WritePages(Document document, IList<int> pageNumbers, Stream output)
		{
			TiffEncoderOptions encoderOptions = CreateEncoderOptions();
			// The writer keeps the first frame it gets until it is finished and disposed, so that
			// bitmap is released after the writer; every other bitmap is released once handled.
			Bitmap firstFrame = null;
			try
			{
			using (TiffFrameWriter writer = new TiffFrameWriter(output, encoderOptions, deviceResolution.X, deviceResolution.Y, bitmapConverter))
			{
				try
				{
					foreach (int item in pageNumbers)
					{
						Bitmap bitmap = null;
						// A page that indexes to null is skipped and produces no frame.
						Page page = document.Pages[item];
						if (page == null)
						{
							continue;
						}
						ContentStream contentStream;
						using (IDocumentState state = CreatePageRenderer(page).emwd(out contentStream))
						{
							bitmap = ((BitmapRenderedPage)state).GetTokens().__n2840b1267dc65240c5dd9b1f();
							// A page is left out only when SkipBlankPages is on and
							// contentStream.cdeg().bory(1E-05, bitmap) returns true; otherwise it
							// becomes a frame.
							if (!tiffSettings.SkipBlankPages || !contentStream.cdeg().bory(1E-05, bitmap))
							{
								writer.fgbl(bitmap);
								if (firstFrame == null)
								{
									firstFrame = bitmap;
								}
							}
							// Skipped bitmaps and every written bitmap after the first are
							// disposed here. Only the bitmap held in firstFrame is kept.
							if (bitmap != firstFrame)
							{
								bitmap.Dispose();
							}
						}
					}
				}
				finally
				{
					// fgbm sits in finally so it runs even when rendering or writing a page
					// throws, and it runs before the using block disposes the writer.
					writer.fgbm();
				}
			}
			}
			finally
			{
				if (firstFrame != null)
				{
					firstFrame.Dispose();
				}
			}
		}

		private List<int> GetPageNumbers(int from, int to)
		{
			List<int> list = new List<int>();
			// Example: from 3 to 5 gives [3, 4, 5], and from 5 to 3 gives an empty list. The
			// numbers are not checked against the page count.
			for (int i = from; i <= to; i++)
			{
				list.Add(i);
			}
			return list;
		}

		private TiffEncoderOptions CreateEncoderOptions()
		{
			CompressionType compression = tiffSettings.Compression;
			// Any CompressionType outside these five cases throws ArgumentOutOfRangeException
			// while options are being built, which happens before the writer opens the stream.
			TiffCompressionCode compressionType = compression switch
			{
				CompressionType.LZW => TiffCompressionCode.Lzw, 
				CompressionType.CCITT4 => TiffCompressionCode.Ccitt4, 
				CompressionType.CCITT3 => TiffCompressionCode.Ccitt3, 
				CompressionType.RLE => TiffCompressionCode.Rle, 
				CompressionType.None => TiffCompressionCode.None, 
				_ => throw new ArgumentOutOfRangeException(), 
			};
			// The margin values are copied into EncoderMargins, so Settings.Margins must not be
			// null here.
			EncoderMargins margins = new EncoderMargins(tiffSettings.Margins.Left, tiffSettings.Margins.Right, tiffSettings.Margins.Top, tiffSettings.Margins.Bottom);
			PixelFormat2 colorDepth = PixelFormat2.Default;
			ColorDepth depth = tiffSettings.Depth;
			switch (depth)
			{
			case ColorDepth.Default:
				colorDepth = PixelFormat2.Default;
				break;
			case ColorDepth.Format24bpp:
				colorDepth = PixelFormat2.Format24bppRgb;
				// Choosing 24 bpp also calls hdmj(true) on the device's own RenderingOptions
				// object. The change stays on that object for later calls and for anything else
				// that holds it.
				RenderingOptions.hdmj(true);
				break;
			case ColorDepth.Format1bpp:
				colorDepth = PixelFormat2.Format1bppIndexed;
				break;
			case ColorDepth.Format4bpp:
				colorDepth = PixelFormat2.Format4bppIndexed;
				break;
			case ColorDepth.Format8bpp:
				colorDepth = PixelFormat2.Format8bppIndexed;
				break;
			}
			// ShapeType is cast straight to ShapeKind, so the two enums' underlying values must
			// line up.
			ShapeKind shape = (ShapeKind)tiffSettings.Shape;
			TiffEncoderOptions options = new TiffEncoderOptions(compressionType, colorDepth, margins, tiffSettings.SkipBlankPages, shape);
			options.btgk(tiffSettings.Brightness);
			return options;
		}

		private PageRenderer CreatePageRenderer(Page inputPage)
		{
			Point origin = new Point(0.0, 0.0);
			int width = deviceWidth;
			int height = deviceHeight;
			// The renderer gets its own copy of the Resolution, while the writer keeps reading
			// deviceResolution.
			Resolution imageResolution = new Resolution(deviceResolution.X, deviceResolution.Y);
			FormPresentationMode presentationMode = FormPresentationMode;
			RenderingOptions options = RenderingOptions;
			// The coordinate type comes from the TIFF settings, not from a device property.
			PageCoordinateType coordinateType = tiffSettings.CoordinateType;
			return new PageRenderer(inputPage, origin, width, height, imageResolution, presentationMode, options, coordinateType);
		}

		public override void Process(Page page, Stream output)
		{
			if (page == null)
			{
				throw new NullReferenceException("page");
			}
			TiffEncoderOptions encoderOptions = CreateEncoderOptions();
			// The writer keeps the frame until it is finished and disposed, so the bitmap is
			// released after the writer.
			Bitmap bitmap = null;
			try
			{
			using TiffFrameWriter writer = new TiffFrameWriter(output, encoderOptions, deviceResolution.X, deviceResolution.Y, bitmapConverter);
			try
			{
				ContentStream contentStream;
				using (IDocumentState state = CreatePageRenderer(page).emwd(out contentStream))
				{
					// Unlike the document path, this path makes no blank-page check: the single
					// rendered page is written as one frame.
					bitmap = ((BitmapRenderedPage)state).GetTokens().__n2840b1267dc65240c5dd9b1f();
					writer.fgbl(bitmap);
				}
			}
			finally
			{
				writer.fgbm();
			}
			}
			finally
			{
				if (bitmap != null)
				{
					bitmap.Dispose();
				}
			}
		}

		public int Width => deviceWidth;

		public int Height => deviceHeight;
	}
}
