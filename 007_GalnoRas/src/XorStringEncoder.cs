/*
 * Builds cipher keys from a string's ASCII bytes and table row 0. Each primary key byte is the XOR
 * of the string byte and the table byte. Each secondary key byte is their AND with bits of value
 * 12 forced on. The character methods then mix a key byte at an offset with the input character or
 * a table byte.
 */
using System.Runtime.CompilerServices;
using System.Text;

internal sealed class XorStringEncoder : CipherBase
{
	internal XorStringEncoder(string s) : base(s)
	{
		byte[] numArray = Encoding.ASCII.GetBytes(s);
		for (int i = 0; i < (int)this.GetPrimaryKey().Length; i++)
		{
			this.GetPrimaryKey()[i] = (byte)(CipherTables.Table[0, i] ^ numArray[i]);
		}
		for (int j = 0; j < (int)this.GetSecondaryKey().Length; j++)
		{
			// & binds tighter than |, so this is (table & byte) | 12: a masked value of 0 becomes
			// 12, and 1 becomes 13.
			this.GetSecondaryKey()[j] = (byte)(CipherTables.Table[0, j] & numArray[j] | 12);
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
		// Precedence applies again: offsets not divisible by 3 OR the tertiary key with the table
		// byte's parity (0 or 1). Offsets 0, 3, 6 OR the secondary key with the row-1 byte shifted
		// left by 2.
		if (offset % 3 != 0)
		{
			chr = (char)(this.GetTertiaryKey()[offset] | CipherTables.Table[0, offset] % 2);
		}
		else
		{
			chr = (char)(this.GetSecondaryKey()[offset] | CipherTables.Table[1, offset] << 2);
		}
		return chr;
	}

	internal override CipherBase CreateCipher(string s)
	{
		return new XorStringEncoder(s);
	}
}
