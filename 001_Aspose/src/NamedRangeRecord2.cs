/*
 * Builds record 1081: four header bytes with the first set to 8, then a two-byte character count,
 * then the string as UTF-16LE.
 */
using System;
using System.Text;

internal sealed class NamedRangeRecord2 : RecordBase
{
	internal NamedRangeRecord2(string str)
	{
		base.Code = 1081;
		int num = 4 + str.Length * 2 + 2;
		base.Data = new byte[num];
		base.Data[0] = 8;
		int num2 = 4;
		Array.Copy(BitConverter.GetBytes(str.Length), 0, base.Data, num2, 2);
		num2 += 2;
		byte[] bytes = Encoding.Unicode.GetBytes(str);
		Array.Copy(bytes, 0, base.Data, num2, bytes.Length);
	}
}
