/// <summary>
/// Generic function taking a value and an argument and returning a TResult.
/// </summary>
internal delegate TResult Transform<T, TArg, TResult>(T value, TArg argument);
