/*
 * Converts four-byte RGB pixels into four-byte CMYK pixels, ignoring the fourth source byte. Each
 * channel is inverted to an ink amount, and black takes the smallest of the three inks. The
 * remaining inks are rescaled by the share black does not cover, then scaled back to 0–255.
 */
#nullable disable
using System;

internal sealed class RgbToCmykConverter : PixelConverter2
{
  protected override void ConvertPixels(
    byte[] source,
    int sourceOffset,
    int bitOffset,
    int width,
    int height,
    byte[] destination,
    int destinationOffset,
    int destinationStride)
  {
    for (int row = 0; row < height; ++row)
    {
      int rowStart = sourceOffset + this.SourceStride * row;
      int target = row * destinationStride + destinationOffset;
      int index = rowStart;
      for (int column = 0; column < width; ++column)
      {
        byte red = source[index++];
        byte green = source[index++];
        byte blue = source[index++];
        // The fourth byte of each source pixel is never read.
        ++index;
        double cyan = 1.0 - (double) red / (double) byte.MaxValue;
        double magenta = 1.0 - (double) green / (double) byte.MaxValue;
        double yellow = 1.0 - (double) blue / (double) byte.MaxValue;
        // Black is the smallest of the three inks, so each rescaled ink stays between 0 and 1.
        double black = Math.Min(Math.Min(Math.Min(1.0, cyan), magenta), yellow);
        // For pure black (all channels 0), black is 1 and the divisor 1 - black would be zero, so
        // the inks are set to 0 and only black remains.
        if (Math.Abs(black - 1.0) < 0.001)
        {
          yellow = magenta = cyan = 0.0;
        }
        else
        {
          // For example, RGB 255,0,0 gives cyan 0, magenta 1, yellow 1 and black 0, which writes
          // the bytes 0,255,255,0.
          cyan = (cyan - black) / (1.0 - black);
          magenta = (magenta - black) / (1.0 - black);
          yellow = (yellow - black) / (1.0 - black);
        }
        destination[target++] = (byte) Math.Max(0.0, Math.Min((double) byte.MaxValue, (double) byte.MaxValue * cyan));
        destination[target++] = (byte) Math.Max(0.0, Math.Min((double) byte.MaxValue, (double) byte.MaxValue * magenta));
        destination[target++] = (byte) Math.Max(0.0, Math.Min((double) byte.MaxValue, (double) byte.MaxValue * yellow));
        destination[target++] = (byte) Math.Max(0.0, Math.Min((double) byte.MaxValue, (double) byte.MaxValue * black));
      }
    }
  }
}
