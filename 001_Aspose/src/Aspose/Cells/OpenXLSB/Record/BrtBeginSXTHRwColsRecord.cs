/*
 * Writes an integer array as a 4-byte count followed by each element in 4 bytes. The caller
 * supplies the identifier, so one class serves several record types, and an empty array yields
 * just the count 0.
 */
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
	internal class BrtBeginSXTHRwColsRecord : XlsbRecord
	{
		internal BrtBeginSXTHRwColsRecord(int id, int[] arr)
		{
			identifier = id;
			data = new byte[4 + arr.Length * 4];
			int num = 0;
			Array.Copy(BitConverter.GetBytes(arr.Length), 0, data, num, 4);
			num += 4;
			for (int i = 0; i < arr.Length; i++)
			{
				Array.Copy(BitConverter.GetBytes(arr[i]), 0, data, num, 4);
				num += 4;
			}
		}
	}
}
