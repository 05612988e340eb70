/// <summary>
/// Delegate that converts a TSource value into a TResult.
/// </summary>
internal delegate TResult ValueConverter<TSource, TResult>(TSource value);
