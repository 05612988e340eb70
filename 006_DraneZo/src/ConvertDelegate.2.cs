/// <summary>
/// Delegate that turns a source and a context into a result; the constraint requires the result
/// type to be the source type or one derived from it.
/// </summary>
internal delegate TResult ConvertDelegate<TContext, TSource, TResult>(TSource source, TContext context) where TResult : TSource;
