/// <summary>
/// NodeBase subclass that holds another NodeBase in its internal Inner field.
/// </summary>
sealed class NodeWrapper : NodeBase {
  internal NodeBase Inner;
}
