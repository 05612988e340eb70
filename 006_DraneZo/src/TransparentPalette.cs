/*
 * A two-colour palette whose entries, white then black, both have zero alpha and so are fully
 * transparent; its version is fixed at 1. The setter stores the given array itself and the getter
 * returns it, so changes to that array show up in the palette.
 */
using System.Drawing;

internal sealed class TransparentPalette : PaletteBase
{
    private Color[] palette;

    private readonly int version = 1;

    public TransparentPalette()
    {
        InitPalette();
    }

    private void InitPalette()
    {
        palette = new Color[2]
        {
            Color.FromArgb(0, 255, 255, 255),
            Color.FromArgb(0, 0, 0, 0)
        };
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Color[] Palette()
    {
        return palette;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void Palette(Color[] value)
    {
        palette = value;
    }

    public override int GetVersion()
    {
        return version;
    }

    public override object Clone()
    {
        TransparentPalette clone = new TransparentPalette();
        CopyTo(clone);
        return clone;
    }
}
