/// <summary>
/// Reports a total count and a count looked up by an int argument.
/// </summary>
internal interface ICounter
{
  int GetCount();

  int GetCountAt(int p0);
}
