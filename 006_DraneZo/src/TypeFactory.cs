/// <summary>
/// Delegate that creates an object for a given System.Type.
/// </summary>
internal delegate object TypeFactory(System.Type type);
