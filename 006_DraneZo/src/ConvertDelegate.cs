/// <summary>
/// Converts a source with a context into a result that must be TSource or derive from it, so the
/// result can stand wherever a TSource is expected.
/// </summary>
internal delegate TResult ConvertDelegate<TContext, TSource, TResult>(TSource source, TContext context) where TResult : TSource;
