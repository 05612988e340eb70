/// <summary>
/// Exposes a single boolean through IsMarked.
/// </summary>
internal interface IFlagHolder
{
  bool IsMarked();
}
