/// <summary>
/// Returns one fixed string from StringTable2 on each call.
/// </summary>
internal sealed class StringCatalog
{
  public static string GetLabel()
  {
    return StringTable2.ezih(937190593);
  }
}
