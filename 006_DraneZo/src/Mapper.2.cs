/// <summary>
/// Generic delegate that maps one TInput value to a TResult.
/// </summary>
internal delegate TResult Mapper<TInput, TResult>(TInput input);
