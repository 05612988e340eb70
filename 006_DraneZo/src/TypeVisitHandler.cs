/// <summary>
/// Delegate called with an object and a System.Type.
/// </summary>
internal delegate void TypeVisitHandler(object value, System.Type type);
