/// <summary>
/// Delegate converting a TInput to a TResult; TResult comes first among the type parameters.
/// </summary>
internal delegate TResult Mapper<TResult, TInput>(TInput bits);
