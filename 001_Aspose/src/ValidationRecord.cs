/*
 * Builds an 18-byte record with tag 434, byte 0 set to 4 and bytes 10 to 13 set to 0xFF, which
 * SetValidationBounds later overwrites.
 */
using System;
using Aspose.Cells;

internal sealed class ValidationRecord : TaggedBlock
{
	internal ValidationRecord()
	{
		SetTag(434);
		SetSize(18);
		Data = new byte[18];
		Data[0] = 4;
		for (int i = 10; i < 14; i++)
		{
			Data[i] = byte.MaxValue;
		}
	}

	internal void SetValidationBounds(ValidationCollection validations, int count)
	{
		// Both values are written as four bytes in the machine's byte order: cimt() at offset 10
		// and count at 14.
		Array.Copy(BitConverter.GetBytes(validations.cimt()), 0, Data, 10, 4);
		Array.Copy(BitConverter.GetBytes(count), 0, Data, 14, 4);
	}
}
