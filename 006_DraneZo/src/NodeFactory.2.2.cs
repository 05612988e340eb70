/// <summary>
/// A delegate that produces an object from a given NodeBase.
/// </summary>
internal delegate object NodeFactory(NodeBase node);
