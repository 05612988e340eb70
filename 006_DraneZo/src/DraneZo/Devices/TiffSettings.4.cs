/*
 * Holds the mutable options TiffDevice reads when building save options and renderers. Defaults
 * are zero margins, blank pages kept, brightness 0.33, CropBox coordinates, and the zero value for
 * compression, depth and shape.
 */
namespace DraneZo.Devices
{
	public sealed class TiffSettings
	{
		/// <summary>
		/// Has no setter, but the Margins object itself stays editable through its properties.
		/// </summary>
		private readonly Margins margins = new Margins(0, 0, 0, 0);

		private bool skipBlankPages;

		private CompressionType compression;

		private ColorDepth depth;

		private ShapeType shape;

		private float brightness = 0.33f;

		private PageCoordinateType coordinateType = PageCoordinateType.CropBox;

		public Margins Margins => margins;

		public bool SkipBlankPages
		{
			get
			{
				return skipBlankPages;
			}
			set
			{
				skipBlankPages = value;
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

		public TiffSettings()
		{
			margins = new Margins(0, 0, 0, 0);
		}

		public TiffSettings(CompressionType compressionType, ColorDepth colorDepth, Margins margins, bool skipBlankPages, ShapeType shapeType)
		{
			compression = compressionType;
			depth = colorDepth;
			// Stored as passed. CreateSaveOptions reads all four sides, so a null margins makes it
			// throw. Brightness keeps 0.33 here.
			this.margins = margins;
			this.skipBlankPages = skipBlankPages;
			shape = shapeType;
		}
	}
}
