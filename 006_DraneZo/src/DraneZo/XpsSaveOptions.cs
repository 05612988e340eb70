using System;
using Aspose;

namespace DraneZo
{
	/// <summary>
	/// Class for Xps save options
	/// </summary>
	public class XpsSaveOptions : UnifiedSaveOptions, IPipelineOptions
	{
		/// <summary>
		/// Initializes a new instance of the XpsSaveOptions class.
		/// </summary>
		public XpsSaveOptions() : base()
		{
			// Marks these options as XPS output; the base constructor runs first, so this value
			// overrides whatever format it set.
			this.ky_SaveFormat = SaveFormat.Xps;
		}

		/// <summary>
		/// Boolean value supporting/not supporting transparent texts
		/// </summary>
		private bool ipx_saveTransparentTexts;
		public bool SaveTransparentTexts
		{
			get
			{
				return ipx_saveTransparentTexts;
			}
			set
			{
				ipx_saveTransparentTexts = value;
			}
		}

		/// <summary>
		/// Gets or sets the batch size.
		/// The batch size represents the number of rendered pages to hold in memory at the same time.
		/// </summary>
		private int ipx_batchSize = 100;
		/// <summary>
		/// Defaults to 100 pages held in memory at once. Values are stored unchecked, so zero or
		/// negative numbers pass through.
		/// </summary>
		public int BatchSize
		{
			get
			{
				return this.ipx_batchSize;
			}
			set
			{
				this.ipx_batchSize = value;
			}
		}

		/// <summary>
		/// Default font used while saving documents where the used font is not embedded or substituted.
		/// </summary>
		private string ipx_defaultFont;
		/// <summary>
		/// Starts as null when never set; no fallback name is supplied here.
		/// </summary>
		public string DefaultFont
		{
			get
			{
				return this.ipx_defaultFont;
			}
			set
			{
				this.ipx_defaultFont = value;
			}
		}

		/// <summary>
		/// Flag to indicate usage of TrueTypeEmbeddings where available.
		/// </summary>
		private bool ipx_useEmbeddedTrueTypeFonts = true;
		/// <summary>
		/// Defaults to true, so embedded TrueType fonts are used unless a caller turns this off.
		/// </summary>
		public bool UseEmbeddedTrueTypeFonts
		{
			get
			{
				return this.ipx_useEmbeddedTrueTypeFonts;
			}
			set
			{
				this.ipx_useEmbeddedTrueTypeFonts = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to use the new imaging engine.
		/// This property is obsolete.
		/// </summary>
		private bool ipx_useNewImagingEngine = true;
		/// <summary>
		/// Still stored and returned so that old callers compile, with a warning at each use.
		/// </summary>
		[Obsolete("UseNewImagingEngine is deprecated")]
		public bool UseNewImagingEngine
		{
			get
			{
				return ipx_useNewImagingEngine;
			}
			set
			{
				ipx_useNewImagingEngine = value;
			}
		}
	}
}
