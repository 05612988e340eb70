/// <summary>
/// Expands each row of packed RGB pixels to RGBA with alpha 255, treating bitsPerLine as a pixel
/// count. Input rows start botf bytes apart and output rows resultStride apart. For two pixels, it
/// reads 6 bytes and writes 8.
/// </summary>
internal sealed class RgbToRgbaDecoder : PixelConverterBase
{
  protected override void CopyRgbToRgba(
    byte[] data,
    int bytePos,
    int bitPos,
    int bitsPerLine,
    int linesNumber,
    byte[] result,
    int resultPos,
    int resultStride)
  {
    for (int index1 = 0; index1 < linesNumber; ++index1)
    {
      int num1 = bytePos + this.botf * index1;
      int index2 = index1 * resultStride + resultPos;
      for (int index3 = 0; index3 < bitsPerLine; ++index3)
      {
        int index4 = index3 * 3 + num1;
        byte num2 = data[index4++];
        byte num3 = data[index4++];
        byte num4 = data[index4];
        result[index2++] = num2;
        result[index2++] = num3;
        result[index2++] = num4;
        result[index2++] = byte.MaxValue;
      }
    }
  }
}
