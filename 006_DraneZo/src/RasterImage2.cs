/// <summary>
/// Helper class for adding images
/// 
/// </summary>
[ScriptableAttribute]
[TagAttribute("ImageData")]
internal sealed class RasterImage2 : ObservableModel, IImageData
{
    /// <summary>
    /// Image width
    /// 
    /// </summary>
    private ulong width;

    /// <summary>
    /// Image height
    /// 
    /// </summary>
    private ulong height;

    /// <summary>
    /// Image data
    /// 
    /// </summary>
    private Uint8ClampedArray data;

    /// <summary>
    /// Constructor
    /// 
    /// </summary>
    public RasterImage2(ulong width, ulong height, byte[] bytes)
    {
        Width = width;
        Height = height;
        // The byte array is passed in as given; width and height are not checked against its
        // length.
        Data = new Uint8ClampedArray(new ArrayBuffer(bytes));
    }

    /// <summary>
    /// Internal constructor
    /// </summary>
    internal RasterImage2(ulong width, ulong height, Uint8ClampedArray data)
    {
        Width = width;
        Height = height;
        Data = data;
    }

    /// <summary>
    /// Image width
    /// 
    /// </summary>
    public ulong Width
    {
        get { return width; }

        private set { width = value; }
    }

    /// <summary>
    /// Image height
    /// 
    /// </summary>
    public ulong Height
    {
        get { return height; }

        private set { height = value; }
    }

    /// <summary>
    /// Image content
    /// 
    /// </summary>
    public Uint8ClampedArray Data
    {
        get { return data; }

        private set { data = value; }
    }
}
