/*
 * Slices one byte array into a header, blockCount blocks and groupCount groups, with every size
 * derived from the parameters, and checks that the array is used up exactly. The getters return
 * the stored arrays themselves, so callers share them.
 */
using System;

sealed class PackedTableReader
{
 readonly byte[] header;
 readonly RecordBody[] blocks;
 readonly ByteSegments[] groups;
 internal PackedTableReader(BlockCipherParams parameters, byte[] data)
 {
  int size=parameters.afch;
  int offset, part, entry, blockIndex, groupIndex;
  byte[] segment;
  byte[][] blockParts, groupParts;
  int blockCount=parameters.paddingSize;
  int partCount=parameters.afco;
  UInt32 groupCount=parameters.rounds;
  UInt32 groupPartCount=parameters.afcr;
  byte[] blockHead;
  int segmentFactor=parameters.afck;
  header = new byte[size];
  Array.Copy(data, 0, header, 0, size);
  blocks = new RecordBody[blockCount];
  // offset walks forward through data; every piece is a fresh copy, so later changes to data don't
  // reach it.
  offset = size;
  for (blockIndex = 0; blockIndex != blockCount; blockIndex++)
  {
   blockHead = new byte[size];
   Array.Copy(data, offset, blockHead, 0, size);
   offset += size;
   blockParts = new byte[partCount][];
   for (part = 0; part != partCount; part++)
   {
    blockParts[part] = new byte[size];
    Array.Copy(data, offset, blockParts[part], 0, size);
    offset += size;
   }
   blocks[blockIndex] = new RecordBody(blockHead, blockParts);
  }
  groups = new ByteSegments[(int)groupCount];
  for (groupIndex = 0; groupIndex != (long)groupCount; groupIndex++)
  {
   segment = new byte[segmentFactor * size];
   Array.Copy(data, offset, segment, 0, segment.Length);
   offset += segment.Length;
   groupParts = new byte[(int)groupPartCount][];
   for (entry = 0; entry != (long)groupPartCount; entry++)
   {
    groupParts[entry] = new byte[size];
    Array.Copy(data, offset, groupParts[entry], 0, size);
    offset += size;
   }
   groups[groupIndex] = new ByteSegments(segment, groupParts);
  }
  // Example: size 32, two blocks of three parts, and one group with factor 2 and two parts need 32
  // + 2×128 + (64 + 64) = 416 bytes; a shorter array already fails in Array.Copy, and a longer one
  // fails here.
  if (offset!=data.Length)
  {
   throw new ArgumentException(StringTable.xjd(-301626187));
  }
 }
 public byte[] GetHeader()
 {
  return header;
 }
 public RecordBody[] GetBlocks()
 {
  return blocks;
 }
 public ByteSegments[] GetGroups()
 {
  return groups;
 }
}
