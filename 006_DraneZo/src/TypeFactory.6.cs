/// <summary>
/// Delegate that produces an object for a given Type.
/// </summary>
internal delegate object TypeFactory(System.Type type);
