using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Devices
{
	/// <summary>
	/// Provides Ability To Render Each Page Of The PDF File To One TIFF Files.
	/// </summary>
	public sealed class TiffDevice : DocumentDevice
	{
		// Fields
		private Resolution resolution;
		private TiffSettings settings;
		private RenderingOptions renderingOptions = new RenderingOptions();
		private FormPresentationMode formPresentationMode;
		/// <summary>
		/// This stays null when a constructor without a converter is used, and it is passed to
		/// every TiffFrameWriter as is.
		/// </summary>
		private IIndexBitmapConverter converter;
		private int imageHeight;
		private int imageWidth;

		// Methods
		/// <summary>
		/// Initializes A New Instance Of The TiffDevice Class.
		/// </summary>
		/// <param name="resolution">Specifies Resolution for the output image.</param>
		public TiffDevice(Resolution resolution)
		{
			this.resolution = resolution;
			settings = new TiffSettings();
		}

		/// <summary>
		/// Initializes A New Instance Of The TiffDevice Class.
		/// </summary>
		/// <param name="resolution">Specifies Resolution for the output image</param>
		/// <param name="settings">Specifies settings for the output image</param>
		public TiffDevice(Resolution resolution, TiffSettings settings)
		{
			this.resolution = resolution;
			this.settings = settings;
		}

		/// <summary>
		/// Initializes A New Instance Of The TiffDevice Class.
		/// </summary>
		/// <param name="resolution">Specifies Resolution for the output image</param>
		/// <param name="settings">Specifies settings for the output image</param>
		/// <param name="converter">converter instance</param>
		public TiffDevice(Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
		{
			this.resolution = resolution;
			this.settings = settings;
			this.converter = converter;
		}

		/// <summary>
		/// Initializes A New Instance Of The TiffDevice Class.
		/// </summary>
		/// <param name="settings">Specifies settings for the output image.</param>
		public TiffDevice(TiffSettings settings)
		{
			this.resolution = new Resolution(150);
			this.settings = settings;
		}

		/// <summary>
		/// Initializes A New Instance Of The TiffDevice Class.
		/// </summary>
		/// <param name="settings">Specifies settings for the output image</param>
		/// <param name="converter">converter instance</param>
		public TiffDevice(TiffSettings settings, IIndexBitmapConverter converter)
		{
			this.resolution = new Resolution(150);
			this.settings = settings;
			this.converter = converter;
		}

		/// <summary>
		/// Initializes A New Instance Of The TiffDevice Class.
		/// </summary>
		public TiffDevice()
		{
			resolution = new Resolution(150);
			settings = new TiffSettings();
		}

		/// <summary>
		/// Initializes A New Instance Of The TiffDevice Class.
		/// </summary>
		/// <param name="width">Width of the image in points</param>
		/// <param name="height">Height of the image in points</param>
		/// <param name="resolution">Specifies Resolution for the output image</param>
		/// <param name="settings">Specifies settings for the output image</param>
		public TiffDevice(int width, int height, Resolution resolution, TiffSettings settings)
		{
			// The int sizes go straight to the renderer, while the PageSize constructors convert
			// points to pixels at the given resolution.
			this.imageWidth = width;
			this.imageHeight = height;
			this.resolution = resolution;
			this.settings = settings;
		}

		/// <summary>
		/// Initializes A New Instance Of The TiffDevice Class.
		/// </summary>
		/// <param name="width">Width of the image in points</param>
		/// <param name="height">Height of the image in points</param>
		/// <param name="resolution">Specifies Resolution for the output image</param>
		/// <param name="settings">Specifies settings for the output image</param>
		/// <param name="converter">converter instance</param>
		public TiffDevice(int width, int height, Resolution resolution, TiffSettings settings,
			IIndexBitmapConverter converter)
		{
			this.imageWidth = width;
			this.imageHeight = height;
			this.resolution = resolution;
			this.settings = settings;
			this.converter = converter;
		}

		/// <summary>
		/// Initializes A New Instance Of The TiffDevice Class.
		/// </summary>
		/// <param name="pageSize">Page size</param>
		/// <param name="resolution">Specifies Resolution for the output image</param>
		/// <param name="settings">Specifies settings for the output image</param>
		public TiffDevice(PageSize pageSize, Resolution resolution, TiffSettings settings)
		{
			float width = pageSize.Width;
			float height = pageSize.Height;
			// This uses the same rule as ImageDevice. For example, 595 by 842 points at 200 ppi
			// gives round(1652.8) = 1653 by round(2338.9) = 2339 pixels.
			this.imageWidth = (int) Math.Round((double) ((resolution.X*width)/72f));
			this.imageHeight = (int) Math.Round((double) ((resolution.Y*height)/72f));
			this.resolution = resolution;
			this.settings = settings;
		}

		/// <summary>
		/// Initializes A New Instance Of The TiffDevice Class.
		/// </summary>
		/// <param name="pageSize">Page size</param>
		/// <param name="resolution">Specifies Resolution for the output image</param>
		/// <param name="settings">Specifies settings for the output image</param>
		/// <param name="converter">converter instance</param>
		public TiffDevice(PageSize pageSize, Resolution resolution, TiffSettings settings,
			IIndexBitmapConverter converter)
		{
			float width = pageSize.Width;
			float height = pageSize.Height;
			this.imageWidth = (int) Math.Round((double) ((resolution.X*width)/72f));
			this.imageHeight = (int) Math.Round((double) ((resolution.Y*height)/72f));
			this.resolution = resolution;
			this.settings = settings;
			this.converter = converter;
		}

		/// <summary>
		/// Gets Or Sets Rendering Options
		/// </summary>
		public RenderingOptions RenderingOptions
		{
			get { return renderingOptions; }
			set { renderingOptions = value; }
		}

		/// <summary>
		/// Gets or sets form presentation mode
		/// </summary>
		public FormPresentationMode FormPresentationMode
		{
			get { return formPresentationMode; }
			set { formPresentationMode = value; }
		}

		/// <summary>
		/// Gets Settings
		/// </summary>
		public TiffSettings Settings
		{
			get { return settings; }
		}

		/// <summary>
		/// Gets Resolution
		/// </summary>
		public Resolution Resolution
		{
			get { return resolution; }
		}

		/// <summary>
		/// Binarize an image by using the Bradley adaptive threshold technique
		/// </summary>
		/// <param name="inputImageStream">Input stream instance with image data</param>
		/// <param name="outputImageStream">Output stream instance with image data</param>
		/// <param name="threshold">Threshold level for binarization</param>
		public void BinarizeBradley(Stream inputImageStream, Stream outputImageStream, double threshold)
		{
			if (inputImageStream == null)
			{
				throw new ArgumentNullException(ResourceStrings.GetString(937259319));
			}
			if (outputImageStream == null)
			{
				throw new ArgumentNullException(ResourceStrings.GetString(937259724));
			}
			// The threshold must lie in 0 to 1, inclusive at both ends.
			if ((threshold < 0.0) || (threshold > 1.0))
			{
				throw new PdfException(ResourceStrings.GetString(937259737));
			}
			// The as-cast yields null when the loaded image is not a raster image, and
			// Guard.NotNull rejects that before binarizing.
			using (SelneNo.Image loaded = SelneNo.Image.Load(inputImageStream))
			{
				var rasterImage = loaded as SelneNo.RasterImage;
				Guard.NotNull(rasterImage);
				rasterImage.BinarizeBradley(threshold);
				rasterImage.Save(outputImageStream);
			}
		}

		//--------------------------------------------------------------------------------------
		/// <summary>
		/// The Process Method Renders The Document To The Specified Streams.
		/// </summary>
		/// <param name="document" Document Is The Object For Rendering.></param>
		/// <param name="fromPage" Is Initial Page Number For Process.></param>
		/// <param name="toPage" Is An Ending Page Number For Process.></param>
		/// <param name="output" >Is The Stream To Which Document Will Be Rendered To.</param>
		public override void Process(Document document, int fromPage, int toPage, Stream output)
		{
			if (document == null)
			{
				throw new NullReferenceException(ResourceStrings.GetString(937259660));
			}
			base.Document = document;
			// Page numbers are used as given, so fromPage 2 and toPage 4 render pages 2, 3 and 4.
			this.WriteDocument(document, this.GetPageNumbers(fromPage, toPage), output);
		}

		internal void WriteDocument(Document document, IList<int> pageNumbers, Stream output)
		{
			TiffWriterOptions writerOptions = this.CreateWriterOptions();
			IRenderContext renderContext = null;
			// The writer keeps the first frame it gets until it is finished and disposed, so that
			// bitmap is released after the writer; every other bitmap is released once handled.
			System.Drawing.Bitmap firstFrame = null;
			try
			{
			// A single writer receives all pages, so frames follow the order of pageNumbers in one
			// TIFF stream.
			using (TiffFrameWriter frameWriter = new TiffFrameWriter(output, writerOptions, resolution.X, resolution.Y, this.converter))
			{
				try
				{
					foreach (int pageNumber in pageNumbers)
					{
						System.Drawing.Bitmap bitmap = null;
						Page page = document.Pages[pageNumber];
						// A page slot that returns null is skipped and produces no frame.
						if (page != null)
						{
							PageRenderInfo renderInfo;
							using (renderContext = this.CreateRenderer(page).Render(out renderInfo))
							{
								// The render context must be a TransparentPageRender, or this cast
								// throws InvalidCastException.
								bitmap = ((TransparentPageRender) renderContext).GetBrush().ToBitmap();
								// The blank test, with tolerance 1E-05, runs only when
								// SkipBlankPages is set. Otherwise every rendered page is passed
								// to WriteFrame.
								if (!settings.SkipBlankPages || !renderInfo.GetImageAnalyzer().IsBlank(1E-05, bitmap))
								{
									frameWriter.WriteFrame(bitmap);
									if (firstFrame == null)
									{
										firstFrame = bitmap;
									}
								}
								if (bitmap != firstFrame)
								{
									bitmap.Dispose();
								}
							}
						}
					}
				}
				finally
				{
					// Finish runs in finally, so frames already written are closed out even when a
					// page fails, and it runs before the writer is disposed.
					frameWriter.Finish();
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

		private List<int> GetPageNumbers(int pageFrom, int pageTo)
		{
			List<Int32> list = new List<int>();
			// The range is inclusive. When pageFrom is greater than pageTo the list is empty, and
			// the writer is then finished with no frames.
			for (int i = pageFrom; i <= pageTo; i++)
			{
				list.Add(i);
			}
			return list;
		}

		private TiffWriterOptions CreateWriterOptions()
		{
			TiffCompressionCode compressionType;
			// A compression value outside the five handled cases throws
			// ArgumentOutOfRangeException before anything is rendered.
			switch (this.settings.Compression)
			{
			case CompressionType.LZW:
				compressionType = TiffCompressionCode.Lzw;
				break;
			case CompressionType.CCITT4:
				compressionType = TiffCompressionCode.Ccitt4;
				break;
			case CompressionType.CCITT3:
				compressionType = TiffCompressionCode.Ccitt3;
				break;
			case CompressionType.RLE:
				compressionType = TiffCompressionCode.Rle;
				break;
			case CompressionType.None:
				compressionType = TiffCompressionCode.None;
				break;
			default:
				throw new ArgumentOutOfRangeException();
			}
			// Margins are read on every call, so null Margins in the settings fail at this point.
			MarginValues margins = new MarginValues(settings.Margins.Left, settings.Margins.Right, settings.Margins.Top,
				settings.Margins.Bottom);
			PixelFormat2 pixelFormat = PixelFormat2.Undefined;
			// Depth values not listed leave the pixel format Undefined, the same as Default.
			switch (settings.Depth)
			{
			case ColorDepth.Default:
				pixelFormat = PixelFormat2.Undefined;
				break;
			case ColorDepth.Format24bpp:
				pixelFormat = PixelFormat2.Format24bppRgb;
				// This turns on true colour in the device's RenderingOptions, and it stays on for
				// later calls even after Depth changes.
				RenderingOptions.SetTrueColor(true);
				break;
			case ColorDepth.Format1bpp:
				pixelFormat = PixelFormat2.Format1bppIndexed;
				break;
			case ColorDepth.Format4bpp:
				pixelFormat = PixelFormat2.Format4bppIndexed;
				break;
			case ColorDepth.Format8bpp:
				pixelFormat = PixelFormat2.Format8bppIndexed;
				break;
			}
			// The shape is cast by numeric value, so ShapeType and ShapeTypeCode must keep
			// matching member values.
			ShapeTypeCode shape = (ShapeTypeCode) settings.Shape;
			TiffWriterOptions writerOptions = new TiffWriterOptions(compressionType, pixelFormat, margins,
				settings.SkipBlankPages, shape);
			writerOptions.SetBrightness(settings.Brightness);
			return writerOptions;
		}

		private PageRenderer CreateRenderer(Page page)
		{
			// A fresh Resolution copy is made per page. The coordinate type comes from the
			// settings rather than a device property, and the offset is always zero.
			return new PageRenderer(page, new Point(0d, 0d), this.imageWidth, this.imageHeight, new Resolution(this.resolution.X, this.resolution.Y), this.FormPresentationMode, this.RenderingOptions, this.settings.CoordinateType);
		}

		/// <summary>
		/// The Process Method Renders The Page To The Specified Streams.
		/// </summary>
		/// <param name="page" Page Is The Object For Rendering.></param>
		/// <param name="output" >Is The Stream To Which Page Will Be Rendered.</param>
		public override void Process(Page page, Stream output)
		{
			if (page == null)
			{
				throw new NullReferenceException(ResourceStrings.GetString(937259278));
			}
			// Unlike the document overload, no blank test is made here. The one page goes straight
			// to WriteFrame.
			TiffWriterOptions writerOptions = this.CreateWriterOptions();
			IRenderContext renderContext = null;
			// The writer keeps the frame until it is finished and disposed, so the bitmap is
			// released after the writer.
			System.Drawing.Bitmap bitmap = null;
			try
			{
			using (TiffFrameWriter frameWriter =
				new TiffFrameWriter(output, writerOptions, resolution.X, resolution.Y, this.converter))
			{
				try
				{
					PageRenderInfo renderInfo;
					using (renderContext = this.CreateRenderer(page).Render(out renderInfo))
					{
						bitmap = ((TransparentPageRender) renderContext).GetBrush().ToBitmap();
						frameWriter.WriteFrame(bitmap);
					}
				}
				finally
				{
					frameWriter.Finish();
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

		/// <summary>
		/// Gets Width
		/// </summary>
		public int Width
		{
			get { return imageWidth; }
		}

		/// <summary>
		/// Gets Height
		/// </summary>
		public int Height
		{
			get { return imageHeight; }
		}
	}
}
