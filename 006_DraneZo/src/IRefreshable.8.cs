/// <summary>
/// Exposes one parameterless Refresh method that returns nothing.
/// </summary>
internal interface IRefreshable
{
  void Refresh();
}
