/*
 * Holds settings for saving to a Doc or DocX format, each kept in a private field behind a get/set
 * property or in a public field. No setter checks or changes its value, so ranges are up to the
 * caller. The constructor fixes the inherited SaveFormat to Doc and sets the line-distance
 * default.
 */
namespace DraneZo;

public class DocSaveOptions : UnifiedSaveOptions, IPipelineOptions
{
    /// <summary>
    /// Defaults to Textbox, the first RecognitionMode member.
    /// </summary>
    private RecognitionMode mode;
    private float relativeHorizontalProximity = 1.5F;
    private bool recognizeBullets;
    private bool addReturnToLineEnd = true;
    private int imageResolutionX = 300;
    private int imageResolutionY = 300;
    /// <summary>
    /// Defaults to DocFormat.Doc, the first member, so Doc and DocX are chosen here independently
    /// of SaveFormat.
    /// </summary>
    private DocFormat format;
    /// <summary>
    /// The setter accepts any int, including zero or negative values.
    /// </summary>
    private int batchSize = 100;
    /// <summary>
    /// Stays null until set.
    /// </summary>
    private string memorySaveModePath;
    private bool convertType3Fonts;

    internal bool internalOption;
    private bool reSaveFonts = true;
    /// <summary>
    /// Has no initializer; the constructor assigns 0.25 through the property, so a new instance
    /// reads 0.25, not 0.
    /// </summary>
    private float maxDistanceBetweenTextLines;
    /// <summary>
    /// A public field rather than a property; it stays null unless a handler is assigned.
    /// </summary>
    public ConversionProgressEventHandler CustomProgressHandler;

    /// <summary>
    ///     Constructor for DocSaveOptions
    /// </summary>
    public DocSaveOptions()
    {
        SaveFormat = SaveFormat.Doc;
        MaxDistanceBetweenTextLines = 0.25F;
    }

    public RecognitionMode Mode
    {
        get => mode;
        set => mode = value;
    }

    public float RelativeHorizontalProximity
    {
        get => relativeHorizontalProximity;
        set => relativeHorizontalProximity = value;
    }

    public float MaxDistanceBetweenTextLines
    {
        get => maxDistanceBetweenTextLines;
        set => maxDistanceBetweenTextLines = value;
    }

    public bool RecognizeBullets
    {
        get => recognizeBullets;
        set => recognizeBullets = value;
    }

    public bool AddReturnToLineEnd
    {
        get => addReturnToLineEnd;
        set => addReturnToLineEnd = value;
    }

    public int ImageResolutionX
    {
        get => imageResolutionX;
        set => imageResolutionX = value;
    }

    public int ImageResolutionY
    {
        get => imageResolutionY;
        set => imageResolutionY = value;
    }

    public DocFormat Format
    {
        get => format;
        set => format = value;
    }

    public int BatchSize
    {
        get => batchSize;
        set => batchSize = value;
    }

    public string MemorySaveModePath
    {
        get => memorySaveModePath;
        set => memorySaveModePath = value;
    }

    public bool ConvertType3Fonts
    {
        get => convertType3Fonts;
        set => convertType3Fonts = value;
    }

    public bool ReSaveFonts
    {
        get => reSaveFonts;
        set => reSaveFonts = value;
    }


    public enum DocFormat
    {
        Doc,
        DocX
    }

    public enum RecognitionMode
    {
        Textbox,
        Flow,
        EnhancedFlow
    }
}
