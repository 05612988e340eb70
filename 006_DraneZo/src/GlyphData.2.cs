/// <summary>
/// Extends ewz with an array of ushort codes and an array of qeg entries; nothing here ties the two
/// lengths together.
/// </summary>
internal sealed class GlyphData : ewz {
  public ushort[] Codes;
  public qeg[] Entries;
}
