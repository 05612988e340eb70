/*
 * A color descriptor for one color name, resolved once with Color.FromName in the public
 * constructor. CreateInstance passes the name and the resolved color through the private
 * constructor without resolving the name again.
 */
using System.Drawing;

internal sealed class NamedColorValue : ColorDescriptor
{
    private string name;
    private Color color;

    public NamedColorValue(ColorSpace2 colorSpace, string name, ValueList3 source, int bitDepth)
        : base(colorSpace, source, bitDepth)
    {
        this.name = name;
        // A null name leaves color at its default value.
        if (name != null)
        {
            this.color = Color.FromName(name);
        }
    }

    private NamedColorValue(ColorSpace2 colorSpace, string name, Color color, ValueList3 source, int bitDepth)
        : base(colorSpace, source, bitDepth)
    {
        this.name = name;
        this.color = color;
    }

    public override object CreateInstance()
    {
        return new NamedColorValue(this.ColorSpace, this.name, this.color, this.Source, this.BitDepth);
    }
}
