/*
 * Reads an image header and its color entries from a ReaderStream: width, then height, depth and
 * format. It then decodes height times depth colors one at a time in that format. A format of zero
 * falls back to one taken from the stream context, chosen by its clig value. Sizes are checked
 * before anything is allocated, so a bad header raises InvalidDataException instead of allocating
 * a huge array.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

internal sealed  class PixelGrid: Pair6
{
  
  private int width;

  
  private int height;

  
  private int depth;

  
  private int format;

  
  private Color[] palette;

  
  public int GetWidth()
  {
    return this.width;
  }

  
  public void SetWidth(int value)
  {
    this.width = value;
  }

  
  public int GetHeight()
  {
    return this.height;
  }

  
  public void SetHeight(int value)
  {
    this.height = value;
  }

  
  public int GetDepth()
  {
    return this.depth;
  }

  
  public void SetDepth(int value)
  {
    this.depth = value;
  }

  
  public int GetFormat()
  {
    return this.format;
  }

  
  public void SetFormat(int value)
  {
    this.format = value;
  }

  
  public Color[] GetPalette()
  {
    return this.palette;
  }

  
  public void SetPalette(Color[] value)
  {
    this.palette = value;
  }

  
  public static PixelGrid Load(ReaderStream bitmap)
  {
    PixelGrid ico = new PixelGrid();
    ico.SetWidth(bitmap.CreateListReader().dxfd());
    ico.SetHeight(bitmap.CreateLengthReader().fhsp());
    ico.SetDepth(bitmap.CreateLengthReader().fhsp());
    ico.SetFormat(bitmap.CreateLengthReader().fhsp());
    // Zero means the header gives no format, so the context supplies one.
    if (ico.GetFormat() == 0)
    {
      if ((int) bitmap.GetContext().clig() == 0)
        ico.SetFormat(bitmap.GetContext().clhj());
      else
        ico.SetFormat(bitmap.GetContext().clhx());
    }
    if (ico.GetHeight() < 0 || ico.GetDepth() < 0)
      throw new InvalidDataException();
    // The product is taken as a long, so it cannot overflow: height 70000 and depth 70000 give
    // 4,900,000,000, which is above int.MaxValue and is rejected. On a seekable stream, a count
    // larger than the bytes left is rejected too.
    long count = (long) ico.GetHeight() * (long) ico.GetDepth();
    Stream source = (Stream) bitmap.GetBuffer();
    if (count > int.MaxValue || (source.CanSeek && count > source.Length - source.Position))
      throw new InvalidDataException();
    int length = (int) count;
    ico.SetPalette(new Color[length]);
    int index = 0;
    while (index < length)
    {
      // A new ColorImage is built over the shared buffer for every entry, using the resolved
      // format.
      ColorImage colorImage = new ColorImage((Stream) bitmap.GetBuffer(), bitmap.GetContext(), ico.GetFormat());
      Color[] colors = ico.GetPalette();
      int num;
      index = (num = index) + 1;
      Color color = colorImage.GetColor();
      colors[num] = color;
    }
    return ico;
  }
}
