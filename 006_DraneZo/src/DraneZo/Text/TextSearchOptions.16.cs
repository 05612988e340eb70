using DraneZo;
using DraneZo.Annotations;

namespace DraneZo.Text;

/// <summary>
/// Specifies various parameteres of the text search: whether search is performed using regular expression; whether fonts encoding is used; whether text is serached taking into account its location (within the specified rectangle; inside pdf page bounds).
/// </summary>
public sealed class TextSearchOptions : TextOptions
{
	private bool isRegularExpressionUsed;

	private bool limitToPageBounds;

	private Rectangle rectangle;

	/// <summary>
	/// Set only through SetSearchRectangles, separately from the public Rectangle property.
	/// </summary>
	private Rectangle[] searchRectangles;

	/// <summary>
	/// This and the other flags that no constructor sets default to false, which matches their
	/// documented defaults.
	/// </summary>
	private bool useFontEngineEncoding;

	private bool ignoreShadowText;

	/// <summary>
	/// Internal flags, reachable only through their Get and Set methods and false by default.
	/// </summary>
	private bool extraSearchFlag;

	private bool logTextExtractionErrors;

	private bool ignoreResourceFontErrors;

	private bool searchForTextRelatedGraphics;

	private bool extendedSearchFlag;

	private bool searchInAnnotations;

	private int storedGraphicElementsMaxCount;

	/// <summary>
	/// Stays zero unless SetResultLimit is called; no constructor sets it.
	/// </summary>
	private int resultLimit;

	/// <summary>
	/// Creates an instance of the TextSearchOptions class.
	/// </summary>
	/// <param name="isRegularExpressionUsed"> Specifies whether the <see cref="P:DraneZo.Text.SearchText.RegularExpressions" />
	/// is treated as regular expression or as an ordinary string.
	/// </param>
	public TextSearchOptions(bool isRegularExpressionUsed)
	{
		this.isRegularExpressionUsed = isRegularExpressionUsed;
		// Only this constructor sets Rectangle.Empty explicitly; the rectangle constructors store
		// the caller's value as given, null included.
		rectangle = DraneZo.Rectangle.Empty;
		// These two defaults are set here and in the rectangle constructor, and must match the
		// documented defaults of true and 250.
		SearchForTextRelatedGraphics = true;
		StoredGraphicElementsMaxCount = 250;
	}

	/// <summary>
	/// Creates an instance of the TextSearchOptions class with specified rectangle.
	/// </summary>
	/// <param name="rectangle"> Specifies rectangle to limit search results with.
	/// </param>
	public TextSearchOptions(Rectangle rectangle)
	{
		isRegularExpressionUsed = false;
		this.rectangle = rectangle;
		SearchForTextRelatedGraphics = true;
		StoredGraphicElementsMaxCount = 250;
	}

	/// <summary>
	/// Creates an instance of the TextSearchOptions class.
	/// </summary>
	/// <param name="rectangle"> Specifies rectangle to limit search results with.
	/// </param>
	/// <param name="isRegularExpressionUsed"> Specifies whether the <see cref="P:DraneZo.Text.SearchText.RegularExpressions" />
	/// is treated as regular expression or as an ordinary string.
	/// </param>
	public TextSearchOptions(Rectangle rectangle, bool isRegularExpressionUsed)
		: this(rectangle)
	{
		// This overwrite must come after the chained constructor, because that constructor always
		// resets the flag to false.
		this.isRegularExpressionUsed = isRegularExpressionUsed;
	}

	/// <summary>
	/// Gets or sets a value that specifies whether text is treated as a sequence of regular characters
	/// or as a regular expression.
	/// True means that text will be performed as regular expression, default is false.
	/// </summary>
	public bool IsRegularExpressionUsed
	{
		get
		{
			return isRegularExpressionUsed;
		}
		set
		{
			isRegularExpressionUsed = value;
		}
	}

	/// <summary>
	/// Gets or sets a value that specifies whether search shouldn't go beyond borders of the page.
	/// Default is false.
	/// </summary>
	/// <remarks>It is the start location of the search string within page that is checked to be within page bounds.</remarks>
	public bool LimitToPageBounds
	{
		get
		{
			return limitToPageBounds;
		}
		set
		{
			limitToPageBounds = value;
		}
	}

