/*
 * Builds a type 368 record whose 12-byte payload is an int index followed by a double.
 */
using System;
using Aspose.Cells;

internal sealed class NumericRecord : RecordBase
{
	internal NumericRecord()
	{
		syh = 368;
	}

	internal void SetValues(int index, double value)
	{
		syg = new byte[12];
		Array.Copy(BitConverter.GetBytes(index), 0, syg, 0, 4);
		Array.Copy(BitConverter.GetBytes(value), 0, syg, 4, 8);
	}
}
