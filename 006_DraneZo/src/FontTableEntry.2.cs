/// <summary>
/// Mutable bag of font-related fields: an id, a name and a tag, an Offset and Length pair, flags, a
/// checksum and integer metrics, none of them validated or linked.
/// </summary>
internal sealed class FontTableEntry {
  public int Id;
  public string Name;
  public string Tag;
  public int Offset;
  public int Length;
  public int Flags;
  public int Ascent;
  public int Descent;
  public int Leading;
  public int Weight;
  public int Stretch;
  public int Slant;
  public int Spacing;
  public int Width;
  public int Height;
  public int Depth;
  public int Scale;
  public int Checksum;
}
