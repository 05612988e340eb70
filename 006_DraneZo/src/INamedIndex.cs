/// <summary>
/// Pairs an integer index with a name.
/// </summary>
internal interface INamedIndex {
  int GetIndex();
  string GetName();
}
