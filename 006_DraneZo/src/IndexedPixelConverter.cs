/*
 * Converts packed indexed pixels from one bit depth to another. A lookup table is precomputed that
 * maps each possible source byte value to the target bytes it becomes. Each row is then translated
 * byte by byte through that table. BuildLookupTable must run before ConvertPixels, because it sets
 * the table and the two layout fields that the conversion reads. PaletteKind decides how each
 * source index becomes a target index: by matching colors against the target palette, by copying
 * the index, or through a shared index map.
 */
#nullable disable
using System;

internal partial class IndexedPixelConverter : PixelConverter2
{
  protected override void BuildLookupTable()
  {
    // Both palettes are required, even though only the Custom branch reads them.
    if (this.SourcePalette == null)
      throw new ArgumentNullException(StringTable.Get(1422854146));
    if (this.TargetPalette == null)
      throw new ArgumentNullException(StringTable.Get(1422854166));
    // For 4 bits per pixel this gives 16 levels, 2 pixels per source byte and mask 0x0F. These
    // values assume bit depths that divide 8.
    int sourceLevels = (int) Math.Pow(2.0, (double) this.SourceBitsPerPixel);
    int pixelsPerSourceByte = 8 / this.SourceBitsPerPixel;
    int sourceMask = sourceLevels - 1;
    int targetLevels = (int) Math.Pow(2.0, (double) this.TargetBitsPerPixel);
    int maxTargetIndex = targetLevels - 1;
    int pixelsPerTargetByte = 8 / this.TargetBitsPerPixel;
    // This is how many target bytes one source byte expands to. For example, a 1-bit source and a
    // 4-bit target give 8 pixels / 2 per target byte = 4.
    this.targetBytesPerSourceByte = pixelsPerSourceByte / pixelsPerTargetByte;
    int pixelsPerEntry = pixelsPerTargetByte;
    // When the target is narrower (for example an 8-bit source and a 1-bit target give 1/8 = 0),
    // each source byte fills only part of one target byte, so a single entry packs all of that
    // byte's pixels.
    if (this.targetBytesPerSourceByte == 0)
    {
      this.targetBytesPerSourceByte = 1;
      pixelsPerEntry = pixelsPerSourceByte;
    }
    // This is the number of source bits that feed each target byte. With 4 target bytes per source
    // byte, each one covers 2 source bits.
    this.sourceBitsPerTargetByte = 8 / this.targetBytesPerSourceByte;
    // The table is laid out in blocks of 256. Block k holds, for every source byte value, the k-th
    // target byte that value produces.
    this.lookupTable = new byte[256 /*0x0100*/ * this.targetBytesPerSourceByte];
    if (this.PaletteKind == PaletteType.Custom)
    {
      PaletteMap paletteMap = new PaletteMap(this.TargetPalette);
      int[] colors = PixelConverter2.CreatePalette(this.SourcePalette, this.SourceBitsPerPixel).GetColors();
      for (int value = 0; value < 256; ++value)
      {
        // Pixels are read from the most significant bits first. sourceShift carries across all
        // entries of one value, so each successive block takes the next pixels.
        int sourceShift = 8 - this.SourceBitsPerPixel;
        int pixel = 0;
        int tableOffset = 0;
        while (pixel < pixelsPerSourceByte)
        {
          byte packed = 0;
          int targetShift = 8 - this.TargetBitsPerPixel;
          for (int count = 0; count < pixelsPerEntry; ++count)
          {
            // The source index is resolved to a color, and the position of that color in the
            // target palette becomes the target index.
            int color = colors[value >> sourceShift & sourceMask];
            int index = paletteMap.FindIndex(color);
            // An index wider than the target bit depth would spill into the bits of the
            // neighbouring pixel, so it is replaced by DefaultIndex.
            if (index > maxTargetIndex)
              index = this.DefaultIndex;
            packed |= (byte) (index << targetShift);
            sourceShift -= this.SourceBitsPerPixel;
            targetShift -= this.TargetBitsPerPixel;
          }
          this.lookupTable[value + tableOffset] = packed;
          pixel += pixelsPerEntry;
          tableOffset += 256;
        }
      }
    }
    else if (this.PaletteKind == PaletteType.BlackWhite)
    {
      // Source indexes are copied directly and capped the same way. For example, a 1-bit source
      // and an 8-bit target turn 0b10000000 into the 8 table bytes 1,0,0,0,0,0,0,0.
      for (int value = 0; value < 256; ++value)
      {
        int sourceShift = 8 - this.SourceBitsPerPixel;
        int pixel = 0;
        int tableOffset = 0;
        while (pixel < pixelsPerSourceByte)
        {
          byte packed = 0;
          int targetShift = 8 - this.TargetBitsPerPixel;
          for (int count = 0; count < pixelsPerEntry; ++count)
          {
            int index;
            if ((index = value >> sourceShift & sourceMask) > maxTargetIndex)
              index = this.DefaultIndex;
            packed |= (byte) (index << targetShift);
            sourceShift -= this.SourceBitsPerPixel;
            targetShift -= this.TargetBitsPerPixel;
          }
          this.lookupTable[value + tableOffset] = packed;
          pixel += pixelsPerEntry;
          tableOffset += 256;
        }
      }
    }
    else
    {
      // Otherwise each source index goes through a map built from the conversion mode, profile
      // state, channel count and both level counts.
      byte[] indexMap = PixelConverter2.BuildIndexMap(this.ConversionMode, this.ProfileState, this.ChannelCount, sourceLevels, targetLevels);
      for (int value = 0; value < 256; ++value)
      {
        int sourceShift = 8 - this.SourceBitsPerPixel;
        int pixel = 0;
        int tableOffset = 0;
        while (pixel < pixelsPerSourceByte)
        {
          byte packed = 0;
          int targetShift = 8 - this.TargetBitsPerPixel;
          for (int count = 0; count < pixelsPerEntry; ++count)
          {
            int sourceIndex = value >> sourceShift & sourceMask;
            int index = (int) indexMap[sourceIndex];
            packed |= (byte) (index << targetShift);
            sourceShift -= this.SourceBitsPerPixel;
            targetShift -= this.TargetBitsPerPixel;
          }
          this.lookupTable[value + tableOffset] = packed;
          pixel += pixelsPerEntry;
          tableOffset += 256;
        }
      }
    }
  }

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
    // bitOffset is the bit position of the first pixel, and sourceBytes counts every byte the
    // row's pixels touch. For example, width 5 at 1 bpp with bitOffset 6 spans bits 6..10, which
    // means bytes 0..1, so 2 bytes.
    int sourceBits = width * this.SourceBitsPerPixel;
    int lastByte = (bitOffset + sourceBits - 1) / 8;
    int firstByte = bitOffset / 8;
    int sourceBytes = lastByte - firstByte + 1;
    // The same span is measured here in target bytes. With a 1-bit to 4-bit conversion the example
    // gives firstTargetByte 24/8 = 3 and targetBytes (44-1)/8 - 3 + 1 = 3.
    int firstTargetByte = bitOffset * this.targetBytesPerSourceByte / 8;
    int targetBytes = ((sourceBits + bitOffset) * this.targetBytesPerSourceByte - 1) / 8 - firstTargetByte + 1;
    // This picks the table block the first source byte starts from. With 2 source bits per target
    // byte, bitOffset 6 gives 6/2 % 4 = block 3.
    int startPart = bitOffset / this.sourceBitsPerTargetByte % this.targetBytesPerSourceByte;
    for (int row = 0; row < height; ++row)
    {
      // Each row starts at its stride offset in the source, and its output is written contiguously
      // from the row's destination start.
      int sourceIndex = sourceOffset + this.SourceStride * row;
      int targetStart = row * destinationStride + destinationOffset;
      int tableOffset = startPart * 256;
      int written = 0;
      int part = startPart;
      for (int byteIndex = 0; byteIndex < sourceBytes; ++byteIndex)
      {
        byte value = source[sourceIndex++];
        // Only the first source byte can start part-way through its blocks, and writing stops once
        // targetBytes bytes have been written. In the example, byte 0 writes block 3 only and byte
        // 1 writes blocks 0 and 1, which makes the 3 target bytes.
        int count = Math.Min(this.targetBytesPerSourceByte, this.targetBytesPerSourceByte - part);
        count = Math.Min(count, targetBytes - written);
        for (int step = 0; step < count; ++step)
        {
          byte packed = this.lookupTable[tableOffset + (int) value];
          destination[targetStart + written++] = packed;
          tableOffset += 256;
        }
        // Every source byte after the first starts again from block 0.
        tableOffset = 0;
        part = 0;
      }
    }
  }
}
