/*
 * Reads and builds a record whose bytes hold a four-character tag, a 32-bit count at offset 8,
 * then one 32-bit offset at the start of each 8-byte slot from offset 12; bytes past the slots are
 * kept as trailing data.
 */
using System;
using System.Text;

internal sealed class ChunkOffsetEntry : ArchiveEntryBase
{
  internal uint[] ChunkOffsets;
  private byte[] trailingData;

  internal ChunkOffsetEntry(ArchiveEntryBase entry) : base(entry)
  {
    if (aaur.Length < 12)
    {
      throw new ArchiveFormatException();
    }
    uint count = BinaryHelper2.ReadUInt32BE(aaur, 8);
    // The last read ends at 8*count+8, so for example a count of 2 needs at least 24 bytes; with a
    // count of zero the check is skipped and no slots are read.
    if (count > 0 && 8L * count + 8 > aaur.Length)
    {
      throw new ArchiveFormatException();
    }
    ChunkOffsets = new uint[(int) count];
    for (int index = 0; index < count; index++)
    {
      ChunkOffsets[index] = BinaryHelper2.ReadUInt32BE(aaur, 12 + 8 * index);
    }
    int end = 12 + 8 * (int) count;
    if (aaur.Length > end)
    {
      // trailingData stays null when nothing follows the slots, and GetTrailingData then returns
      // null.
      trailingData = new byte[aaur.Length - end];
      Array.Copy(aaur, end, trailingData, 0, trailingData.Length);
    }
  }

  /// <summary>
  /// Writes the same layout from an offset array, taking the tag from the first four ASCII bytes of
  /// aauq; the unused four bytes of each slot stay zero.
  /// </summary>
  internal ChunkOffsetEntry(uint[] offsets)
  {
    aauq = StringTable.xjd(-301273743);
    aaur = new byte[12 + 8 * offsets.Length];
    Array.Copy(Encoding.ASCII.GetBytes(aauq), 0, aaur, 0, 4);
    byte[] countBytes = BitConverter.GetBytes(offsets.Length);
    EndianHelper.ttu(countBytes);
    Array.Copy(countBytes, 0, aaur, 8, 4);
    for (int index = 0; index < offsets.Length; index++)
    {
      byte[] offsetBytes = BitConverter.GetBytes(offsets[index]);
      EndianHelper.ttu(offsetBytes);
      Array.Copy(offsetBytes, 0, aaur, 12 + 8 * index, 4);
    }
  }

  internal byte[] GetTrailingData()
  {
    return trailingData;
  }
}
