/// <summary>
/// Supplies the setting's value name from one fixed string-table entry.
/// </summary>
sealed class DefaultNameProvider5 : ExpressionSetting
{
  protected override string ValueName()
  {
    return StringTable5.Lookup(-844736707);
  }
}
