/// <summary>
/// Holds a set of rendering option values.
/// </summary>
internal sealed class RenderOptions7
{
    /// <summary>
    /// The depth.
    /// </summary>
    private int depth;

    /// <summary>
    /// The label.
    /// </summary>
    private string label;

    /// <summary>
    /// The encoding.
    /// </summary>
    private zhy encoding;

    /// <summary>
    /// The capacity.
    /// </summary>
    private int capacity;

    /// <summary>
    /// The offset.
    /// </summary>
    private int offset;

    /// <summary>
    /// The context options.
    /// </summary>
    private RenderOptions2 context;

    /// <summary>
    /// Initializes a new instance of the <see cref="RenderOptions7"/> class.
    /// </summary>
    public RenderOptions7()
    {
        // Depth and offset keep the int default 0 and the label stays null. Only encoding,
        // capacity and context are set here.
        this.SetEncoding(0);
        this.SetCapacity(222);
        // Each instance gets its own RenderOptions2 unless SetContext replaces it.
        this.SetContext(new RenderOptions2());
    }

    /// <summary>
    /// Gets the depth.
    /// </summary>
    public int GetDepth()
    {
        return this.depth;
    }

    /// <summary>
    /// Sets the depth.
    /// </summary>
    public void SetDepth(int value)
    {
        this.depth = value;
    }

    /// <summary>
    /// Gets the label.
    /// </summary>
    public string GetLabel()
    {
        return this.label;
    }

    /// <summary>
    /// Sets the label.
    /// </summary>
    public void SetLabel(string value)
    {
        this.label = value;
    }

    /// <summary>
    /// Gets the encoding.
    /// </summary>
    public zhy GetEncoding()
    {
        return this.encoding;
    }

    /// <summary>
    /// Sets the encoding.
    /// </summary>
    public void SetEncoding(zhy value)
    {
        this.encoding = value;
    }

    /// <summary>
    /// Gets the capacity.
    /// </summary>
    public int GetCapacity()
    {
        return this.capacity;
    }

    /// <summary>
    /// Sets the capacity.
    /// </summary>
    public void SetCapacity(int value)
    {
        // No range check is made, so any int, including a negative one, is stored.
        this.capacity = value;
    }

    /// <summary>
    /// Gets the offset.
    /// </summary>
    public int GetOffset()
    {
        return this.offset;
    }

    /// <summary>
    /// Sets the offset.
    /// </summary>
    public void SetOffset(int value)
    {
        this.offset = value;
    }

    /// <summary>
    /// Gets the context options.
    /// </summary>
    public RenderOptions2 GetContext()
    {
        return this.context;
    }

    /// <summary>
    /// Sets the context options.
    /// </summary>
    public void SetContext(RenderOptions2 value)
    {
        // Accepts null, in which case GetContext returns null.
        this.context = value;
    }
}
