/*
 * Pairs a font signature with a first index and a length, and renders all three as text through
 * three format patterns taken from the string table.
 */
using System.Text;

internal struct FontSelection
{
  public IccTagSignature Font;
  public uint FirstIndex;
  public uint Length;

  public override string ToString()
  {
    StringBuilder stringBuilder = new StringBuilder();
    stringBuilder.AppendFormat(StringTable.amnu(-293448658), (object) this.Font);
    stringBuilder.AppendFormat(StringTable.amnu(-293448649), (object) this.FirstIndex);
    stringBuilder.AppendFormat(StringTable.amnu(-293448638), (object) this.Length);
    return stringBuilder.ToString();
  }
}
