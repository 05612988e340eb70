/*
 * Encodes a string as a record with type code 2085. The layout is a 4-byte header whose first byte
 * is 8, two bytes taken from the length, and then UTF-16LE characters.
 */
using System;

internal sealed class StringRecord9 : RecordBase
{
	internal StringRecord9(string text)
	{
		syh = 2085;
		// Example: "ab" needs 4 + 4 + 2 = 10 bytes.
		int num = 4 + text.Length * 2 + 2;
		syg = new byte[num];
		syg[0] = 8;
		int num2 = 4;
		Array.Copy(BitConverter.GetBytes(text.Length), 0, syg, num2, 2);
		num2 += 2;
		byte[] bytes = System.Text.Encoding.Unicode.GetBytes(text);
		Array.Copy(bytes, 0, syg, num2, bytes.Length);
	}
}
