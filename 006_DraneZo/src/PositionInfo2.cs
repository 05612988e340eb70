/*
 * A value type pairing a source tag signature with a start and end offset. ToString appends three
 * formatted pieces, for source, start and end, in that order.
 */
using System.Text;

internal struct PositionInfo2
{
  public IccTagSignature source;
  public uint start;
  public uint end;

  public override string ToString()
  {
    StringBuilder stringBuilder = new StringBuilder();
    stringBuilder.AppendFormat(StringDecoder2.GetString(1580215027), (object) this.source);
    stringBuilder.AppendFormat(StringDecoder2.GetString(1580214938), (object) this.start);
    stringBuilder.AppendFormat(StringDecoder2.GetString(1580214951), (object) this.end);
    return stringBuilder.ToString();
  }
}
