/// <summary>
/// Delegate taking a function name, a ddz scope and ddz arguments, and returning a ddz.
/// </summary>
internal delegate ddz TransformHandler(string functionName, ddz scope, ddz[] arguments);
