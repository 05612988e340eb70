/// <summary>
/// Delegate that takes no arguments and returns nothing, for plain callbacks.
/// </summary>
internal delegate void SimpleHandler();
