/// <summary>
/// Supplies a name through GetName.
/// </summary>
internal interface INamed
{
  string GetName();
}
