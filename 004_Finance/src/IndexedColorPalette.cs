/*
 * Maps color indices 1 to 56 to fixed RGB colors, either from the built-in table in
 * GetIndexedColor or from an array the caller supplies. The default constructor fills the array
 * once by calling GetIndexedColor for each index, so GetColor is just an array lookup. Both paths
 * return Color.Empty for indices outside 1 to 56.
 */
using System.Drawing;

internal sealed class IndexedColorPalette : IColorPalette
{
    /// <summary>
    /// The color for index i sits at position i - 1.
    /// </summary>
    private Color[] colors;

    internal IndexedColorPalette()
    {
        // Position 0 gets index 1 and position 55 gets index 56, so every slot is filled from the
        // table.
        colors = new Color[56];
        for (int index = 0; index < colors.Length; index++)
        {
            colors[index] = GetIndexedColor(index + 1);
        }
    }

    /// <summary>
    /// The array is kept by reference, not copied, so later changes by the caller show in GetColor.
    /// It needs at least 56 entries, or GetColor throws IndexOutOfRangeException for indices past
    /// its length.
    /// </summary>
    internal IndexedColorPalette(Color[] palette)
    {
        colors = palette;
    }

    public Color GetColor(int index)
    {
        // Index 1 reads position 0; an out-of-range index returns Color.Empty without touching the
        // array.
        return ((index >= 1) && (index <= 56)) ? colors[index - 1] : Color.Empty;
    }

    /// <summary>
    /// Builds a new Color on each call and needs no instance; the default constructor calls it 56
    /// times.
    /// </summary>
    internal static Color GetIndexedColor(int index)
    {
        if ((index < 1) || (index > 56))
        {
            return Color.Empty;
        }
        // The cases are offset by 7, so index 1 matches case 8 and index 56 matches case 0x3f. The
        // range check above means the default branch is never reached.
        switch (index + 7)
        {
            case 8:
                return FromBgr(0);

            case 9:
                return FromBgr(0xffffff);

            case 10:
                return FromBgr(0xff);

            case 11:
                return FromBgr(0xff00);

            case 12:
                return FromBgr(0xff0000);

            case 13:
                return FromBgr(0xffff);

            case 14:
                return FromBgr(0xff00ff);

            case 15:
                return FromBgr(0xffff00);

            case 0x10:
                return FromBgr(0x80);

            case 0x11:
                return FromBgr(0x8000);

            case 0x12:
                return FromBgr(0x800000);

            case 0x13:
                return FromBgr(0x8080);

            case 20:
                return FromBgr(0x800080);

            case 0x15:
                return FromBgr(0x808000);

            case 0x16:
                return FromBgr(0xc0c0c0);

            case 0x17:
                return FromBgr(0x808080);

            case 0x18:
                return FromBgr(0xff9999);

            case 0x19:
                return FromBgr(0x663399);

            case 0x1a:
                return FromBgr(0xccffff);

            case 0x1b:
                return FromBgr(0xffffcc);

            case 0x1c:
                return FromBgr(0x660066);

            case 0x1d:
                return FromBgr(0x8080ff);

            case 30:
                return FromBgr(0xcc6600);

            case 0x1f:
                return FromBgr(0xffcccc);

            case 0x20:
                return FromBgr(0x800000);

            case 0x21:
                // Same value as case 14, so indices 7 and 26 return equal colors.
                return FromBgr(0xff00ff);

            case 0x22:
                return FromBgr(0xffff);

            case 0x23:
                return FromBgr(0xffff00);

            case 0x24:
                return FromBgr(0x800080);

            case 0x25:
                return FromBgr(0x80);

            case 0x26:
                return FromBgr(0x808000);

            case 0x27:
                return FromBgr(0xff0000);

            case 40:
                return FromBgr(0xffcc00);

            case 0x29:
                return FromBgr(0xffffcc);

            case 0x2a:
                return FromBgr(0xccffcc);

            case 0x2b:
                return FromBgr(0x99ffff);

            case 0x2c:
                return FromBgr(0xffcc99);

            case 0x2d:
                return FromBgr(0xcc99ff);

            case 0x2e:
                return FromBgr(0xff99cc);

            case 0x2f:
                return FromBgr(0x99ccff);

            case 0x30:
                return FromBgr(0xff6633);

            case 0x31:
                return FromBgr(0xcccc33);

            case 50:
                return FromBgr(0xcc99);

            case 0x33:
                return FromBgr(0xccff);

            case 0x34:
                return FromBgr(0x99ff);

            case 0x35:
                return FromBgr(0x66ff);

            case 0x36:
                return FromBgr(0x996666);

            case 0x37:
                return FromBgr(0x969696);

            case 0x38:
                return FromBgr(0x663300);

            case 0x39:
                return FromBgr(0x669933);

            case 0x3a:
                return FromBgr(0x3300);

            case 0x3b:
                return FromBgr(0x3333);

            case 60:
                return FromBgr(0x3399);

            case 0x3d:
                return FromBgr(0x663399);

            case 0x3e:
                return FromBgr(0x993333);

            case 0x3f:
                return FromBgr(0x333333);

            default:
                return Color.Empty;
        }
    }

    /// <summary>
    /// Reads the value as 0xBBGGRR, with the low byte as red and the high byte as blue. For
    /// example, 0xff0000 gives red 0, green 0, blue 255, and 0x8080 gives red 128, green 128, blue
    /// 0. The three-argument FromArgb sets alpha to 255.
    /// </summary>
    private static Color FromBgr(int value)
    {
        int red = value & 0xff;
        int green = (value & 0xff00) >> 8;
        int blue = (value & 0xff0000) >> 16;
        return Color.FromArgb(red, green, blue);
    }
}
