/// <summary>
/// Stream object that exposes a primary and a secondary named value.
/// </summary>
internal interface IBoundsProvider : IStreamObject
{
  INamedValue FindPrimaryItem();

  INamedValue GetSecondaryItem();
}
