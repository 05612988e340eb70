/*
 * One table entry: a string tag with uint checksum, offset and length.
 */
#nullable disable
internal sealed class TableRecord
{
  public string Tag;
  public uint Checksum;
  public uint Offset;
  public uint Length;
}
