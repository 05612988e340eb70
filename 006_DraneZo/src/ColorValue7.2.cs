/*
 * Wraps a System.Drawing Color: the RGB constructor makes it opaque, the Value pair reads and
 * replaces alpha, and Clone rebuilds from RGB and then restores alpha.
 */
using System.Drawing;
using System.Runtime.CompilerServices;

internal sealed class ColorValue7 : ITypedValue, IProducer<Color>
{
    private Color color;

    public ColorValue7(byte red, byte green, byte blue)
    {
        this.color = Color.FromArgb(red, green, blue);
    }

    public ColorValue7()
    {
        this.color = Color.Empty;
    }

    public byte GetRed()
    {
        return this.color.R;
    }

    public byte GetGreen()
    {
        return this.color.G;
    }

    public byte GetBlue()
    {
        return this.color.B;
    }

    [SpecialName]
    public Color Produce()
    {
        return this.color;
    }

    public void SetColor(Color value)
    {
        this.color = value;
    }

    [SpecialName]
    public byte Value()
    {
        return this.color.A;
    }

    [SpecialName]
    public void Value(byte alpha)
    {
        this.color = Color.FromArgb(alpha, this.color);
    }

    public ITypedValue Clone()
    {
        ColorValue7 copy = new ColorValue7(GetRed(), GetGreen(), GetBlue());
        // The RGB constructor sets alpha to 255, so alpha is copied here; for example, (10, 20,
        // 30) at alpha 128 clones at 128, not 255.
        copy.Value(Value());
        return copy;
    }
}
