/*
 * Holds the settings for a text search: regular-expression mode, a search rectangle, the
 * page-bounds limit, encoding, shadow-text, annotation and graphics-related switches. Public
 * properties expose most of them. Internal getter and setter pairs carry the result rectangles,
 * the search limit, the graphics-only flag and an internal flag, and no constructor sets any of
 * these four. Every constructor turns on SearchForTextRelatedGraphics and sets
 * StoredGraphicElementsMaxCount to 250.
 */
namespace DraneZo.Text;

public sealed class TextSearchOptions : TextOptions
{
	private bool regularExpressionUsed;

	private bool limitToPageBounds;

	private Rectangle searchRectangle;

	/// <summary>
	/// The array reference is stored without a copy, so later changes by the caller show through
	/// GetResultRectangles.
	/// </summary>
	private Rectangle[] resultRectangles;

	private bool useFontEngineEncoding;

	private bool ignoreShadowText;

	private bool graphicsOnlyFlag = false;

	private bool logTextExtractionErrors = false;

	private bool ignoreResourceFontErrors;

	private bool searchForTextRelatedGraphics;

	private bool internalFlag;

	private bool searchInAnnotations;

	private int storedGraphicElementsMaxCount;

	/// <summary>
	/// Starts at 0, and nothing in this class interprets that value.
	/// </summary>
	private int searchLimit;

	public bool IsRegularExpressionUsed
	{
		get
		{
			return regularExpressionUsed;
		}
		set
		{
			regularExpressionUsed = value;
		}
	}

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

	public Rectangle Rectangle
	{
		get
		{
			return searchRectangle;
		}
		set
		{
			searchRectangle = value;
		}
	}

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

	public int StoredGraphicElementsMaxCount
	{
		get
		{
			return storedGraphicElementsMaxCount;
		}
		set
		{
			storedGraphicElementsMaxCount = value;
		}
	}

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

	public TextSearchOptions(bool isRegularExpressionUsed)
	{
		regularExpressionUsed = isRegularExpressionUsed;
		searchRectangle = Rectangle.Empty;
		SearchForTextRelatedGraphics = true;
		// The setter has no range check, so zero or negative values later assigned are kept as
		// given.
		StoredGraphicElementsMaxCount = 250;
	}

	public TextSearchOptions(Rectangle rectangle)
	{
		regularExpressionUsed = false;
		searchRectangle = rectangle;
		SearchForTextRelatedGraphics = true;
		StoredGraphicElementsMaxCount = 250;
	}

	/// <summary>
	/// Chains to the rectangle constructor so the graphics defaults are shared. It then overwrites
	/// the regular-expression flag, which that constructor had set to false.
	/// </summary>
	public TextSearchOptions(Rectangle rectangle, bool isRegularExpressionUsed)
		: this(rectangle)
	{
		regularExpressionUsed = isRegularExpressionUsed;
	}

	/// <summary>
	/// Returns null until SetResultRectangles has been called.
	/// </summary>
	internal Rectangle[] GetResultRectangles()
	{
		return resultRectangles;
	}

	internal void SetResultRectangles(Rectangle[] value)
	{
		resultRectangles = value;
	}

	internal bool GetInternalFlag()
	{
		return internalFlag;
	}

	internal void SetInternalFlag(bool value)
	{
		internalFlag = value;
	}

	internal int GetSearchLimit()
	{
		return searchLimit;
	}

	internal void SetSearchLimit(int value)
	{
		searchLimit = value;
	}

	internal bool GetGraphicsOnlyFlag()
	{
		return graphicsOnlyFlag;
	}

	internal void SetGraphicsOnlyFlag(bool value)
	{
		graphicsOnlyFlag = value;
	}
}
