/// <summary>
/// Generic delegate mapping a TInput to a TResult; the result type parameter comes first.
/// </summary>
internal delegate TResult Transformer<TResult, TInput>(TInput input);
