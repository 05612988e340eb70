/// <summary>
/// Keeps a color name together with the System.Drawing.Color that Color.FromName resolves from it;
/// a null name skips resolution and leaves the default color. Build clones through a private
/// constructor that takes the already resolved color, so the name is not looked up again.
/// </summary>
internal sealed class ColorNameNode : ColorSpace4
{
    private string colorName;
    private System.Drawing.Color color;

    public ColorNameNode(ColorSpace3 doc, string fontName, ArrayNode dictionary, int id) : base(doc, dictionary, id)
    {
        colorName = fontName;
        if (fontName != null)
        {
            color = System.Drawing.Color.FromName(fontName);
        }
    }

    private ColorNameNode(ColorSpace3 doc, string fontName, System.Drawing.Color colorFromName, ArrayNode dictionary, int id) : base(doc, dictionary, id)
    {
        colorName = fontName;
        color = colorFromName;
    }

    public override object Build()
    {
        ColorNameNode clone = new ColorNameNode(colorSpaceKind, colorName, color, components, componentCount);
        return clone;
    }
}
