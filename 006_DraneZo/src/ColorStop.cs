/*
 * Pairs a color with an index and a position, which ColorTable.WidenToLong turns from int into
 * long.
 */
using System.Drawing;

internal sealed class ColorStop {
    public Color Color;
    public int Index;
    public long Position;
    public ColorStop(int index, int position, Color color) {
        this.Index = index;
        this.Position = ColorTable.WidenToLong(position);
        this.Color = color;
    }
}
