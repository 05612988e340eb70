/// <summary>
/// Extends py with a method returning an int array of indices.
/// </summary>
internal interface IIndexSource : py
{
  int[] GetIndices();
}
