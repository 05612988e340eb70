/*
 * Builds an eight-byte record with tag 449 whose last four bytes hold dataCount.
 */
using System;

internal sealed class BinaryRecord3 : TaggedBlock
{
	internal BinaryRecord3(int dataCount)
	{
		SetTag((short)449);
		SetSize(8); //len
		Data = new byte[8];
		Data[0] = 193;
		Data[1] = 1;

		Data[4] = 34;
		Data[5] = 190;
		Data[6] = 1;
		// Byte order follows BitConverter, meaning the machine's endianness.
		Array.Copy(BitConverter.GetBytes(dataCount), 0, Data, 4, 4);
	}
}
