/// <summary>
/// Reports a total count and a separate count for a given integer key.
/// </summary>
internal interface ICounter4
{
  int GetCount();
  int GetCountFor(int key);
}
