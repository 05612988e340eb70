/// <summary>
/// Reports one fixed string-table entry as its display name.
/// </summary>
internal sealed class OperatorNameSource : NamedOperator2
{
  protected override string GetDisplayName()
  {
    return StringTable.amnu(-293301970);
  }
}
