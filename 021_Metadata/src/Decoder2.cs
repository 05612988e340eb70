/*
 * Derives three byte tables from a password and the shared KeyTables rows, then produces one
 * character per index from them. The constructor fills the tables, and each character method reads
 * a single index. Duplicate builds a new instance, so a different key gets its own freshly derived
 * tables.
 */
using System;
using System.Text;

internal sealed class Decoder2 : CharDecoderBase
{
	internal Decoder2(string password)
		: base(password)
	{
		byte[] bytes = Encoding.ASCII.GetBytes(password);
		byte[] array = Encoding.ASCII.GetBytes(password);
		// The second copy is reversed, so each index is paired with the password byte at the other
		// end.
		Array.Reverse(array, 0, array.Length);
		for (int i = 0; i < kke().Length; i++)
		{
			kke()[i] = (byte)(KeyTables.tables[0, i] / bytes[i]);
			kkf()[i] = (byte)(KeyTables.tables[1, i] ^ array[i]);
			ccr()[i] = (byte)(KeyTables.tables[2, i] | bytes[i]);
		}
	}

	internal override char DecodeChar(string password, int lastIndex)
	{
		return (char)(kke()[lastIndex] ^ password[lastIndex]);
	}

	internal override char DecodeMasked(string password, int lastIndex)
	{
		return (char)(kkf()[lastIndex] | KeyTables.tables[1, lastIndex]);
	}

	internal override char EncodeChar(string password, int lastIndex)
	{
		char result = '0';
		if (lastIndex % 3 == 0)
		{
			result = (char)(ccr()[lastIndex] | (KeyTables.tables[0, lastIndex] & 0x64));
		}
		else
		{
			result = (char)(ccr()[lastIndex] | (KeyTables.tables[1, lastIndex] & 0x1A));
		}
		return result;
	}

	internal override CharDecoderBase Duplicate(string encryptionKey)
	{
		return new Decoder2(encryptionKey);
	}
}
