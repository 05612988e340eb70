/// <summary>
/// Enumerator shape with MoveNext, Value and Reset, and items typed as object.
/// </summary>
internal interface IIteratorSource
{
  bool MoveNext();

  object Value();

  void Reset();
}
