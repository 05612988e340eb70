/*
 * Abstract per-color transform: subclasses supply MapColor, and MapColors rewrites an array in
 * place through it, returning that same array, or null for a null array.
 */
using System.Drawing;

internal abstract class ColorMapper
{
    public abstract Color MapColor(Color color);
    
    protected ColorMapper() {
    }
    
    public Color[] MapColors(Color[] colors) {
        if (colors == null) {
            return null;
        }
        for (int i = 0; i < colors.Length; ++i) {
            colors[i] = this.MapColor(colors[i]);
        }
        return colors;
    }
}
