using DraneZo.PdfToMarkdown;

namespace DraneZo;

/// <summary>
/// Result save format is Markdown.
///</summary>
public class MarkdownSaveOptions : UnifiedSaveOptions
{
    private bool extractVectorGraphics;
    private Rectangle areaToExtract;
    private bool subscriptAndSuperscriptConversion;
    private string resourcesDirectoryName;

    private string imagesDirectory;

    private bool useImageHtmlTag;

    private LineBreakStyle lineBreakStyle;

    private EmphasisStyle emphasisStyle;

    private HeadingStyle headingStyle;

    private HeadingLevels headingLevels;

    private HeadingRecognitionStrategy headingRecognitionStrategy;

    /// <summary>
    /// Initializes a new instance of the <see cref="T:DraneZo.MarkdownSaveOptions"></see> class.
    /// Result format is .md.
    ///</summary>
    public MarkdownSaveOptions()
    {
        // These are the defaults. AreaToExtract, UseImageHtmlTag and HeadingLevels are not set
        // here and keep their field defaults.
        ExtractVectorGraphics = false;
        ResourcesDirectoryName = string.Empty;
        hbcq = SaveFormat.Markdown;
        HeadingRecognitionStrategy = HeadingRecognitionStrategy.Auto;
        LineBreakStyle = LineBreakStyle.Auto;
        EmphasisStyle = EmphasisStyle.Asterisk;
        HeadingStyle = HeadingStyle.Atx;
        SubscriptAndSuperscriptConversion = true;
    }

    /// <summary>
    /// Extract vector graphics as an image.
    ///</summary>
    /// <value>
    ///   <c>true</c> if [extract vector graphics]; otherwise, <c>false</c>.</value>
    public bool ExtractVectorGraphics
    {
        get
        {
            return extractVectorGraphics;
        }
        set
        {
            extractVectorGraphics = value;
        }
    }

    /// <summary>
    /// Rectangle for conversion pdf to markdown.
    ///</summary>
    public Rectangle AreaToExtract
    {
        get
        {
            return areaToExtract;
        }
        set
        {
            areaToExtract = value;
        }
    }

    /// <summary>
    /// Set to false to pass subscript and superscript text unchanged.
    ///</summary>
    public bool SubscriptAndSuperscriptConversion
    {
        get
        {
            return subscriptAndSuperscriptConversion;
        }
        set
        {
            subscriptAndSuperscriptConversion = value;
        }
    }

    /// <summary>
    /// Directory name to save resources, relative path.
    ///</summary>
    public string ResourcesDirectoryName
    {
        get
        {
            return resourcesDirectoryName;
        }
        // Any string is stored as given, including null. Nothing checks that the path is relative.
        set
        {
            resourcesDirectoryName = value;
        }
    }

    /// <summary>
    /// This is reachable only internally. It is not set by the constructor, so it returns null
    /// until SetImagesDirectory has been called.
    /// </summary>
    internal string GetImagesDirectory()
    {
        return imagesDirectory;
    }

    internal void SetImagesDirectory(string value)
    {
        imagesDirectory = value;
    }

    /// <summary>
    /// You can use img html tag.
    ///</summary>
    public bool UseImageHtmlTag
    {
        get
        {
            return useImageHtmlTag;
        }
        set
        {
            useImageHtmlTag = value;
        }
    }

    /// <summary>
    /// Line break style.
    ///</summary>
    public LineBreakStyle LineBreakStyle
    {
        get
        {
            return lineBreakStyle;
        }
        set
        {
            lineBreakStyle = value;
        }
    }

    /// <summary>
    /// Emphasis style.
    ///</summary>
    public EmphasisStyle EmphasisStyle
    {
        get
        {
            return emphasisStyle;
        }
        set
        {
            emphasisStyle = value;
        }
    }

    /// <summary>
    /// Heading style.
    ///</summary>
    public HeadingStyle HeadingStyle
    {
        get
        {
            return headingStyle;
        }
        set
        {
            headingStyle = value;
        }
    }

    /// <summary>
    /// Automatic levels.
    ///</summary>
    public HeadingLevels HeadingLevels
    {
        get
        {
            return headingLevels;
        }
        set
        {
            headingLevels = value;
        }
    }

    /// <summary>
    /// Heading recognition strategy.
    ///</summary>
    public HeadingRecognitionStrategy HeadingRecognitionStrategy
    {
        get
        {
            return headingRecognitionStrategy;
        }
        set
        {
            headingRecognitionStrategy = value;
        }
    }
}
