/*
 * Keyed codec whose three key arrays are filled in one loop from the key string: rows 0 and 2 of
 * the table are ANDed with the key's bytes, and row 1 with those bytes in reverse order.
 */
using System;
using System.Text;

internal sealed class KeyedCharCodecB : CipherBase
{
	internal KeyedCharCodecB(string k) : base(k)
	{
		byte[] bytes = Encoding.ASCII.GetBytes(k);
		byte[] array = Encoding.ASCII.GetBytes(k);
		Array.Reverse(array, 0, array.Length);
		// The loop runs to the first key's length, so the other two key arrays and the key string
		// must be at least that long.
		for (int i = 0; i < GetFirstKey().Length; i++)
		{
			GetFirstKey()[i] = (byte)(CipherTables.Table[0, i] & bytes[i]);
			GetSecondKey()[i] = (byte)(CipherTables.Table[1, i] & array[i]);
			GetThirdKey()[i] = (byte)(CipherTables.Table[2, i] & bytes[i]);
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
			result = (char)(GetThirdKey()[i] | CipherTables.Table[0, i]);
		}
		else
		{
			result = (char)(GetThirdKey()[i] | CipherTables.Table[1, i]);
		}
		return result;
	}

	internal override CipherBase CreateCodec(string t)
	{
		return new KeyedCharCodecB(t);
	}
}
