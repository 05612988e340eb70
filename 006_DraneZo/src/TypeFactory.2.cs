/// <summary>
/// Delegate that produces an object for a given System.Type.
/// </summary>
internal delegate object TypeFactory(System.Type type);
