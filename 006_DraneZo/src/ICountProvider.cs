/// <summary>
/// Reports a width, a height and a count as integers.
/// </summary>
internal interface ICountProvider
{
  int GetWidth();

  int GetHeight();

  int GetCount();
}
