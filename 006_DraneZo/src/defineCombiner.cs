/// <summary>
/// Takes the source first and the arg second, and TResult must derive from TSource.
/// </summary>
internal delegate TResult Combiner<TArg, TSource, TResult>(TSource source, TArg arg) where TResult : TSource;
