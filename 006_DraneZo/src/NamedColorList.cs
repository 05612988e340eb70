/*
 * A color descriptor that holds a list of color names and the System.Drawing colors resolved from
 * them with Color.FromName. CreateInstance goes through a private constructor that receives the
 * same names and colors arrays, so the names are not resolved again and both descriptors refer to
 * the same arrays.
 */
using System.Drawing;

internal sealed class NamedColorList : ColorDescriptor
{
    private string[] names;
    private Color[] colors;

    public NamedColorList(ColorSpace2 colorSpace, string[] names, ValueList3 source, int bitDepth)
        : base(colorSpace, source, bitDepth)
    {
        this.names = names;
        // With null names, colors also stays null.
        if (names != null)
        {
            this.colors = new Color[this.names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                this.colors[i] = Color.FromName(names[i]);
            }
        }
    }

    private NamedColorList(ColorSpace2 colorSpace, string[] names, Color[] colors, ValueList3 source, int bitDepth)
        : base(colorSpace, source, bitDepth)
    {
        this.names = names;
        this.colors = colors;
    }

    public override object CreateInstance()
    {
        return new NamedColorList(this.ColorSpace, this.names, this.colors, this.Source, this.BitDepth);
    }
}
