/// <summary>
/// A delegate that maps one input to one result; the result type parameter comes before the input
/// type.
/// </summary>
internal delegate TResult Converter<TResult, TInput>(TInput input);
