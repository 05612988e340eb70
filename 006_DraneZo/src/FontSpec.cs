/// <summary>
/// Mutable pair of font size and ColorValue6 style. The constructor always overwrites the field
/// initialiser, so gped never survives construction.
/// </summary>
internal sealed class FontSpec
{
    private float size;

    private ColorValue6 style = ColorValue6.gped;

    public FontSpec(ColorValue6 style, float size) {
        this.style = style;
        this.size = size;
    }

    public ColorValue6 GetStyle() {return style;}

    public void SetStyle(ColorValue6 value) {
        style = value;
    }

    public float GetSize() {return size;}

    public void SetSize(float value) {
        size = value;
    }
}
