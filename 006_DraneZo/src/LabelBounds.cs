/// <summary>
/// Record of a Tag string together with unsigned Checksum, Offset and Length fields.
/// </summary>
internal sealed class LabelBounds
{
  public string Tag;
  public uint Checksum;
  public uint Offset;
  public uint Length;
}
