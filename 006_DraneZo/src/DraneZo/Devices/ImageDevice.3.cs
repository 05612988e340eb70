using System;
using System.Drawing;

namespace DraneZo.Devices
{
	/// <summary>
	/// It Is Abstract Class For Creating PDF Page Rendering Device. Rendering Device Provides Ability To Control Rendering Of PDF Pages.
	/// </summary>
	public abstract class ImageDevice : PageDevice
	{
		// Fields
		private readonly int _imageHeight;
		private readonly int _imageWidth;
		private bool setRectangle;
		private readonly Resolution resolution;
		private readonly int minX;
		private readonly int minY;
		private readonly int margin;
		private System.Drawing.Rectangle rectangle;
		private bool drawOnGraphics;
		private VerticalAlignment alignmentV;
		private HorizontalAlignment alignmentH;
		private FormPresentationMode formPresentationMode;
		/// <summary>
		/// Offset stays at zero unless the internal constructor supplies one, and every render call
		/// passes it to PageRenderer.
		/// </summary>
		private readonly Point offset = new Point(0d, 0d);
		private readonly float pageWidth = 1f;
		private RenderingOptions renderingOptions = new RenderingOptions();
		private PageCoordinateType coordinateType = PageCoordinateType.CropBox;

		// Methods
		/// <summary>
		/// Initializes A New Instance Of The ImageDevice Class.
		/// </summary>
		public ImageDevice()
		{
			// With no size given, Width and Height stay 0, and 150 ppi is used on both axes.
			resolution = new Resolution(150);
		}

		/// <summary>
		/// Initializes A New Instance Of The ImageDevice Class.
		/// </summary>
		/// <param name="resolution" Is The Resolution Of The Image.>resolution Is The Resolution Of The Image.</param>
		public ImageDevice(Resolution resolution)
		{
			// The Resolution is kept by reference, so a later change to its X or Y changes what
			// this device renders with.
			this.resolution = resolution;
		}

		/// <summary>
		/// Initializes A New Instance Of The ImageDevice Class.
		/// </summary>
		/// <param name="width" Is The Width Of The Rendered Page (in Pixels).>width Is The Width Of The Rendered Page (in Pixels).</param>
		/// <param name="height" Is The Height Of The Rendered Page (in Pixels).>height Is The Height Of The Rendered Page (in Pixels).</param>
		/// <param name="resolution" Is The Resolution Of The Image.>resolution Is The Resolution Of The Image.</param>
		public ImageDevice(int width, int height, Resolution resolution)
		{
			_imageWidth = width;
			_imageHeight = height;
			this.resolution = resolution;
		}

		/// <summary>
		/// Initializes A New Instance Of The ImageDevice Class.
		/// </summary>
		/// <param name="pageSize" Is The Size Of The Rendered Page (in Points, 1/72 Of An Inch).>pageSize Is The Size Of The Rendered Page (in Points, 1/72 Of An Inch).</param>
		/// <param name="resolution" Is The Resolution Of The Image.>resolution Is The Resolution Of The Image.</param>
		public ImageDevice(PageSize pageSize, Resolution resolution)
		{
			float width = pageSize.Width;
			float height = pageSize.Height;
			// Points are 1/72 inch, so pixels = ppi * points / 72. A 612 by 792 point page at 150
			// ppi gives 1275 by 1650 pixels.
			_imageWidth = (int) Math.Round((double) ((resolution.X*width)/72f));
			_imageHeight = (int) Math.Round((double) ((resolution.Y*height)/72f));
			this.resolution = resolution;
		}

		/// <summary>
		/// Only this constructor sets margin, alignment, the clipping rectangle and drawing on a
		/// Graphics. It leaves Width and Height at 0.
		/// </summary>
		internal ImageDevice(Point offset, int minX, int minY, System.Drawing.Rectangle rectangle, float pageWidth,
			Resolution resolution, int margin, bool setRectangle, VerticalAlignment alignmentV,
			HorizontalAlignment alignmentH, bool drawOnGraphics)
		{
			this.setRectangle = setRectangle;
			this.offset = offset;
			this.resolution = resolution;
			this.pageWidth = pageWidth;
			this.minX = minX;
			this.minY = minY;
			this.margin = margin;
			this.rectangle = rectangle;
			this.drawOnGraphics = drawOnGraphics;
			this.alignmentV = alignmentV;
			this.alignmentH = alignmentH;
		}

		/// <summary>
		/// Gets or sets the page coordinate type
		/// </summary>
		public PageCoordinateType CoordinateType
		{
			get { return coordinateType; }
			set { coordinateType = value; }
		}

		/// <summary>
		/// Gets or sets Rendering options
		/// </summary>
		public RenderingOptions RenderingOptions
		{
			get { return renderingOptions; }
			set { renderingOptions = value; }
		}

		/// <summary>
		///  Gets or sets Form presentation mode
		/// </summary>
		public FormPresentationMode FormPresentationMode
		{
			get { return formPresentationMode; }
			set { formPresentationMode = value; }
		}

		/// <summary>
		/// Gets Resolution
		/// </summary>
		public Resolution Resolution
		{
			get { return resolution; }
		}

		/// <summary>
		/// Gets Width
		/// </summary>
		public int Width
		{
			get { return _imageWidth; }
		}

		/// <summary>
		/// Gets Height
		/// </summary>
		public int Height
		{
			get { return _imageHeight; }
		}

		internal IRenderContext RenderPage(Page page)
		{
			// A null page is rejected here, before any renderer is built.
			if (page == null)
			{
				throw new NullReferenceException(ResourceStrings.GetString(937259278));
			}
			return
				new PageRenderer(page, this.offset, Width, Height, Resolution, FormPresentationMode, RenderingOptions,
					coordinateType).Render();
		}

		internal IRenderContext RenderPage(Page page, System.Drawing.Graphics graphics)
		{
			if (page == null)
			{
				throw new NullReferenceException(ResourceStrings.GetString(937259278));
			}
			// Only this overload passes the Graphics and the layout fields set by the internal
			// constructor.
			return
				new PageRenderer(page, this.offset, Width, Height, minX, minY, rectangle, pageWidth, Resolution, margin, graphics,
					setRectangle, alignmentV, alignmentH, drawOnGraphics, FormPresentationMode, RenderingOptions, coordinateType).Render();
		}

		/// <summary>
		/// Converts PDF Page To Bitmap
		/// </summary>
		/// <param name="page">Input pdf page instance</param>
		public Bitmap GetBitmap(Page page)
		{
			Bitmap bitmap;
			// The bitmap is taken before the render context is disposed, and the caller owns the
			// returned Bitmap.
			using (IRenderContext renderContext = this.RenderPage(page))
			{
				bitmap = renderContext.GetBrush().ToBitmap();
			}
			return bitmap;
		}
	}
}
