namespace DraneZo
{
	/// <summary>
	/// Represents options for converting pdf to Word Doc format.
	/// </summary>
	public class DocSaveOptions : UnifiedSaveOptions, IPipelineOptions
	{
		/// <summary>
		/// Represents mode for converting. Flow is the faster mode
		/// </summary>
		public enum RecognitionMode
		{
			/// <summary>
			/// Represents mode for converting. Textbox is the fastest mode
			/// </summary>
			Textbox,
			/// <summary>
			/// Represents mode for converting. Flow is the faster mode than simple Textbox
			/// </summary>
			Flow,
			/// <summary>
			/// Represents mode for converting. EnhancedFlow improve paragraphs distinguishing. 
			/// </summary>
			EnhancedFlow
		}

		/// <summary>
		/// Document save formats.
		/// </summary>
		public enum DocFormat
		{
			/// <summary>
			/// Microsoft Word 2003 and backward compatible. 
			/// </summary>
			Doc,
			/// <summary>
			/// Microsoft Word 2007 and later.
			/// </summary>
			DocX
		}

		/// <summary>
		/// Textbox is the first enum member, so new options default to the fastest mode.
		/// </summary>
		private RecognitionMode mode;

		/// <summary>
		/// Defaults to 1.5 and accepts any float without range checks.
		/// </summary>
		private float relativeHorizontalProximity = 1.5f;

		private bool recognizeBullets;

		/// <summary>
		/// Doc is the first enum member, so Doc is the default until Format is set.
		/// </summary>
		private DocFormat format;

		/// <summary>
		/// Defaults to true, so a carriage return ends each paragraph unless this is cleared.
		/// </summary>
		private bool addReturnToLineEnd = true;

		/// <summary>
		/// Both axes default to 300 dpi and are set independently, so non-square resolutions are
		/// possible.
		/// </summary>
		private int imageResolutionX = 300;

		private int imageResolutionY = 300;

		/// <summary>
		/// No setter in this class validates its value, so zero or negative batch sizes are stored
		/// unchanged.
		/// </summary>
		private int batchSize = 100;

		/// <summary>
		/// Null by default. BatchSize is required whenever this is set.
		/// </summary>
		private string memorySaveModePath;

		private bool convertType3Fonts;

		internal bool internalEnabled;

		/// <summary>
		/// Defaults to true, so fonts are replaced unless this is turned off.
		/// </summary>
		private bool reSaveFonts = true;

		private float maxDistanceBetweenTextLines;

		/// <summary>
		/// Gets or sets recognition mode that indicates a priority between speed and quality
		/// </summary>
		public RecognitionMode Mode
		{
			get
			{
				return mode;
			}
			set
			{
				mode = value;
			}
		}

		/// <summary>
		/// Gets or sets the relative horizontal proximity used when recognizing text.
		/// </summary>
		public float RelativeHorizontalProximity
		{
			get
			{
				return relativeHorizontalProximity;
			}
			set
			{
				relativeHorizontalProximity = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the maximum space between text lines to recognize them as a one text line
		/// </summary>
		public float MaxDistanceBetweenTextLines
		{
			get
			{
				return maxDistanceBetweenTextLines;
			}
			set
			{
				maxDistanceBetweenTextLines = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether a text lines which start with Dingbats should be recognized as lists
		/// </summary>
		public bool RecognizeBullets
		{
			get
			{
				return recognizeBullets;
			}
			set
			{
				recognizeBullets = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether carriage return (\r) symbol should be added at the end of each paragraph.
		/// </summary>
		public bool AddReturnToLineEnd
		{
			get
			{
				return addReturnToLineEnd;
			}
			set
			{
				addReturnToLineEnd = value;
			}
		}

		/// <summary>
		/// Gets or sets resolution used to render the figures from the drawing surface.
		/// Used default resolution and unit dpi by default.
		/// </summary>
		public int ImageResolutionX
		{
			get
			{
				return imageResolutionX;
			}
			set
			{
				imageResolutionX = value;
			}
		}

		/// <summary>
		/// Gets or sets resolution used to render the figures from the drawing surface.
		/// Used default resolution and unit dpi by default.
		/// </summary>
		public int ImageResolutionY
		{
			get
			{
				return imageResolutionY;
			}
			set
			{
				imageResolutionY = value;
			}
		}

		/// <summary>
		/// Gets or sets the document format loaded from the output stream. The default value is <see cref="DocFormat.Doc" />
		/// </summary>
		public DocFormat Format
		{
			get
			{
				return format;
			}
			set
			{
				format = value;
			}
		}

		/// <summary>
		/// The amount of pages loaded at the same time. This option is required if MemorySaveModePath is specified.
		/// </summary>
		public int BatchSize
		{
			get
			{
				return batchSize;
			}
			set
			{
				batchSize = value;
			}
		}

		/// <summary>
		/// The path to the folder where the temporary data would be stored
		/// during conversion of document. This option might be useful when the original .pdf file has huge size.
		/// </summary>
		public string MemorySaveModePath
		{
			get
			{
				return memorySaveModePath;
			}
			set
			{
				memorySaveModePath = value;
			}
		}

		/// <summary>
		/// Whether convert to image fonts of Type3. Default value is <c>false</c>.
		/// </summary>
		public bool ConvertType3Fonts
		{
			get
			{
				return convertType3Fonts;
			}
			set
			{
				convertType3Fonts = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether need replace fonts to ensure correct linebreaks or not
		/// </summary>
		public bool ReSaveFonts
		{
			get
			{
				return reSaveFonts;
			}
			set
			{
				reSaveFonts = value;
			}
		}

		/// <summary>
		/// progress event handler
		/// </summary>
		public UnifiedSaveOptions.ConversionProgressEventHandler CustomProgressHandler;

		/// <summary>
		/// A DocSaveOptions constructor
		/// </summary>
		public DocSaveOptions()
		{
			// hbzg is always set to SaveFormat.Doc here and is separate from Format, so choosing
			// DocX later does not change it.
			hbzg = SaveFormat.Doc;
			// This is set here rather than in the field initializer, so a new instance starts at
			// 0.25 instead of the float default of 0.
			MaxDistanceBetweenTextLines = 0.25f;
		}
	}
}
