/// <summary>
/// Declares one parameterless Refresh call that returns nothing.
/// </summary>
internal interface IRefreshable
{
  void Refresh();
}
