/*
 * Builds a type-1163 record whose 8-byte payload holds value in bytes 4–7.
 */
using System;

internal sealed class IntegerRecord4 : RecordBase
{
	internal IntegerRecord4(int value)
	{
		RecordType2 = 1163;
		Payload = new byte[8];
		Array.Copy(BitConverter.GetBytes(value), 0, Payload, 4, 4);
	}
}
