/*
 * Derives three key arrays from a string's ASCII bytes by masking them with rows of
 * CipherTables.Table. The primary and tertiary keys use the bytes in order, the secondary the
 * reversed bytes. The per-character methods combine the key byte at an offset with the input
 * character or a table byte, and CreateCipher builds a fresh encoder of this kind.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;

internal sealed class ReverseStringEncoder : CipherBase
{
	internal ReverseStringEncoder(string s) : base(s)
	{
		byte[] numArray = Encoding.ASCII.GetBytes(s);
		byte[] bytes = Encoding.ASCII.GetBytes(s);
		Array.Reverse(bytes, 0, (int)bytes.Length);
		// The loop runs to the primary key's length, so s must yield at least that many bytes and
		// the other keys must be as long, or indexing throws.
		for (int i = 0; i < (int)this.GetPrimaryKey().Length; i++)
		{
			this.GetPrimaryKey()[i] = (byte)(CipherTables.Table[0, i] & numArray[i]);
			this.GetSecondaryKey()[i] = (byte)(CipherTables.Table[1, i] & bytes[i]);
			this.GetTertiaryKey()[i] = (byte)(CipherTables.Table[2, i] & numArray[i]);
		}
	}

	internal override char XorChar(string s, int offset)
	{
		return (char)(this.GetPrimaryKey()[offset] ^ s[offset]);
	}

	internal override char OrChar(string s, int offset)
	{
		return (char)(this.GetSecondaryKey()[offset] | CipherTables.Table[1, offset]);
	}

	internal override char ModChar(string s, int offset)
	{
		char chr = '0';
		// Offsets divisible by 3 (0, 3, 6) take table row 0; all other offsets take row 1.
		if (offset % 3 != 0)
		{
			chr = (char)(this.GetTertiaryKey()[offset] | CipherTables.Table[1, offset]);
		}
		else
		{
			chr = (char)(this.GetTertiaryKey()[offset] | CipherTables.Table[0, offset]);
		}
		return chr;
	}

	internal override CipherBase CreateCipher(string s)
	{
		return new ReverseStringEncoder(s);
	}
}
