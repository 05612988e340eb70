/// <summary>
/// For each key index, key is row 0 plus half the byte, IV is row 1 OR a third of the reversed
/// byte, and salt is row 2 OR a quarter of the byte. Division is integer division, so for 'A' (65)
/// the added values are 32 and 16. The string s needs at least key-length bytes.
/// </summary>
internal sealed class KeyTableC : CipherBase
{
    internal KeyTableC(string s)
  : base(s)
    {
        byte[] bytes = System.Text.Encoding.ASCII.GetBytes(s);
        byte[] array = System.Text.Encoding.ASCII.GetBytes(s);
        System.Array.Reverse(array, 0, array.Length);
        for (int i = 0; i < GetKey().Length; i++)
        {
            GetKey()[i] = (byte)(CryptoTables.KeyMatrix[0, i] + bytes[i] / 2);
            GetIv()[i] = (byte)(CryptoTables.KeyMatrix[1, i] | array[i] / 3);
            GetSalt()[i] = (byte)(CryptoTables.KeyMatrix[2, i] | bytes[i] / 4);
        }
    }
}
