/*
 * Builds record 2089: a 4-byte header starting with 8, a 2-byte character count at offset 4, then
 * UTF-16 text at offset 6. For example, "ab" gives 10 bytes.
 */
using System;
using System.Text;

internal sealed class CustomPropertyRecord : RecordBase
{
	internal CustomPropertyRecord(string A_0)
	{
		base.syh = 2089;
		int num = 4 + A_0.Length * 2 + 2;
		base.syg = new byte[num];
		base.syg[0] = 8;
		int num2 = 4;
		Array.Copy(BitConverter.GetBytes(A_0.Length), 0, base.syg, num2, 2);
		num2 += 2;
		byte[] array = Encoding.Unicode.GetBytes(A_0);
		Array.Copy(array, 0, base.syg, num2, array.Length);
	}
}
