/// <summary>
/// Delegate mapping one input to a result; the result type parameter comes first.
/// </summary>
internal delegate TResult Projector<TResult, TInput>(TInput input);
