/// <summary>
/// Delegate that maps a TSource to a TResult; the result type parameter comes first.
/// </summary>
internal delegate TResult ValueMapper<TResult, TSource>(TSource source);
