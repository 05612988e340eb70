/*
 * Text node record with fixed base arguments; its GetOpacity override returns 122.
 */
#nullable disable
internal sealed class LegacyRecordA : TextNodeBase
{
  public LegacyRecordA()
    : base(0, StringTable.GetString2(-231422081), 16563)
  {
  }

  protected override byte GetOpacity() => 122;
}
