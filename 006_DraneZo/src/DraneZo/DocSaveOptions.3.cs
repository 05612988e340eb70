/*
 * Holds the settings used when saving to the Doc or DocX format. Each public property reads and
 * writes one private field with no checks, so any value, including negative or null, is stored as
 * given. Defaults come from field initializers and from the constructor, which also sets an
 * inherited field.
 */
namespace DraneZo
{
	public class DocSaveOptions : UnifiedSaveOptions, IPipelineOptions
	{
		public enum DocFormat
		{
			Doc = 0,
			DocX = 1
		}

		public enum RecognitionMode
		{
			Textbox = 0,
			Flow = 1,
			EnhancedFlow = 2
		}

		/// <summary>
		/// Not initialized, so it starts at value 0, Textbox.
		/// </summary>
		private RecognitionMode mode;

		private float relativeHorizontalProximity = 1.5f;

		private bool recognizeBullets;

		private bool addReturnToLineEnd = true;

		private int imageResolutionX = 300;

		private int imageResolutionY = 300;

		/// <summary>
		/// Starts at value 0, Doc, unless assigned.
		/// </summary>
		private DocFormat format;

		private int batchSize = 100;

		/// <summary>
		/// Null until a caller sets it.
		/// </summary>
		private string memorySaveModePath;

		private bool convertType3Fonts;

		internal bool hdul;

		/// <summary>
		/// Has no initializer; it reads 0 until the constructor sets 0.25.
		/// </summary>
		private float maxDistanceBetweenTextLines;

		private bool reSaveFonts = true;

		/// <summary>
		/// A public field, not a property, and null until assigned.
		/// </summary>
		public UnifiedSaveOptions.ConversionProgressEventHandler CustomProgressHandler;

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
			// Field initializers run before this body, so these assignments are the final
			// defaults.
			hjck = SaveFormat.Doc;
			MaxDistanceBetweenTextLines = 0.25f;
		}
	}
}
