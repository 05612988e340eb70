/// <summary>
/// Setters for a node's prefix and local name, with no getters.
/// </summary>
internal interface INamedNode
{
  void SetPrefix(string value);

  void SetLocalName(string value);
}
