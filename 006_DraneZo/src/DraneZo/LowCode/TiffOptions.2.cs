/*
 * Options for TIFF output. Most properties read and write one shared TiffSettings instance, and
 * that instance is passed to the TiffDevice built in CreateDevice. SaveAsMultiPageTiff is stored
 * apart from it and is reported to the base conversion through UseTiffOutput.
 */
using DraneZo.Devices;

namespace DraneZo.LowCode
{
	public sealed class TiffOptions : PdfToImageOptions
	{
		private bool saveAsMultiPageTiff;

		/// <summary>
		/// The initializer sets this, so the pass-through properties never find it null.
		/// </summary>
		private TiffSettings tiffSettings = new TiffSettings();

		public float Brightness
		{
			get
			{
				return this.tiffSettings.Brightness;
			}
			set
			{
				this.tiffSettings.Brightness = value;
			}
		}

		public PageCoordinateType CoordinateType
		{
			get
			{
				return this.tiffSettings.CoordinateType;
			}
			set
			{
				this.tiffSettings.CoordinateType = value;
			}
		}

		public DraneZo.Devices.CompressionType Compression
		{
			get
			{
				return this.tiffSettings.Compression;
			}
			set
			{
				this.tiffSettings.Compression = value;
			}
		}

		public DraneZo.Devices.ColorDepth Depth
		{
			get
			{
				return this.tiffSettings.Depth;
			}
			set
			{
				this.tiffSettings.Depth = value;
			}
		}

		public override string OperationName
		{
			get
			{
				return "TiffConversion";
			}
		}

		public bool SaveAsMultiPageTiff
		{
			get
			{
				return this.saveAsMultiPageTiff;
			}
			set
			{
				this.saveAsMultiPageTiff = value;
			}
		}

		public bool SkipBlankPages
		{
			get
			{
				return this.tiffSettings.SkipBlankPages;
			}
			set
			{
				this.tiffSettings.SkipBlankPages = value;
			}
		}

		public DraneZo.Devices.ShapeType Shape
		{
			get
			{
				return this.tiffSettings.Shape;
			}
			set
			{
				this.tiffSettings.Shape = value;
			}
		}

		public TiffOptions()
		{
		}

		internal override PageDevice CreateDevice()
		{
			// A resolution of zero or less falls back to defaultOutputImageResolution; for example
			// 0 uses the default and 150 uses 150.
			return new TiffDevice(new Resolution((this.OutputResolution > 0 ? this.OutputResolution : defaultOutputImageResolution)), this.tiffSettings);
		}

		internal override bool UseTiffOutput()
		{
			// The multi-page choice is not part of TiffSettings, so it reaches the conversion only
			// through this override.
			return this.SaveAsMultiPageTiff;
		}
	}
}
