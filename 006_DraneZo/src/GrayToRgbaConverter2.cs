/*
 * Expands e rows of d samples into RGBA pixels, copying each sample byte into red, green and blue
 * and setting alpha to 255.
 */
using Aspose.Html.Dom;
using Aspose.Html.Dom.Svg;


internal sealed class GrayToRgbaConverter2 : PixelConverter
{
  protected override void ConvertGrayToRgba(byte[] a, int b, int c, int d, int e, byte[] f, int g, int h)
  {
    for (int i = 0; i < e; i++)
    {
      int num = b + this.cqqa * i;
      int num2 = i * h + g;
      int num3 = num2;
      for (int num4 = 0; num4 < d; num4++)
      {
        byte b2 = a[num];
        f[num3++] = b2;
        f[num3++] = b2;
        f[num3++] = b2;
        f[num3++] = byte.MaxValue;
        // Source steps two bytes per pixel.
        num += 2;
      }
    }
  }
}
