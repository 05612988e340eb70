/// <summary>
/// Key byte j is (row 0 AND input byte) OR row 1, because &amp; binds tighter than |. IV byte i is
/// then that key byte XOR (row 1 OR input byte). The string s needs enough ASCII bytes for both
/// loops.
/// </summary>
internal sealed class KeyTableB : CipherBase
{
  internal KeyTableB(string s)
    : base(s)
  {
    var array = System.Text.Encoding.ASCII.GetBytes(s);

    var j = 0;
    while (j < GetKey().Length)
    {
      GetKey()[j] = (byte)(CryptoTables.KeyMatrix[0, j] & array[j] | CryptoTables.KeyMatrix[1, j]);
      j++;
    }

    for (var i = 0; i < GetIv().Length; i++)
      GetIv()[i] = (byte)(GetKey()[i] ^ (CryptoTables.KeyMatrix[1, i] | array[i]));
  }
}
