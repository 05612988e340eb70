namespace DraneZo;

/// <summary>
/// Save options for markdown converting and saving.
/// </summary>
public class MarkdownSaveOptions : UnifiedSaveOptions
{
    private bool _extractVectorGraphics;
    private Rectangle _areaToExtract;
    private bool _subscriptAndSuperscriptConversion;
    private string _resourcesDirectoryName;
    private string _imagesBaseName;
    private bool _useImageHtmlTag;
    private LineBreakStyle _lineBreakStyle;
    private EmphasisStyle _emphasisStyle;
    private HeadingStyle _headingStyle;
    private HeadingLevels _headingLevels;
    private HeadingRecognitionStrategy _headingRecognitionStrategy;

    ///<summary>
    /// Initializes a new instance of the <see cref="MarkdownSaveOptions"/> class.
    ///</summary>
    public MarkdownSaveOptions() : base()
    {
        // ResourcesDirectoryName starts as an empty string rather than null. _areaToExtract,
        // _imagesBaseName, _useImageHtmlTag and _headingLevels are not set here, so they keep
        // their type defaults: null references, false, and the zero value of HeadingLevels.
        this.ExtractVectorGraphics = false;
        this.ResourcesDirectoryName = string.Empty;
        // Fixes the output format for these options. The base constructor runs first, so this
        // assignment replaces any format it set.
        this.OutputFormat = SaveFormat.Markdown;
        // The defaults set here are Auto heading recognition, Auto line breaks, asterisk emphasis
        // and ATX headings. Changing any of them changes the output of callers that rely on the
        // defaults.
        HeadingRecognitionStrategy = HeadingRecognitionStrategy.Auto;
        this.LineBreakStyle = LineBreakStyle.Auto;
        this.EmphasisStyle = EmphasisStyle.Asterisk;
        this.HeadingStyle = HeadingStyle.Atx;
        // True by default, which means sub and sup HTML tags are used instead of the _ and ^
        // markers.
        this.SubscriptAndSuperscriptConversion = true;
    }

    /// <summary>
    /// Gets or sets a value indicating whether the vector graphic should be extracted to .svgz files or ignored.
    /// </summary>
    public bool ExtractVectorGraphics
    {
        get { return _extractVectorGraphics; }
        set { _extractVectorGraphics = value; }
    }

    /// <summary>
    /// Gets or sets `AreaToExtract` property.
    /// It Specifies the area to be extracted from source pdf document.
    /// The area is set by the lower left and upper right coordinates.
    /// Should be used with caution, as the boundaries of page blocks may not match the rectangle boundaries.
    /// </summary>
    public Rectangle AreaToExtract
    {
        // Null unless a caller assigns a rectangle. The setter does no validation and makes no
        // copy, so the rectangle's coordinates are stored exactly as given.
        get { return _areaToExtract; }
        set { _areaToExtract = value; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether to use sub or sup Markdown HTML tags
    /// instead of (_)underline or (^)circumflex to mark the subscript or superscript runs.
    /// (Which can conflict with the header or emphasis markdown tags.)
    /// True by default. Set to false to use plain markdown tags instead.
    /// </summary>
    public bool SubscriptAndSuperscriptConversion
    {
        get { return _subscriptAndSuperscriptConversion; }
        set { _subscriptAndSuperscriptConversion = value; }
    }

    /// <summary>
    /// Gets or sets the resources directory name.
    /// </summary>
    public string ResourcesDirectoryName
    {
        get { return _resourcesDirectoryName; }
        // Stored as given. The setter does not check whether the value is null, empty or a valid
        // directory name.
        set { _resourcesDirectoryName = value; }
    }

    /// <summary>
    /// The value is kept in _imagesBaseName, which has no public property. Until SetBasePath is
    /// called it is null.
    /// </summary>
    internal string GetBasePath()
    {
        return _imagesBaseName;
    }

    /// <summary>
    /// Overwrites the stored value without any checks, so null or empty values are accepted.
    /// </summary>
    internal void SetBasePath(string newValue)
    {
        _imagesBaseName = newValue;
    }

    /// <summary>
    /// Gets or sets a value indicating whether &lt;img&gt; html tag should be used instead of markdown image syntax.
    /// markdown image syntax cannot handle all the image features, especially the position adjustments.
    /// False by default.
    /// </summary>
    public bool UseImageHtmlTag
    {
        // The field is never assigned in the constructor, so it defaults to false, as the summary
        // states.
        get { return _useImageHtmlTag; }
        set { _useImageHtmlTag = value; }
    }

    /// <summary>
    /// Gets or sets the markdown line brake style.
    /// The normal markdown does not recognise the single \n char for the new line.
    /// It needs the single \t or [space][space]\n or double \n char for a new line.
    /// The Auto line break style detects the indentation in the pdf text 
    /// and outputs the line brakes that gives the nice looking text in markdown.
    /// The DoubleNewLine outputs \n\n after each text line.
    /// The NewLineTag replaces the single \n with a _LineBreak tag.
    /// The SingleNewLineSpaces outputs two spaces and \n
    /// The SingleNewLine outputs only \n
    /// </summary>
    public LineBreakStyle LineBreakStyle
    {
        get { return _lineBreakStyle; }
        set { _lineBreakStyle = value; }
    }

    /// <summary>
    /// Gets or sets the markdown emphasis style.
    /// Underscore style: __bold__,  _italic_
    /// Asterisk style: **bold**, *italic*
    /// </summary>
    public EmphasisStyle EmphasisStyle
    {
        get { return _emphasisStyle; }
        set { _emphasisStyle = value; }
    }

    /// <summary>
    /// Gets or sets the markdown heading style.
    /// SetextStyle:
    /// heading level 1
    /// =============
    /// heading level 2
    /// _______________
    /// AtxStyle
    /// # heading level 1
    /// ## heading level 2
    /// </summary>
    public HeadingStyle HeadingStyle
    {
        get { return _headingStyle; }
        set { _headingStyle = value; }
    }

    /// <summary>
    /// Gets or sets which level headings are recognized in pdf.
    /// This option will not force the utility to produce the certain level of heading.
    /// It will only control which level of headings can be recognized.
    /// To set all heading level 1, when all are originally different level,
    /// set all options OneLevelOnly and then set the markdown export option to 1.
    /// </summary>
    public HeadingLevels HeadingLevels
    {
        // Never assigned in the constructor, so it holds the zero value of HeadingLevels until a
        // caller sets it.
        get { return _headingLevels; }
        set { _headingLevels = value; }
    }

    /// <summary>
    /// Gets or sets the heading recognition strategy.
    /// First case: heading is recognized by the outline if presents.
    /// Disregard TextState.FontSize, TextState.FontStyle and TextState.FontWeight values
    /// with any other choice.
    /// Second case: divides all textual content by relative font size,
    /// so if the inner gaps happen to be greater than the gaps between the headings,
    /// the results will be unpredictable.
    /// The saveOptions.AreaToExtract property can solve the situation setting the area of interest.
    /// Example of the worst case: if all the text on the page is the header and there is no pattern
    /// in fonts or gaps to tell one header from other headers, the expected result is unpredictable.
    /// First strategy outputs headers if the outline presents.
    /// </summary>
    public HeadingRecognitionStrategy HeadingRecognitionStrategy
    {
        // Stored without validation. Any value of the enum, including an undefined cast value, is
        // kept as given.
        get { return _headingRecognitionStrategy; }
        set { _headingRecognitionStrategy = value; }
    }
}
