internal abstract partial class ImageBase
{
    private readonly string name;
    private ImageKind kind = default;
    /// <summary>
    /// These defaults stay in effect when the two-argument constructor is used: 72 by 72 in size,
    /// with 72 for both resolutions.
    /// </summary>
    private System.Drawing.Size dimensions = new System.Drawing.Size(72, 72);
    private float horizontalResolution = 72;
    private float verticalResolution = 72;

    /// <summary>
    /// Replaces all the defaults with the given size and resolutions; nothing is checked, so zero
    /// or negative values are stored as given.
    /// </summary>
    internal ImageBase(ImageKind type, string path, System.Drawing.Size imageSize, float horizontalResolution, float verticalResolution)
    {
        kind = type;
        name = path;

        dimensions = imageSize;
        this.horizontalResolution = horizontalResolution;
        this.verticalResolution = verticalResolution;
    }

    internal ImageBase(ImageKind type, string path)
    {
        kind = type;
        name = path;
    }

    internal ImageKind GetKind()
    {
        ImageBase self = this;
        ImageKind kindValue = self.kind;
        return kindValue;
    }

    protected System.Drawing.Size GetDimensions()
    {
        System.Drawing.Size dimensionsLocal = dimensions;
        return dimensionsLocal;
    }

    /// <summary>
    /// Only derived classes can change the size after construction, and GetSizeAt reads the same
    /// field.
    /// </summary>
    protected void SetDimensions(System.Drawing.Size value)
    {
        dimensions = value;
    }

    internal float GetHorizontalResolution()
    {
        ImageBase self = this;
        float resolutionValue = self.horizontalResolution;
        return resolutionValue;
    }

    internal float GetVerticalResolution()
    {
        ImageBase self = this;
        float resolutionValue = self.verticalResolution;
        return resolutionValue;
    }

    internal string GetName()
    {
        ImageBase self = this;
        string nameValue = self.name;
        return nameValue;
    }

    /// <summary>
    /// The page number is ignored here, so every page reports the stored size unless a subclass
    /// overrides this.
    /// </summary>
    internal virtual System.Drawing.Size GetSizeAt(int page)
    {
        System.Drawing.Size size = dimensions;
        return size;
    }
}
