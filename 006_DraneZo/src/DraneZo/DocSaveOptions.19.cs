using System;

namespace DraneZo;

/// <summary>
/// Options for saving an MS Word document
/// </summary>
public class DocSaveOptions : UnifiedSaveOptions, IPipelineOptions
{
	/// <summary>
	/// Defaults to Textbox, the first RecognitionMode member.
	/// </summary>
	private RecognitionMode mode;

	/// <summary>
	/// The setter does no range check, so zero or negative values are stored as given.
	/// </summary>
	private float relativeHorizontalProximity = 1.5f;

	private bool recognizeBullets;

	private bool addReturnToLineEnd = true;

	/// <summary>
	/// Both resolutions start at 300 and accept any int unchecked.
	/// </summary>
	private int imageResolutionX = 300;

	private int imageResolutionY = 300;

	/// <summary>
	/// Defaults to Doc, the first DocFormat member, so the older format applies unless Format is
	/// set.
	/// </summary>
	private DocFormat format;

	/// <summary>
	/// Starts at 100; the setter accepts zero or negative values unchecked.
	/// </summary>
	private int batchSize = 100;

	/// <summary>
	/// Null until assigned.
	/// </summary>
	private string memorySaveModePath;

	private bool convertType3Fonts;

	private bool reSaveFonts = true;

	internal bool internalEnabled;

	private float maxDistanceBetweenTextLines;

	/// <summary>
	/// A public field rather than an event, and null unless a handler is assigned.
	/// </summary>
	public UnifiedSaveOptions.ConversionProgressEventHandler CustomProgressHandler;

	/// <summary>
	///   Recognition modes
	/// </summary>
	public enum RecognitionMode
	{
		Textbox,
		Flow,
		EnhancedFlow
	}

	public enum DocFormat
	{
		Doc,
		DocX
	}

	/// <summary>
	///   Recognition mode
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
	///   Relative horizontal proximity (1.5 by default) - refers to the split of words within a line. If the gap is less than this
	///   value, the words are treated as one complete word. Any gap that exceeds the value is treated as a distinct word.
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
	///   Lets you control whether bullet recognition should be attempted.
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
	///   Gets or sets a value indicating whether [add return to line end].
	/// </summary>
	/// <value>
	///   <c>true</c> if [add return to line end]; otherwise, <c>false</c>.
	/// </value>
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
	///   Gets or sets the x coordinate of image resolution.
	/// </summary>
	/// <value>The x coordinate of image resolution.</value>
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
	///   Gets or sets the y coordinate of image resolution.
	/// </summary>
	/// <value>The y coordinate of image resolution.</value>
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
	///   Gets or sets the format.
	/// </summary>
	/// <value>The format.</value>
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
	///   Gets or sets the size of the batch.
	/// </summary>
	/// <value>The size of the batch.</value>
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
	///   Gets or sets the path where temporary images should be saved in Memory Save mode.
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
	///   Enables Type3 fonts conversion into regular TrueType/OpenType fonts.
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
	///   Enables fonts re-saving.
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

	public DocSaveOptions()
	{
		// Only SaveFormat.Doc is assigned to hbma here; picking DocX through Format changes only
		// the format field.
		hbma = SaveFormat.Doc;
		// Set through the property because the field would otherwise default to 0.
		MaxDistanceBetweenTextLines = 0.25f;
	}
}
