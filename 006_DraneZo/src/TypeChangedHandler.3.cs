/// <summary>
/// Callback that takes a target object and a System.Type and returns nothing.
/// </summary>
internal delegate void TypeChangedHandler(object target, System.Type type);
