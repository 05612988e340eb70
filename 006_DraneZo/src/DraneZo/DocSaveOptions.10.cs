namespace DraneZo;

/// <summary>Options for DOC format.</summary>
public class DocSaveOptions : UnifiedSaveOptions, IPipelineOptions
{
    /// <summary>
    /// With no initializer this starts at Textbox, the first enum member.
    /// </summary>
    private RecognitionMode mode;
    private bool recognizeBullets = false;
    private float relativeHorizontalProximity = 1.5f;
    private bool addReturnToLineEnd = true;
    private int imageResolutionX = 300;
    private int imageResolutionY = 300;
    /// <summary>
    /// With no initializer this starts at Doc, the first enum member.
    /// </summary>
    private DocFormat format;
    private int batchSize = 100;
    /// <summary>
    /// Null until set.
    /// </summary>
    private string memorySaveModePath;
    private bool convertType3Fonts = false;
    private bool reSaveFonts = true;
    /// <summary>
    /// Internal only, with no public property, so it stays false unless code in this assembly sets
    /// it.
    /// </summary>
    internal bool preserveLayout;
    /// <summary>
    /// The new modifier hides the base member, so code holding this object as UnifiedSaveOptions
    /// reads the base handler, not this field.
    /// </summary>
    public new UnifiedSaveOptions.ConversionProgressEventHandler CustomProgressHandler;
    private float maxDistanceBetweenTextLines = 0.25f;

    /// <summary>Initializes a new instance of the <see cref="DocSaveOptions"/> class.</summary>
    public DocSaveOptions()
    {
        // The Format setter never touches this field, so it stays SaveFormat.Doc whichever
        // DocFormat is chosen.
        this.hgrr = DraneZo.SaveFormat.Doc;
        // Goes through the property; the value equals the field initializer, so a fresh instance
        // holds 0.25 either way.
        this.MaxDistanceBetweenTextLines = 0.25f;
    }

    /// <summary>Enumeration for text recognition mode.</summary>
    public enum RecognitionMode
    {
        Textbox,
        Flow,
        EnhancedFlow
    }

    /// <summary>Gets or sets the recognition mode.</summary>
    public DocSaveOptions.RecognitionMode Mode
    {
        get
        {
            return this.mode;
        }
        set
        {
            this.mode = value;
        }
    }

    /// <summary>Gets or sets relative horizontal proximity for text placement.</summary>
    public float RelativeHorizontalProximity
    {
        get
        {
            return this.relativeHorizontalProximity;
        }
        set
        {
            this.relativeHorizontalProximity = value;
        }
    }

    /// <summary>Gets or sets max distance between text lines.</summary>
    public float MaxDistanceBetweenTextLines
    {
        get
        {
            return this.maxDistanceBetweenTextLines;
        }
        set
        {
            this.maxDistanceBetweenTextLines = value;
        }
    }

    /// <summary>Gets or sets whether bullets are recognized.</summary>
    public bool RecognizeBullets
    {
        get
        {
            return this.recognizeBullets;
        }
        set
        {
            this.recognizeBullets = value;
        }
    }

    /// <summary>Gets or sets whether to add return to line end.</summary>
    public bool AddReturnToLineEnd
    {
        get
        {
            return this.addReturnToLineEnd;
        }
        set
        {
            this.addReturnToLineEnd = value;
        }
    }

    /// <summary>Gets or sets horizontal image resolution.</summary>
    public int ImageResolutionX
    {
        get
        {
            return this.imageResolutionX;
        }
        // Stored as given, with no range check, so zero or negative values reach the converter
        // unchanged.
        set
        {
            this.imageResolutionX = value;
        }
    }

    /// <summary>Gets or sets vertical image resolution.</summary>
    public int ImageResolutionY
    {
        get
        {
            return this.imageResolutionY;
        }
        set
        {
            this.imageResolutionY = value;
        }
    }

    /// <summary>Enumeration for DOC format version.</summary>
    public enum DocFormat
    {
        Doc,
        DocX
    }

    /// <summary>Gets or sets the document format.</summary>
    public DocSaveOptions.DocFormat Format
    {
        get
        {
            return this.format;
        }
        set
        {
            this.format = value;
        }
    }

    /// <summary>Gets or sets batch size.</summary>
    public int BatchSize
    {
        get
        {
            return this.batchSize;
        }
        // Stored as given; zero or negative sizes are not rejected here.
        set
        {
            this.batchSize = value;
        }
    }

    /// <summary>Gets or sets memory save mode path.</summary>
    public string MemorySaveModePath
    {
        get
        {
            return this.memorySaveModePath;
        }
        set
        {
            this.memorySaveModePath = value;
        }
    }

    /// <summary>Gets or sets whether Type3 fonts are converted.</summary>
    public bool ConvertType3Fonts
    {
        get
        {
            return this.convertType3Fonts;
        }
        set
        {
            this.convertType3Fonts = value;
        }
    }

    /// <summary>Gets or sets whether to re-save fonts.</summary>
    public bool ReSaveFonts
    {
        get
        {
            return this.reSaveFonts;
        }
        set
        {
            this.reSaveFonts = value;
        }
    }
}
