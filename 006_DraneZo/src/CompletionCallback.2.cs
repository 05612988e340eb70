/// <summary>
/// Callback with no arguments and no result, raised when work completes.
/// </summary>
internal delegate void CompletionCallback();
