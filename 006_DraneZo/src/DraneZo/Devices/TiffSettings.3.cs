using System;

namespace DraneZo.Devices
{
	/// <summary>
	/// Represents Representing Settings Of The TIFF Export
	/// </summary>
	public sealed class TiffSettings
	{
		// Fields
		private bool skipBlankPages;
		private CompressionType compressionType;
		private ColorDepth depth;
		private readonly Margins margins = new Margins(0, 0, 0, 0);
		/// <summary>
		/// Brightness defaults to 0.33, is set by neither constructor, and is handed to the TIFF
		/// writer options.
		/// </summary>
		private float brightness = 0.33f;
		private ShapeType shape;
		/// <summary>
		/// The default is CropBox. TiffDevice renders with this value, not one of its own.
		/// </summary>
		private PageCoordinateType pageCoordinateType = PageCoordinateType.CropBox;

		// Methods
		/// <summary>
		/// Initializes A New Instance Of The TiffSettings Class.
		/// </summary>
		public TiffSettings()
		{
			// This replaces the initialized Margins with another all-zero instance, so the values
			// are unchanged.
			margins = new Margins(0, 0, 0, 0);
		}

		/// <summary>
		/// Initializes A New Instance Of The TiffSettings Class.
		/// </summary>
		/// <param name="compressionType">Represents Compression type</param>
		/// <param name="colorDepth">Represents Color depth</param>
		/// <param name="margins">Represents Margins Of The Sheet Or Other Page Instance</param>
		/// <param name="skipBlankPages">Specify whether blank pages should be skipped.</param>
		/// <param name="shapeType">Specifies Shape Type.</param>
		public TiffSettings(CompressionType compressionType, ColorDepth colorDepth, Margins margins,
			bool skipBlankPages, ShapeType shapeType)
		{
			this.compressionType = compressionType;
			depth = colorDepth;
			// The margins instance is stored as given. A null here makes TiffDevice fail when it
			// first builds writer options.
			this.margins = margins;
			this.skipBlankPages = skipBlankPages;
			shape = shapeType;
		}

		/// <summary>
		/// Gets Margins Of The Sheet Or Other Page Instance.
		/// </summary>
		public Margins Margins
		{
			// There is no setter, so margins are changed through the returned instance.
			get { return margins; }
		}

		/// <summary>
		/// Gets a value whether blank pages should be skipped.
		/// </summary>
		public bool SkipBlankPages
		{
			get { return skipBlankPages; }
			set { skipBlankPages = value; }
		}

		/// <summary>
		/// Gets Compression Type
		/// </summary>
		public CompressionType Compression
		{
			get { return compressionType; }
			set { compressionType = value; }
		}

		/// <summary>
		/// Gets Color Depth
		/// </summary>
		public ColorDepth Depth
		{
			get { return depth; }
			set { depth = value; }
		}

		/// <summary>
		/// Gets Shape Type
		/// </summary>
		public ShapeType Shape
		{
			get { return shape; }
			set { shape = value; }
		}

		/// <summary>
		/// Gets Brightness Of The Image.
		/// </summary>
		public float Brightness
		{
			get { return brightness; }
			set { brightness = value; }
		}

		/// <summary>
		/// Gets current Page Coordinate Type
		/// </summary>
		public PageCoordinateType CoordinateType
		{
			get { return pageCoordinateType; }
			set { pageCoordinateType = value; }
		}
	}
}
