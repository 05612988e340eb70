/// <summary>
/// Exposes an integer count that callers can read and overwrite.
/// </summary>
internal interface ICounter
{
  int GetCount();

  void SetCount(int count);
}
