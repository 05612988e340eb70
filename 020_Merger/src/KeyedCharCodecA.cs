/*
 * Derives per-position key bytes from a key string and the shared CipherTables table, then yields
 * characters from those bytes by XOR, OR or a mix chosen by position.
 */
using System.Text;

internal sealed class KeyedCharCodecA : CipherBase
{
	internal KeyedCharCodecA(string k) : base(k)
	{
		byte[] bytes = Encoding.ASCII.GetBytes(k);
		for (int i = 0; i < GetFirstKey().Length; i++)
		{
			GetFirstKey()[i] = (byte)(CipherTables.Table[0, i] ^ bytes[i]);
		}
		for (int j = 0; j < GetSecondKey().Length; j++)
		{
			// & binds tighter than |, so this is (table AND key byte) OR 12; an AND result of 0x30
			// becomes 0x3C. The key's ASCII bytes must be at least as long as each key array, or
			// the index throws.
			GetSecondKey()[j] = (byte)(CipherTables.Table[0, j] & bytes[j] | 12);
		}
	}

	internal override char XorCharAt(string t, int i)
	{
		return (char)(GetFirstKey()[i] ^ t[i]);
	}

	internal override char OrCharAt(string t, int i)
	{
		return (char)(GetSecondKey()[i] | CipherTables.Table[1, i]);
	}

	internal override char MixCharAt(string t, int i)
	{
		char result = '0';
		if (i % 3 == 0)
		{
			// The shift binds before |, so the table byte is shifted left by 2 and then ORed in;
			// positions 0, 3, 6 take this branch.
			result = (char)(GetSecondKey()[i] | CipherTables.Table[1, i] << 2);
		}
		else
		{
			result = (char)(GetThirdKey()[i] | CipherTables.Table[0, i] % 2);
		}
		return result;
	}

	internal override CipherBase CreateCodec(string t)
	{
		return new KeyedCharCodecA(t);
	}
}
