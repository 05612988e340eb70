/// <summary>
/// Callback that receives an object instance together with a System.Type.
/// </summary>
internal delegate void TypeCallback(object instance, System.Type type);
