/// <summary>
/// Maps an input to a result, and the result type parameter comes first, before the input type.
/// </summary>
internal delegate TResult Transformer<TResult, TInput>(TInput input);
