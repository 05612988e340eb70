/*
 * Holds the settings for saving to Doc or DocX as plain get/set properties over private fields,
 * with defaults from field initializers and the constructor. Setters store values as given without
 * range checks, so the meaning of each value rests with whatever consumes the options.
 */
namespace DraneZo;

public class DocSaveOptions : UnifiedSaveOptions, IPipelineOptions
{
	public enum RecognitionMode
	{
		Textbox = 0,
		Flow = 1,
		EnhancedFlow = 2
	}

	public enum DocFormat
	{
		Doc = 0,
		DocX = 1
	}

	/// <summary>
	/// Defaults to Textbox, the zero enum value, because the field has no initializer.
	/// </summary>
	private RecognitionMode mode;

	private bool recognizeBullets;

	/// <summary>
	/// Defaults to Doc, the zero value, which matches the format the constructor writes into the
	/// base class.
	/// </summary>
	private DocFormat format;

	private string memorySaveModePath;

	private bool convertType3Fonts;

	private float relativeHorizontalProximity = 1.5f;

	private bool addReturnToLineEnd = true;

	private int imageResolutionX = 300;

	private int imageResolutionY = 300;

	/// <summary>
	/// Starts at zero here, but the constructor overwrites it with 0.25, so every new instance
	/// reports 0.25.
	/// </summary>
	private float maxDistanceBetweenTextLines;

	private int batchSize = 100;

	private bool reSaveFonts = true;

	/// <summary>
	/// A public field rather than a property, so callers can assign or combine handlers on it
	/// directly.
	/// </summary>
	public UnifiedSaveOptions.ConversionProgressEventHandler CustomProgressHandler;

	internal bool Enabled;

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
		// Set unconditionally and separately from the Format property, so a later change to Format
		// does not update this base value.
		base.hkqr = SaveFormat.Doc;
		MaxDistanceBetweenTextLines = 0.25f;
	}
}
