/// <summary>
/// Supplies an eight-entry palette of three-component colors where each channel is either 255 or 0,
/// plus a fixed component count of 3. Bit 0 of an index clears the first channel, bit 1 the second
/// and bit 2 the third: index 1 gives (0,255,255), index 4 gives (255,255,0), index 7 gives black.
/// GetPalette and SetPalette hand the array reference across without copying. Clone starts from a
/// fresh default table before CopyTo runs.
/// </summary>
internal sealed class ColorTable2 : ColorTableBase
{
    private ColorValue[] palette;
    private readonly int componentCount = 3;

    public ColorTable2()
    {
        this.InitializePalette();
    }

    private void InitializePalette()
    {
        ColorValue[] colors = new ColorValue[8];
        colors[0] = new ColorValue(byte.MaxValue, byte.MaxValue, byte.MaxValue);
        colors[1] = new ColorValue(0, byte.MaxValue, byte.MaxValue);
        colors[2] = new ColorValue(byte.MaxValue, 0, byte.MaxValue);
        colors[3] = new ColorValue(0, 0, byte.MaxValue);
        colors[4] = new ColorValue(byte.MaxValue, byte.MaxValue, 0);
        colors[5] = new ColorValue(0, byte.MaxValue, 0);
        colors[6] = new ColorValue(byte.MaxValue, 0, 0);
        colors[7] = new ColorValue(0, 0, 0);
        this.palette = colors;
    }

    public override ColorValue[] GetPalette()
    {
        return this.palette;
    }

    public override void SetPalette(ColorValue[] palette)
    {
        this.palette = palette;
    }

    public override int GetComponentCount()
    {
        return this.componentCount;
    }

    public override object Clone()
    {
        ColorTableBase copy = new ColorTable2();
        this.CopyTo(copy);
        return copy;
    }
}
