using System;

internal sealed class TableDecoder : CipherBase
{
    internal TableDecoder(String str) : base(str)
    {
        byte[] arr = System.Text.Encoding.ASCII.GetBytes(str);

        for (int i = 0; i < GetPrimaryTable().Length; i++)
        {
            GetPrimaryTable()[i] = (byte)(CipherTables.Values[0, i] ^ (arr[i] - 15));
        }

        for (int j = 0; j < GetSecondaryTable().Length; j++)
        {
            GetSecondaryTable()[j] = (byte)((CipherTables.Values[1, j] + arr[j]) & 0xCC);
        }
    }

    internal override char DecodeXorCharacter(String str, int idx)
    {
        return (char)(GetPrimaryTable()[idx] ^ str[idx]);
    }

    internal override char DecodeMaskedCharacter(String str, int idx)
    {
        return (char)(GetSecondaryTable()[idx] | CipherTables.Values[1, idx]);
    }

    internal override char DecodeAlternatingCharacter(String str, int idx)
    {
        char ret = '0';
        if ((idx) % 3 == 0)
        {
            ret = (char)(GetSecondaryTable()[idx] ^ (CipherTables.Values[1, idx] - 50));
        }
        else
        {
            ret = (char)(GetSecondaryTable()[idx] - CipherTables.Values[1, idx] + 61);
        }

        return ret;
    }

    internal override CipherBase Create(String str)
    {
        return new TableDecoder(str);
    }
}
