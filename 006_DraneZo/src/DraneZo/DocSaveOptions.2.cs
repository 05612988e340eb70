/*
 * Holds the settings for saving a document as Doc or DocX: recognition mode, text layout
 * thresholds, bullet and line-end handling, image resolution, batching, a memory-save path and
 * font options. Each property only reads or writes its own private field with no checks, so zero,
 * negative or null values are stored as given. Defaults come from the field initializers, except
 * for MaxDistanceBetweenTextLines and the inherited hivw, which the constructor sets.
 */
namespace DraneZo
{
	public class DocSaveOptions : UnifiedSaveOptions, IPipelineOptions
	{
		public enum RecognitionMode
		{
			Textbox,
			Flow,
			EnhancedFlow
		}

		/// <summary>
		/// With no initializer this starts as Textbox, the first enum member.
		/// </summary>
		private RecognitionMode recognitionMode;

		private float relativeHorizontalProximity = 1.5f;

		private bool recognizeBullets;

		private bool addReturnToLineEnd = true;

		private int imageResolutionX = 300;

		private int imageResolutionY = 300;

		public enum DocFormat
		{
			Doc,
			DocX
		}

		/// <summary>
		/// With no initializer this starts as Doc, the first enum member.
		/// </summary>
		private DocFormat format;

		private int batchSize = 100;

		private string memorySaveModePath;

		private bool convertType3Fonts;

		internal bool internalFlag;

		private bool reSaveFonts = true;

		private float maxDistanceBetweenTextLines;

		/// <summary>
		/// Public field rather than a property; it stays null until a caller assigns a handler.
		/// </summary>
		public UnifiedSaveOptions.ConversionProgressEventHandler CustomProgressHandler;

		public RecognitionMode Mode
		{
			get
			{
				return recognitionMode;
			}
			set
			{
				recognitionMode = value;
			}
		}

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

		public DocSaveOptions()
		{
			hivw = SaveFormat.Doc;
			// Going through the property here turns the field's default of 0 into 0.25.
			MaxDistanceBetweenTextLines = 0.25f;
		}
	}
}
