/*
 * Builds three key byte arrays from a string key mixed with rows of CipherTables.Values, then
 * answers per-index character lookups for the CipherBase algorithm.
 */
using System;
using System.Text;

#pragma warning disable 1591,658,661
sealed class KeyTableDecoder : CipherBase
{ 
	internal KeyTableDecoder(string key)
		: base(key)
	{
        byte[] bytes = Encoding.ASCII.GetBytes(key);
        byte[] reverted = Encoding.ASCII.GetBytes(key);
        Array.Reverse(reverted, 0, reverted.Length);
		// Both byte copies are indexed up to the primary key length, so a shorter key throws
		// IndexOutOfRangeException; non-ASCII characters count as '?'.
		for (int i = 0; i < GetPrimaryKey().Length; i++)
		{
            GetPrimaryKey()[i] = (byte)(CipherTables.Values[0, i] + bytes[i]/2);
            // Division binds before OR: a reversed byte of 100 ORs in 33 here, and a byte of 100
            // ORs 25 into the tertiary key.
            GetSecondaryKey()[i] = (byte)(CipherTables.Values[1, i] | reverted[i] / 3);
            GetTertiaryKey()[i] = (byte)(CipherTables.Values[2, i] | bytes[i] / 4);
		}
	}

	internal override char XorChar(string key, int index)
	{
		return (char)(GetPrimaryKey()[index] ^ key[index]);
	}

	internal override char OrChar(string key, int index)
	{
		return (char)(GetSecondaryKey()[index]|CipherTables.Values[1, index]-15);
	}

	internal override char ModChar(string key, int index)
	{
        char c = '0';
        if (index % 3 == 0)
        {
            c = (char)(GetTertiaryKey()[index] * CipherTables.Values[0, index] / 2);
        }
        else
        {
            c = (char)(GetTertiaryKey()[index] | CipherTables.Values[1, index] / 3);
        }
	    return c;
	}

	internal override CipherBase CreateCipher(string key)
	{
		return new KeyTableDecoder(key);
	}
}
#pragma warning restore 1591,658,661
