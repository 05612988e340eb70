/*
 * Holds the options TiffDevice reads when it builds encoder options and page renderers. Field
 * initializers give brightness 0.33, CropBox coordinates and zero margins. The five-argument
 * constructor keeps the first two defaults and replaces the margins with its argument. That
 * argument must not be null, because TiffDevice reads its sides.
 */
namespace DraneZo.Devices
{
	public sealed class TiffSettings
	{
		private bool skipBlank;

		private CompressionType compression;

		private ColorDepth depth;

		private ShapeType shape;

		/// <summary>
		/// Because the field is readonly, the Margins instance cannot be swapped after
		/// construction, but its four sides stay settable.
		/// </summary>
		private readonly Margins pageMargins = new Margins(0, 0, 0, 0);

		private float brightness = 0.33f;

		private PageCoordinateType coordinateType = PageCoordinateType.CropBox;

		public TiffSettings()
		{
			pageMargins = new Margins(0, 0, 0, 0);
		}

		public TiffSettings(CompressionType compressionType, ColorDepth colorDepth, Margins margins, bool skipBlankPages, ShapeType shapeType)
		{
			compression = compressionType;
			depth = colorDepth;
			pageMargins = margins;
			skipBlank = skipBlankPages;
			shape = shapeType;
		}

		public Margins Margins => pageMargins;

		public bool SkipBlankPages
		{
			get
			{
				return skipBlank;
			}
			set
			{
				skipBlank = value;
			}
		}

		public CompressionType Compression
		{
			get
			{
				return compression;
			}
			set
			{
				compression = value;
			}
		}

		public ColorDepth Depth
		{
			get
			{
				return depth;
			}
			set
			{
				depth = value;
			}
		}

		public ShapeType Shape
		{
			get
			{
				return shape;
			}
			set
			{
				shape = value;
			}
		}

		public float Brightness
		{
			get
			{
				return brightness;
			}
			set
			{
				brightness = value;
			}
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
	}
}
