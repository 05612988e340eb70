using DraneZo.Text;
using System.Runtime.CompilerServices;

namespace DraneZo;

/// <summary>
/// Provides save options for Markdown export with lightweight Markdown-oriented settings.
/// </summary>
public class MarkdownSaveOptions : UnifiedSaveOptions
{
    private bool extractVectorGraphics;
    private Rectangle areaToExtract;
    private bool subscriptAndSuperscriptConversion;
    private string resourcesDirectoryName;
    private string internalText;
    private bool useImageHtmlTag;
    private LineBreakStyle lineBreakStyle;
    private EmphasisStyle emphasisStyle;
    private HeadingStyle headingStyle;
    private HeadingLevels headingLevels;
    private HeadingRecognitionStrategy headingRecognitionStrategy;

    /// <summary>
    /// Initializes a new instance of the <see cref="MarkdownSaveOptions"/> class.
    /// </summary>
    public MarkdownSaveOptions()
    {
        // Only the options set here get explicit defaults. UseImageHtmlTag stays false, and
        // AreaToExtract, HeadingLevels and the internal text keep their type defaults.
        ExtractVectorGraphics = false;
        // Starts as an empty string rather than null. The setter has no check, so a caller can
        // still store null.
        ResourcesDirectoryName = string.Empty;
        this.hjkg = DraneZo.SaveFormat.Markdown;
        this.HeadingRecognitionStrategy = HeadingRecognitionStrategy.Auto;
        this.LineBreakStyle = LineBreakStyle.Auto;
        this.EmphasisStyle = EmphasisStyle.Asterisk;
        this.HeadingStyle = HeadingStyle.Atx;
        // This is the only boolean option that starts enabled. Set it to false to leave subscript
        // and superscript text unconverted.
        this.SubscriptAndSuperscriptConversion = true;
    }

    /// <summary>
    /// Gets or sets a value indicating whether vector graphics should be extracted when supported.
    /// </summary>
    public bool ExtractVectorGraphics
    {
        get { return this.extractVectorGraphics; }
        set { this.extractVectorGraphics = value; }
    }

    /// <summary>
    /// Gets or sets the area to extract from the source.
    /// </summary>
    public Rectangle AreaToExtract
    {
        get { return this.areaToExtract; }
        // Stores the value as given, with no check on its size or position.
        set { this.areaToExtract = value; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether subscript and superscript text should be converted.
    /// </summary>
    public bool SubscriptAndSuperscriptConversion
    {
        get { return this.subscriptAndSuperscriptConversion; }
        set { this.subscriptAndSuperscriptConversion = value; }
    }

    /// <summary>
    /// Gets or sets the resources directory name.
    /// </summary>
    public string ResourcesDirectoryName
    {
        get { return this.resourcesDirectoryName; }
        set { this.resourcesDirectoryName = value; }
    }

    /// <summary>
    /// Returns null until SetInternalText has been called, because the constructor never assigns
    /// this value.
    /// </summary>
    internal string GetInternalText()
    {
        return this.internalText;
    }

    /// <summary>
    /// Stores the text as given, with no check, so null or empty text is kept as is.
    /// </summary>
    internal void SetInternalText( string text )
    {
        this.internalText = text;
    }

    /// <summary>
    /// Gets or sets a value indicating whether HTML image tags should be used in Markdown output.
    /// </summary>
    public bool UseImageHtmlTag
    {
        get { return this.useImageHtmlTag; }
        set { this.useImageHtmlTag = value; }
    }

    /// <summary>
    /// Gets or sets the line break style.
    /// </summary>
    public LineBreakStyle LineBreakStyle
    {
        get { return this.lineBreakStyle; }
        set { this.lineBreakStyle = value; }
    }

    /// <summary>
    /// Gets or sets the emphasis style.
    /// </summary>
    public EmphasisStyle EmphasisStyle
    {
        get { return this.emphasisStyle; }
        set { this.emphasisStyle = value; }
    }

    /// <summary>
    /// Gets or sets the heading style.
    /// </summary>
    public HeadingStyle HeadingStyle
    {
        get { return this.headingStyle; }
        set { this.headingStyle = value; }
    }

    /// <summary>
    /// Gets or sets the heading levels.
    /// </summary>
    public HeadingLevels HeadingLevels
    {
        get { return this.headingLevels; }
        set { this.headingLevels = value; }
    }

    /// <summary>
    /// Gets or sets the heading-recognition strategy. Defaults to
    /// <see cref="HeadingRecognitionStrategy.Auto"/>.
    /// </summary>
    public HeadingRecognitionStrategy HeadingRecognitionStrategy
    {
        get { return this.headingRecognitionStrategy; }
        set { this.headingRecognitionStrategy = value; }
    }
}
