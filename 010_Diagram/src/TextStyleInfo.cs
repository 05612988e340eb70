/// <summary>
/// MarkupNode keeps a FillKind fixed at construction, and Create returns a SolidFillShape with an
/// empty ArgbColor. TextStyleInfo holds font, color, style and position names, a parent node and an
/// enabled flag.
/// </summary>
internal class MarkupNode
{
    private readonly FillKind fillKind;

    protected MarkupNode(FillKind fillKind)
    {
        this.fillKind = fillKind;
    }

    public static MarkupNode Create()
    {
        return new SolidFillShape(ArgbColor.Empty);
    }

    public FillKind GetSource()
    {
        return this.fillKind;
    }
}

internal class TextStyleInfo
{
    internal string FontName;
    internal string ColorName;
    internal string StyleName;
    internal string PosName;
    internal TreeNode2 Parent;
    internal bool Enabled;

    internal TextStyleInfo(bool enabled)
    {
        this.Enabled = enabled;
    }
}
