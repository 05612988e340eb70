/*
 * Base for raster devices. Each constructor fixes a resolution and, optionally, a pixel size.
 * RenderPage passes these, plus the settable coordinate type, form mode and rendering options,
 * into a PageRenderer2 and returns the ICanvasContext from einc. Subclasses call RenderPage from
 * Process and encode the canvas, while GetBitmap returns a bitmap taken from the canvas. The
 * caller owns the returned context and must dispose it, as each subclass does with a using block.
 * Properties are read at render time, so they must be set before Process or GetBitmap.
 */
using System;
using System.Drawing;

namespace DraneZo.Devices
{
	public abstract class ImageDevice : PageDevice
	{
		private readonly int pixelWidth;

		private readonly int pixelHeight;

		private bool clipping;

		private readonly Point pageOrigin = new Point(0.0, 0.0);

		/// <summary>
		/// Set to 150 on both axes when a constructor is given no resolution.
		/// </summary>
		private readonly Resolution deviceResolution;

		private readonly float scaleFactor = 1f;

		private readonly int targetWidth;

		private readonly int targetHeight;

		private readonly int rotationAngle;

		private System.Drawing.Rectangle targetRegion;

		private bool isGrayscale;

		private VerticalAlignment vAlignment;

		private HorizontalAlignment hAlignment;

		private FormPresentationMode formMode;

		private RenderingOptions renderingOptions = new RenderingOptions();

		private PageCoordinateType coordinateType = PageCoordinateType.CropBox;

		public PageCoordinateType CoordinateType
		{
			get
			{
				return coordinateType;
			}
			set
			{
				coordinateType = value;
			}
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
				return formMode;
			}
			set
			{
				formMode = value;
			}
		}

		public Resolution Resolution => deviceResolution;

		public int Width => pixelWidth;

		public int Height => pixelHeight;

		public ImageDevice()
		{
			deviceResolution = new Resolution(150);
		}

		public ImageDevice(Resolution resolution)
		{
			deviceResolution = resolution;
		}

		public ImageDevice(int width, int height, Resolution resolution)
		{
			pixelWidth = width;
			pixelHeight = height;
			deviceResolution = resolution;
		}

		public ImageDevice(PageSize pageSize, Resolution resolution)
		{
			float width = pageSize.Width;
			float height = pageSize.Height;
			// Converts page units, at 72 per inch, to pixels. A 595 x 842 size at 150 gives
			// round(150*595/72) = 1240 by round(150*842/72) = 1754.
			pixelWidth = (int)Math.Round((float)resolution.X * width / 72f);
			pixelHeight = (int)Math.Round((float)resolution.Y * height / 72f);
			deviceResolution = resolution;
		}

		/// <summary>
		/// Feeds only the Graphics overload of RenderPage. It sets neither pixelWidth nor
		/// pixelHeight, so Width and Height stay 0 for devices built this way.
		/// </summary>
		internal ImageDevice(Point origin, int width, int height, System.Drawing.Rectangle region, float scale, Resolution resolution, int rotation, bool clip, VerticalAlignment verticalAlignment, HorizontalAlignment horizontalAlignment, bool grayscale)
		{
			clipping = clip;
			pageOrigin = origin;
			deviceResolution = resolution;
			scaleFactor = scale;
			targetWidth = width;
			targetHeight = height;
			rotationAngle = rotation;
			targetRegion = region;
			isGrayscale = grayscale;
			vAlignment = verticalAlignment;
			hAlignment = horizontalAlignment;
		}

		/// <summary>
		/// This overload passes only origin, size, resolution and the three settable options.
		/// Target size, region, scale, rotation, clipping, alignment and grayscale are ignored.
		/// </summary>
		internal ICanvasContext RenderPage(Page page)
		{
			if (page == null)
			{
				throw new NullReferenceException("page");
			}
			Page page2 = page;
			Point origin = pageOrigin;
			int width = Width;
			int height = Height;
			Resolution resolution = Resolution;
			return new PageRenderer2(page2, origin, width, height, resolution, FormPresentationMode, RenderingOptions, coordinateType).einc();
		}

		internal ICanvasContext RenderPage(Page page, System.Drawing.Graphics graphics)
		{
			if (page == null)
			{
				throw new NullReferenceException("page");
			}
			Page page2 = page;
			Point origin = pageOrigin;
			int width = Width;
			int height = Height;
			int x = targetWidth;
			int y = targetHeight;
			System.Drawing.Rectangle region = targetRegion;
			float scale = scaleFactor;
			Resolution resolution = Resolution;
			int rotation = rotationAngle;
			System.Drawing.Graphics graphics2 = graphics;
			bool clip = clipping;
			VerticalAlignment verticalAlignment = vAlignment;
			HorizontalAlignment horizontalAlignment = hAlignment;
			bool grayscale = isGrayscale;
			return new PageRenderer2(page2, origin, width, height, x, y, region, scale, resolution, rotation, graphics2, clip, verticalAlignment, horizontalAlignment, grayscale, FormPresentationMode, RenderingOptions, coordinateType).einc();
		}

		public Bitmap GetBitmap(Page page)
		{
			Bitmap result = default(Bitmap);
			using (ICanvasContext image = RenderPage(page))
			{
				// The bitmap is taken before the using block disposes the context, and the caller
				// owns it.
				result = image.GetCanvas().__n40506b8c81079fb611ef5424();
			}
			return result;
		}
	}
}
