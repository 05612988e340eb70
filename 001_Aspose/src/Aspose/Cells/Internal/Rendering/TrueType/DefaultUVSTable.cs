/*
 * Reads a default UVS table, starting with a 32-bit range count. The count is checked against the
 * bytes left in the stream at four per range, and a negative or too-large count throws. Each range
 * is then read as a 24-bit start value and an 8-bit additional count.
 */
using Aspose.Cells.Internal.Rendering.TrueType;
using System;

namespace Aspose.Cells.Internal.Rendering.TrueType
{
	internal class DefaultUVSTable
	{
		internal DefaultUVSTable(BigEndianBinaryReader reader)
		{
			int rangesCount = reader.ReadInt32();
			long remainingLength = reader.BaseStream.Length - reader.BaseStream.Position;
			if (rangesCount < 0 || rangesCount > remainingLength / 4)
			{
				throw new InvalidOperationException("Unexpected default UVS table size.");
			}

			int[] startUnicodeValues = new int[rangesCount];
			int[] additionalCounts = new int[rangesCount];
			for (int i = 0; i < rangesCount; i++)
			{
				startUnicodeValues[i] = reader.ReadUInt24();
				additionalCounts[i] = reader.ReadByte() & 0xff;
			}
		}
	}
}