	/// <summary>
	/// Gets or sets rectangle to limit search results with.
	/// </summary>
	/// <remarks>It is the start location of the search string within page that is checked to be within rectangle.</remarks>
	public Rectangle Rectangle
	{
		get
		{
			return rectangle;
		}
		set
		{
			rectangle = value;
		}
	}

	/// <summary>
	/// Returns the stored array itself, so callers share it with the options. It stays null until
	/// SetSearchRectangles is called, since no constructor sets it.
	/// </summary>
	internal Rectangle[] GetSearchRectangles()
	{
		return searchRectangles;
	}

	internal void SetSearchRectangles(Rectangle[] value)
	{
		searchRectangles = value;
	}

	/// <summary>
	/// Gets or sets a value that specifies whether job is based on the font engine encoding.
	/// True means that the font specific encoding better used during reading of encoded texts of internal PDF fonts.
	/// Default is false. Indeed, usually it is better to ignore the font engine encoding.
	/// </summary>
	public bool UseFontEngineEncoding
	{
		get
		{
			return useFontEngineEncoding;
		}
		set
		{
			useFontEngineEncoding = value;
		}
	}

	/// <summary>
	/// Gets or sets a value that specifies whether shadow text is ignored during text extraction.
	/// Default value is false.
	/// </summary>
	public bool IgnoreShadowText
	{
		get
		{
			return ignoreShadowText;
		}
		set
		{
			ignoreShadowText = value;
		}
	}

	/// <summary>
	/// Gets or sets a value that specifies whether text extraction errors are logged.
	/// Default value is false.
	/// </summary>
	public bool LogTextExtractionErrors
	{
		get
		{
			return logTextExtractionErrors;
		}
		set
		{
			logTextExtractionErrors = value;
		}
	}

	/// <summary>
	/// Gets or sets a value that specifies whether font errors on resource retrieval are ignored.
	/// Default value is false.
	/// </summary>
	public bool IgnoreResourceFontErrors
	{
		get
		{
			return ignoreResourceFontErrors;
		}
		set
		{
			ignoreResourceFontErrors = value;
		}
	}

	/// <summary>
	/// Gets or sets a value that specifies whether to search text-related graphic elements with text search.
	/// Text-related graphic elements are draw chars operator shapes (inside BT..ET or not inside them).
	/// Default value is <c>true</c>.
	/// </summary>
	public bool SearchForTextRelatedGraphics
	{
		get
		{
			return searchForTextRelatedGraphics;
		}
		set
		{
			searchForTextRelatedGraphics = value;
		}
	}

	/// <summary>
	/// Gets or sets maximum count of stored graphics elements instances.
	/// Ignored in case SearchForTextRelatedGraphics is equal to false.
	/// Default value is 250.
	/// </summary>
	public int StoredGraphicElementsMaxCount
	{
		get
		{
			return storedGraphicElementsMaxCount;
		}
		// No range check is made, so zero or negative counts are kept as given.
		set
		{
			storedGraphicElementsMaxCount = value;
		}
	}

	/// <summary>
	/// Gets or sets a value that specifies whether to search text in annotations with text search.
	/// Actually it means the additional appearance streams.
	/// Default value is false.
	/// Works only in case when it is a text search with text fragment absorbing that is a text absorbtion.
	/// See <see cref="M:DraneZo.Text.TextAbsorber.Visit(DraneZo.Annotations.AnnotationSelector)" />
	/// </summary>
	public bool SearchInAnnotations
	{
		get
		{
			return searchInAnnotations;
		}
		set
		{
			searchInAnnotations = value;
		}
	}

	internal bool GetExtendedSearchFlag()
	{
		return extendedSearchFlag;
	}

	internal void SetExtendedSearchFlag(bool value)
	{
		extendedSearchFlag = value;
	}

	internal int GetResultLimit()
	{
		return resultLimit;
	}

	internal void SetResultLimit(int value)
	{
		resultLimit = value;
	}

	internal bool GetExtraSearchFlag()
	{
		return extraSearchFlag;
	}

	internal void SetExtraSearchFlag(bool value)
	{
		extraSearchFlag = value;
	}
}
