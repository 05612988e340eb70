/*
 * Holds the shared setup for devices that turn a page into a raster image: pixel size, resolution,
 * and rendering, form and coordinate options. Subclasses call RenderPage, which hands these fields
 * to a PageRenderer and returns the IDocumentState from its emwd call. GetBitmap and the
 * subclasses' Process methods then read the bitmap or tokens from that state. The internal
 * constructor also sets crop, scale, rotation, label and hinting values, and only the Graphics
 * overload of RenderPage passes those on.
 */
namespace DraneZo.Devices
{
	public abstract class ImageDevice : PageDevice
	{
		private readonly int deviceWidth;

		private readonly int deviceHeight;

		/// <summary>
		/// Origin stays at (0, 0) unless the internal constructor supplies other coordinates.
		/// </summary>
		private readonly DraneZo.Point origin = new DraneZo.Point(0.0, 0.0);

		private bool includeLabel;

		private readonly float scale = 1f;

		private readonly DraneZo.Devices.Resolution deviceResolution;

		private readonly int cropOffsetX;

		private readonly int cropOffsetY;

		private readonly int rotation;

		private System.Drawing.Rectangle cropRectangle;

		private bool textHinting;

		private VerticalAlignment labelVerticalAlignment;

		private HorizontalAlignment labelHorizontalAlignment;

		private RenderingOptions renderingOptions = new RenderingOptions();

		private PageCoordinateType coordinateType = PageCoordinateType.CropBox;

		private FormPresentationMode formPresentationMode;

		public ImageDevice()
		{
			// With no resolution given, 150 is used for both axes, and width and height stay 0.
			deviceResolution = new DraneZo.Devices.Resolution(150);
		}

		public ImageDevice(DraneZo.Devices.Resolution resolution)
		{
			deviceResolution = resolution;
		}

		public ImageDevice(int width, int height, DraneZo.Devices.Resolution resolution)
		{
			deviceWidth = width;
			deviceHeight = height;
			deviceResolution = resolution;
		}

		public ImageDevice(PageSize pageSize, DraneZo.Devices.Resolution resolution)
		{
			float width = pageSize.Width;
			float height = pageSize.Height;
			// Page sizes are in 1/72-inch units, so pixels = dpi * size / 72, rounded. A 612 x 792
			// page at 150 dpi gives 612*150/72 = 1275 by 792*150/72 = 1650. The size is fixed
			// here, so later edits to resolution.X or resolution.Y change Resolution but not Width
			// or Height.
			deviceWidth = (int)System.Math.Round((double)(resolution.X * width / 72f));
			deviceHeight = (int)System.Math.Round((double)(resolution.Y * height / 72f));
			deviceResolution = resolution;
		}

		internal ImageDevice(DraneZo.Point coordinates, int cropX, int cropY, System.Drawing.Rectangle cropBox, float scaleFactor, DraneZo.Devices.Resolution imageResolution, int rotationAngle, bool needIncludeLabel, VerticalAlignment verticalAlignment, HorizontalAlignment horizontalAlignment, bool useTextHinting)
		{
			includeLabel = needIncludeLabel;
			origin = coordinates;
			deviceResolution = imageResolution;
			scale = scaleFactor;
			cropOffsetX = cropX;
			cropOffsetY = cropY;
			rotation = rotationAngle;
			cropRectangle = cropBox;
			textHinting = useTextHinting;
			labelVerticalAlignment = verticalAlignment;
			labelHorizontalAlignment = horizontalAlignment;
		}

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
				return formPresentationMode;
			}
			set
			{
				formPresentationMode = value;
			}
		}

		public DraneZo.Devices.Resolution Resolution => deviceResolution;

		public int Width => deviceWidth;

		public int Height => deviceHeight;

		internal IDocumentState RenderPage(Page inputPage)
		{
			if (inputPage == null)
			{
				throw new System.NullReferenceException("inputPage");
			}
			// This overload passes no crop, scale, rotation, label or hinting values, so those
			// fields from the internal constructor have no effect on it.
			return new PageRenderer(inputPage, origin, Width, Height, Resolution, FormPresentationMode, RenderingOptions, coordinateType).emwd();
		}

		internal IDocumentState RenderPage(Page inputPage, System.Drawing.Graphics graphics)
		{
			if (inputPage == null)
			{
				throw new System.NullReferenceException("inputPage");
			}
			return new PageRenderer(inputPage, origin, Width, Height, cropOffsetX, cropOffsetY, cropRectangle, scale, Resolution, rotation, graphics, includeLabel, labelVerticalAlignment, labelHorizontalAlignment, textHinting, FormPresentationMode, RenderingOptions, coordinateType).emwd();
		}

		public System.Drawing.Bitmap GetBitmap(Page page)
		{
			using IDocumentState state = RenderPage(page);
			// The state is disposed when the method returns, and the caller gets the bitmap taken
			// from its tokens.
			System.Drawing.Bitmap result = state.GetTokens().__n2840b1267dc65240c5dd9b1f();
			return result;
		}
	}
}
