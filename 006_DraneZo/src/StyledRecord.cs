internal partial class StyledRecord : INumericInfo
{
    private short kind;

    private int width;

    private int height;

    private int left;

    private int top;

    private string label;

    private IStringProvider style;

    private StyledRecord(short kind)
    {
        this.SetKind(kind);
    }

    private StyledRecord(short kind, string label) : this(kind)
    {
        this.SetLabel(label);
    }

    /// <summary>
    /// Chains through both private constructors, so kind is set first, then label, then the size,
    /// position and style values.
    /// </summary>
    protected StyledRecord(short kind, string label, int width, int height, int left, int top, IStringProvider style) : this(kind, label)
    {
        this.SetWidth(width);
        this.SetHeight(height);
        this.SetLeft(left);
        this.SetTop(top);
        this.SetStyle(style);
    }

    /// <summary>
    /// A single shared DefaultRecord instance, exposed only through the INumericInfo interface.
    /// </summary>
    public static readonly INumericInfo Default = new StyledRecord.DefaultRecord();

    public short Kind()
    {
        return this.kind;
    }

    private void SetKind(short value)
    {
        this.kind = value;
    }

    public int Width()
    {
        return this.width;
    }

    private void SetWidth(int value)
    {
        this.width = value;
    }

    public int Height()
    {
        return this.height;
    }

    private void SetHeight(int value)
    {
        this.height = value;
    }

    public int Left()
    {
        return this.left;
    }

    private void SetLeft(int value)
    {
        this.left = value;
    }

    public int Top()
    {
        return this.top;
    }

    /// <summary>
    /// SetTop and SetLabel are internal, so top and label can still change after construction,
    /// unlike the other fields.
    /// </summary>
    internal void SetTop(int value)
    {
        this.top = value;
    }

    public string Label()
    {
        return this.label;
    }

    internal void SetLabel(string value)
    {
        this.label = value;
    }

    public IStringProvider Style()
    {
        return this.style;
    }

    private void SetStyle(IStringProvider value)
    {
        this.style = value;
    }

    /// <summary>
    /// Joins kind, width, height and label with looked-up separators; left, top and style are left
    /// out. A null label is replaced by a looked-up fallback text.
    /// </summary>
    public override string ToString()
    {
        return string.Concat(new string[]
        {
            StringTable5.Lookup(-844756039),
            this.Kind().ToString(),
            StringTable5.Lookup(-844758424),
            this.Width().ToString(),
            StringTable5.Lookup(-844758424),
            this.Height().ToString(),
            StringTable5.Lookup(-844753855),
            this.Label() ?? StringTable5.Lookup(-844753719)
        });
    }

    private sealed partial class DefaultRecord : StyledRecord
    {
        /// <summary>
        /// Returns one fixed looked-up text and ignores every field.
        /// </summary>
        public override string ToString()
        {
            return StringTable5.Lookup(-844756043);
        }
    }
}
