/// <summary>
/// Generic delegate that maps a TInput to a TResult; note that the result type parameter is listed
/// first.
/// </summary>
internal delegate TResult Transformer<TResult, TInput>(TInput input);
