/// <summary>
/// Fills the key, IV and salt from the ASCII bytes of s for every key index. Key is row 0 XOR the
/// byte; IV is row 1 plus half the reversed byte; salt is row 2 minus a third of the byte. The
/// string s needs at least key-length bytes.
/// </summary>
internal sealed class KeyTableA : CipherBase
{
  internal KeyTableA(string s) : base(s)
  {
    var x = System.Text.Encoding.ASCII.GetBytes(s);
    var y = System.Text.Encoding.ASCII.GetBytes(s);
    System.Array.Reverse(y, 0, y.Length);

    for (var i = 0; i < GetKey().Length; ++i)
    {
      GetKey()[i] = (byte)(CryptoTables.KeyMatrix[0, i] ^ x[i]);
      GetIv()[i] = (byte)(CryptoTables.KeyMatrix[1, i] + y[i] / 2);
      GetSalt()[i] = (byte)(CryptoTables.KeyMatrix[2, i] - x[i] / 3);
    }
  }
}
