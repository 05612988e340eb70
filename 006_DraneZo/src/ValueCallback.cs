/// <summary>
/// Receives a value together with its Type.
/// </summary>
internal delegate void ValueCallback(object value, System.Type type);
