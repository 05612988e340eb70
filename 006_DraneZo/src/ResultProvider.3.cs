/// <summary>
/// Delegate that produces an object result for a given Node3.
/// </summary>
internal delegate object ResultProvider(Node3 node);
