/*
 * Renders document pages through PageRenderer2 at this device's resolution and pixel size, and
 * writes each bitmap as a frame to a TiffFrameWriter. The writer's compression, colour depth,
 * margins, shape and brightness come from TiffSettings via CreateSaveOptions. Process(Document,
 * ...) expands an inclusive page range for ProcessPages, which can drop pages that fail a blank
 * test, while Process(Page, ...) renders a single page. Both build save options before any
 * renderer and call fwbe before the writer is disposed. BinarizeBradley works on an image stream
 * and shares no state with rendering.
 */
using SelneNo;
using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Devices
{
	public sealed class TiffDevice : DocumentDevice
	{
		private Resolution deviceResolution;

		private TiffSettings tiffSettings;

		/// <summary>
		/// Stays null when a constructor takes no converter, and is passed to the writer as given.
		/// </summary>
		private IIndexBitmapConverter bitmapConverter;

		/// <summary>
		/// Stays 0 unless a size or PageSize constructor sets it, and is handed to PageRenderer2 as
		/// is.
		/// </summary>
		private int pixelWidth;

		private int pixelHeight;

		private FormPresentationMode formMode;

		private RenderingOptions renderingOptions = new RenderingOptions();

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
				return formMode;
			}
			set
			{
				formMode = value;
			}
		}

		public TiffSettings Settings => tiffSettings;

		public Resolution Resolution => deviceResolution;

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
			pixelWidth = width;
			pixelHeight = height;
			deviceResolution = resolution;
			tiffSettings = settings;
		}

		public TiffDevice(int width, int height, Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
		{
			pixelWidth = width;
			pixelHeight = height;
			deviceResolution = resolution;
			tiffSettings = settings;
			bitmapConverter = converter;
		}

		public TiffDevice(PageSize pageSize, Resolution resolution, TiffSettings settings)
		{
			float width = pageSize.Width;
			float height = pageSize.Height;
			// Uses the same conversion as ImageDevice. For example, 612 units wide at 200 gives
			// round(200*612/72) = 1700 pixels.
			pixelWidth = (int)Math.Round((float)resolution.X * width / 72f);
			pixelHeight = (int)Math.Round((float)resolution.Y * height / 72f);
			deviceResolution = resolution;
			tiffSettings = settings;
		}

		public TiffDevice(PageSize pageSize, Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
		{
			float width = pageSize.Width;
			float height = pageSize.Height;
			pixelWidth = (int)Math.Round((float)resolution.X * width / 72f);
			pixelHeight = (int)Math.Round((float)resolution.Y * height / 72f);
			deviceResolution = resolution;
			tiffSettings = settings;
			bitmapConverter = converter;
		}

		/// <summary>
		/// Binarizes an image loaded through SelneNo and saves it to the output stream.
		/// </summary>
		public void BinarizeBradley(Stream inputImageStream, Stream outputImageStream, double threshold)
		{
			// Arguments are checked before loading, and threshold must lie in 0 to 1 inclusive,
			// otherwise a PdfException is thrown.
			if (inputImageStream == null)
			{
				throw new ArgumentNullException("inputImageStream");
			}
			if (outputImageStream == null)
			{
				throw new ArgumentNullException("outputImageStream");
			}
			if (threshold < 0.0 || threshold > 1.0)
			{
				throw new PdfException("threshold");
			}
			SelneNo.Image loadedImage = SelneNo.Image.Load(inputImageStream);
			RasterImage rasterImage = loadedImage as RasterImage;
			// The loaded image is disposed in the finally block even when it is not a raster image
			// and the exception is raised.
			try
			{
				if (rasterImage == null)
				{
					throw new PdfException("Input image is not a raster image!");
				}
				ResourceReleaser.exzf(rasterImage);
				rasterImage.BinarizeBradley(threshold);
				rasterImage.Save(outputImageStream);
			}
			finally
			{
				if (loadedImage != null)
				{
					((IDisposable)loadedImage).Dispose();
				}
			}
		}

		/// <summary>
		/// Stores the document in the inherited Document property, then renders pages fromPage
		/// through toPage.
		/// </summary>
		public override void Process(Document document, int fromPage, int toPage, Stream output)
		{
			if (document == null)
			{
				throw new NullReferenceException("document");
			}
			Document = document;
			ProcessPages(document, GetPageNumbers(fromPage, toPage), output);
		}

		internal void ProcessPages(Document document, IList<int> pageNumbers, Stream output)
		{
			// This must run before CreateRenderer. For 24bpp depth, CreateSaveOptions calls
			// hijr(true) on the same RenderingOptions object the renderer receives, and that
			// change stays on the device for later calls.
			TiffSaveOptions options = CreateSaveOptions();
			ICanvasContext canvas = null;
			// The writer keeps the first frame it gets until it is finished and disposed, so that
			// bitmap is released after the writer; every other bitmap is released once handled.
			System.Drawing.Bitmap firstFrame = null;
			try
			{
			using (TiffFrameWriter writer = new TiffFrameWriter(output, options, deviceResolution.X, deviceResolution.Y, bitmapConverter))
			{
				try
				{
					foreach (int pageNumber in pageNumbers)
					{
						System.Drawing.Bitmap bitmap = null;
						// Page numbers are used directly as indexes into document.Pages, and a
						// null page is skipped without writing a frame.
						Page page = document.Pages[pageNumber];
						if (page != null)
						{
							canvas = CreateRenderer(page).einc(out var matrixBuilder);
							try
							{
								bitmap = canvas.GetCanvas().__n40506b8c81079fb611ef5424();
								// With SkipBlankPages off, every rendered page is written. With it
								// on, a page is written only when cvjy, called on the matrix
								// builder's aqtz result, returns false for this bitmap at
								// tolerance 1E-05.
								if (!tiffSettings.SkipBlankPages || !matrixBuilder.aqtz().cvjy(1E-05, bitmap))
								{
									writer.fwbd(bitmap);
									if (firstFrame == null)
									{
										firstFrame = bitmap;
									}
								}
								// A bitmap that was skipped, or written after the first frame, is
								// disposed here right away.
								if (bitmap != firstFrame)
								{
									bitmap.Dispose();
								}
							}
							finally
							{
								if (canvas != null)
								{
									canvas.Dispose();
								}
							}
						}
					}
				}
				finally
				{
					// Runs even when rendering throws, so fwbe always precedes the writer's
					// disposal. With an empty page list, it is called with no frames written.
					writer.fwbe();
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

		/// <summary>
		/// Builds an inclusive range: 2 and 4 give [2, 3, 4], and a fromPage greater than toPage
		/// gives an empty list.
		/// </summary>
		private List<int> GetPageNumbers(int fromPage, int toPage)
		{
			List<int> list = new List<int>();
			for (int i = fromPage; i <= toPage; i++)
			{
				list.Add(i);
			}
			return list;
		}

		private TiffSaveOptions CreateSaveOptions()
		{
			TiffCompression compression;
			// Any compression value outside the five handled cases throws
			// ArgumentOutOfRangeException.
			switch (tiffSettings.Compression)
			{
			case CompressionType.LZW:
				compression = TiffCompression.LZW;
				break;
			case CompressionType.CCITT4:
				compression = TiffCompression.CCITT4;
				break;
			case CompressionType.CCITT3:
				compression = TiffCompression.CCITT3;
				break;
			case CompressionType.RLE:
				compression = TiffCompression.RLE;
				break;
			case CompressionType.None:
				compression = TiffCompression.None;
				break;
			default:
				throw new ArgumentOutOfRangeException();
			}
			PageMargins margins = new PageMargins(tiffSettings.Margins.Left, tiffSettings.Margins.Right, tiffSettings.Margins.Top, tiffSettings.Margins.Bottom);
			PixelFormat2 format = PixelFormat2.Undefined;
			// Depth values not listed keep Undefined, the same as Default.
			switch (tiffSettings.Depth)
			{
			case ColorDepth.Default:
				format = PixelFormat2.Undefined;
				break;
			case ColorDepth.Format24bpp:
				format = PixelFormat2.Format24bppRgb;
				RenderingOptions.hijr(true);
				break;
			case ColorDepth.Format1bpp:
				format = PixelFormat2.Format1bppIndexed;
				break;
			case ColorDepth.Format4bpp:
				format = PixelFormat2.Format4bppIndexed;
				break;
			case ColorDepth.Format8bpp:
				format = PixelFormat2.Format8bppIndexed;
				break;
			}
			// The cast maps ShapeType to ShapeFormat by numeric value, so the two enums must keep
			// matching members in the same order.
			ShapeFormat shape = (ShapeFormat)tiffSettings.Shape;
			TiffSaveOptions options = new TiffSaveOptions(compression, format, margins, tiffSettings.SkipBlankPages, shape);
			options.cmxd(tiffSettings.Brightness);
			return options;
		}

		private PageRenderer2 CreateRenderer(Page page)
		{
			Page page2 = page;
			// The resolution is copied into a new Resolution, and the coordinate type comes from
			// tiffSettings rather than from a device property.
			return new PageRenderer2(page2, new Point(0.0, 0.0), pixelWidth, pixelHeight, new Resolution(deviceResolution.X, deviceResolution.Y), FormPresentationMode, RenderingOptions, tiffSettings.CoordinateType);
		}

		public override void Process(Page page, Stream output)
		{
			if (page == null)
			{
				throw new NullReferenceException("page");
			}
			TiffSaveOptions options = CreateSaveOptions();
			ICanvasContext canvas = null;
			// The writer keeps the frame until it is finished and disposed, so the bitmap is
			// released after the writer.
			System.Drawing.Bitmap bitmap = null;
			try
			{
			using (TiffFrameWriter writer = new TiffFrameWriter(output, options, deviceResolution.X, deviceResolution.Y, bitmapConverter))
			{
				try
				{
					// The second output of einc is discarded, so the blank test that ProcessPages
					// applies is not run here and the bitmap always reaches fwbd.
					ICanvasContext renderedCanvas = (canvas = CreateRenderer(page).einc(out var _));
					try
					{
						bitmap = canvas.GetCanvas().__n40506b8c81079fb611ef5424();
						writer.fwbd(bitmap);
					}
					finally
					{
						if (renderedCanvas != null)
						{
							renderedCanvas.Dispose();
						}
					}
				}
				finally
				{
					writer.fwbe();
				}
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

		public int Width => pixelWidth;

		public int Height => pixelHeight;
	}
}
