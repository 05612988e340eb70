/*
 * Maps block indices to byte offsets and back, and pads written output up to the next 512-byte
 * boundary.
 */
using System.IO;

internal static class BlockOffsetConverter
{
  internal static long ToByteOffset(uint blockIndex, bool largeBlocks)
  {
    // Large blocks skip one 512-byte block, so index 0 maps to offset 512. Small 64-byte blocks
    // start at offset 0.
    return largeBlocks ? (long) ((blockIndex + 1U) * 512U) : (long) (blockIndex * 64U);
  }

  internal static uint ToBlockIndex(long offset, bool largeBlocks)
  {
    return !largeBlocks ? (uint) (offset / 64L) : (uint) (offset / 512L - 1L);
  }

  internal static void PadToBlock(BinaryWriter writer)
  {
    while (writer.BaseStream.Position % 512L != 0L)
      writer.Write(uint.MaxValue);
  }
}
