/// <summary>
/// Delegate that takes no arguments and returns nothing, so callers get no result through it.
/// </summary>
internal delegate void CompletionHandler();
