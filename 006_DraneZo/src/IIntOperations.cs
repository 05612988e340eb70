/// <summary>
/// Returns an int at one index or over a start-to-end range.
/// </summary>
internal interface IIntOperations
{
  int ValueAt(int index);

  int ValueBetween(int start, int end);
}
