/// <summary>
/// Delegate that maps one value of type T to a TResult.
/// </summary>
internal delegate TResult ValueMapper<T, TResult>(T value);
