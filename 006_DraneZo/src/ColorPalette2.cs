/// <summary>
/// Holds an eight-entry color table built at construction, where index bits 1, 2 and 4 turn on full
/// red, green and blue (index 5 = 1+4 gives magenta, 7 gives white). GetColors returns the stored
/// array itself, and SetColors replaces it without copying, so callers share it. GetDimension
/// always reports 3, and Clone builds a fresh default palette before passing it to an inherited
/// helper.
/// </summary>
internal sealed class ColorPalette2 : ColorTableBase {
    private ColorValue[] colors;
    private readonly int dimension = 3;
    public ColorPalette2() {
        InitializeColors();
    }
    private void InitializeColors() {
        ColorValue[] palette = new ColorValue[8];
        palette[0] = new ColorValue(0, 0, 0);
        palette[1] = new ColorValue(255, 0, 0);
        palette[2] = new ColorValue(0, 255, 0);
        palette[3] = new ColorValue(255, 255, 0);
        palette[4] = new ColorValue(0, 0, 255);
        palette[5] = new ColorValue(255, 0, 255);
        palette[6] = new ColorValue(0, 255, 255);
        palette[7] = new ColorValue(255, 255, 255);
        colors = palette;
    }
    public override ColorValue[] GetColors() {
        return colors;
    }
    public override void SetColors(ColorValue[] value) {
        colors = value;
    }
    public override int GetDimension() {
        return dimension;
    }
    public override object Clone() {
        ColorTableBase copy = new ColorPalette2();
        __na25afaf334bd754e55c31197(copy);
        return copy;
    }
}
