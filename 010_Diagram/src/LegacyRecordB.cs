/*
 * Text node record that only passes fixed constructor arguments to TextNodeBase.
 */
#nullable disable
internal sealed class LegacyRecordB : TextNodeBase
{
  public LegacyRecordB()
    : base(5, StringTable.GetString2(-231465409), 16495)
  {
  }
}
