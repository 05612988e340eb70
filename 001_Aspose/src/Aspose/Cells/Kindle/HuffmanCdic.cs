/*
 * Collects Huffman dictionary slices from one or more CDIC sections. Each Add call appends slices
 * to Slices, with a matching compressed flag at the same index in SliceFlags. Calls stop adding
 * once Slices.Count reaches the section's phase count.
 */
using System;
using System.Collections.Generic;
using Aspose.Cells.Collections;

namespace Aspose.Cells.Kindle
{
	internal class HuffmanCdic
	{
		private static readonly int SECTION_HEADER_LENGTH = 4;

		private static readonly int PHASE_COUNT_OFFSET = 8;

		private static readonly int BIT_COUNT_OFFSET = 12;

		private static readonly int SLICE_OFFSET = 16;

		private static readonly int SLICE_LENGTH_MASK = 32767;

		private static readonly int SLICE_COMPRESSED_FLAG = 32768;

		public List<byte[]> Slices = new List<byte[]>();

		public BoolArrayList SliceFlags = new BoolArrayList();

		public void Add(byte[] raw)
		{
			string header = System.Text.Encoding.ASCII.GetString(raw, 0, SECTION_HEADER_LENGTH);
			if (header != "CDIC")
			{
				throw new CellsException(ExceptionType.FileFormat, "Unexpect Section Header at Huffman CDIC");
			}
			uint phaseCount = AzwUtil.GetUInt32(raw, PHASE_COUNT_OFFSET);
			uint bitCount = AzwUtil.GetUInt32(raw, BIT_COUNT_OFFSET);
			// Each call is capped at 2^bitCount slices. With phaseCount 300 and bitCount 8, the
			// first call adds min(256, 300) = 256 slices and the second adds min(256, 44) = 44.
			long count = Math.Min(1 << (int)bitCount, phaseCount - Slices.Count);
			for (int i = 0; i < count; i++)
			{
				// Each 2-byte table entry is an offset measured from SLICE_OFFSET. That offset
				// points to a 2-byte info word, with the slice data right after it.
				ushort sliceOffset = AzwUtil.GetUInt16(raw, SLICE_OFFSET + i * 2);
				ushort sliceInfo = AzwUtil.GetUInt16(raw, SLICE_OFFSET + sliceOffset);
				// The low 15 bits of the info word give the slice length, and the top bit marks
				// the slice as compressed.
				Slices.Add(AzwUtil.SubArray(raw, SLICE_OFFSET + sliceOffset + 2, sliceInfo & SLICE_LENGTH_MASK));
				SliceFlags.Add((sliceInfo & SLICE_COMPRESSED_FLAG) > 0);
			}
		}
	}
}
