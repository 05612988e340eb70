/// <summary>
/// Delegate that converts a T to a TResult, with the result type parameter listed first.
/// </summary>
internal delegate TResult Converter<TResult, T>(T value);
