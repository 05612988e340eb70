/// <summary>
/// Returns one fixed string from the string table through its override.
/// </summary>
internal sealed class ReportTagProvider : CompareOptions2
{
  public override string __n47adfeac4d6adc477d076756()
  {
    return StringTable5.Lookup(-844939352);
  }
}
