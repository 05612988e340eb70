/*
 * Maps each pixel colour to an index in a palette fixed at construction, and writes that palette
 * into the target ColorPalette. MapColor remembers each ARGB value's index, so a repeated colour
 * costs one dictionary lookup.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Security;

[SecurityCritical]
internal sealed class PaletteQuantizer : BitmapConverter
{
  /// <summary>
  /// Maps an ARGB int to its chosen index; it grows with each distinct colour and is never cleared.
  /// </summary>
  private Dictionary<int, byte> cache = new Dictionary<int, byte>();
  protected Color[] palette;

  internal PaletteQuantizer(List<Color> colors)
    : base(true)
  {
    // Copies the list, so later edits to it do not change the mapping.
    this.palette = new Color[colors.Count];
    colors.CopyTo(this.palette);
  }

  [SecurityCritical]
  protected override byte MapColor(Color color)
  {
    byte result = 0;
    int argb = color.ToArgb();
    if (this.cache.ContainsKey(argb))
    {
      result = this.cache[argb];
    }
    else
    {
      // Fully transparent input ignores RGB and takes the first palette entry with zero alpha;
      // with none, the result stays 0.
      if (color.A == (byte) 0)
      {
        for (int index = 0; index < this.palette.Length; ++index)
        {
          if (this.palette[index].A == (byte) 0)
          {
            result = (byte) index;
            break;
          }
        }
      }
      else
      {
        // Otherwise picks the entry with the smallest squared RGB distance, ignoring alpha; ties
        // keep the earlier index. E.g. input (10,20,30) against entry (12,20,27) scores 4+0+9=13.
        int bestDistance = int.MaxValue;
        int r = (int) color.R;
        int g = (int) color.G;
        int b = (int) color.B;
        for (int index = 0; index < this.palette.Length; ++index)
        {
          Color entry = this.palette[index];
          int dr = (int) entry.R - r;
          int dg = (int) entry.G - g;
          int db = (int) entry.B - b;
          int distance = dr * dr + dg * dg + db * db;
          if (distance < bestDistance)
          {
            result = (byte) index;
            bestDistance = distance;
            if (distance == 0)
              break;
          }
        }
      }
      this.cache.Add(argb, result);
    }
    return result;
  }

  [SecurityCritical]
  protected override ColorPalette MapPalette(ColorPalette target)
  {
    // Needs target.Entries to be at least as long as the palette.
    for (int index = 0; index < this.palette.Length; ++index)
      target.Entries[index] = this.palette[index];
    return target;
  }
}
