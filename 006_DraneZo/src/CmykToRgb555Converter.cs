/*
 * Converts four-byte CMYK pixels into 16-bit RGB555 pixels, written low byte first. Each source
 * byte is turned into an ink amount and combined with black to give a 0–255 channel. Each channel
 * is then scaled to 0–31 and packed with red in the highest bits.
 */
#nullable disable
using System;

internal sealed class CmykToRgb555Converter : PixelConverter2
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
      for (int column = 0; column < width; ++column)
      {
        // Each pixel is four bytes, counted from the start of its row.
        int index = column * 4 + rowStart;
        double cyan = 1.0 - (double) source[index++] / (double) byte.MaxValue;
        double magenta = 1.0 - (double) source[index++] / (double) byte.MaxValue;
        double yellow = 1.0 - (double) source[index++] / (double) byte.MaxValue;
        double black = 1.0 - (double) source[index] / (double) byte.MaxValue;
        // For example, source bytes 255,255,255,255 give cyan and black of 0 and red 255. A fourth
        // byte of 0 makes black 1, which drives every channel to 0.
        byte red = (byte) Math.Max(0.0, Math.Min((double) byte.MaxValue, (double) byte.MaxValue * (1.0 - cyan) * (1.0 - black)));
        byte green = (byte) Math.Max(0.0, Math.Min((double) byte.MaxValue, (double) byte.MaxValue * (1.0 - magenta) * (1.0 - black)));
        byte blue = (byte) Math.Max(0.0, Math.Min((double) byte.MaxValue, (double) byte.MaxValue * (1.0 - yellow) * (1.0 - black)));
        // 8.2258… equals 255/31, so 255 maps to 31 and 128 maps to (int)(15.56 + 0.5) = 16. Blue
        // takes bits 0–4, green bits 5–9 and red bits 10–14.
        int packed = 31 & (int) ((double) blue / 8.225806451612904 + 0.5) | (31 & (int) ((double) green / 8.225806451612904 + 0.5)) << 5 | (31 & (int) ((double) red / 8.225806451612904 + 0.5)) << 10;
        // The low byte is written first and then the high byte.
        destination[target++] = (byte) packed;
        destination[target++] = (byte) ((packed & 65280) >> 8);
      }
    }
  }
}
