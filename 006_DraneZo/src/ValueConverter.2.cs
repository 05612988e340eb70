/// <summary>
/// Generic delegate converting a TInput into a TResult; the result type parameter comes first.
/// </summary>
internal delegate TResult ValueConverter<TResult, TInput>(TInput value);
