/*
 * Serializes a ConnectionDefinition as record 538: a 4-byte flags field, a 2-byte value, a 4-byte
 * value, two single bytes, and then the string.
 */
using System;

internal sealed class FormatRecord2 : RecordBase
{
	internal FormatRecord2(ConnectionDefinition c)
	{
		recordId = 538;
		// The fixed fields use 12 of the 16 bytes, and each character adds 2 bytes, so a
		// 5-character string gives 26.
		int num = 16 + c.bdac.Length * 2;
		data = new byte[num];
		int num2 = 0;
		// The mask -4093 clears bits 2 to 11 of bdae, and the shifted bdah result is ORed into
		// those bits.
		Array.Copy(BitConverter.GetBytes((int)((c.bdae & -4093) | (ConnectionDefinition.bdah(c.bdab) << 2))), 0, data, num2, 4);
		num2 += 4;
		// Only the low 2 bytes of the int are copied.
		Array.Copy(BitConverter.GetBytes((int)c.bdar()), 0, data, num2, 2);
		num2 += 2;
		Array.Copy(BitConverter.GetBytes(c.bdaf), 0, data, num2, 4);
		num2 += 4;
		data[num2] = (byte)c.bczy;
		num2++;
		data[num2] = (byte)c.bczz;
		num2++;
		BinaryRecordCodec.WriteEmptyableString(data, num2, c.bdac);
	}
}
