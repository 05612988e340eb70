/// <summary>
/// Sets a name from an nzz value and returns the name as a string.
/// </summary>
internal interface INamedElement
{
  void SetName(nzz name);

  string GetName();
}
