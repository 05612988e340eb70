/*
 * Builds three byte masks from the ASCII bytes of the encoding string and uses them in
 * CharDecoderBase's three per-position character hooks. Create makes a fresh codec for another
 * string.
 */
using System;
using System.Text;

internal sealed class MaskedTextCodec : CharDecoderBase
{
  internal MaskedTextCodec(string encoding)
    : base(encoding)
  {
    byte[] bytes1 = Encoding.ASCII.GetBytes(encoding);
    byte[] array = Encoding.ASCII.GetBytes(encoding);
    Array.Reverse((Array) array, 0, array.Length);
    // The loop length comes from FirstMask(), so the encoding string must have at least that many
    // ASCII bytes. The second mask reads those bytes in reverse order.
    for (int index = 0; index < this.FirstMask().Length; ++index)
    {
      this.FirstMask()[index] = (byte) ((int) KeyTables.tables[0, index] & (int) bytes1[index]);
      this.SecondMask()[index] = (byte) ((int) KeyTables.tables[1, index] & (int) array[index]);
      this.ThirdMask()[index] = (byte) ((int) KeyTables.tables[2, index] & (int) bytes1[index]);
    }
  }

  internal override char DecodeFirstChar(string x, int y) => (char) ((int) this.FirstMask()[y] ^ (int) x[y]);

  internal override char DecodeSecondChar(string x, int y) => (char) ((uint) this.SecondMask()[y] | (uint) KeyTables.tables[1, y]);

  /// <summary>
  /// Uses key row 0 when the position is a multiple of 3 and row 1 otherwise: position 3 uses row
  /// 0, and position 4 uses row 1.
  /// </summary>
  internal override char DecodeThirdChar(string x, int y) => y % 3 == 0 ? (char) ((uint) this.ThirdMask()[y] | (uint) KeyTables.tables[0, y]) : (char) ((uint) this.ThirdMask()[y] | (uint) KeyTables.tables[1, y]);

  internal override CharDecoderBase Create(string x) => new MaskedTextCodec(x);
}
