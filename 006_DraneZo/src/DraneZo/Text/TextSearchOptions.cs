namespace DraneZo.Text;

/// <summary>
/// Represents class with options to search text.
/// </summary>
public sealed class TextSearchOptions : TextOptions
{
    private bool _isRegularExpressionUsed;
    /// <summary>
    /// No constructor sets the fields from here on, except the graphics ones. They start false, or
    /// zero for the counter, so the matching options begin switched off.
    /// </summary>
    private bool _limitToPageBounds;
    private Rectangle _rectangle;
    private Rectangle[] _searchAreas;
    private bool _useFontEngineEncoding;
    private bool _ignoreShadowText;
    /// <summary>
    /// Independent of SearchForTextRelatedGraphics. Changing that property does not touch this
    /// flag.
    /// </summary>
    private bool _relatedGraphicsFlag;
    private bool _logTextExtractionErrors;
    private bool _ignoreResourceFontErrors;
    private bool _searchForTextRelatedGraphics;
    private bool _storedFlag;
    private bool _searchesInAnnotations;
    private int _storedGraphicElementsMaxCount;
    private int _graphicCounter;

    /// <summary>
    /// Initializes a new instance of the <see cref="TextSearchOptions"></see> class.
    /// </summary>
    /// <param name="isRegularExpressionUsed">The value indicating whether regular expressions are used.</param>
    public TextSearchOptions(bool isRegularExpressionUsed)
    {
        _isRegularExpressionUsed = isRegularExpressionUsed;
        // Only this constructor uses Rectangle.Empty. The others store the caller's rectangle,
        // unchecked and possibly null.
        _rectangle = DraneZo.Rectangle.Empty;
        SearchForTextRelatedGraphics = true;

        // Must match the documented default of 250, and the rectangle constructor sets the same
        // value.
        StoredGraphicElementsMaxCount = 250;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TextSearchOptions"></see> class.
    /// </summary>
    /// <param name="rectangle">The rectangle with need to limit search area.</param>
    public TextSearchOptions(Rectangle rectangle)
    {
        _isRegularExpressionUsed = false;
        _rectangle = rectangle;
        // Must match the documented default of true. Both constructors set it, so every instance
        // starts with it on.
        SearchForTextRelatedGraphics = true;

        StoredGraphicElementsMaxCount = 250;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TextSearchOptions"></see> class.
    /// </summary>
    /// <param name="rectangle">The rectangle with need to limit search area.</param>
    /// <param name="isRegularExpressionUsed">The value indicating whether regular expressions are used.</param>
    public TextSearchOptions(Rectangle rectangle, bool isRegularExpressionUsed)
        : this(rectangle)
    {
        // Runs after the chained constructor has set the flag to false, so the caller's value is
        // the one that stays.
        _isRegularExpressionUsed = isRegularExpressionUsed;
    }

    /// <summary>
    /// Gets a value indicating whether regular expressions are used.
    /// </summary>
    public bool IsRegularExpressionUsed
    {
        get => _isRegularExpressionUsed;
        set => _isRegularExpressionUsed = value;
    }

    /// <summary>
    /// Gets a value indicating whether search should be limited to page bound rectangle.
    /// </summary>
    public bool LimitToPageBounds
    {
        get => _limitToPageBounds;
        set => _limitToPageBounds = value;
    }

    /// <summary>
    /// Gets or sets a rectangle that limits search area.
    /// </summary>
    public Rectangle Rectangle
    {
        get => _rectangle;
        set => _rectangle = value;
    }

    internal Rectangle[] GetSearchAreas()
    {
        return this._searchAreas;
    }

    /// <summary>
    /// Keeps the caller's array reference without copying, so later changes to its elements show
    /// through. No constructor sets it, so it stays null until this is called.
    /// </summary>
    internal void SetSearchAreas(Rectangle[] value)
    {
        this._searchAreas = value;
    }

    /// <summary>
    /// Gets or sets a value indicating whether the text extraction process use framework encoding or font engine encoding 
    /// of corresponding font to convert text from bytes to string.
    /// </summary>
    public bool UseFontEngineEncoding
    {
        get => _useFontEngineEncoding;
        set => _useFontEngineEncoding = value;
    }

    /// <summary>
    /// Gets or sets a value indicating whether text extraction or text search process should ignore shadow text or not.
    /// Shadow text is the text that a small shift from the first text, which looks black and blue and often looks incorrect.
    /// </summary>
    public bool IgnoreShadowText
    {
        get => _ignoreShadowText;
        set => _ignoreShadowText = value;
    }

    /// <summary>
    /// Gets or sets a value indicating whether errors, which are detected in text extraction due to defects inside PDF file, 
    /// will be posted in the LOG or not.
    /// </summary>
    public bool LogTextExtractionErrors
    {
        get => _logTextExtractionErrors;
        set => _logTextExtractionErrors = value;
    }

    /// <summary>
    /// Gets or sets a value indicating whether errors in resource fonts are ignored during text extraction.
    /// </summary>
    public bool IgnoreResourceFontErrors
    {
        get => _ignoreResourceFontErrors;
        set => _ignoreResourceFontErrors = value;
    }

    /// <summary>
    /// Gets or sets value indicating that the search process should take
    /// all processed elements into account, including images and shape based text.
    /// </summary>
    /// <value>The default value is <c>true</c>.</value>
    public bool SearchForTextRelatedGraphics
    {
        get => _searchForTextRelatedGraphics;
        set => _searchForTextRelatedGraphics = value;
    }

    /// <summary>
    /// Gets or sets value representing the maximal count of <see cref="Operator">PDF operators</see> that may be stored in the internal
    /// array containing operators that are related to graphic elements searched for during text fragments search process.
    /// </summary>
    /// <value>The default value is <c>250</c>.</value>
    public int StoredGraphicElementsMaxCount
    {
        get => _storedGraphicElementsMaxCount;
        // Takes any value without a range check, so zero or a negative count is stored as given.
        set => _storedGraphicElementsMaxCount = value;
    }

    /// <summary>
    /// Gets or sets a value indicating whether the search process should look for text in existing annotations or not.
    /// </summary>
    public bool SearchInAnnotations
    {
        get => _searchesInAnnotations;
        set => _searchesInAnnotations = value;
    }

    internal bool GetStoredFlag()
    {
        return this._storedFlag;
    }

    internal void SetStoredFlag(bool value)
    {
        this._storedFlag = value;
    }


    internal int GetGraphicCounter()
    {
        return this._graphicCounter;
    }

    /// <summary>
    /// Starts at zero and is never reset here. Whoever counts must set it back before reusing the
    /// options for another search.
    /// </summary>
    internal void SetGraphicCounter(int value)
    {
        this._graphicCounter = value;
    }

    internal bool GetRelatedGraphicsFlag()
    {
        return this._relatedGraphicsFlag;
    }

    internal void SetRelatedGraphicsFlag(bool value)
    {
        this._relatedGraphicsFlag = value;
    }
}
