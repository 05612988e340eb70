/// <summary>
/// Builds a label from a start and an end colour. Each red, green and blue pair is formatted with
/// one shared format string, joined by fixed pieces and wrapped twice.
/// </summary>
internal sealed class RangeDescriptor: ILabelProvider
{
 private ArgbColor startColor;
 private ArgbColor endColor;
 public RangeDescriptor()
 {
 }
 public RangeDescriptor( ArgbColor start, ArgbColor end)
 {
  startColor = start;
  endColor = end;
 }
 public string GetLabel()
 {
  // One format string is used for all three channel pairs, with the start component first.
  string format = StringTable.GetString2( -231343278);
  string body = StringTable.GetString2( -231343351);
  body += string.Format( format, startColor.Red2(), endColor.Red2());
  body += StringTable.GetString2( -231343336);
  body += string.Format( format, startColor.Green2(), endColor.Green2());
  body += StringTable.GetString2( -231343128);
  body += string.Format( format, startColor.Blue2(), endColor.Blue2());
  // The channel text gets an inner wrapper, and then the result gets an outer one.
  string inner = StringTable.GetString2( -231343108) + body + StringTable.GetString2( -231343194);
  string label = StringTable.GetString2( -231343178) + inner + StringTable.GetString2( -231353680);
  return label;
 }
}
