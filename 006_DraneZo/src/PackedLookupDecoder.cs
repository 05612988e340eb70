/*
 * Converts packed samples of boti bits through a 256-entry table. BuildLookup precomputes, for
 * every possible input byte, the output byte with each sample replaced. DecodeSamples then maps
 * whole bytes line by line. In Function mode the per-sample values come from botx; otherwise they
 * go through an index table and the botm palette.
 */
using System;

internal sealed partial class PackedLookupDecoder : PixelConverterBase
{
  protected override void BuildLookup()
  {
    if (this.botl == null)
      throw new ArgumentNullException(StringTable.aavq(243916427));
    if (this.botm == null)
      throw new ArgumentNullException(StringTable.aavq(243916447));
    this.bzws = new byte[256];
    // With boti = 2: num1 = 4 levels, mask num2 = 3, and num4 = 4 samples per byte.
    int num1 = (int) Math.Pow(2.0, (double) this.boti);
    int num2 = num1 - 1;
    int num3 = num2;
    int num4 = 8 / this.boti;
    byte[] numArray = (byte[]) null;
    if (this.botn == PackingMode.Function)
    {
      // Produces one output byte per level, indexed by the raw sample value.
      numArray = this.botx(this.boto, this.both, this.both, num1, num1);
      for (int a = 0; a < 256; ++a)
      {
        int num5 = 8 - this.boti;
        int num6 = 0;
        byte num7 = 0;
        for (; num6 < num4; ++num6)
        {
          // Samples are taken from the high bits down. For a = 0b11100100 with boti = 2, shifts 6,
          // 4, 2, 0 give samples 3, 2, 1, 0.
          int num8 = numArray[a >> num5 & num2];
          num7 |= (byte) (num8 << num5);
          num5 -= this.boti;
        }
        this.bzws[a] = num7;
      }
    }
    else
    {
      int[] numArray1 = PixelConverterBase.botw(this.botl, this.boti).__n8854d5a128d536f34ff4abb0();
      Palette palette = new Palette(this.botm);
      for (int a = 0; a < 256; ++a)
      {
        int num9 = 8 - this.boti;
        byte num10 = 0;
        int index = 0;
        for (; index < num4; ++index)
        {
          int num11 = a >> num9 & num2;
          int num12 = numArray1[num11];
          int num13 = palette.__n1f209706546836402391149b(num12);
          // A palette result above the largest value that fits in boti bits is replaced by botp.
          if (num13 > num3)
            num13 = this.botp;
          num10 |= (byte) (num13 << num9);
          num9 -= this.boti;
        }
        this.bzws[a] = num10;
      }
    }
  }

  protected override void DecodeSamples(
    byte[] data,
    int bytePos,
    int bitPos,
    int bitsPerLine,
    int linesNumber,
    byte[] result,
    int resultPos,
    int resultStride)
  {
    // Only the bytes covering the line's bits are mapped. With bitPos = 0, 10 samples and boti =
    // 4, the span is 40 bits, so bytes 0 to 4. Input lines are botf bytes apart, output lines
    // resultStride apart.
    int num1 = (bitPos + bitsPerLine * this.boti - 1) / 8;
    int num2 = bitPos / 8;
    int num3 = num1 - num2 + 1;
    for (int index1 = 0; index1 < linesNumber; ++index1)
    {
      int num4 = bytePos + this.botf * index1;
      int num5 = index1 * resultStride + resultPos;
      for (int index2 = 0; index2 < num3; ++index2)
      {
        byte num6 = this.bzws[(int) data[num4 + index2]];
        result[num5 + index2] = num6;
      }
    }
  }
}
