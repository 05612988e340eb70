/*
 * Decodes hexadecimal text from the start of src into bytes written from the start of dst, two
 * digits per byte. Characters accepted by AngleMath.evdg are skipped, and decoding stops at '>' or
 * at end of input. An odd final digit is padded with '0', and a pair that byte.Parse rejects is
 * rethrown with the offending text added to the message. The filter only decodes, so CanEncode
 * returns false.
 */
using System;
using System.IO;
using System.Text;
using DraneZo;

internal sealed class HexStreamFilter : IStreamFilter
{
	[System.Runtime.CompilerServices.SpecialName]
	public CodecKind GetSettings()
	{
		return CodecKind.AsciiHex;
	}

	public void Transform(Stream src, Stream dst, int iLengthToDecode, params object[] args)
	{
		src.Seek(0L, SeekOrigin.Begin);
		dst.Seek(0L, SeekOrigin.Begin);
		try
		{
			StringBuilder stringBuilder = new StringBuilder(2);
			bool flag = false;
			do
			{
				int num = src.ReadByte();
				// End of input before the first digit of a pair ends decoding without writing
				// anything more.
				if (num == -1)
				{
					break;
				}
				char c2 = (char)num;
				if (c2 == '>')
				{
					break;
				}
				// Characters accepted by AngleMath.evdg are skipped before each digit of a
				// pair.
				if (AngleMath.evdg(c2))
				{
					continue;
				}
				int num2 = src.ReadByte();
				while (num2 != -1 && AngleMath.evdg((char)num2))
				{
					num2 = src.ReadByte();
				}
				char c;
				// A missing second digit, from end of input or '>', is read as '0' and sets flag
				// so the loop ends after this byte. For example, "7>" yields 0x70.
				if (num2 != -1)
				{
					c = (char)num2;
				}
				else
				{
					c = '0';
					flag = true;
				}
				if (c == '>')
				{
					c = '0';
					flag = true;
				}
				stringBuilder.Append(c2);
				stringBuilder.Append(c);
				try
				{
					byte value = byte.Parse(stringBuilder.ToString(), System.Globalization.NumberStyles.HexNumber);
					dst.WriteByte(value);
					// The builder is cleared only after a successful parse; on failure its text
					// goes into the exception message.
					stringBuilder.Clear();
				}
				catch (Exception ex)
				{
					throw new Exception(ex.Message + StringTable3.fnyf(-1479913526) + stringBuilder.ToString());
				}
			}
			while (!flag);
		}
		catch (SystemException)
		{
			throw new PdfException(StringTable3.fnyf(-1480358423));
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool CanEncode()
	{
		return false;
	}
}
