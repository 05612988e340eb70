/// <summary>
/// Mutable bundle of image rendering settings. Every field has a plain getter and setter, with no
/// validation and no cross-checks between fields. The constructor fills in defaults, and
/// CreateWriter hands this object to a new StyleApplier2. ClassifyColorSpace derives a component
/// count from the colour space, which matches the three-entry default levels and maxValues arrays
/// for Rgb.
/// </summary>
internal sealed class RenderSettings3
{
    // Fields
    private int width;
    private int height;
    private int depth;
    private RenderMode mode;
    private InnerState format;
    private ColorScheme layout;
    private int stride;
    private PairMode filter;
    private ReaderOptions palette;
    private int offset;
    private int limit;
    private int[] levels;
    private int[] maxValues;
    private ColorSpaceKind colorSpace;
    private ColorRole encoding;
    private int quality;
    private ReaderOptions alphaMask;
    private ReaderOptions smaskSource;

    // Constructors
    public RenderSettings3()
    {
        // Sets every field except quality, which keeps the int default of 0 until SetQuality is
        // called. The order of these calls does not matter, because each setter only assigns its
        // own field.
        this.SetWidth(16);
        this.SetHeight(8);
        this.SetDepth(16);
        this.SetMode(RenderMode.Normal);
        this.SetFormat(InnerState.Packed);
        this.SetLayout(ColorScheme.Default);
        this.SetStride(16);
        this.SetFilter(PairMode.Both);
        this.SetPalette(ReaderOptions.None);
        this.SetOffset(8);
        // Three zero levels and three maxima of 255, one per component of the default Rgb colour
        // space.
        this.SetLevels(new int[3]);
        this.SetMaxValues(new int[] { 255, 255, 255 });
        this.SetColorSpace(ColorSpaceKind.Rgb);
        this.SetEncoding(ColorRole.None);
        this.SetAlphaMask(ReaderOptions.None);
        this.SetSmaskSource(ReaderOptions.None);
        this.SetLimit(16);
    }

    // Instance Methods
    public StyleApplier2 CreateWriter()
    {
        // Passes this instance itself, not a snapshot of the current values.
        return new StyleApplier2(this);
    }

    public int GetDepth()
    {
        return this.depth;
    }

    public void SetDepth(int value)
    {
        this.depth = value;
    }

    public int GetWidth()
    {
        return this.width;
    }

    public void SetWidth(int value)
    {
        this.width = value;
    }

    public int GetHeight()
    {
        return this.height;
    }

    public void SetHeight(int value)
    {
        this.height = value;
    }

    public RenderMode GetMode()
    {
        return this.mode;
    }

    public void SetMode(RenderMode value)
    {
        this.mode = value;
    }

    public InnerState GetFormat()
    {
        return this.format;
    }

    public void SetFormat(InnerState value)
    {
        this.format = value;
    }

    public ColorScheme GetLayout()
    {
        return this.layout;
    }

    public void SetLayout(ColorScheme value)
    {
        this.layout = value;
    }

    public int GetStride()
    {
        return this.stride;
    }

    public void SetStride(int value)
    {
        this.stride = value;
    }

    public PairMode GetFilter()
    {
        return this.filter;
    }

    public void SetFilter(PairMode value)
    {
        this.filter = value;
    }

    public ReaderOptions GetPalette()
    {
        return this.palette;
    }

    public void SetPalette(ReaderOptions value)
    {
        this.palette = value;
    }

    public int GetOffset()
    {
        return this.offset;
    }

    public void SetOffset(int value)
    {
        this.offset = value;
    }

    public int[] GetLevels()
    {
        return this.levels;
    }

    /// <summary>
    /// Stores the caller's array reference, so later changes to that array show through GetLevels,
    /// which also returns the stored array itself.
    /// </summary>
    public void SetLevels(int[] value)
    {
        this.levels = value;
    }

    public int[] GetMaxValues()
    {
        return this.maxValues;
    }

    /// <summary>
    /// Shares the array reference in the same way as SetLevels.
    /// </summary>
    public void SetMaxValues(int[] value)
    {
        this.maxValues = value;
    }

    public ColorSpaceKind GetColorSpace()
    {
        return this.colorSpace;
    }

    /// <summary>
    /// Does not resize levels or maxValues; switching to Cmyk leaves the three-entry default arrays
    /// in place.
    /// </summary>
    public void SetColorSpace(ColorSpaceKind value)
    {
        this.colorSpace = value;
    }

    public int ClassifyColorSpace()
    {
        // Rgb gives 3 and Cmyk gives 4; any other colour space gives -1.
        if (this.GetColorSpace() == ColorSpaceKind.Rgb)
        {
            return 3;
        }

        if (this.GetColorSpace() == ColorSpaceKind.Cmyk)
        {
            return 4;
        }

        return -1;
    }

    public ColorRole GetEncoding()
    {
        return this.encoding;
    }

    public void SetEncoding(ColorRole value)
    {
        this.encoding = value;
    }

    public int GetQuality()
    {
        return this.quality;
    }

    public void SetQuality(int value)
    {
        this.quality = value;
    }

    public ReaderOptions GetAlphaMask()
    {
        return this.alphaMask;
    }

    public void SetAlphaMask(ReaderOptions value)
    {
        this.alphaMask = value;
    }

    public ReaderOptions GetSmaskSource()
    {
        return this.smaskSource;
    }

    public void SetSmaskSource(ReaderOptions value)
    {
        this.smaskSource = value;
    }

    public int GetLimit()
    {
        return this.limit;
    }

    public void SetLimit(int value)
    {
        this.limit = value;
    }
}
