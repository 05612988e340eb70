/*
 * Holds the four CSS primitive components of a script-visible RGB color, read-only after
 * construction, and converts them to a System.Drawing.Color.
 */
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("RGBColor")]
[Scope((ElementKind)3)]
internal sealed class RgbColor4 : ObservableModel
{
    private readonly CssPrimitiveValue red;

    private readonly CssPrimitiveValue green;

    private readonly CssPrimitiveValue blue;

    private readonly CssPrimitiveValue alpha;

    internal RgbColor4(CssPrimitiveValue alpha, CssPrimitiveValue red, CssPrimitiveValue green, CssPrimitiveValue blue)
    {
        this.alpha = alpha;
        this.red = red;
        this.green = green;
        this.blue = blue;
    }

    [Tag("red")]
    public CssPrimitiveValue Red => red;

    [Tag("green")]
    public CssPrimitiveValue Green => green;

    [Tag("blue")]
    public CssPrimitiveValue Blue => blue;

    public CssPrimitiveValue Alpha => alpha;

    public Color ToDrawingColor()
    {
        // Alpha is scaled by 255 and truncated, so 0.5 gives 127, while the channels are cast as
        // they are. FromArgb throws if any result falls outside 0 to 255.
        return Color.FromArgb((int)(Alpha.GetFloatValue(1) * 255f), (int)Red.GetFloatValue(1), (int)Green.GetFloatValue(1), (int)Blue.GetFloatValue(1));
    }
}
