/// <summary>
/// Reports the first index, the last index and the count of indexed values.
/// </summary>
internal interface IIndexedValues
{
  int GetFirstIndex();

  int GetLastIndex();

  int GetIndexCount();
}
