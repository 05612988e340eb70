/// <summary>
/// Delegate that builds one tnd from an array of tnd arguments.
/// </summary>
internal delegate tnd NodeTransform(tnd[] arguments);
