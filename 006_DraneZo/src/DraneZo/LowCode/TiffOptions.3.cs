using DraneZo.Devices;

namespace DraneZo.LowCode
{
	/// <summary>
	/// Represents the options of the TIFF converter. 
	/// </summary>
	public sealed class TiffOptions : PdfToImageOptions
	{
		/// <summary>
		/// Every property except SaveAsMultiPageTiff forwards to this one settings object, which is
		/// handed to each device created.
		/// </summary>
		private TiffSettings tiffSettings = new TiffSettings();
		/// <summary>
		/// False by default, so output is one image per page unless this is set.
		/// </summary>
		private bool saveAsMultiPageTiff;

		public TiffOptions() { }

		public override string OperationName => ResourceStrings.GetString(936961580);

		/// <summary>
		/// Gets or sets the value indicating whether tiff file is saved as multi-page
		/// </summary>
		public bool SaveAsMultiPageTiff
		{
			get => this.saveAsMultiPageTiff;
			set => this.saveAsMultiPageTiff = value;
		}

		/// <summary>
		/// Gets or sets the format of image compression after rendering.
		/// </summary>
		public CompressionType Compression
		{
			get => tiffSettings.Compression;
			set => tiffSettings.Compression = value;
		}

		/// <summary>
		/// Gets or sets the number of bits per pixel. See DraneZo.Devices.ColorDepth for possible variants.
		/// </summary>
		public ColorDepth Depth
		{
			get => tiffSettings.Depth;
			set => tiffSettings.Depth = value;
		}

		/// <summary>
		/// Gets or sets a brightness. Governs the scaling of a tone curve. 
		/// The valid input range for an exposure value is in the interval of [0,1]. 
		/// The default value is 0.5, or midpoint. 
		/// </summary>
		public float Brightness
		{
			get => tiffSettings.Brightness;
			// No range check here; the value goes to the settings unchanged.
			set => tiffSettings.Brightness = value;
		}

		/// <summary>
		/// Gets or sets the type of coordinates.
		/// </summary>
		public PageCoordinateType CoordinateType
		{
			get => tiffSettings.CoordinateType;
			set => tiffSettings.CoordinateType = value;
		}

		/// <summary>
		/// Gets or sets whether or no blank pages should be skipped.
		/// </summary>
		public bool SkipBlankPages
		{
			get => tiffSettings.SkipBlankPages;
			set => tiffSettings.SkipBlankPages = value;
		}

		/// <summary> 
		/// Sets rendering shape. #None - normal rendering, #Shape_1_6 - for Pixel Width & Height greater than u_16(65535) #Shape_1_4 - for more than u_14(16383)
		/// </summary>
		public ShapeType Shape
		{
			get => tiffSettings.Shape;
			set => tiffSettings.Shape = value;
		}

		/// <summary>
		/// Multi-page output is used only when SaveAsMultiPageTiff is true.
		/// </summary>
		internal override bool SupportsMultiPageOutput() => this.SaveAsMultiPageTiff;

		internal override PageDevice CreatePageDevice()
		{
			// Zero or a negative OutputResolution falls back to defaultOutputImageResolution.
			var resolution = new Resolution(OutputResolution > 0 ? OutputResolution : defaultOutputImageResolution);
			// A new device is built on every call, sharing the same settings object.
			return new TiffDevice(resolution, tiffSettings);
		}
	}
}
