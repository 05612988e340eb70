/// <summary>
/// Delegate that takes a NodeBase and returns a joy&lt;T&gt; for a NodeBase-derived T.
/// </summary>
internal delegate joy<T> NodeFactory<T>(NodeBase node) where T : NodeBase;
