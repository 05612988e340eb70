/// <summary>
/// Holds optional begin and end arrow dimensions and size categories, each starting at a sentinel
/// that means unset: int.MinValue for the four widths and heights, and ArrowSizeValue.Undefined for
/// the two sizes. The setters store values as given, with no range checks. IsDefault is true only
/// while all six fields still hold their sentinels. The constructor builds one ArrowSizeProxy bound
/// to this object and the given parent, and GetStyleLink exposes that proxy, whose context name
/// comes from GetDisplayName.
/// </summary>
internal sealed class ArrowSizeStyle
{
    public ArrowSizeStyle(ParentContext parent)
    {
        this.styleLink = new ArrowSizeStyle.ArrowSizeProxy(this, parent);
    }

    public int GetBeginWidth()
    {
        return this.beginWidth;
    }

    public void SetBeginWidth(int value)
    {
        this.beginWidth = value;
    }

    public int GetBeginHeight()
    {
        return this.beginHeight;
    }

    public void SetBeginHeight(int value)
    {
        this.beginHeight = value;
    }

    public Aspose.Diagram.ArrowSizeValue GetBeginSize()
    {
        return this.beginSize;
    }

    public void SetBeginSize(Aspose.Diagram.ArrowSizeValue value)
    {
        this.beginSize = value;
    }

    public int GetEndWidth()
    {
        return this.endWidth;
    }

    public void SetEndWidth(int value)
    {
        this.endWidth = value;
    }

    public Aspose.Diagram.ArrowSizeValue GetEndSize()
    {
        return this.endSize;
    }

    public void SetEndSize(Aspose.Diagram.ArrowSizeValue value)
    {
        this.endSize = value;
    }

    public int GetEndHeight()
    {
        return this.endHeight;
    }

    public void SetEndHeight(int value)
    {
        this.endHeight = value;
    }

    /// <summary>
    /// Returns false as soon as any one of the six fields differs from its sentinel; writing a
    /// sentinel back through a setter makes that field count as unset again.
    /// </summary>
    internal bool IsDefault()
    {
        return this.beginWidth == int.MinValue && this.beginHeight == int.MinValue && this.beginSize == Aspose.Diagram.ArrowSizeValue.Undefined && this.endWidth == int.MinValue && this.endSize == Aspose.Diagram.ArrowSizeValue.Undefined && this.endHeight == int.MinValue;
    }

    internal ParentContext GetStyleLink()
    {
        return this.styleLink;
    }

    internal string GetDisplayName()
    {
        return "Color";
    }

    /// <summary>
    /// Assigned once in the constructor and never replaced, so every GetStyleLink call returns the
    /// same proxy instance.
    /// </summary>
    private ParentContext styleLink;

    /// <summary>
    /// int.MinValue here and in the other integer fields is the exact value IsDefault compares
    /// against.
    /// </summary>
    private int beginWidth = int.MinValue;

    private int beginHeight = int.MinValue;

    private Aspose.Diagram.ArrowSizeValue beginSize = Aspose.Diagram.ArrowSizeValue.Undefined;

    private int endWidth = int.MinValue;

    private Aspose.Diagram.ArrowSizeValue endSize = Aspose.Diagram.ArrowSizeValue.Undefined;

    private int endHeight = int.MinValue;

    /// <summary>
    /// Links an ArrowSizeStyle into a ParentContext chain; the base constructor gets the owner's
    /// display name and the parent, which is null when the one-argument overload is used.
    /// </summary>
    internal sealed class ArrowSizeProxy : ParentContext
    {
        private ArrowSizeStyle owner;

        internal ArrowSizeProxy(ArrowSizeStyle owner, ParentContext parent) : base(owner.GetDisplayName(), parent)
        {
            this.owner = owner;
        }

        internal ArrowSizeProxy(ArrowSizeStyle owner) : this(owner, null)
        {
        }
    }
}
