/// <summary>
/// A command variant whose IsEnabled override reports true in every case.
/// </summary>
internal sealed class AlwaysEnabledCommand : CommandBase5
{
  public override bool IsEnabled() => true;
}
