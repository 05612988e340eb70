/// <summary>
/// Exposes a single boolean state through IsSet.
/// </summary>
internal interface IFlagged22
{
  bool IsSet();
}
