/// <summary>
/// Generic function delegate mapping one input value to a result.
/// </summary>
internal delegate TResult Transform2<TInput, TResult>(TInput input);
