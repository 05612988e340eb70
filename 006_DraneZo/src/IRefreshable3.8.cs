/// <summary>
/// Declares one parameterless Refresh operation for its implementers.
/// </summary>
internal interface IRefreshable3
{
  void Refresh();
}
